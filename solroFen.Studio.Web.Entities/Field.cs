/*
 * Models one field of a form section. It is bound to a ComplexAttribute and has a control type, a
 * width (default 6), help text and a colour attribute. Its form is reached through its section.
 * The icon is derived from the control type or the attribute, and the Attribute and ControlType
 * setters re-announce Icon whenever they change it.
 */
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Entities.Properties;

namespace solroFen.Studio.Web.Entities
{
  public class Field : WebWorkflowItem, IReferencePickerSource
  {
    private ComplexAttribute _attribute;
    private ControlType _controlType;
    private int _width = 6;
    private string _helpText = string.Empty;
    private ComplexAttribute _colorAttribute;


    public Field(Section section)
      : base(section.Workflow)
    {
      Section = section;
    }


    public Section Section { get; set; }
    /// <summary>
    /// Follows Section, so it throws if Section has been set to null.
    /// </summary>
    public Form Form => Section.Form;
    /// <summary>
    /// A default ControlType uses the attribute's icon; any other value uses the HasIconAttribute
    /// on that enum member. If either lookup gives null, "FieldIcon" is used, for example when no
    /// attribute is set.
    /// </summary>
    public override string Icon => (ControlType == default ? Attribute?.Icon : ControlType.GetAttributeOfType<HasIconAttribute>()?.Icon) ?? "FieldIcon";

    public ComplexAttribute Attribute
    {
      get => _attribute;
      set
      {
        // Icon is announced only when SetPersistentProperty reports a change, because Icon depends
        // on this value.
        if (SetPersistentProperty(ref _attribute, value))
          RaisePropertyChanged(nameof(Icon));
      }
    }

    public ControlType ControlType
    {
      get => _controlType;
      set
      {
        if (SetPersistentProperty(ref _controlType, value))
          RaisePropertyChanged(nameof(Icon));
      }
    }

    public int Width
    {
      get => _width;
      set => SetPersistentProperty(ref _width, value);
    }

    public string HelpText
    {
      get => _helpText;
      set => SetPersistentProperty(ref _helpText, value);
    }

    public ComplexAttribute ColorAttribute
    {
      get => _colorAttribute;
      set => SetPersistentProperty(ref _colorAttribute, value);
    }
    /// <summary>
    /// Explicit interface member that exposes the inherited CustomProperties collection to
    /// reference pickers.
    /// </summary>
    ObservableCollection<CustomProperty> IReferencePickerSource.CustomProperties => CustomProperties;
  }
}
