/*
 * Opens the attribute-choosing wizard as a modal dialog and turns what the user picked into a
 * SelectResult, or into Canceled when the dialog does not return true. Each selection method calls
 * the supplied delegate once and drops any attribute the optional validation strategy rejects. It
 * hands the rest, with the existing choice, to ChooseAttributeWizardViewModel and reads its
 * ChosenValues after the dialog closes.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes;

public class AttributeSelector
{
    private readonly Func<IEnumerable<DomainAttribute>> _action;
    private readonly AttributeType _allowedAttributeType;
    private readonly IValidationStrategy? _validationStrategy;
    private readonly bool _selectMultiple;

    /// <summary>
    /// The validation strategy, if any, leaves attributes out of the list; selectMultiple lets
    /// several attributes be chosen at once, without the Empty choice.
    /// </summary>
    public AttributeSelector(Func<IEnumerable<DomainAttribute>> action, AttributeType type = AttributeType.All, IValidationStrategy? validationStrategy = null, bool selectMultiple = false)
    {
        _action = action;
        _allowedAttributeType = type;
        _validationStrategy = validationStrategy;
        _selectMultiple = selectMultiple;
    }

    /// <summary>
    /// Builds a selector with no validation strategy and single selection.
    /// </summary>
    public static AttributeSelector Create(Func<IEnumerable<DomainAttribute>> action, AttributeType type = AttributeType.All) =>
        new(action, type);

    public SelectResult<DomainAttribute> SelectDomainAttribute(DomainAttribute? existingItem)
    {
        var items = _action().Where(a => _validationStrategy?.IsValidForSelection(a) ?? true);
        var existingAttribute = existingItem == null
            ? null
            : new ComplexAttribute { Attributes = [existingItem] };
        // _selectMultiple goes in as isAddingNewAttributes and false as isComplex, so no item can
        // be expanded and every chosen ComplexAttribute holds one attribute.
        var viewModel = new ChooseAttributeWizardViewModel(items, existingAttribute, _allowedAttributeType, _selectMultiple, false);
        var wizardWindow = new WizardWindow
        {
            DataContext = viewModel
        };
        if (wizardWindow.ShowDialog() ?? false)
        {
            // Each chosen path is cut to its first attribute, and OfType drops the null entry that
            // the Empty choice produces, so choosing Empty gives an empty list rather than
            // Canceled.
            return new SelectResult<DomainAttribute>(viewModel.ChosenValues.Select(a => a?.Attributes.FirstOrDefault()).OfType<DomainAttribute>().ToList());
        }

        return SelectResult<DomainAttribute>.Canceled;
    }

    public SelectResult<ComplexAttribute> SelectComplexAttribute(ComplexAttribute? existingItem = null)
    {
        var items = _action().Where(a => _validationStrategy?.IsValidForSelection(a) ?? true);
        var viewModel = new ChooseAttributeWizardViewModel(items, existingItem, _allowedAttributeType, _selectMultiple);
        var wizardWindow = new WizardWindow
        {
            DataContext = viewModel
        };
        if (wizardWindow.ShowDialog() ?? false)
        {
            // The list is passed on as it is, so choosing Empty leaves a null entry in it.
            return new SelectResult<ComplexAttribute>(viewModel.ChosenValues);
        }

        return SelectResult<ComplexAttribute>.Canceled;
    }
}
