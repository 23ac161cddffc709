using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Entities.Issues;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.Validation;

/// <summary>
/// Holds the analyzers the components contribute. Several analyzers may share an id, so
/// unregistering an id removes every analyzer that carries it.
/// </summary>
public class AnalyzerRegistry : IAnalyzerRegistry
{
    private readonly List<IAnalyzer> _analyzers = new();

    /// <summary>
    /// A snapshot copy, so a validation can run while analyzers are registered or removed.
    /// </summary>
    public IEnumerable<IAnalyzer> Analyzers => _analyzers.ToArray();

    public void RegisterAnalyzer(IAnalyzer analyzer)
    {
        _analyzers.Add(analyzer);
    }

    public void UnregisterAnalyzer(string id)
    {
        _analyzers.RemoveAll(a => a.Id == id);
    }
}
