/*
 * Maps one errorLogRecord element for XmlSerializer: four string attributes naming the component,
 * device, test and test caption, plus one nested error element.
 */
using System;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.ErrorLog
{
    [Serializable()]
    [XmlRoot("errorLogRecord", Namespace = "")]
    public class ErrorLogRecord
    {
        //Attributes
        private string m_Component;
        private string m_Device;
        private string m_Test;
        private string m_TestCaption;

        //Elements
        private Error m_Error;

        [XmlAttribute("component")]
        public string Component
        {
            get { return m_Component; }
            set { m_Component = value; }
        }
        [XmlAttribute("device")]
        public string Device
        {
            get { return m_Device; }
            set { m_Device = value; }
        }
        [XmlAttribute("test")]
        public string Test
        {
            get { return m_Test; }
            set { m_Test = value; }
        }
        [XmlAttribute("testCaption")]
        public string TestCaption
        {
            get { return m_TestCaption; }
            set { m_TestCaption = value; }
        }

        /// <summary>
        /// The constructor does not set this, so it stays null when no error child is present, and
        /// XmlSerializer writes no error element for a null value.
        /// </summary>
        [XmlElement("error")]
        public Error ErrorSection
        {
            get { return m_Error; }
            set { m_Error = value; }
        }

        public ErrorLogRecord()
        {
            // Empty rather than null, so serializing a fresh record still writes each attribute
            // with an empty value.
            Component = string.Empty;
            Device = string.Empty;
            Test = string.Empty;
            TestCaption = string.Empty;
        }
    }
}
