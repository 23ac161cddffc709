using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Properties;
using solroFen.Studio.Core.Properties.CustomProperties;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The value editing of the properties window, the custom property dialog and the kinds the
/// attribute pickers of reference properties offer.
/// </summary>
public class PropertiesTests
{
    /// <summary>
    /// Test stand-in for a selected element of an explorer.
    /// </summary>
    private sealed class Element : ObservableObject, IInspectable
    {
        /// <summary>
        /// Caption raises change notifications through SetProperty, which is how the property view
        /// model sees an edit made elsewhere.
        /// </summary>
        private string _caption = string.Empty;

        public string Caption
        {
            get => _caption;
            set => SetProperty(ref _caption, value);
        }

        public Entity Entity => null!;
        public string Name => Caption;
        public string TypeName => "Element";
        public string Icon => string.Empty;
        public PropertyDefinition[] Properties => [];
        public void BuildProperties() { }
    }

    /// <summary>
    /// Test stand-in for the explorer the selection comes from.
    /// </summary>
    private sealed class Selector(params IInspectable[] elements) : ObservableObject, ISelector
    {
        /// <summary>
        /// The selection is fixed to the elements passed to the constructor.
        /// </summary>
        public IEnumerable<IInspectable> SelectedElements => elements;
        public IInspector Inspector { get; } = new Inspector();
        public void Present(Entity target) { }
    }

    /// <summary>
    /// Binds a value property by name to Element.Caption across every selected element; the
    /// remaining arguments are the same constants for every test.
    /// </summary>
    private static ValuePropertyViewModel CaptionProperty(ISelector selector) =>
        new(selector, null!, nameof(Element.Caption), "Caption", string.Empty, 0, new PropertyCategory { Description = "General" },
            typeof(string), selector.SelectedElements.ToArray(), true, false, true, true, null, null, null, null, null);

    [Fact]
    public void ShowsTheValueTheSelectedElementsShareAndWritesAnEditToAllOfThem()
    {
        var first = new Element { Caption = "Order" };
        var second = new Element { Caption = "Order" };
        var property = CaptionProperty(new Selector(first, second));
        // Both elements share Order, so the value is shown and there is no differing-values
        // fallback.
        Assert.Equal(("Order", false), (property.Value, property.ShowDiffFallback));

        // Setting the value writes it to every selected element.
        property.Value = "Invoice";
        Assert.Equal(("Invoice", "Invoice"), (first.Caption, second.Caption));

        // A change made elsewhere shows as differing values.
        second.Caption = "Customer";
        // Once the values differ, Value is null and the fallback is shown.
        Assert.Equal((null, true), (property.Value, property.ShowDiffFallback));
    }

    [Fact]
    public void ACustomPropertyNeedsANameNotTakenInAnyCaseAndGetsTheTypeChosen()
    {
        // Count is already taken, and the empty default name is invalid.
        var page = new CustomPropertyPageViewModel(["Count"]) { SelectedCustomPropertyType = CustomPropertyTypeSelection.Integer };
        Assert.False(page.IsValid());

        // count matches the taken Count when case is ignored, so it is refused as well.
        page.Name = "count";
        Assert.False(page.IsValid());

        page.Name = "Total";
        Assert.True(page.IsValid());
        // Integer maps to int. Array maps to object[], with a default value of brackets around two
        // line breaks.
        Assert.Equal(typeof(int), page.GetPropertyType());

        page.SelectedCustomPropertyType = CustomPropertyTypeSelection.Array;
        Assert.Equal(typeof(object[]), page.GetPropertyType());
        Assert.Equal($"[{Environment.NewLine}{Environment.NewLine}]", page.Value);
    }

    [Fact]
    public void AttributePickersOfferTheKindsTheirCallersAskFor()
    {
        var solution = new Solution("/tmp/Shop/Shop.wfs", "Shop", new Workspace());
        var externalClass = new ExternalClass();
        var customer = new DomainClass(solution);
        // Wraps a domain attribute whose external attribute has the given kind in an attribute
        // view model limited to the allowed flags, and reports whether it is valid.
        bool Offers(AttributeType allowed, ExternalAttributeType kind) =>
            new AttributeViewModel(new DomainAttribute(customer) { ExternalAttribute = new ExternalAttribute(externalClass) { AttributeType = kind } },
                allowed, false).IsValid;

        Assert.True(Offers(AttributeType.Navigation, ExternalAttributeType.Entity));
        Assert.False(Offers(AttributeType.Navigation, ExternalAttributeType.String));
        Assert.True(Offers(AttributeType.ListChild, ExternalAttributeType.EntityList));
        Assert.True(Offers(AttributeType.SimpleAttributes, ExternalAttributeType.Boolean));
        Assert.False(Offers(AttributeType.SimpleAttributes, ExternalAttributeType.Entity));
        // Flags combine: All without Read still accepts an entity list.
        Assert.True(Offers(AttributeType.All & ~AttributeType.Read, ExternalAttributeType.EntityList));
        Assert.True(Offers(AttributeType.Color, ExternalAttributeType.DisplayColor));
    }
}
