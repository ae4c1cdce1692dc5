using System.Xml.Serialization;

namespace ConfigVerifyTofGenerator.XML.ConfigVerifyOutput
{
    /// <summary>
    /// The verification run's result file, cfgveroutput.xml: a diagOutput element whose version,
    /// result and errorCode attributes give the test revision, "passed" or "failed", and the
    /// error code of a failed run. A missing attribute reads as an empty string.
    /// </summary>
    [XmlRoot("diagOutput", Namespace = "")]
    public class Root
    {
        [XmlAttribute("version")]
        public string Version { get; set; }

        [XmlAttribute("result")]
        public string Result { get; set; }

        [XmlAttribute("errorCode")]
        public string ErrorCode { get; set; }

        public Root()
        {
            Version = string.Empty;
            Result = string.Empty;
            ErrorCode = string.Empty;
        }
    }
}
