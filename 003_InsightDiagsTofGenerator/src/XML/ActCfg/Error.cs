/*
 * Maps an "error" XML element: its caption and errorCode attributes, its text content as Text, and
 * an optional repairAction child.
 */
using System;
using System.Xml.Serialization;


namespace InsightDiagsTofGenerator.XML.ActCfg
{
    [Serializable]
    [XmlRoot("error", Namespace = "")]
    public class Error
    {
        public Error()
        {
            this.Caption = string.Empty;
            this.ErrorCode = string.Empty;
            this.Text = string.Empty;
        }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("errorCode")]
        public string ErrorCode { get; set; }

        [XmlText()]
        public string Text { get; set; }

        /// <summary>
        /// Stays null when the element has no repairAction child, since the constructor does not
        /// create one.
        /// </summary>
        [XmlElement("repairAction")]
        public RepairAction RepairActionSection { get; set; }
    }
}
