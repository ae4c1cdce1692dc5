/*
 * Maps the config XML document to objects for XmlSerializer: a config root holds repeated device
 * and test elements, and the always, onError and include/exclude shapes each carry one BoolEnum
 * attribute plus a list of repeated TagWithName children. Each constructor fills in defaults, so
 * after deserialization an absent attribute keeps BoolEnum.False and an absent child list stays
 * empty rather than null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using static InsightDiagsTofGenerator.Utility;

namespace InsightDiagsTofGenerator.XML.Config
{

    [Serializable()]
    [XmlRoot("always", Namespace = "")]
    public class Always
    {
        //Attributes
        private BoolEnum m_All;

        //Elements
        private List<TagWithName> m_PropertyList;

        [XmlAttribute("all")]
        public BoolEnum All
        {
            get { return m_All; }
            set { m_All = value; }
        }

        /// <summary>
        /// XmlElement on a List maps each sibling property element to one item with no wrapping
        /// element, so an always element with two property children gives a list of two.
        /// </summary>
        [XmlElement("property")]
        public List<TagWithName> propertyList
        {
            get { return m_PropertyList; }
            set { m_PropertyList = value; }
        }
        public Always()
        {
            // Defaulting here means an always element with no all attribute reads back as False.
            All = BoolEnum.False;
            propertyList = new List<TagWithName>();
        }
    }


    [Serializable()]
    public class IncludeExcludeSection
    {
        //Attributes
        private BoolEnum m_Exclude;

        //Elements
        private List<TagWithName> m_ParameterList;

        [XmlAttribute("exclude")]
        public BoolEnum Exclude
        {
            get { return m_Exclude; }
            set { m_Exclude = value; }
        }

        /// <summary>
        /// Same unwrapped mapping as in Always: each parameter child becomes one TagWithName in
        /// parameterList.
        /// </summary>
        [XmlElement("parameter")]
        public List<TagWithName> parameterList
        {
            get { return m_ParameterList; }
            set { m_ParameterList = value; }
        }

        public IncludeExcludeSection()
        {
            Exclude = BoolEnum.False;
            parameterList = new List<TagWithName>();
        }
    }

    [Serializable()]
    [XmlRoot("onError", Namespace = "")]
    public class OnError
    {
        //Attributes
        private BoolEnum m_All;

        //Elements
        private List<TagWithName> m_PropertyList;

        [XmlAttribute("all")]
        public BoolEnum All
        {
            get { return m_All; }
            set { m_All = value; }
        }

        [XmlElement("property")]
        public List<TagWithName> propertyList
        {
            get { return m_PropertyList; }
            set { m_PropertyList = value; }
        }
        public OnError()
        {
            All = BoolEnum.False;
            propertyList = new List<TagWithName>();
        }
    }

    [Serializable()]
    [XmlRoot("config", Namespace = "")]
    public class Root
    {
        private List<Device> m_DeviceList;
        private List<Test> m_TestList;

        [XmlElement("device")]
        public List<Device> deviceList
        {
            get { return m_DeviceList; }
            set { m_DeviceList = value; }
        }

        [XmlElement("test")]
        public List<Test> testList
        {
            get { return m_TestList; }
            set { m_TestList = value; }
        }

        public Root()
        {
            deviceList = new List<Device>();
            testList = new List<Test>();
        }
    }

}
