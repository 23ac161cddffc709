// Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served here): only the members solroFen Studio calls.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/xaml/behaviors", "b")]

namespace Microsoft.Xaml.Behaviors;

/// <summary>
/// The attached Behaviors list of an element (XAML: &lt;b:Interaction.Behaviors&gt;).
/// </summary>
public static class Interaction
{
    private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
        "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction),
        new FrameworkPropertyMetadata(OnBehaviorsChanged));

    /// <summary>
    /// The behaviors of <paramref name="obj"/>, created (and attached to it) on first use.
    /// </summary>
    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
        var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
        if (behaviors == null)
        {
            behaviors = new BehaviorCollection();
            obj.SetValue(BehaviorsProperty, behaviors);
        }

        return behaviors;
    }

    private static void OnBehaviorsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
        (args.OldValue as BehaviorCollection)?.Detach();
        (args.NewValue as BehaviorCollection)?.Attach(obj);
    }
}

/// <summary>
/// Behaviors of one element: each one added is attached to that element, each one removed is
/// detached.
/// </summary>
public sealed class BehaviorCollection : FreezableCollection<Behavior>
{
    private readonly List<Behavior> _attached = [];
    private DependencyObject _associatedObject;

    public BehaviorCollection()
    {
        ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
    }

    public DependencyObject AssociatedObject => _associatedObject;

    public void Attach(DependencyObject dependencyObject)
    {
        if (ReferenceEquals(dependencyObject, _associatedObject))
        {
            return;
        }

        Detach();
        _associatedObject = dependencyObject;
        foreach (var behavior in this.ToList())
        {
            AttachBehavior(behavior);
        }
    }

    public void Detach()
    {
        foreach (var behavior in _attached.ToList())
        {
            behavior.Detach();
        }

        _attached.Clear();
        _associatedObject = null;
    }

    protected override Freezable CreateInstanceCore()
    {
        return new BehaviorCollection();
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // A reset (Clear) names no removed items: everything attached and no longer listed goes.
        foreach (var behavior in _attached.Where(b => !Contains(b)).ToList())
        {
            behavior.Detach();
            _attached.Remove(behavior);
        }

        foreach (var behavior in this.ToList())
        {
            AttachBehavior(behavior);
        }
    }

    private void AttachBehavior(Behavior behavior)
    {
        if (_associatedObject == null || _attached.Contains(behavior))
        {
            return;
        }

        behavior.Attach(_associatedObject);
        _attached.Add(behavior);
    }
}
