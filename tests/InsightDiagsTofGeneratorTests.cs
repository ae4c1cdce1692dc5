/*
 * Checks InsightDiagsTofGenerator, which reads FT.xml, testlog.xml, errorlog.xml, act_cfg.xml and
 * an optional TofConfig.xml. It writes one Test element per runTest, matching log and error
 * records to tests by caption. Parameters are filtered by the test's include or exclude list. Raw
 * data comes from device properties chosen by class and by failure, with nested structure names
 * flattened using st_ prefixes. The fixtures below are shared. Read bypasses the program and
 * deserializes them straight into its XML types, so the TOF_Helper steps can be tested one at a
 * time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Serialization;
using InsightDiagsTofGenerator;
using Xunit;
using ActCfg = InsightDiagsTofGenerator.XML.ActCfg.Root;
using Config = InsightDiagsTofGenerator.XML.Config.Root;

namespace Tests
{
    public class InsightDiagsTofGeneratorTests
    {
        /// <summary>
        /// Left unclosed so tests can append devices or just "&lt;/diagOutput&gt;". ProductID is
        /// found under the structure captioned "System Information - Type 1", which has no name.
        /// </summary>
        private const string Header = @"<diagOutput productName=""Diags"" buildVersion=""5.2"">
  <category name=""overview""><structure name=""system""><property name=""serialNumber"" value="" SN12345 ""/></structure></category>
  <category name=""system""><structure caption=""System Information - Type 1""><property name=""skuNumber"" value=""SKU-678""/></structure></category>";

        /// <summary>
        /// mem0's id sits two structures deep, so its raw name is st_bank_st_slot_id. disk0's
        /// reallocated becomes st_smart_reallocated. The Gpu class has no config entry.
        /// </summary>
        private const string ActCfgXml = Header + @"
  <category name=""devices"">
    <device name=""mem0"" class=""Memory""><property name=""size"" value=""16 GB""/>
      <structure name=""bank""><structure name=""slot""><property name=""id"" value=""A1""/></structure></structure></device>
    <device name=""disk0"" class=""Disk""><property name=""model"" value=""HD-1000""/><property name=""firmware"" value=""1.2""/>
      <structure name=""smart""><property name=""reallocated"" value=""12""/></structure></device>
    <device name=""gpu0"" class=""Gpu""><property name=""vram"" value=""8 GB""/></device>
  </category>
</diagOutput>";

        /// <summary>
        /// Memory takes every property always. Disk always takes model and adds
        /// st_smart_reallocated on error, naming properties by their flattened form. MemoryTest
        /// lists the parameters to keep (exclude="0"). DiskTest lists the ones to drop
        /// (exclude="1").
        /// </summary>
        private const string ConfigXml = @"<config>
  <device class=""Memory""><always all=""1""/><onError all=""0""/></device>
  <device class=""Disk""><always><property name=""model""/></always><onError><property name=""st_smart_reallocated""/></onError></device>
  <test name=""MemoryTest""><parameterList exclude=""0""><parameter name=""passes""/></parameterList></test>
  <test name=""DiskTest""><parameterList exclude=""1""><parameter name=""mode""/></parameterList></test>
</config>";

        /// <summary>
        /// GpuTest has no testLogRecord, so its result is expected to be did_not_run.
        /// </summary>
        private const string Ft = @"<startProcess><diagRun>
  <runTest test=""MemoryTest"" caption=""Memory Test"" device=""mem0""><parameter name=""passes"" value=""2""/><parameter name=""pattern"" value=""ones""/></runTest>
  <runTest test=""DiskTest"" caption=""Disk Test"" device=""disk0""><parameter name=""blocks"" value=""1024""/><parameter name=""mode"" value=""read""/></runTest>
  <runTest test=""GpuTest"" caption=""Gpu Test"" device=""gpu0""><parameter name=""load"" value=""full""/></runTest>
</diagRun></startProcess>";

        /// <summary>
        /// 1500 ms gives 1.5 seconds, and the start is the completion time minus that: 08:00:10.000
        /// − 1.5 s = 08:00:08.500. 00:01:30 gives 90 seconds, which also becomes TimeToFail for the
        /// failed Disk Test.
        /// </summary>
        private const string TestLog = @"<diagOutput>
  <testLogRecord testCaption=""Memory Test"" testTime=""1500 ms""><testCompletion completionTime=""2026-12-14T08:00:10.000+00:00"" result=""passed""/></testLogRecord>
  <testLogRecord testCaption=""Disk Test"" testTime=""00:01:30""><testCompletion completionTime=""2026-12-14T08:01:40.000+00:00"" result=""failed""/></testLogRecord>
</diagOutput>";

        /// <summary>
        /// The padded code is expected trimmed to 0x1F. The text before repairAction becomes
        /// ErrorDesc, and repairAction becomes ErrorDescDetails.
        /// </summary>
        private const string ErrorLog = @"<diagOutput><errorLogRecord testCaption=""Disk Test"">
  <error errorCode="" 0x1F "">Sector 42 could not be read<repairAction>Replace the drive</repairAction></error>
</errorLogRecord></diagOutput>";

        private static T Read<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));

        /// <summary>
        /// Builds a new dictionary on each call, so a test can remove one input without affecting
        /// others.
        /// </summary>
        private static Dictionary<string, string> Inputs() => new Dictionary<string, string>
        {
            ["FT.xml"] = Ft, ["testlog.xml"] = TestLog, ["errorlog.xml"] = ErrorLog, ["act_cfg.xml"] = ActCfgXml, ["TofConfig.xml"] = ConfigXml,
        };

        private static string Named(XElement parent, string element, string name) =>
            parent.Elements(element).Single(e => (string)e.Attribute("name") == name).Value;

        /// <summary>
        /// Joins names in document order, so the assertions also check ordering.
        /// </summary>
        private static string Names(IEnumerable<XElement> elements) => string.Join(",", elements.Select(e => (string)e.Attribute("name")));

        [Fact]
        public void RunWritesOneTestPerRunTest()
        {
            var run = new ProgramRun("InsightDiagsTofGenerator", Inputs()).Start();

            Assert.Equal(0, run.ExitCode);
            Assert.Matches(@"^InsightDiags_SN12345_\d{14}$", run.Output);
            var file = XDocument.Parse(run.Read(run.Output + ".xml")).Root;
            Assert.Equal(run.Output, file.Element("Header").Element("FileID").Value);
            Assert.Equal("SN12345", file.Element("Header").Element("SerialNumber").Value);
            Assert.Equal("SKU-678", file.Element("Header").Element("ProductID").Value);
            // ToDictionary throws on a repeated TestID, so each runTest must yield exactly one
            // Test.
            var tests = file.Elements("Test").ToDictionary(t => (string)t.Element("Information").Attribute("TestID"));
            Assert.Equal(new[] { "MemoryTest", "DiskTest", "GpuTest" }, tests.Keys);

            var passed = tests["MemoryTest"].Element("Results");
            Assert.Equal(("1.5", ""), ((string)passed.Attribute("TestTime"), (string)passed.Attribute("ErrorCode")));
            Assert.Equal("passed", Named(passed, "AdditionalResult", "result"));
            Assert.Equal("2026-12-14T08:00:08.500+00:00", Named(passed, "AdditionalResult", "StartDateTime"));
            var failed = tests["DiskTest"].Element("Results");
            Assert.Equal("0x1F", (string)failed.Attribute("ErrorCode"));
            Assert.Equal("Sector 42 could not be read", (string)failed.Attribute("ErrorDesc"));
            Assert.Equal("90", (string)failed.Attribute("TimeToFail"));
            Assert.Equal("Replace the drive", Named(failed, "AdditionalResult", "ErrorDescDetails"));
            Assert.Equal("did_not_run", Named(tests["GpuTest"].Element("Results"), "AdditionalResult", "result"));

            // MemoryTest keeps only its listed passes. DiskTest drops mode and keeps blocks.
            Assert.Equal("passes", Names(tests["MemoryTest"].Element("Parameters").Elements()));
            Assert.Equal("blocks", Names(tests["DiskTest"].Element("Parameters").Elements()));
            Assert.Equal("size,st_bank_st_slot_id", Names(tests["MemoryTest"].Element("RawData").Elements()));
            Assert.Equal("model,st_smart_reallocated", Names(tests["DiskTest"].Element("RawData").Elements()));
            Assert.Empty(tests["GpuTest"].Element("RawData").Elements());
        }

        [Theory]
        [InlineData("1500 ms", 1.5)]
        [InlineData("00:01:30", 90)]
        [InlineData("< 1 ms", 0)]
        [InlineData("one:two", 0)]
        public void TestTimeInSeconds(string testTime, double seconds)
        {
            Assert.Equal(seconds, new InsightDiagsTofGenerator.XML.TestLog.TestLogRecord { TestTime = testTime }.TestTimeInSeconds);
        }

        [Theory]
        [InlineData("OtherTest", "passes,pattern")]
        [InlineData("MemoryTest", "passes")]
        [InlineData("DiskTest", "passes,pattern")]
        public void ParametersFollowTheTestsIncludeOrExcludeList(string configTest, string expected)
        {
            // The first runTest is MemoryTest, with passes and pattern. OtherTest has no config
            // entry, so the lookup yields null and nothing is filtered.
            var runTest = Read<InsightDiagsTofGenerator.XML.FT.Root>(Ft).diagRun.runTestList[0];

            var parameters = TOF_Helper.GetTestParameters(runTest, Read<Config>(ConfigXml).testList.Find(t => t.Name == configTest));

            Assert.Equal(expected, string.Join(",", parameters.ParameterList.Select(p => p.Name)));
        }

        [Theory]
        [InlineData("mem0", false, "size,st_bank_st_slot_id")]
        [InlineData("disk0", false, "model")]
        [InlineData("disk0", true, "model,st_smart_reallocated")]
        [InlineData("gpu0", false, "")]
        [InlineData("gpu0", true, "vram")]
        [InlineData("nothere", true, "")]
        public void RawDataFollowsTheDeviceClassConfig(string device, bool failed, string expected)
        {
            var rawData = TOF_Helper.GetTestRawData(device, failed, Read<Config>(ConfigXml), Read<ActCfg>(ActCfgXml));

            Assert.Equal(expected, string.Join(",", rawData.RawDataParameters.Select(p => p.Name)));
        }

        [Fact]
        public void RawDataOver4096CharactersIsSplit()
        {
            // The value is 4095 + 1 + 903 + 1 = 5000 characters, so it splits into two parts.
            // Their concatenation must equal the value exactly, including the trailing space.
            var value = new string('x', 4095) + " " + new string('y', 903) + " ";
            var actCfg = Read<ActCfg>(ActCfgXml.Replace("8 GB", value));

            // An empty Config leaves gpu0 unconfigured, so a failure takes all its properties.
            var items = TOF_Helper.GetTestRawData("gpu0", true, new Config(), actCfg).RawDataParameters;

            Assert.Equal(new[] { "vram_split0", "vram_split1" }, items.Select(p => p.Name));
            Assert.Equal(value, string.Concat(items.Select(p => p.Value)));
        }

        [Fact]
        public void ActCfgWithParentLinksSetSerializesBackWithoutThem()
        {
            var actCfg = Read<ActCfg>(ActCfgXml);
            // Setting the parent links must not change the serialized form. The nested structure
            // is still written and no ParentStructure appears.
            actCfg.AllDevices.ForEach(device => device.PopulateStructureListParent());
            var xml = new StringWriter();

            new XmlSerializer(typeof(ActCfg)).Serialize(xml, actCfg);

            Assert.Contains(@"<structure name=""slot""", xml.ToString());
            Assert.DoesNotContain("ParentStructure", xml.ToString());
        }

        [Theory]
        [InlineData(@"name=""overview""", @"name=""elsewhere""", "serialNumber not found", "SKU-678")]
        [InlineData(@"""serialNumber""", @"""serial""", "serialNumber not found", "SKU-678")]
        [InlineData(@"""skuNumber""", @"""sku""", "SN12345", "productID not found")]
        public void HeaderGivesNotFoundValues(string text, string replacement, string serialNumber, string productId)
        {
            var header = TOF_Helper.GenerateTofHeader(Read<ActCfg>(Header.Replace(text, replacement) + "</diagOutput>"));

            Assert.Equal((serialNumber, productId), (header.SerialNumber, header.ProductId));
        }

        [Theory]
        [InlineData("TofConfig.xml", 0)]
        [InlineData("FT.xml", 1)]
        public void OnlyTheSettingsFileMayBeMissing(string missing, int exitCode)
        {
            var inputs = Inputs();
            inputs.Remove(missing);

            var run = new ProgramRun("InsightDiagsTofGenerator", inputs).Start();

            Assert.Equal(exitCode, run.ExitCode);
            Assert.Equal(exitCode == 0, Regex.IsMatch(run.Output, @"^InsightDiags_SN12345_\d{14}$") && run.Has(run.Output + ".xml"));
            Assert.Equal(exitCode == 1, run.Has("InsightDiagsTofGenerator.error.log") && run.Error.Contains("FT.xml"));
        }
    }
}
