/*
 * Maps a "structure" XML element, which can nest further structures and properties, into a tree.
 * After deserializing, PopulateStructureParentForList sets ParentStructure on each nested
 * structure; XmlIgnore keeps that back-link out of the XML. StructurePrefixForProperty climbs
 * those links to build a name prefix from the whole ancestor chain. AllPropertiesIncludingChildren
 * applies that prefix to clones of every property in the subtree.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;


namespace InsightDiagsTofGenerator.XML.ActCfg
{
    [Serializable]
    [XmlRoot("structure", Namespace = "")]
    public class Structure
    {
        public Structure()
        {
            this.structureList = new List<Structure>();
            this.propertyList = new List<Property>();
            this.Name = string.Empty;
            this.Caption = string.Empty;
            this.Description = string.Empty;
            this.Class = string.Empty;
            this.Value = string.Empty;
            this.Diagnosable = Utility.BoolEnum.False;
            this.Component = string.Empty;
            this.TechDetail = Utility.BoolEnum.False;
            this.Category = string.Empty;
            this.RefNum = string.Empty;
            // Type is a uint, so XmlSerializer must parse the "type" attribute as an unsigned
            // integer; a negative or non-numeric value makes deserialization fail, and an absent
            // attribute leaves 0.
            this.Type = 0;
            this.Handle = string.Empty;
            this.ArrayHandle = string.Empty;
        }

        /// <summary>
        /// Walks depth-first, giving each child its parent before recursing so grandchildren see a
        /// complete chain. This structure's own ParentStructure is not set here. Repeating the call
        /// reassigns the same references, so it is harmless.
        /// </summary>
        public void PopulateStructureParentForList()
        {
            foreach (var ThisChildStructure in this.structureList)
            {
                ThisChildStructure.ParentStructure = this;
                ThisChildStructure.PopulateStructureParentForList();
            }
        }

        /// <summary>
        /// Collects in pre-order: this structure's properties first, then each child subtree in
        /// list order. Each get creates fresh clones, so renaming never alters propertyList.
        /// Example, with parents populated: structure "S" holding "P", and child "C" holding "Q",
        /// gives "st_S_P", "st_S_st_C_Q".
        /// </summary>
        public List<Property> AllPropertiesIncludingChildren
        {
            get
            {
                List<Property> RetVal = new List<Property>();
                foreach (Property ThisProperty in this.propertyList)
                {
                    RetVal.Add(ThisProperty.DeepClone());
                    // Update property name to reflect structure it belongs to
                    RetVal[RetVal.Count - 1].Name = this.StructurePrefixForProperty + "_" + ThisProperty.Name;
                }

                foreach (Structure ThisChildStructure in this.structureList)
                {
                    RetVal.AddRange(ThisChildStructure.AllPropertiesIncludingChildren);
                }

                return RetVal;
            }
        }

        /// <summary>
        /// Recursively puts the parent's full prefix in front of "st_" + Name, so a structure at
        /// depth n yields n "st_" segments joined by "_". With no parent the result is just "st_" +
        /// Name, and an empty Name gives "st_". Example: "C" under "S" gives "st_S_st_C".
        /// </summary>
        public string StructurePrefixForProperty
        {
            get
            {
                StringBuilder RetVal = new StringBuilder("st_" + this.Name);
                if (this.ParentStructure != null)
                {
                    RetVal = new StringBuilder(this.ParentStructure.StructurePrefixForProperty + "_" + RetVal);
                }

                return RetVal.ToString();
            }
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("class")]
        public string Class { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }

        [XmlAttribute("diagnosable")]
        public Utility.BoolEnum Diagnosable { get; set; }

        [XmlAttribute("component")]
        public string Component { get; set; }

        [XmlAttribute("techDetail")]
        public Utility.BoolEnum TechDetail { get; set; }

        [XmlAttribute("category")]
        public string Category { get; set; }

        [XmlAttribute("refnum")]
        public string RefNum { get; set; }

        [XmlAttribute("type")]
        public uint Type { get; set; }

        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("arrayHandle")]
        public string ArrayHandle { get; set; }

        [XmlElement("structure")]
        public List<Structure> structureList { get; set; }

        [XmlElement("property")]
        public List<Property> propertyList { get; set; }

        // Current (eventual) Parent Structure Reference; not written back, as it would form a cycle
        [XmlIgnore]
        public Structure ParentStructure { get; set; }
    }
}
