using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Properties;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Edge;

/// <summary>
/// View model of an edge. <see cref="Start"/> and <see cref="End"/> are relative to the edge's
/// position and never negative, so the edge's box is the rectangle between them. An attached start
/// sits on the middle of the right side of its item's root, an attached end on the middle of the
/// left side; a free end keeps its point. Attaching and detaching go through the edge manager.
/// </summary>
public class WebEdgeViewModel : WebWorkflowItemViewModel<WebEdge>, IEdgeViewModel
{
    private readonly IWebEdgeManager _manager;
    private Point _start;
    private Point _end;

    public WebEdgeViewModel(WebWorkflowEditorViewModel editor, WebEdge model, IWebEdgeManager manager)
        : base(editor, model)
    {
        _manager = manager;
        _start = new Point(model.Start.X, model.Start.Y);
        _end = new Point(model.End.X, model.End.Y);

        DisplayMode = new EnumViewModel<DisplayMode>(m => new EnumItem<DisplayMode>
        {
            Value = m,
            Description = EnumValueDisplayNames.ResourceManager.GetString(m.GetDeclaredName()) ?? m.ToString()
        });
        DisplayMode.SelectedItem = DisplayMode.Items.FirstOrDefault(i => i.Value == model.DisplayMode);
        PropertyChangedEventManager.AddHandler(DisplayMode, DisplayMode_SelectedItemChanged, nameof(EnumViewModel<DisplayMode>.SelectedItem));
    }

    public override string TypeName => Translations.Edge;

    public override string Icon => "EdgeIcon";

    /// <summary>
    /// Edges are drawn above the items they join.
    /// </summary>
    public override int ZIndex => 1;

    public override bool IsEdgeSource => false;

    public override bool IsEdgeTarget => false;

    public Point Start
    {
        get => _start;
        set => SetProperty(ref _start, value);
    }

    public Point End
    {
        get => _end;
        set => SetProperty(ref _end, value);
    }

    public EnumViewModel<DisplayMode> DisplayMode { get; }

    public IWorkflowItemViewModel? StartItem => Editor.AllItems.FirstOrDefault(i => i.Model == Model.StartItem);

    public IWorkflowItemViewModel? EndItem => Editor.AllItems.FirstOrDefault(i => i.Model == Model.EndItem);

    public override void Initialize()
    {
        base.Initialize();
        Update();
    }

    /// <summary>
    /// The display mode only matters for an edge that leads to a form; the edge manager keeps any
    /// other target at the reference mode.
    /// </summary>
    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        var properties = base.BuildPropertiesOverride();
        if (Model.EndItem is Entities.Form)
        {
            properties.Add(new PropertyDefinition(nameof(DisplayMode), Translations.DisplayMode, Translations.DisplayModeDescription, "PlacementIcon", Translations.General, 0));
        }
        return properties;
    }

    /// <summary>
    /// Moves attached ends onto their items and fits the edge's box around both ends.
    /// </summary>
    public void Update()
    {
        var start = GetAnchor(StartItem, true) ?? new Point(Position.X + Start.X, Position.Y + Start.Y);
        var end = GetAnchor(EndItem, false) ?? new Point(Position.X + End.X, Position.Y + End.Y);

        // For example, a start at (200, 50) and an end at (100, 80) give the position (100, 50),
        // the start (100, 0), the end (0, 30) and the size 100x30.
        Position = new Point(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y));
        Start = new Point(start.X - Position.X, start.Y - Position.Y);
        End = new Point(end.X - Position.X, end.Y - Position.Y);
        Width = Math.Abs(start.X - end.X);
        Height = Math.Abs(start.Y - end.Y);
    }

    /// <summary>
    /// Detaches the start from its item; a free start does nothing.
    /// </summary>
    public void RemoveStart()
    {
        if (Model.StartItem is not null)
        {
            _manager.SetStartItem(Model, null!);
        }
    }

    /// <summary>
    /// Detaches the end from its item; a free end does nothing.
    /// </summary>
    public void RemoveEnd()
    {
        if (Model.EndItem is not null)
        {
            _manager.SetEndItem(Model, null!);
        }
    }

    public void SetStartItem(IWorkflowItemViewModel item)
    {
        _manager.SetStartItem(Model, item.Model, ModelPosition, ModelSize, ModelStart, ModelEnd);
        Update();
    }

    public void SetEndItem(IWorkflowItemViewModel item)
    {
        _manager.SetEndItem(Model, item.Model, ModelPosition, ModelSize, ModelStart, ModelEnd);
        Update();
    }

    /// <summary>
    /// Stores the free start where it was dropped.
    /// </summary>
    public void SetModelStartPoint()
    {
        _manager.SetStartPoint(Model, ModelPosition, ModelSize, ModelStart, ModelEnd);
    }

    /// <summary>
    /// Stores the free end where it was dropped.
    /// </summary>
    public void SetModelEndPoint()
    {
        _manager.SetEndPoint(Model, ModelPosition, ModelSize, ModelStart, ModelEnd);
    }

    private Core.Contract.Point ModelPosition => new(Position.X, Position.Y);

    private Core.Contract.Size ModelSize => new(Width, Height);

    private Core.Contract.Point ModelStart => new(Start.X, Start.Y);

    private Core.Contract.Point ModelEnd => new(End.X, End.Y);

    /// <summary>
    /// The middle of the right (start) or left (end) side of the item's root, in workflow
    /// coordinates; null for a free end.
    /// </summary>
    private static Point? GetAnchor(IWorkflowItemViewModel? item, bool right)
    {
        if (item is null)
        {
            return null;
        }

        var root = item.Root;
        return new Point(root.Position.X + (right ? root.Width : 0), root.Position.Y + root.Height / 2);
    }

    private void DisplayMode_SelectedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.SetDisplayMode(Model, DisplayMode.SelectedItem?.Value ?? Entities.DisplayMode.Default);
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        base.Model_PropertyChanged(sender, e);

        switch (e.PropertyName)
        {
            case nameof(WebEdge.Start):
                Start = new Point(Model.Start.X, Model.Start.Y);
                break;
            case nameof(WebEdge.End):
                End = new Point(Model.End.X, Model.End.Y);
                break;
            case nameof(WebEdge.StartItem):
            case nameof(WebEdge.EndItem):
                RaisePropertyChanged(e.PropertyName);
                BuildProperties();
                Update();
                break;
            case nameof(WebEdge.DisplayMode):
                DisplayMode.SelectedItem = DisplayMode.Items.FirstOrDefault(i => i.Value == Model.DisplayMode);
                break;
        }
    }
}
