using System.Collections.Generic;
using System.Xml.Serialization;

namespace ConfigVerifyTofGenerator.XML.ActCfg
{
    /// <summary>
    /// Root of act_cfg.xml, read from the diagOutput element; only the chain of categories,
    /// structures and properties that the header is built from is read.
    /// </summary>
    [XmlRoot("diagOutput", Namespace = "")]
    public class Root
    {
        [XmlElement("category")]
        public List<Category> categoryList { get; set; }

        public Root()
        {
            categoryList = new List<Category>();
        }
    }
}
