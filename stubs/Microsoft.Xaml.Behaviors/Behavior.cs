// Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served here): only the members solroFen Studio calls.
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors;

/// <summary>
/// A piece of behaviour attached to one element (through <see cref="Interaction"/>.Behaviors).
/// </summary>
public abstract class Behavior : Animatable
{
    private readonly Type _associatedType;
    private DependencyObject _associatedObject;

    internal Behavior(Type associatedType)
    {
        _associatedType = associatedType;
    }

    protected DependencyObject AssociatedObject => _associatedObject;

    /// <summary>
    /// Attaches this behavior to <paramref name="dependencyObject"/>; a behavior serves one element
    /// at a time, of the type it was made for.
    /// </summary>
    public void Attach(DependencyObject dependencyObject)
    {
        if (ReferenceEquals(dependencyObject, _associatedObject))
        {
            return;
        }

        if (_associatedObject != null)
        {
            throw new InvalidOperationException("The behavior is attached to another element already.");
        }

        if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
        {
            throw new InvalidOperationException($"The behavior can only be attached to a {_associatedType.Name}.");
        }

        _associatedObject = dependencyObject;
        OnAttached();
    }

    public void Detach()
    {
        OnDetaching();
        _associatedObject = null;
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }

    protected override Freezable CreateInstanceCore()
    {
        return (Freezable)Activator.CreateInstance(GetType());
    }
}

/// <summary>
/// A behavior for elements of type <typeparamref name="T"/>.
/// </summary>
public abstract class Behavior<T> : Behavior
    where T : DependencyObject
{
    protected Behavior()
        : base(typeof(T))
    {
    }

    protected new T AssociatedObject => (T)base.AssociatedObject;
}
