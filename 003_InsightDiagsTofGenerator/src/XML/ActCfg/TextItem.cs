/*
 * Maps an element that carries name, caption and description attributes; when it is the document
 * root the element is <TextItem>, spelled with capitals unlike the other root names.
 */
using System;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.ActCfg
{
  [Serializable]
  [XmlRootAttribute("TextItem", Namespace = "")]
  public class TextItem
  {
    private string nameField;
    private string captionField;
    private string descriptionField;
    [System.Xml.Serialization.XmlAttributeAttribute("name")]
    public string Name { get => nameField; set => nameField = value; }

    [System.Xml.Serialization.XmlAttributeAttribute("caption")]
    public string Caption { get => captionField; set => captionField = value; }
    [System.Xml.Serialization.XmlAttributeAttribute("description")]
    public string Description { get => descriptionField; set => descriptionField = value; }

    public TextItem()
    {
      // All three start empty, so they are written as empty attributes instead of being dropped.
      Name = string.Empty;
      Caption = string.Empty;
      Description = string.Empty;
    }
  }
}
