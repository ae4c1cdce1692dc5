/*
 * Holds the text content of a "repairAction" element, empty by default; Error exposes it as
 * RepairActionSection.
 */
using System;
using System.Xml.Serialization;


namespace InsightDiagsTofGenerator.XML.ActCfg
{
    [Serializable]
    [XmlRoot("repairAction", Namespace = "")]
    public class RepairAction
    {
        public RepairAction()
        {
            this.Text = string.Empty;
        }

        [XmlText()]
        public string Text { get; set; }
    }
}
