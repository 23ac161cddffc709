using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.JsonEditor;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The JSON editor component ties ".json" files to its editor manager, which loads the file into a
/// <see cref="JsonEditor"/> and saves it back.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class JsonEditorTests
{
    /// <summary>
    /// Test stand-in for the docking layer's document registry, which hands editors on to the
    /// editor registry.
    /// </summary>
    private class ForwardingDocumentRegistry(IEditorRegistry editors) : IDocumentRegistry
    {
        /// <summary>
        /// Only the two editor methods forward; document registrations are dropped, because the
        /// test needs only the mapping from editor to file extension.
        /// </summary>
        public void RegisterEditor<TEditor, TEditorManager>(string id, params string[] supportedFileExtensions)
            where TEditor : Editor
            where TEditorManager : IEditorManager => editors.RegisterEditor<TEditor, TEditorManager>(id, supportedFileExtensions);
        public void UnregisterEditor(string id) => editors.UnregisterEditor(id);
        public void RegisterDocument<T>(string id) where T : class { }
        public void UnregisterDocument(string id) { }
    }

    [Fact]
    public async Task OpensAJsonFileWithTheJsonEditorTracksChangesAndSavesIt()
    {
        using var home = new TemporaryHome();
        var component = new JsonEditorComponent();
        var kernel = SolutionServicesKernel.Build(component);
        // This must run before the lookup below, because it is what registers the editor for .json
        // through the forwarding registry.
        component.RegisterDocuments(new ForwardingDocumentRegistry(kernel.Resolve<IEditorRegistry>()));

        var root = Path.Combine(home.Path, "Demo");
        Directory.CreateDirectory(Path.Combine(root, "App"));
        File.WriteAllText(Path.Combine(root, "App", "data.json"), "{ \"a\": 1 }");
        var solution = new Solution(Path.Combine(root, "Demo.wfs"), "Demo", kernel.Resolve<Workspace>());
        // The project path is relative to the solution folder, so its files resolve under
        // root/App, where data.json was written.
        var project = new Project(Path.Combine("App", "App.tproj"), "App", solution);
        var file = new FileAsset("data.json", "data.json", project);
        project.Root.Add(file);
        var repository = kernel.Resolve<IEditorManagerRepository>();

        var manager = repository.GetDefaultEditorManagerForFile(file);
        Assert.Equal("Pit.Studio.JsonEditor", manager.Id);
        // A .txt file has no default editor manager and gets null.
        Assert.Null(repository.GetDefaultEditorManagerForFile(new FileAsset("notes.txt", "notes.txt", project)));

        var editor = new JsonEditor(file);
        await manager.LoadAsync(editor);
        Assert.Equal(("{ \"a\": 1 }", false), (editor.Text, editor.IsModified));

        editor.Text = "{ \"a\": 2 }";
        Assert.True(editor.IsModified);
        // Saving is synchronous, unlike loading.
        manager.Save(editor);
        Assert.False(editor.IsModified);
        Assert.Equal("{ \"a\": 2 }", File.ReadAllText(Path.Combine(root, "App", "data.json")));
    }
}
