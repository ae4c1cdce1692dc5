/*
 * Checks the act_cfg_LocationUpdate tool, which appends ", caption value" to a device's caption
 * for each configured property of its class. Whole runs go through ProgramRun with the settings
 * file copied from the test output folder. Single-step cases use Update, which drives
 * ConfigFileParser and then ActCfgParserAndEditor on temp files. The tests cover a repeated run,
 * unconfigured classes, a missing or non-matching settings file, characters XML forbids, and class
 * names holding both quote kinds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using act_cfg_LocationUpdate;
using Xunit;

namespace Tests
{
    public class ActCfgLocationUpdateTests
    {
        /// <summary>
        /// drive0 has location directly and slot inside a structure, and both have a caption and a
        /// value. The tests expect "Hard Drive" + ", Bay 2" + ", Slot 4". drive1's location has no
        /// value and its slot has no caption, so it keeps its caption. nic0 is a Network device, so
        /// it is never configured here.
        /// </summary>
        private const string ActCfg = @"<?xml version=""1.0"" encoding=""utf-8""?>
<diagOutput>
  <category name=""storage"">
    <device name=""drive0"" class=""Drive"" caption=""Hard Drive"">
      <property name=""location"" caption=""Bay"" value=""2""/>
      <structure name=""connection""><property name=""slot"" caption=""Slot"" value=""4""/></structure>
    </device>
    <device name=""drive1"" class=""Drive"" caption=""Spare Drive"">
      <property name=""location"" caption=""Bay""/>
      <property name=""slot"" value=""5""/>
    </device>
    <device name=""nic0"" class=""Network"" caption=""Network Adapter"">
      <property name=""location"" caption=""Slot"" value=""1""/>
    </device>
  </category>
</diagOutput>";

        /// <summary>
        /// Only the Drive class is configured, with location then slot, matching the caption order
        /// the tests expect.
        /// </summary>
        private const string DriveSettings = @"<config><device class=""Drive""><property name=""location""/><property name=""slot""/></device></config>";

        /// <summary>
        /// Single throws when the device name is missing or repeated, so a lost or duplicated
        /// device fails the test too.
        /// </summary>
        private static string Caption(string xml, string device) =>
            XDocument.Parse(xml).Descendants("device").Single(d => (string)d.Attribute("name") == device).Attribute("caption").Value;

        /// <summary>
        /// Writes both inputs into a fresh temp folder and requires the settings parse to succeed.
        /// It also requires that the editor recorded no exception, then returns the XML text the
        /// editor produced.
        /// </summary>
        private static (ActCfgParserAndEditor Editor, string Xml) Update(string settings, string actCfg)
        {
            string folder = Directory.CreateTempSubdirectory("actcfg").FullName;
            File.WriteAllText(Path.Combine(folder, "settings.xml"), settings);
            File.WriteAllText(Path.Combine(folder, "act_cfg.xml"), actCfg);
            var parser = new ConfigFileParser(Path.Combine(folder, "settings.xml"));
            Assert.True(parser.Parse());
            var editor = new ActCfgParserAndEditor(Path.Combine(folder, "act_cfg.xml"));
            string xml = editor.UpdateLocationsAndGetNewXml(parser);
            Assert.Null(editor.LocalException);
            return (editor, xml);
        }

        [Fact]
        public void RunAppendsConfiguredPropertiesToCaptionsOnceAndKeepsTheOldFileAsBackup()
        {
            // The backup file already exists with other text, so the first run must replace it
            // with the act_cfg it started from.
            var run = new ProgramRun("act_cfg_LocationUpdate", new Dictionary<string, string>
            {
                ["act_cfg_LocationUpdateConfig.xml"] = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "act_cfg_LocationUpdateConfig.xml")),
                ["act_cfg.xml"] = ActCfg,
                ["act_cfg.original.xml"] = "an older backup",
            }).Start();

            Assert.Equal(0, run.ExitCode);
            // A successful run prints nothing to standard output.
            Assert.Equal("", run.Output);
            Assert.Equal(ActCfg, run.Read("act_cfg.original.xml"));
            Assert.Equal("Hard Drive, Bay 2, Slot 4", Caption(run.Read("act_cfg.xml"), "drive0"));

            // Runs again in the same folder on the already updated file. The caption must not gain
            // a second ", Bay 2, Slot 4", and the backup must still hold the pre-update text.
            run.Start();

            Assert.Equal(ActCfg, run.Read("act_cfg.original.xml"));
            Assert.Equal("Hard Drive, Bay 2, Slot 4", Caption(run.Read("act_cfg.xml"), "drive0"));
        }

        [Fact]
        public void UnconfiguredClassAndPropertyWithoutCaptionOrValueStayAsTheyAre()
        {
            // Renaming drive0's class to Other leaves no Drive device with both caption and value,
            // so nothing is marked updated.
            var (editor, xml) = Update(DriveSettings, ActCfg.Replace(@"class=""Drive"" caption=""Hard Drive""", @"class=""Other"" caption=""Hard Drive"""));

            Assert.False(editor.ActCfgUpdated);
            Assert.Equal("Hard Drive", Caption(xml, "drive0"));
            Assert.Equal("Spare Drive", Caption(xml, "drive1"));
            Assert.Equal("Network Adapter", Caption(xml, "nic0"));
        }

        [Theory]
        [InlineData(null)]
        [InlineData(@"<config><device class=""Printer""><property name=""location""/></device></config>")]
        public void MissingSettingsOrNothingToChangeTouchesNoFile(string settings)
        {
            // A null setting leaves the settings file out of the folder entirely.
            var inputs = new Dictionary<string, string> { ["act_cfg.xml"] = ActCfg };
            if (settings != null) inputs["act_cfg_LocationUpdateConfig.xml"] = settings;

            var run = new ProgramRun("act_cfg_LocationUpdate", inputs).Start();

            Assert.Equal(ActCfg, run.Read("act_cfg.xml"));
            Assert.False(run.Has("act_cfg.original.xml"));
            // Only the missing-file case mentions the settings file name on standard output. In
            // both cases act_cfg stays as it was and no backup is made.
            Assert.Equal(settings == null, run.Output.Contains("act_cfg_LocationUpdateConfig.xml"));
        }

        [Fact]
        public void CharactersThatXmlForbidsAreDroppedBeforeParsing()
        {
            // U+0001 and U+001F are not allowed in XML 1.0 text. Once they are dropped, the
            // caption reads "Hard Drive" and gets both additions.
            var (editor, xml) = Update(DriveSettings, ActCfg.Replace("Hard Drive", "Hard\u0001 Drive\u001F"));

            Assert.True(editor.ActCfgUpdated);
            Assert.Equal("Hard Drive, Bay 2, Slot 4", Caption(xml, "drive0"));
        }

        [Fact]
        public void ClassNameWithBothQuoteKindsStillMatches()
        {
            // After decoding the entities, the class is it's "a" drive, which holds both the
            // apostrophe and the double quote. The same text goes into the settings and act_cfg,
            // and drive0 must still match.
            const string quoted = @"class=""it's &quot;a&quot; drive""";
            var (_, xml) = Update(DriveSettings.Replace(@"class=""Drive""", quoted), ActCfg.Replace(@"class=""Drive""", quoted));

            Assert.Equal("Hard Drive, Bay 2, Slot 4", Caption(xml, "drive0"));
        }
    }
}
