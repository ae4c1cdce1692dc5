/*
 * Shared helpers: enums for the 0/1 and Enabled/Disabled XML attribute forms, converters that
 * render them as 'True' or 'False', an error log beside the assembly, and conversion of Unix
 * seconds to UTC.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace InsightDiagsTofGenerator
{
    public class Utility
    {
        public enum BoolEnum
        {
            [XmlEnum("0")]
            False = 0,
            [XmlEnum("1")]
            True = 1
        }

        /// <summary>
        /// The mapping is inverted: XML 'Enabled' reads as False and 'Disabled' as True.
        /// </summary>
        public enum BoolEnum2
        {
            [XmlEnum("Enabled")]
            False = 0,
            [XmlEnum("Disabled")]
            True = 1
        }

        /// <summary>
        /// Works through the member name: True gives 'True' and False gives 'False'. A value
        /// outside the two members prints as a number, and Convert.ToBoolean then throws
        /// FormatException.
        /// </summary>
        public static string GetBoolValue(  Utility.BoolEnum value)
        {
            return Convert.ToBoolean(value.ToString()).ToString();
        }

        /// <summary>
        /// So 'Enabled' in the XML comes out as 'False'.
        /// </summary>
        public static string GetBoolValue(Utility.BoolEnum2 value)
        {
            return Convert.ToBoolean(value.ToString()).ToString();
        }


        /// <summary>
        /// Appends a stamped entry to a log file beside the assembly. Any failure is swallowed so
        /// that logging never throws.
        /// </summary>
        public static void LogInfo(string info)
        {
            try
            {
            string delimiter = Path.DirectorySeparatorChar.ToString();
            string logToWriteFileLogPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string file_path = logToWriteFileLogPath + delimiter + Assembly.GetExecutingAssembly().GetName().Name + ".error.log";
            DateTime now = DateTime.Now;

            if (!File.Exists(file_path))
            {
                File.WriteAllText(file_path, "**** " + now.ToString("yyyy-MM-dd HH:mm:ss.ff") +  " ****\n");
            }
            else
            {
                File.AppendAllText(file_path, "**** " + now.ToString("yyyy-MM-dd HH:mm:ss.ff") + " ****\n");
            }



            File.AppendAllText(file_path, info + "\n");
            }
            catch
            {
            }
        }


        /// <summary>
        /// Adds the seconds to the Unix epoch in UTC; negative values land before it, and the
        /// result has Kind Utc.
        /// </summary>
        public static DateTime FromUnixTime(long unixTime)
        {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddSeconds(unixTime);
        }




    };
}
