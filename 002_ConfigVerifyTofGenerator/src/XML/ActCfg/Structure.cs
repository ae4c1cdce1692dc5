/*
 * XML-serializable structure element: a name attribute and its direct property children. Both
 * start empty, so an element without them still yields usable values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ConfigVerifyTofGenerator.XML.ActCfg
{
    [XmlRoot("structure", Namespace = "")]
    public class Structure
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlElement("property")]
        public List<Property> propertyList { get; set; }

        public Structure()
        {
            Name = string.Empty;
            propertyList = new List<Property>();
        }
    }
}
