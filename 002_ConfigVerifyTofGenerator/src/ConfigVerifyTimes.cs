/*
 * Reads a plain-text log and keeps two raw timestamp lines. EndTime is the line just before the
 * first line containing "Config Verify Complete", and StartTime is the line just after the first
 * line containing "Generate Expected Start", each with " UTC" removed. A property stays empty when
 * its marker is absent or has no neighbouring line on that side.
 */
using System;
using System.Linq;

namespace ConfigVerifyTofGenerator
{
    public class ConfigVerifyTimes
    {
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        /// <summary>
        /// Format for parsing the stored strings; the constructor itself never parses them and
        /// keeps the raw text.
        /// </summary>
        public string DateFormat { get { return "ddd MMM d HH:mm:ss yyyy"; } }
        //** Constructor: Must supply text input file */
        public ConfigVerifyTimes(string file)
        {
            try
            {
                StartTime = string.Empty;
                EndTime = string.Empty;

                string[] lines = System.IO.File.ReadAllLines(file);

                //** Get index of contexts from file */
                int endTimeIndex = Array.FindIndex(lines, s => s.Contains("Config Verify Complete"));
                int startTimeIndex = Array.FindIndex(lines, s => s.Contains("Generate Expected Start"));

                //** Retrieve times from file using corresponding indexes */
                if (endTimeIndex != -1 && endTimeIndex > 0) EndTime = lines[endTimeIndex - 1].Replace(" UTC", "");
                if (startTimeIndex != -1 && startTimeIndex != lines.GetUpperBound(0)) StartTime = lines[startTimeIndex + 1].Replace(" UTC", "");
            }
            catch
            {
                throw;
            }
        }
    }
}
