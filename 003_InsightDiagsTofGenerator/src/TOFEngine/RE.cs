/*
 * Wraps a list of parameters written as repeated RD elements; the copy constructor reuses the same
 * list instance.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.TOFEngine
{
  public class RE
  {
    private List<Parameter> _sRdInfo;
    [XmlElement("RD")]
    public List<Parameter> RDInfo { get { return _sRdInfo; } set { _sRdInfo = value; } }

    public RE()
    {
      RDInfo = new List<Parameter>();
    }

    public RE(RE rdInfo)
    {
      RDInfo = rdInfo.RDInfo;
    }
  }
}
