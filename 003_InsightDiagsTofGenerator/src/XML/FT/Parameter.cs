using System;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.FT
{
  [Serializable]
  [XmlRootAttribute("parameter", Namespace = "")]
  public class Parameter
  {
    private string nameField;
    private string typeField;
    private string valueField;
    private string hintField;
    private string captionField;

    [XmlAttributeAttribute("name")]
    public string Name { get => nameField; set => nameField = value; }

    [XmlAttributeAttribute("type")]
    public string Type { get => typeField; set => typeField = value; }

    [XmlAttributeAttribute("value")]
    public string Value { get => valueField; set => valueField = value; }

    [XmlAttributeAttribute("hint")]
    public string Hint { get => hintField; set => hintField = value; }

    [XmlAttributeAttribute("caption")]
    public string Caption { get => captionField; set => captionField = value; }

    public Parameter()
    {
      // Each starts empty, so a parameter with only name set still writes all five attributes,
      // with the unset ones as empty strings, and an absent attribute reads back as empty rather
      // than null.
      Name = String.Empty;
      Type = String.Empty;
      Value = String.Empty;
      Hint = string.Empty;
      Caption = String.Empty;
    }
  }
}
