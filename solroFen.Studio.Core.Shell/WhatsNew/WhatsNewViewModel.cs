using Markdig;
using Markdig.Wpf;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Shell.Resources;
using solroFen.Studio.Core.WhatsNew.CustomMarkdig;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Input;

namespace solroFen.Studio.Core.Shell.WhatsNew;

/// <summary>
/// Backs the what's-new document: the markdown file rendered into blocks; links and images
/// relative to the file are taken from its folder.
/// </summary>
public class WhatsNewViewModel : ObservableObject, IDockableDocument
{
    private readonly IDocumentCloser _documentCloser;

    public WhatsNewViewModel(IDocumentCloser documentCloser)
    {
        _documentCloser = documentCloser;
        Document = new WhatsNewDocument { Id = WhatsNewOpener.DocumentId, Name = Translations.WhatsNewTitle };
        CloseCommand = new Command(Close);
        Blocks = new ObservableCollection<Block>(LoadBlocks());
    }

    public Document Document { get; }

    public string Title => Document.Name;

    public ICommand CloseCommand { get; }

    public ObservableCollection<Block> Blocks { get; }

    public void Activated()
    {
    }

    private static Block[] LoadBlocks()
    {
        string path = WhatsNewOpener.DocumentPath;
        if (!File.Exists(path))
        {
            return [];
        }

        var pipeline = new MarkdownPipelineBuilder().UseSupportedExtensions().Build();
        var renderer = new CustomWpfRenderer(Path.GetDirectoryName(path)!);
        FlowDocument document = Markdig.Wpf.Markdown.ToFlowDocument(File.ReadAllText(path), pipeline, renderer);

        // A block belongs to one document; they are taken out of the rendered one to be shown in
        // the view's document.
        Block[] blocks = document.Blocks.ToArray();
        document.Blocks.Clear();
        return blocks;
    }

    private void Close()
    {
        _documentCloser.CloseDocumentAsync(Document).FireAndForget();
    }
}
