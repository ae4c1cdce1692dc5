/*
 * Per-test information block in which TestID is written as an attribute. Each list item becomes
 * its own AdditionalInformation or TableInformation element, with no wrapping list element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.TOFEngine
{
  [Serializable]
  public class Information
  {
    private string _sTestId;
    [XmlAttribute("TestID")]
    public string TestID { get { return _sTestId; } set { _sTestId = value; } }

    private List<Parameter> _sAdditionalInfoList;
    [XmlElement("AdditionalInformation")]
    public List<Parameter> AdditionalInfoList { get { return _sAdditionalInfoList; } set { _sAdditionalInfoList = value; } }

    private List<TableData> _sTableInfoList;
    [XmlElement("TableInformation")]
    public List<TableData> TableInfoList { get { return _sTableInfoList; } set { _sTableInfoList = value; } }

    public Information()
    {
      TestID = string.Empty;
      AdditionalInfoList = new List<Parameter>();
      TableInfoList = new List<TableData>();
    }

    /// <summary>
    /// The copy shares the source's list instances, so adding to or removing from a list through
    /// one object is seen through the other.
    /// </summary>
    public Information(Information information)
    {
      TestID = information.TestID;
      AdditionalInfoList = information.AdditionalInfoList;
      TableInfoList = information.TableInfoList;
    }
  }
}
