/*
 * Maps the diagOutput XML root element onto a class, holding its type attribute and each unwrapped
 * testLogRecord child in document order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.TestLog
{
    [Serializable]
    [XmlRoot("diagOutput", Namespace = "")]
    public class Root
    {
        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlElement("testLogRecord")]
        public List<TestLogRecord> TestLogRecordList { get; set; }

        public Root()
        {
            // Keeps the record list non-null even when no testLogRecord elements are read.
            TestLogRecordList = new List<TestLogRecord>();
            Type = string.Empty;
        }
    }
}
