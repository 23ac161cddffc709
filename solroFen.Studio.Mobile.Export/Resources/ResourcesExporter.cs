/*
 * Builds resources.json for a mobile export. A fresh resources object is first filled by the image
 * exporter, which also copies and zips the image files, then filled with the solution's
 * translations. It is then written to the export root as JSON.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Resources;

internal class ResourcesExporter
{
	private readonly IExportFileWriter _fileWriter;

    private readonly TranslationExporter _translationExporter;

    private readonly ImagesExporter _imageExporter;

	/// <summary>
	/// The image exporter is given this same writer, so the image copies and the JSON both go
	/// through one IExportFileWriter.
	/// </summary>
	public ResourcesExporter(IExportFileWriter fileWriter, IFileSystem fileSystem)
    {
		_fileWriter = fileWriter;
        _translationExporter = new TranslationExporter();
        _imageExporter = new ImagesExporter(fileSystem, fileWriter);
	}

    public void Export(string rootDirectory, MobileProject project)
    {
        var resources = new Json.Resources();

        _imageExporter.ExportImages(rootDirectory, resources, project);

        _translationExporter.ExportLanguages(resources, project.Solution);

        // Written last, so the file holds the image and text entries added by both steps above.
        _fileWriter.WriteJson(rootDirectory, "resources.json", resources);
    }
}
