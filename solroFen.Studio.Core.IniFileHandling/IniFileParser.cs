/*
 * Turns an IniData into text in its stored section and key order, makes sure the target folder
 * exists, writes the text in one call and logs the path.
 */
using System.Text;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.IniFileHandling.Model;

namespace solroFen.Studio.Core.IniFileHandling;

/// <summary>
/// Writes INI data as "[Section]" lines followed by "key=value" lines, a blank line between
/// sections.
/// </summary>
public class IniFileParser(ILogger logger)
{
    private readonly ILogger _logger = logger;

    public void WriteFile(string filePath, IniData data)
    {
        var builder = new StringBuilder();
        foreach (var section in data.Sections)
        {
            // Only a non-empty builder gets a blank line, so none comes before the first section.
            if (builder.Length > 0)
            {
                builder.AppendLine();
            }

            builder.AppendLine($"[{section.Key}]");
            foreach (var key in section.Value.Keys)
            {
                builder.AppendLine($"{key.Key}={key.Value}");
            }
        }

        // Resolving the full path first gives a bare file name a folder to create, the current
        // directory.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath))!);
        File.WriteAllText(filePath, builder.ToString());
        _logger.Log($"Wrote INI file '{filePath}'.");
    }
}
