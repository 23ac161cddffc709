/*
 * Resolves attribute names given as text into domain attribute objects of a given domain class. A
 * dotted string becomes a ComplexAttribute by looking up each segment in turn and stepping into
 * the found attribute's reference class before the next lookup. A plain string is matched against
 * the class's own attributes only. Each conversion has an interactive form, which reports a miss
 * through the dialog presenter, and a non-interactive form, which stays silent. Both forms return
 * null when a name is not found.
 */
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation;

internal class AttributeStringConverter
{
    private readonly IDialogPresenter _presenter;

    public AttributeStringConverter(IDialogPresenter presenter)
    {
        _presenter = presenter;
    }

    public ComplexAttribute? ConvertComplexAttributeString(DomainClass domainClass, string complexAttributeString)
    {
        return ConvertComplexAttributeStringInternal(domainClass, complexAttributeString, true);
    }

    public ComplexAttribute? ConvertComplexAttributeStringNonInteractive(DomainClass domainClass,
        string complexAttributeString)
    {
        return ConvertComplexAttributeStringInternal(domainClass, complexAttributeString, false);
    }

    public DomainAttribute? ConvertSimpleAttributeString(DomainClass domainClass, string domainAttributeString)
    {
        return ConvertSimpleAttributeStringInternal(domainClass, domainAttributeString, true);
    }

    public DomainAttribute? ConvertSimpleAttributeStringNonInteractive(DomainClass domainClass,
        string domainAttributeString)
    {
        return ConvertSimpleAttributeStringInternal(domainClass, domainAttributeString, false);
    }

    private ComplexAttribute? ConvertComplexAttributeStringInternal(DomainClass domainClass,
        string complexAttributeString, bool showError)
    {
        // Splitting on "." gives one lookup per segment, so "Customer.Address" needs two lookups
        // and produces a result array of length two.
        string[] attributes = complexAttributeString.Split(".");

        var currentDomainClass = domainClass;
        var complexAttributes = new DomainAttribute[attributes.Length];
        // Each lookup is made on currentDomainClass, which moves along the chain. With domain
        // class Order and "Customer.Name", Customer is found on Order; if its ReferenceClass is a
        // class C, Name is then searched on C.
        for (var i = 0; i < attributes.Length; ++i)
        {
            DomainAttribute? currentAttribute =
                currentDomainClass.Attributes.FirstOrDefault(a => a.Name == attributes[i]);
            if (currentAttribute == null)
            {
                // give an error
                if (showError)
                {
                    // The message names the whole string, the failing segment and the starting
                    // class, not the class on which the lookup failed.
                    _presenter.ShowContentDialog(
                        string.Format(Translations.ComplexAttributeNotFound, complexAttributeString,
                            attributes[i], domainClass));
                }

                return null;
            }

            complexAttributes[i] = currentAttribute;
            // When an attribute has no reference class, the next segment is looked up on the same
            // class as before.
            if (currentAttribute.ReferenceClass != null)
            {
                currentDomainClass = currentAttribute.ReferenceClass;
            }
        }

        return new ComplexAttribute { Attributes = complexAttributes };
    }

    private DomainAttribute? ConvertSimpleAttributeStringInternal(DomainClass domainClass,
        string domainAttributeString, bool showError)
    {
        // Only the class's direct attributes are searched, so a dotted path string will not match
        // here.
        DomainAttribute? domainAttribute =
            domainClass.Attributes.FirstOrDefault(a => a.Name == domainAttributeString);
        if (domainAttribute == null)
        {
            // give an error
            if (showError)
            {
                _presenter.ShowContentDialog(string.Format(Translations.AttributeNotFound,
                    domainAttributeString, domainClass));
            }

            return null;
        }

        return domainAttribute;
    }
}
