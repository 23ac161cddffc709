/*
 * Reports an error when a mobile project holds two or more file assets with the same name ending
 * in ".mwf", with the extension checked case-insensitively. The query below filters every project
 * item down to such files, groups them by exact name, keeps each name that occurs more than once
 * and lists those names, joined by commas, in a single message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Project;

public class FilesOfProjectShouldHaveUniqueNameAnalyzer : Analyzer<MobileProject>
{
    public override string Id => "MP0002";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(MobileProject target, EntityCache context)
    {
        await Task.Yield();

        // The query is deferred, so both Any() and GroupBy enumerate AllItems.
        var duplicateNamedWorkflows = target.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".mwf", StringComparison.OrdinalIgnoreCase));

        if (!duplicateNamedWorkflows.Any())
        {
            return ValidationResult.ValidResult;
        }

        // Grouping uses the default case-sensitive string comparison, so "A.mwf" and "a.mwf" count
        // as different names.
        var workflowsPerPath = duplicateNamedWorkflows.GroupBy(f => f.Name);

        var duplicateNames = new List<string>();

        foreach (var workflowPerPath in workflowsPerPath)
        {
            // Example: A.mwf, A.mwf and B.mwf give group A.mwf with 2 items, which is listed, and
            // B.mwf with 1, which is skipped.
            if (workflowPerPath.Count() > 1)
            {
                duplicateNames.Add(workflowPerPath.Key);
            }
        }

        if (duplicateNames.Count > 0)
        {
            return new ValidationResult("") { Message = string.Format(Translations.FilesOfProjectShouldHaveUniqueNamesMessage, string.Join(", ", duplicateNames)) };
        }

        return ValidationResult.ValidResult;
    }
}
