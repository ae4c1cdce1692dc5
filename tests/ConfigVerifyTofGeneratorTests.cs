/*
 * Checks ConfigVerifyTofGenerator, which turns cfgveroutput.xml, act_cfg.xml and cfgvertime.log
 * into a results file named by the FileID it prints. Whole runs use ProgramRun under a UTC+14
 * zone. Single steps call TOF_Helper directly with an in-memory result and temp files. The cases
 * cover results and raw data on pass and fail, splitting long raw data, a log missing its markers,
 * and parsing times under another culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ConfigVerifyTofGenerator;
using Xunit;
using CfgVerOutput = ConfigVerifyTofGenerator.XML.ConfigVerifyOutput.Root;

namespace Tests
{
    public class ConfigVerifyTofGeneratorTests
    {
        /// <summary>
        /// The error code has spaces around it, and the tests expect "0x2A" trimmed.
        /// </summary>
        private const string FailedOutput = @"<diagOutput version=""1.4"" result=""failed"" errorCode="" 0x2A ""/>";

        /// <summary>
        /// The serial number is padded, yet the FileID uses the trimmed SN12345. ProductID comes
        /// from skuNumber under the system category.
        /// </summary>
        private const string ActCfg = @"<diagOutput>
  <category name=""overview""><structure name=""system""><property name=""serialNumber"" value="" SN12345 ""/></structure></category>
  <category name=""system""><structure name=""sysinfo0100""><property name=""skuNumber"" value=""SKU-678""/></structure></category>
</diagOutput>";

        /// <summary>
        /// The start line follows the first marker and the end line comes before "Config Verify
        /// Complete". 08:00:00 to 08:01:30 gives TestTime 90 seconds.
        /// </summary>
        private const string TimeLog = "Generate Expected Start\nMon Dec 14 08:00:00 UTC 2026\nchecking\nMon Dec 14 08:01:30 UTC 2026\nConfig Verify Complete\n";

        private static string TempFile(string content)
        {
            string path = Path.Combine(Directory.CreateTempSubdirectory("cfgver").FullName, "input");
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Pacific/Kiritimati is UTC+14. Stamps taken in local time would land 14 hours off, and
        /// log times shifted by the zone would change their date or hour.
        /// </summary>
        private static ProgramRun Run(string timeLog) => new ProgramRun("ConfigVerifyTofGenerator", new Dictionary<string, string>
        {
            ["cfgveroutput.xml"] = FailedOutput,
            ["act_cfg.xml"] = ActCfg,
            ["cfgvertime.log"] = timeLog,
        }).Start("TZ=Pacific/Kiritimati");

        private static string Named(XElement parent, string element, string name) =>
            parent.Elements(element).Single(e => (string)e.Attribute("name") == name).Value;

        [Fact]
        public void FailedRunWritesTheResultsFileNamedByThePrintedFileId()
        {
            // The day is space-padded ("Dec  7") in the Unix date style, and it must come out as
            // 2026-12-07.
            var run = Run(TimeLog.Replace("Dec 14", "Dec  7"));

            Assert.Equal(0, run.ExitCode);
            var match = Regex.Match(run.Output, @"^ConfigVerify_SN12345_(\d{14})$");
            Assert.True(match.Success, run.Output);
            var stamp = DateTime.ParseExact(match.Groups[1].Value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            // The FileID stamp must fall between five minutes before and one minute after UtcNow,
            // so a UTC+14 local stamp fails.
            Assert.InRange(stamp, DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow.AddMinutes(1));

            // The results file sits in the working folder, named by the printed FileID plus
            // ".xml".
            var file = XDocument.Parse(run.Read(run.Output + ".xml")).Root;
            Assert.Equal(run.Output, file.Element("Header").Element("FileID").Value);
            Assert.Equal("SKU-678", file.Element("Header").Element("ProductID").Value);
            var results = file.Element("Test").Element("Results");
            Assert.Equal("90", (string)results.Attribute("TestTime"));
            Assert.Equal("90", (string)results.Attribute("TimeToFail"));
            Assert.Equal("0x2A", (string)results.Attribute("ErrorCode"));
            Assert.Equal("failed", Named(results, "AdditionalResult", "result"));
            Assert.Equal("2026-12-07 08:00:00.000", Named(results, "AdditionalResult", "StartDateTime"));
            Assert.Equal("2026-12-07 08:01:30.000", Named(results, "AdditionalResult", "EndDateTime"));
            // On failure, the raw data holds the whole cfgveroutput.xml text unchanged.
            Assert.Equal(FailedOutput, Named(file.Element("Test").Element("RawData"), "DataItem", "cfgveroutput_xml_contents"));
        }

        [Theory]
        [InlineData("Passed", " 0x2A ", "", 0)]
        [InlineData("FAILED", " ", "<Code Not Found In Config Verify Output File>", 1)]
        public void ErrorFieldsAndRawDataFollowTheResult(string result, string errorCode, string expectedCode, int rawDataItems)
        {
            // This file only feeds raw data. The pass or fail result comes from the in-memory
            // object.
            string outputFile = TempFile(FailedOutput);
            var output = new CfgVerOutput { Result = result, ErrorCode = errorCode };

            var results = TOF_Helper.GetTestResults(output, new ConfigVerifyTimes(TempFile(TimeLog)), out bool failed);

            Assert.Equal(expectedCode, results.ErrorCode);
            Assert.Equal(rawDataItems == 1, failed);
            Assert.Equal(failed ? "90" : "", results.TimeToFail);
            Assert.Equal(rawDataItems, TOF_Helper.GetTestRawData(failed, outputFile).RawDataParameters.Count);
        }

        [Fact]
        public void RawDataOver4096CharactersIsSplit()
        {
            // 10000 characters split into 4096 + 4096 + 1808. Each part's name gets a _splitN
            // suffix counting from 0.
            var items = TOF_Helper.GetTestRawData(true, TempFile(new string('x', 10000))).RawDataParameters;

            Assert.Equal(new[] { "cfgveroutput_xml_contents_split0", "cfgveroutput_xml_contents_split1", "cfgveroutput_xml_contents_split2" }, items.Select(i => i.Name));
            Assert.Equal(new[] { 4096, 4096, 1808 }, items.Select(i => i.Value.Length));
        }

        [Fact]
        public void LogWithoutItsMarkersMakesTheRunFailAndWriteTheErrorLog()
        {
            // The log has a date but neither marker, which gives exit code 1 and no standard
            // output. The FormatException appears both on stderr and in the error log, and no
            // ConfigVerify_ file is written.
            var run = Run("Mon Dec 14 08:00:00 UTC 2026\n");

            Assert.Equal(1, run.ExitCode);
            Assert.Equal("", run.Output);
            Assert.Contains("FormatException", run.Error);
            Assert.Contains("FormatException", run.Read("ConfigVerifyTofGenerator.error.log"));
            Assert.Empty(Directory.GetFiles(run.Folder, "ConfigVerify_*"));
        }

        [Fact]
        public void TimesParseUnderAGermanCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // "Mon" and "Dec" are English abbreviations, so the times must still parse when the
            // current culture is German.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var results = TOF_Helper.GetTestResults(new CfgVerOutput { Result = "passed" }, new ConfigVerifyTimes(TempFile(TimeLog)), out _);

                Assert.Equal("90", results.TestTime);
            }
            finally
            {
                // The current culture belongs to the thread, so it is restored even if the
                // assertion fails.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
