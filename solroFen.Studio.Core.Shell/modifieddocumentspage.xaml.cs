/*
 * Page that lists the names of modified documents. It binds to itself and copies the given names
 * once, in their order, when it is built.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Shell;

/// <summary>
/// Interaction logic for ModifiedDocumentsPage.xaml
/// </summary>
public partial class ModifiedDocumentsPage : Page
{
    public ObservableCollection<string> ModifiedDocuments { get; } = [];

    public ModifiedDocumentsPage(IEnumerable<string> names)
    {
        InitializeComponent();
        DataContext = this;
        foreach (var name in names)
        {
            ModifiedDocuments.Add(name);
        }
    }
}
