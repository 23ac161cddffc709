/*
 * Writes an object as JSON into a directory and copies files, not overwriting unless asked.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Services
{
	public interface IExportFileWriter
	{
		void WriteJson(string directory, string fileName, object jsonObject);
		void CopyFile(string sourceFile, string destinationFile, bool overwrite = false);
	}
}
