/*
 * One property element's name and value attributes. Either one reads as an empty string when the
 * attribute is absent, not null.
 */
using System.Xml.Serialization;

namespace ConfigVerifyTofGenerator.XML.ActCfg
{
    [XmlRoot("property", Namespace = "")]
    public class Property
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }

        public Property()
        {
            Name = string.Empty;
            Value = string.Empty;
        }
    }
}
