/*
 * Resolves a dotted attribute path against a LocalClass by looking up each segment and following
 * its ReferenceClass, then collects the found attributes in order into a ComplexLocalAttribute.
 * Blank input returns an empty result with no warnings, while a missing class or '>' syntax
 * returns a warning and no attribute.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Web.Import.Results;
using solroFen.Studio.Web.Import.Resources;
using System;
using System.Linq;

namespace solroFen.Studio.Web.Import.WorkflowItems
{
    public class ComplexAttributeImporter
    {
        public NullableImportResult<ComplexLocalAttribute> ImportComplexLocalAttribute(string complexAttribute, LocalClass localClass)
        {
            if (string.IsNullOrWhiteSpace(complexAttribute))
                return new NullableImportResult<ComplexLocalAttribute>(null, null);

            if (localClass == null)
                return new NullableImportResult<ComplexLocalAttribute>(null, [new ImportWarning(string.Format(Translations.MissingLocalClass, complexAttribute))]);

            
            // Checked before splitting, so any path containing '>' is rejected whole.
            if (complexAttribute.Contains('>'))
                return new NullableImportResult<ComplexLocalAttribute>(null, [new ImportWarning(string.Format(Translations.NoSubclassSyntax, complexAttribute))]);


            var attributes = complexAttribute.Split(".");

            LocalClass currentClass = localClass;
            var localAttributes = new LocalAttribute[attributes.Length];
            // For "a.b", "a" is found in localClass and "b" in a's ReferenceClass; when
            // ReferenceClass is null, the next segment is looked up in the same class.
            for (int i = 0; i < attributes.Length; i++)
            {
                // Single throws if a segment matches no attribute or several, so an unknown name
                // ends in an exception, not a warning.
                var localAttribute = currentClass.Attributes.Single(a => a.Name == attributes[i]);
                localAttributes[i] = localAttribute;

                //Update current class for next iteration
                if (localAttribute.ReferenceClass != null)
                    currentClass = localAttribute.ReferenceClass;
            }

            var complexLocalAttribute = new ComplexLocalAttribute() { Attributes = localAttributes };

            return new NullableImportResult<ComplexLocalAttribute>(complexLocalAttribute, null);
        }
    }
}
