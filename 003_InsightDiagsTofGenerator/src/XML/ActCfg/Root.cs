/*
 * Top-level object for a "diagOutput" XML document. It holds report attributes such as type,
 * language, time stamp, product name and build details, plus a list of category elements.
 * AllDevices gathers the devices of every category into one flat list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace InsightDiagsTofGenerator.XML.ActCfg
{
    [Serializable]
    [XmlRoot("diagOutput", Namespace = "")]
    public class Root
    {
        public Root()
        {
            this.categoryList = new List<Category>();
            this.Type = String.Empty;
            this.language = string.Empty;
            this.TimeStamp = string.Empty;
            this.TimeStampCaption = string.Empty;
            this.ProductName = string.Empty;
            this.BuildVersion = string.Empty;
            this.BuildDate = string.Empty;
            this.EnableDiagnosisTab = Utility.BoolEnum.False;
        }

        /// <summary>
        /// Builds a new list on each call by concatenating each category's deviceList in category
        /// order. Changing the returned list does not change any category. Example: categories
        /// holding [D1, D2] and [D3] give [D1, D2, D3]; a category with an empty list adds nothing.
        /// </summary>
        public List<Device> AllDevices
        {
            get
            {
                IEnumerable<List<Device>> DeviceLists = this.categoryList.Select(cat => cat.deviceList);
                List<Device> RetVal = DeviceLists.SelectMany(x => x).ToList();
                return RetVal;
            }
        }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("language")]
        public string language { get; set; }

        [XmlAttribute("timeStamp")]
        public string TimeStamp { get; set; }

        [XmlAttribute("timeStampCaption")]
        public string TimeStampCaption { get; set; }

        [XmlAttribute("productName")]
        public string ProductName { get; set; }

        [XmlAttribute("buildVersion")]
        public string BuildVersion { get; set; }

        [XmlAttribute("buildDate")]
        public string BuildDate { get; set; }

        [XmlAttribute("enableDiagnosisTab")]
        public Utility.BoolEnum EnableDiagnosisTab { get; set; }

        [XmlElement("category")]
        public List<Category> categoryList { get; set; }

    }
}
