/*
 * Maps a "property" XML element's attributes onto strings and two BoolEnum flags. DeepClone lets
 * callers rename a copy without touching the deserialized original.
 */
using System;
using System.Xml.Serialization;


namespace InsightDiagsTofGenerator.XML.ActCfg
{
    [Serializable]
    [XmlRoot("property", Namespace = "")]
    public class Property
    {
        public Property()
        {
            this.Name = string.Empty;
            this.Caption = string.Empty;
            this.Value = string.Empty;
            this.Raw = string.Empty;
            this.TechDetail = Utility.BoolEnum.False;
            this.HexData = Utility.BoolEnum.False;
            this.Description = string.Empty;
        }

        /// <summary>
        /// Copies each serialized member into a new Property.
        /// Structure.AllPropertiesIncludingChildren renames the clone, so the original's Name in
        /// propertyList stays as read. A member added to Property later must also be copied here,
        /// or clones will carry only its constructor default.
        /// </summary>
        public Property DeepClone()
        {
            Property CloneProperty;
            CloneProperty = new Property() { Name = this.Name, Caption = this.Caption, Value = this.Value, Raw = this.Raw, TechDetail = this.TechDetail, HexData = this.HexData, Description = this.Description };
            return CloneProperty;
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }

        [XmlAttribute("raw")]
        public string Raw { get; set; }

        [XmlAttribute("techDetail")]
        public Utility.BoolEnum TechDetail { get; set; }

        [XmlAttribute("hexData")]
        public Utility.BoolEnum HexData { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

    }
}
