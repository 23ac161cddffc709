namespace solroFen.Studio.Core.IniFileHandling.Model;

/// <summary>
/// The sections of an INI file in the order they were first used; a section is created when it
/// is first indexed.
/// </summary>
public class IniData
{
    private readonly List<KeyValuePair<string, KeyDataCollection>> _sections = [];

    public KeyDataCollection this[string sectionName]
    {
        get
        {
            var section = _sections.FirstOrDefault(s => s.Key == sectionName).Value;
            if (section is null)
            {
                section = new KeyDataCollection();
                _sections.Add(new(sectionName, section));
            }

            return section;
        }
    }

    public IEnumerable<KeyValuePair<string, KeyDataCollection>> Sections => _sections;
}
