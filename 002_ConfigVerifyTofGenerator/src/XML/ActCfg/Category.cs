/*
 * XML-serializable category element: a name attribute plus the structure elements directly under
 * it. Both default to empty, so a missing attribute or no children never reads as null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ConfigVerifyTofGenerator.XML.ActCfg
{
    [XmlRoot("category", Namespace = "")]
    public class Category
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlElement("structure")]
        public List<Structure> structureList { get; set; }

        public Category()
        {
            Name = string.Empty;
            structureList = new List<Structure>();
        }
    }
}
