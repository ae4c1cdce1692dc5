/*
 * Maps an element that has only a name attribute; as a document root it is <property>, but the
 * XmlElement name on any containing property takes precedence.
 */
using System;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.Config
{
  [Serializable]
  [XmlRootAttribute("property", Namespace = "")]
  public class TagWithName
  {
    private string nameField;
    [XmlAttributeAttribute("name")]
    public string Name { get => nameField; set => nameField = value; }
    public TagWithName()
    {
      Name = string.Empty;
    }
  }
}
