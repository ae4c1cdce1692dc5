/*
 * Maps a "device" XML element onto an object through XmlSerializer attributes. Scalar attributes
 * become strings or BoolEnum values. Repeated error, warning, property, structure, interface and
 * test children become lists. The constructor starts every string empty and every list non-null,
 * so attributes or children missing from the XML leave those defaults. Call
 * PopulateStructureListParent after deserializing and before reading
 * AllPropertiesIncludingStructures, so that nested structure properties get their full ancestor
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace InsightDiagsTofGenerator.XML.ActCfg
{
    [Serializable]
    [XmlRoot("device", Namespace = "")]
    public class Device
    {
        public Device()
        {
            this.warningList = new List<Warning>();
            this.errorList = new List<Error>();
            this.propertyList = new List<Property>();
            this.structureList = new List<Structure>();
            this.interfaceList = new List<Interface>();
            this.testList = new List<Test>();
            this.Name = string.Empty;
            this.Class = string.Empty;
            this.Caption = string.Empty;
            this.Description = string.Empty;
            this.Category = string.Empty;
            this.Diagnosable = Utility.BoolEnum.False;
            this.Component = string.Empty;
            this.Type = string.Empty;
            this.Value = string.Empty;
        }

        /// <summary>
        /// Returns a new list on each call. The device's own properties come first, as the same
        /// instances and unrenamed. After them come, structure by structure, the renamed clones
        /// gathered from each structure's subtree. Example: own property "A" plus structure "S"
        /// holding "B" gives "A", "st_S_B".
        /// </summary>
        public List<Property> AllPropertiesIncludingStructures
        {
            get
            {
                List<Property> RetVal = new List<Property>();
                RetVal.AddRange(this.propertyList);

                foreach (Structure ThisStructure in this.structureList)
                {
                    RetVal.AddRange(ThisStructure.AllPropertiesIncludingChildren);
                }
                return RetVal;
            }
        }

        /// <summary>
        /// Links each nested structure to its parent, recursively. Top-level structures are not
        /// given a parent here. Without this call, property "B" in child "C" of "S" is named
        /// "st_C_B" rather than "st_S_st_C_B".
        /// </summary>
        public void PopulateStructureListParent()
        {
            foreach (Structure ThisStructure in this.structureList)
            {
                ThisStructure.PopulateStructureParentForList();
            }
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("class")]
        public string Class { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("category")]
        public string Category { get; set; }

        [XmlAttribute("diagnosable")]
        public Utility.BoolEnum Diagnosable { get; set; }

        [XmlAttribute("component")]
        public string Component { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }

        /// <summary>
        /// With XmlElement on a list, each direct &lt;error&gt; child is one entry and no wrapping
        /// element is expected; the other lists below work the same way.
        /// </summary>
        [XmlElement("error")]
        public List<Error> errorList { get; set; }

        [XmlElement("warning")]
        public List<Warning> warningList { get; set; }

        [XmlElement("property")]
        public List<Property> propertyList { get; set; }

        [XmlElement("structure")]
        public List<Structure> structureList { get; set; }

        [XmlElement("interface")]
        public List<Interface> interfaceList { get; set; }

        [XmlElement("test")]
        public List<Test> testList { get; set; }

    }
}
