/*
 * An editor for one cockpit file that makes itself the change observer of the cockpit it shows.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities.Properties;

namespace solroFen.Studio.Web.Entities
{
    public class CockpitEditor : Editor
    {
        private Cockpit _cockpit;

        public CockpitEditor(FileAsset file) : base(file)
        {
            Name = Translations.CockpitEditor;
        }

        public Cockpit Cockpit
        {
            get => _cockpit;
            set
            {
                var old = _cockpit;

                if (SetProperty(ref _cockpit, value))
                {
                    // The previous cockpit is detached only if it still reports to this editor, so
                    // an observer assigned elsewhere stays.
                    if (old != null && old.ChangeObserver == this)
                    {
                        old.ChangeObserver = null;
                    }
                    
                    if (_cockpit != null)
                    {
                        _cockpit.ChangeObserver = this;
                    }

                    // Loading a new cockpit, or clearing it, resets the modified flag.
                    IsModified = false;
                }
            }
        }

        public override string Icon => "CockpitFileIcon";
    }
}
