/*
 * Provides static Id-based lookups that the parsers call only after a Name lookup fails. Each
 * returns the first match or null, and GetAttributeById returns null when given no class.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.Linq;

namespace solroFen.Studio.Core.FileStorage.Parsing;

public class LegacyParser
{
    [Obsolete("This method is obsolete and should be deleted starting in version 2.11")]
    public static DomainClass? GetClassById(Solution solution, string identifier)
    {
        return solution.Classes.FirstOrDefault(c => c.Id == identifier);
    }

    [Obsolete("This method is obsolete and should be deleted starting in version 2.11")]
    public static DomainAttribute? GetAttributeById(DomainClass? currentClass, string identifier)
    {
        if (currentClass == null)
        {
            return null;
        }
        
        return currentClass.Attributes.FirstOrDefault(a => a.Id == identifier);
    }
}
