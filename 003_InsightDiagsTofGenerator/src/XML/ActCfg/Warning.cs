/*
 * Maps a <warning> element whose caption and errorCode are attributes and whose inner text is the
 * message.
 */
using System;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.ActCfg
{
  [Serializable]
  [XmlRootAttribute("warning", Namespace = "")]
  public class Warning
  {
    private string captionField;
    private string errorCodeField;
    private string textField;
    [System.Xml.Serialization.XmlAttributeAttribute("caption")]
    public string Caption { get => captionField; set => captionField = value; }
    [System.Xml.Serialization.XmlAttributeAttribute("errorCode")]
    public string ErrorCode { get => errorCodeField; set => errorCodeField = value; }
    /// <summary>
    /// XmlText makes this the element's character content, so &lt;warning caption="c"
    /// errorCode="e"&gt;text&lt;/warning&gt; reads back with Text set to "text".
    /// </summary>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Text { get => textField; set => textField = value; }

    public Warning()
    {
      Caption = String.Empty;
      ErrorCode = string.Empty;
      Text = string.Empty;
    }
  }
}
