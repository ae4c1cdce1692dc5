/*
 * Maps a <device> element with a class attribute and optional <always> and <onError> children.
 */
using System;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.Config
{
  [Serializable]
  [XmlRootAttribute("device", Namespace = "")]
  public class Device
  {
    private string classField;
    /// <summary>
    /// The constructor does not set Always or OnError, so each stays null when the input lacks that
    /// element, and a null one is left out when writing; check for null before use.
    /// </summary>
    private Always alwaysField;
    private OnError onErrorField;
    [XmlAttributeAttribute("class")]
    public string Class { get => classField; set => classField = value; }
    [XmlElementAttribute("always")]
    public Always Always { get => alwaysField; set => alwaysField = value; }
    [XmlElementAttribute("onError")]
    public OnError OnError { get => onErrorField; set => onErrorField = value; }

    public Device()
    {
      Class = string.Empty;
    }
  }
}
