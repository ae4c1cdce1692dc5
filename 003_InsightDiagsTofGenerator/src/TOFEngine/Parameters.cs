/*
 * Holds a test's parameters, each written as a repeated Parameter element; the copy constructor
 * shares the source list rather than copying it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.TOFEngine
{
  public class Parameters
  {
    private List<Parameter> _sParameterList;
    [XmlElement("Parameter")]
    public List<Parameter> ParameterList { get { return _sParameterList; } set { _sParameterList = value; } }

    public Parameters()
    {
      ParameterList = new List<Parameter>();
    }

    public Parameters(Parameters parameters)
    {
      ParameterList = parameters.ParameterList;
    }
  }
}
