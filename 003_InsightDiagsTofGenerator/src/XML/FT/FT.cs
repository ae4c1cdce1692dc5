/*
 * Maps a startProcess document for XmlSerializer: the root wraps one diagRun element, which
 * carries job caption and product strings, three BoolEnum flags and a list of repeated runTest
 * children. DiagRun's constructor supplies empty strings, False flags and an empty list, so absent
 * attributes or children keep those values after deserialization.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using static InsightDiagsTofGenerator.Utility;

namespace InsightDiagsTofGenerator.XML.FT
{
    [Serializable()]
    [XmlRoot("diagRun", Namespace = "")]
    public class DiagRun
    {
        private string m_JobCaption;
        private string m_Product;
        private BoolEnum m_QualifyTests;
        private BoolEnum m_StopOnError;
        private BoolEnum m_Interactive;

        private List<RunTest> m_RunTestList;

        [XmlAttribute("jobCaption")]
        public string JobCaption
        {
            get { return m_JobCaption; }
            set { m_JobCaption = value; }
        }
        [XmlAttribute("product")]
        public string Product
        {
            get { return m_Product; }
            set { m_Product = value; }
        }
        /// <summary>
        /// Unlike its sibling attributes, this name starts with a capital Q, and XML names are
        /// case-sensitive, so a lowercase qualifyTests attribute would not bind and the default
        /// would remain.
        /// </summary>
        [XmlAttribute("QualifyTests")]
        public BoolEnum QualifyTests
        {
            get { return m_QualifyTests; }
            set { m_QualifyTests = value; }
        }
        [XmlAttribute("stopOnError")]
        public BoolEnum StopOnError
        {
            get { return m_StopOnError; }
            set { m_StopOnError = value; }
        }
        [XmlAttribute("interactive")]
        public BoolEnum Interactive
        {
            get { return m_Interactive; }
            set { m_Interactive = value; }
        }

        [XmlElement("runTest")]
        public List<RunTest> runTestList
        {
            get { return m_RunTestList; }
            set { m_RunTestList = value; }
        }
        public DiagRun()
        {
            runTestList = new List<RunTest>();
            JobCaption = string.Empty;
            Product = string.Empty;
            QualifyTests = BoolEnum.False;
            StopOnError = BoolEnum.False;
            Interactive = BoolEnum.False;
        }
    }

    [Serializable()]
    [XmlRoot("startProcess", Namespace = "")]
    public class Root
    {
        /// <summary>
        /// Root has no constructor that sets this, so diagRun is null when the document lacks that
        /// element.
        /// </summary>
        private DiagRun m_Run;
        [XmlElement("diagRun")]
        public DiagRun diagRun
        {
            get { return m_Run; }
            set { m_Run = value; }
        }
    }
}
