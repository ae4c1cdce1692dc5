/*
 * Maps the <diagOutput> document root: a type attribute plus any number of <errorLogRecord>
 * elements placed directly under it, one per list item, with no wrapper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.ErrorLog
{
  [Serializable]
  [XmlRootAttribute("diagOutput", Namespace = "")]
  public class Root
  {
    private string typeField;
    private List<ErrorLogRecord> errorLogRecordList;
    [XmlAttributeAttribute("type")]
    public string Type { get => typeField; set => typeField = value; }
    [XmlElementAttribute("errorLogRecord")]
    public List<ErrorLogRecord> ErrorLogRecordList { get => errorLogRecordList; set => errorLogRecordList = value; }

    public Root()
    {
      // The list is created here, so a new Root can be filled with Add without a null check.
      ErrorLogRecordList = new List<ErrorLogRecord>();
      Type = string.Empty;
    }
  }
}
