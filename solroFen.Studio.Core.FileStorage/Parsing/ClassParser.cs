/*
 * Resolves a class binding string to a DomainClass by Name, falling back to an Id match, and
 * writes a class back as its Name. LoadClass returns null when neither matches.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Linq;

namespace solroFen.Studio.Core.FileStorage.Parsing;

public class ClassParser
{
    public DomainClass? LoadClass(string binding, Solution solution)
    {
        var domainClass = solution.Classes.FirstOrDefault(c => c.Name == binding);
        if (domainClass == null)
        {
            domainClass = LegacyParser.GetClassById(solution, binding);
        }

        return domainClass;
    }

    public string? SaveClass(DomainClass? binding)
    {
        if (binding == null)
        {
            return null;
        }

        return binding.Name;
    }
}
