using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.XML.ActCfg
{
  [Serializable]
  [XmlRootAttribute("test", Namespace = "")]
  public class Test
  {
    private string nameField;

    private string captionField;

    private string descriptionField;

    /// <summary>
    /// The flags are Utility.BoolEnum values rather than bool, so the text written for each
    /// attribute comes from that enum's serialized names.
    /// </summary>
    private Utility.BoolEnum interactiveField;

    private Utility.BoolEnum requiresMediaField;

    private Utility.BoolEnum requiresEquipmentField;

    private Utility.BoolEnum quickField;

    private Utility.BoolEnum completeField;

    private Utility.BoolEnum requiresWindowField;

    private Utility.BoolEnum localOnlyField;

    private Utility.BoolEnum singleThreadField;

    private Utility.BoolEnum destructiveField;

    private Utility.BoolEnum romTestField;

    private Utility.BoolEnum fieldtestField;

    /// <summary>
    /// This backs parameterList below and stays the same list object unless the setter replaces it.
    /// </summary>
    private List<Parameter> parameterListField;

    [XmlAttributeAttribute("name")]
    public string Name { get => nameField; set => nameField = value; }

    [XmlAttributeAttribute("caption")]
    public string Caption { get => captionField; set => captionField = value; }

    [XmlAttributeAttribute("description")]
    public string Description { get => descriptionField; set => descriptionField = value; }

    [XmlAttributeAttribute("interactive")]
    public Utility.BoolEnum Interactive { get => interactiveField; set => interactiveField = value; }

    [XmlAttributeAttribute("requiresMedia")]
    public Utility.BoolEnum RequiresMedia { get => requiresMediaField; set => requiresMediaField = value; }

    [XmlAttributeAttribute("requiresEquipment")]
    public Utility.BoolEnum RequiresEquipment { get => requiresEquipmentField; set => requiresEquipmentField = value; }

    [XmlAttributeAttribute("quick")]
    public Utility.BoolEnum Quick { get => quickField; set => quickField = value; }

    [XmlAttributeAttribute("complete")]
    public Utility.BoolEnum Complete { get => completeField; set => completeField = value; }

    [XmlAttributeAttribute("requiresWindow")]
    public Utility.BoolEnum RequiresWindow { get => requiresWindowField; set => requiresWindowField = value; }

    [XmlAttributeAttribute("localOnly")]
    public Utility.BoolEnum LocalOnly { get => localOnlyField; set => localOnlyField = value; }

    [XmlAttributeAttribute("singleThread")]
    public Utility.BoolEnum SingleThread { get => singleThreadField; set => singleThreadField = value; }

    [XmlAttributeAttribute("destructive")]
    public Utility.BoolEnum Destructive { get => destructiveField; set => destructiveField = value; }

    [XmlAttributeAttribute("romTest")]
    public Utility.BoolEnum RomTest { get => romTestField; set => romTestField = value; }

    [XmlAttributeAttribute("fieldtest")]
    public Utility.BoolEnum Fieldtest { get => fieldtestField; set => fieldtestField = value; }

    [XmlElementAttribute("parameter")]
    public List<Parameter> parameterList { get => parameterListField; set => parameterListField = value; }

    public Test()
    {
      // The list is created first, so code that adds parameters to a new Test never meets a null
      // list.
      parameterList = new List<Parameter>();
      // These start empty rather than null because XmlSerializer drops null string attributes but
      // writes empty ones, so name, caption and description always appear in the output.
      this.Name = String.Empty;
      this.Caption = String.Empty;
      this.Description = String.Empty;
      // Every flag starts as False, so a <test> element that omits one of these attributes reads
      // back with that flag False.
      this.Interactive = Utility.BoolEnum.False;
      this.RequiresMedia = Utility.BoolEnum.False;
      this.RequiresEquipment = Utility.BoolEnum.False;
      this.Quick = Utility.BoolEnum.False;
      this.Complete = Utility.BoolEnum.False;
      this.RequiresWindow = Utility.BoolEnum.False;
      this.LocalOnly = Utility.BoolEnum.False;
      this.SingleThread = Utility.BoolEnum.False;
      this.Destructive = Utility.BoolEnum.False;
      this.RomTest = Utility.BoolEnum.False;
      this.Fieldtest = Utility.BoolEnum.False;

    }
  }
}
