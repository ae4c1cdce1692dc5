/*
 * Maps an <error> entry: caption, time, errorCode and count as attributes, the message as inner
 * text, and an optional <repairAction> child.
 */
using System;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.ErrorLog
{
  [Serializable]
  [XmlRootAttribute("error", Namespace = "")]
  public class Error
  {
    private string captionField;
    /// <summary>
    /// Time is a plain string, so no date parsing or format check happens when reading or writing.
    /// </summary>
    private string timeField;
    private string errorCodeField;
    /// <summary>
    /// Count is unsigned, so a negative or non-numeric count attribute makes deserialization throw,
    /// and the default 0 is still written as count="0".
    /// </summary>
    private uint countField;
    private string textField;
    /// <summary>
    /// The constructor leaves this null, so no &lt;repairAction&gt; element is written unless one
    /// is assigned.
    /// </summary>
    private RepairAction repairActionSection;

    [XmlAttributeAttribute("caption")]
    public string Caption { get => captionField; set => captionField = value; }
    [XmlAttributeAttribute("time")]
    public string Time { get => timeField; set => timeField = value; }
    [XmlAttributeAttribute("errorCode")]
    public string ErrorCode { get => errorCodeField; set => errorCodeField = value; }
    [XmlAttributeAttribute("count")]
    public uint Count { get => countField; set => countField = value; }
    [XmlTextAttribute()]
    public string Text { get => textField; set => textField = value; }
    [XmlElementAttribute("repairAction")]
    public RepairAction RepairActionSection { get => repairActionSection; set => repairActionSection = value; }

    public Error()
    {
      Caption = String.Empty;
      Time = String.Empty;
      ErrorCode = String.Empty;
      Count = 0;
      Text = String.Empty;
    }
  }
}
