/*
 * Edits a menu file asset. The editor's name comes from Translations.MenuEditor. Setting Menu
 * moves change observation from the old menu to the new one and clears IsModified.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities.Properties;

namespace solroFen.Studio.Web.Entities
{
  public class MenuEditor : Editor
  {
    private Menu _menu;

    public MenuEditor(FileAsset file) : base(file)
    {
      Name = Translations.MenuEditor;
    }

    public override string Icon => "MenuFileIcon";

    public Menu Menu
    {
      get => _menu;
      set
      {
        var oldValue = _menu;
        if (SetProperty(ref _menu, value))
        {
          // The old menu is released only if it still reports to this editor, so a menu handed to
          // another observer keeps it.
          if (oldValue != null && oldValue.ChangeObserver == this)
            oldValue.ChangeObserver = null;

          if (_menu != null)
            _menu.ChangeObserver = this;

          // Cleared after the observer hookup, so a newly assigned menu starts unmodified.
          IsModified = false;
        }
      }
    }
  }
}
