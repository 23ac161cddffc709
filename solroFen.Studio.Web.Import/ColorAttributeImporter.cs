/*
 * Resolves a dotted color attribute path against the class reached by an already imported complex
 * attribute. Both methods cut a prefix computed from attribute.ToString() and pass the rest to
 * AttributeImporter.ImportComplexAttribute; they differ only in the prefix length and in which
 * class anchors the lookup.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Import.WorkflowItems;

namespace solroFen.Studio.Web.Import;

internal class ColorAttributeImporter
{
    private readonly AttributeImporter _attributeImporter = new();
    
    internal ComplexAttribute? ImportReferencePickerSourceColorAttribute(ComplexAttribute? attribute, string colorAttributeString)
    {
        if (attribute == null || colorAttributeString == null! || attribute.Attributes.Length == 0) return null;

        var owningClass = attribute.Attributes[^1].OwningClass;
        if (owningClass == null) return null;

        // The prefix ends just after the last dot. For a ToString of "A.B" the length is 2, so
        // "A.Color" becomes "Color", looked up on the owning class of the last attribute.
        var prefixLength = attribute.ToString().LastIndexOf('.') + 1;

        if (colorAttributeString.Length <= prefixLength) return null;

        var preColorAttributeString = colorAttributeString[prefixLength..];

        return _attributeImporter.ImportComplexAttribute(preColorAttributeString, owningClass)?.Result;
    }
    
    internal ComplexAttribute? ImportDonutChartColorAttribute(ComplexAttribute? attribute, string colorAttributeString)
    {
        if (attribute == null || colorAttributeString == null! || attribute.Attributes.Length == 0) return null;

        var referenceClass = attribute.Attributes[^1].ReferenceClass;
        if (referenceClass == null) return null;

        // The prefix covers the whole path plus one separator. For "A.B" the length is 4, so
        // "A.B.Color" becomes "Color", looked up on the reference class.
        var prefixLength = attribute.ToString().Length + 1;

        if (colorAttributeString.Length <= prefixLength) return null;

        var preColorAttributeString = colorAttributeString[prefixLength..];

        return _attributeImporter.ImportComplexAttribute(preColorAttributeString, referenceClass)?.Result;
    }
}
