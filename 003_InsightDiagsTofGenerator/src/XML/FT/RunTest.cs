/*
 * Maps a runTest XML element with an empty namespace onto a class for XmlSerializer. Each setting
 * is an attribute of that element, and each repeated parameter child becomes one list entry. The
 * constructor sets defaults, which XmlSerializer keeps for any attribute missing from the input.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using static InsightDiagsTofGenerator.Utility;

namespace InsightDiagsTofGenerator.XML.FT
{
    [System.Serializable]
    [XmlRoot("runTest", Namespace = "")]
    public class RunTest
    {
        [XmlAttribute("deployAll")]
        public BoolEnum DeployAll { get; set; }

        [XmlAttribute("test")]
        public string Test { get; set; }

        [XmlAttribute("selected")]
        public BoolEnum Selected { get; set; }

        [XmlAttribute("singleThread")]
        public BoolEnum SingleThread { get; set; }

        [XmlAttribute("required")]
        public BoolEnum Required { get; set; }

        [XmlAttribute("disabled")]
        public BoolEnum Disabled { get; set; }

        [XmlAttribute("hint")]
        public string Hint { get; set; }

        [XmlAttribute("device")]
        public string Device { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("component")]
        public string Component { get; set; }

        [XmlAttribute("tcLoadFilename")]
        public string TcLoadFilename { get; set; }

        [XmlAttribute("retries")]
        public uint Retries { get; set; }

        [XmlAttribute("ignoreFile")]
        public string IgnoreFile { get; set; }

        /// <summary>
        /// Typed as BoolEnum2, unlike the other flags, which use BoolEnum.
        /// </summary>
        [XmlAttribute("enabled")]
        public BoolEnum2 Enabled { get; set; }

        /// <summary>
        /// XmlElement on a list puts each parameter child directly under runTest, with no wrapping
        /// element.
        /// </summary>
        [XmlElement("parameter")]
        public List<Parameter> parameterList { get; set; }

        public RunTest()
        {
            // An empty list keeps parameterList non-null when the input has no parameter elements.
            parameterList = new List<Parameter>();
            DeployAll = BoolEnum.False;
            // Empty strings, unlike null, are still written out as attributes with no value when
            // serialized.
            Test = string.Empty;
            Selected = BoolEnum.False;
            SingleThread = BoolEnum.False;
            Required = BoolEnum.False;
            Disabled = BoolEnum.False;
            Hint = string.Empty;
            Device = string.Empty;
            Caption = string.Empty;
            Component = string.Empty;
            TcLoadFilename = string.Empty;
            Retries = 0;
            IgnoreFile = string.Empty;
            Enabled = BoolEnum2.False;
        }
    }
}
