/*
 * A menu object that names a filter file, which is empty by default. Clone makes a new filter for
 * the same Menu with the same Name and FilterFile.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Web.Entities
{
  public class MenuFilter : MenuObject
  {
    private string _filterFile = string.Empty;

    public MenuFilter(Menu menu)
      : base(menu)
    {
    }

    public string FilterFile
    {
      get => _filterFile;
      set => SetPersistentProperty(ref _filterFile, value);
    }
    public override string Icon => "FilterIcon";
    public override object Clone()
    {
      MenuFilter filter = new(Menu) { Name = Name, FilterFile = FilterFile, };
      return filter;
    }
  }
}
