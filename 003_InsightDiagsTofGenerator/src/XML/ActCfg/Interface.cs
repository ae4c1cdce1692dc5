/*
 * Maps an "interface" XML element's name and role attributes onto strings, which stay empty when
 * an attribute is absent.
 */
using System;
using System.Xml.Serialization;


namespace InsightDiagsTofGenerator.XML.ActCfg
{
    [Serializable]
    [XmlRoot("interface", Namespace = "")]
    public class Interface
    {
        public Interface()
        {
            this.Name = string.Empty;
            this.Role = string.Empty;
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("role")]
        public string Role { get; set; }
    }
}
