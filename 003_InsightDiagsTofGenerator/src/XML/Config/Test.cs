/*
 * Maps a Config <test> element: a name attribute plus one optional <parameterList> child, held as
 * an IncludeExcludeSection.
 */
using System;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.Config
{
  [Serializable]
  [XmlRootAttribute("test", Namespace = "")]
  public class Test
  {
    private string nameField;
    /// <summary>
    /// The constructor leaves this null, so it stays null when &lt;parameterList&gt; is absent and
    /// is omitted on output.
    /// </summary>
    private IncludeExcludeSection parameterListSection;
    [XmlAttributeAttribute("name")]
    public string Name { get => nameField; set => nameField = value; }
    [XmlElementAttribute("parameterList")]
    public IncludeExcludeSection ParameterListSection { get => parameterListSection; set => parameterListSection = value; }

    public Test()
    {
      Name = string.Empty;
    }
  }
}
