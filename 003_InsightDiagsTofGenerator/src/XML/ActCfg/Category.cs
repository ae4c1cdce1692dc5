/*
 * Maps a category XML element, read or written with XmlSerializer, onto an object: name and
 * caption attributes become strings, and repeated error, warning, structure and device child
 * elements fill four lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.ActCfg
{

    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot("category", Namespace = "")]
    public class Category
    {

        [System.Xml.Serialization.XmlAttributeAttribute("name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("caption")]
        public string Caption { get; set; }

        /// <summary>
        /// Without a wrapper element, each error child sits directly under category and adds one
        /// entry here; warning, structure and device work the same way.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("error")]
        public List<Error> errorList { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("warning")]
        public List<Warning> warningList { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("structure")]
        public List<Structure> structureList { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("device")]
        public List<Device> deviceList { get; set; }

        public Category()
        {
            // Lists start empty, so a category with none of these children still yields iterable
            // lists.
            this.errorList = new List<Error>();
            this.warningList = new List<Warning>();
            this.structureList = new List<Structure>();
            this.deviceList = new List<Device>();
            // Missing name or caption attributes leave these empty strings.
            this.Name = string.Empty;
            this.Caption = string.Empty;
        }
    }
}
