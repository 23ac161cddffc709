/*
 * Converts domain attribute references between objects and strings of the form "Class:Attribute".
 * Every lookup tries a Name match first and then LegacyParser's Id match. A complex attribute is a
 * chain: its first element is qualified with the owning class, and each later element is a plain
 * name resolved on the ReferenceClass of the one before. The save methods produce exactly the
 * forms the load methods read.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.FileStorage.Parsing;

public class AttributeParser
{
    private const string Separator = ":";

    public ComplexAttribute? LoadComplexAttribute(IEnumerable<string>? attributeIds, Solution solution, DomainClass? fallBack = null)
    {
        if (attributeIds == null)
        {
            return null;
        }

        if (!attributeIds.Any())
        {
            return null;
        }

        // Only the first id decides the starting class; a single token or more than two tokens
        // fall back to fallBack.
        var tokens = attributeIds.First().Split(Separator);
        var domainClass = solution.Classes.FirstOrDefault(c => c.Name == tokens[0]);
        if (domainClass == null)
        {
            domainClass = LegacyParser.GetClassById(solution, tokens[0]);
        }

        domainClass = tokens.Length == 2 ? domainClass : fallBack;
        if (domainClass == null)
        {
            return null;
        }

        var attributes = new List<DomainAttribute>();

        var currentClass = domainClass;
        // Example: ["Order:Customer", "Name"] resolves Order's Customer attribute, moves to its
        // ReferenceClass Customer, then finds Name there.
        foreach (var attributeId in attributeIds)
        {
            var attribute = currentClass.Attributes.FirstOrDefault(a => a.Name == attributeId);
            if (attribute == null)
            {
                attribute = LegacyParser.GetAttributeById(currentClass, attributeId);
            }

            // The first id is still qualified ("Order:Customer"), so it is resolved by
            // LoadDomainAttribute instead of the plain-name lookup above.
            if (attributes.Count == 0)
            {
                attribute = LoadDomainAttribute(solution, attributeId, domainClass);
            }
            
            // Any unresolved element makes the whole chain null rather than a partial result.
            if (attribute == null)
            {
                return null;
            }
            
            attributes.Add(attribute);

            // An attribute without ReferenceClass ends the chain and any remaining ids are
            // ignored.
            if (attribute.ReferenceClass == null)
            {
                break;
            }
            currentClass = attribute.ReferenceClass;
        }

        var result = new ComplexAttribute { Attributes = attributes.ToArray() };
        return result;
    }

    public DomainAttribute? LoadDomainAttribute(Solution solution, string attributeId, DomainClass? fallBack = null)
    {
        if (string.IsNullOrEmpty(attributeId))
        {
            return null;
        }
        
        // "Customer:Name" splits into a class token and an attribute token; "Name" alone is looked
        // up on fallBack.
        var tokens = attributeId.Split(Separator);
        var domainClass = solution.Classes.FirstOrDefault(c => c.Name == tokens[0]);
        if (domainClass == null)
        {
            domainClass = LegacyParser.GetClassById(solution, tokens[0]);
        }

        domainClass = tokens.Length == 2 ? domainClass : fallBack;
        if (domainClass == null)
        {
            return null;
        }

        // Unqualified ids are matched in full against the fallback class.
        if (tokens.Length != 2)
        {
            var plainAttribute = domainClass.Attributes.FirstOrDefault(a => a.Name == attributeId);
            if (plainAttribute == null)
            {
                plainAttribute = LegacyParser.GetAttributeById(domainClass, attributeId);
            }
            return plainAttribute;
        }
        
        var classId = tokens[0];
        attributeId = tokens[1];

        var attribute = domainClass.Attributes.FirstOrDefault(a => a.Name == attributeId);
        if (attribute == null)
        {
            attribute = LegacyParser.GetAttributeById(domainClass, attributeId);
        }
        
        if (attribute != null)
        {
            return attribute;
        }

        // When the attribute is not on domainClass, the class is looked up again through
        // domainClass.Solution and its attributes searched by Name, then by Id on domainClass.
        var @class = domainClass.Solution.Classes.FirstOrDefault(c => c.Name == classId);
        if (@class == null)
        {
            @class = LegacyParser.GetClassById(domainClass.Solution, classId);
        }
        
        var result = @class?.Attributes.FirstOrDefault(a => a.Name == attributeId);
        if (result == null)
        {
            result = LegacyParser.GetAttributeById(domainClass, attributeId);
        }

        return result;
    }

    public string[]? SaveComplexAttribute(ComplexAttribute? complexAttribute)
    {
        if (complexAttribute == null)
        {
            return null;
        }

        var results = new List<string>();
        // An empty Attributes array yields an empty string array.
        foreach (var attribute in complexAttribute.Attributes)
        {
            if (results.Count == 0)
            {
                // Only the first element carries its owning class, which requires OwningClass to
                // be set; later names rely on the chain during loading.
                results.Add(attribute.OwningClass!.Name + Separator + attribute.Name);
            }
            else
            {
                results.Add(attribute.Name);
            }
            
        }

        return results.ToArray();
    }

    public string? SaveSimpleAttribute(DomainAttribute? attribute)
    {
        if (attribute == null)
        {
            return null;
        }

        // Writes the same "Class:Attribute" form that LoadDomainAttribute parses when given two
        // tokens.
        return attribute.OwningClass!.Name + Separator + attribute.Name;
    }
}
