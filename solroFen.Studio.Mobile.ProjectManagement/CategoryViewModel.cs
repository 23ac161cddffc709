/*
 * Holds a category's fixed id and name, plus a selection flag whose setter goes through
 * SetProperty so that toggling it raises change notification.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Mobile.ProjectManagement
{
    public class CategoryViewModel : ObservableObject
    {
        private bool _isSelected;

        public string Id { get; }

        public string Name { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public CategoryViewModel(string id, string name)
        {
            Id = id;
            Name = name;
        }
    }

}
