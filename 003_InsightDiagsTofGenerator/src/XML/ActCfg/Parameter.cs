/*
 * Maps a "parameter" XML element: name, caption, description, type, limit and default-value
 * attributes plus repeated TextItem children. The constructor starts all of these empty, so absent
 * attributes read as empty strings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace InsightDiagsTofGenerator.XML.ActCfg
{
    [Serializable]
    [XmlRoot("parameter", Namespace = "")]
    public class Parameter
    {
        public Parameter()
        {
            this.TextItemList = new List<TextItem>();
            this.Name = string.Empty;
            this.Caption = string.Empty;
            this.Description = string.Empty;
            this.Type = string.Empty;
            this.Minimum = string.Empty;
            this.Maximum = string.Empty;
            this.DefaultValue = string.Empty;
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// Min, max and default are kept as the raw attribute strings. Nothing here parses them as
        /// numbers or checks that min is not above max.
        /// </summary>
        [XmlAttribute("min")]
        public string Minimum { get; set; }

        [XmlAttribute("max")]
        public string Maximum { get; set; }

        [XmlAttribute("defaultValue")]
        public string DefaultValue { get; set; }

        /// <summary>
        /// XML names are case-sensitive, so only children spelled exactly "TextItem" are collected,
        /// unlike the lower-case names used elsewhere.
        /// </summary>
        [XmlElement("TextItem")]
        public List<TextItem> TextItemList { get; set; }
    }
}
