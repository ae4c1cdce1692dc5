/*
 * Maps a <repairAction> element whose whole content is its text, which is read into and written
 * from Text; it starts empty.
 */
using System;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.ErrorLog
{
  [Serializable]
  [XmlRootAttribute("repairAction", Namespace = "")]
  public class RepairAction
  {
    private string textField;

    [XmlTextAttribute()]
    public string Text { get => textField; set => textField = value; }

    public RepairAction()
    {
      Text = String.Empty;
    }
  }
}
