/*
 * Reports error MWF0016 when a mobile file's local path occurs more than once among the project's
 * workflows or, counted on its own, among its menus.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Project
{
    internal class FilesOfProjectShouldHaveUniqueNameAnalyzer : Analyzer<MobileFile>
    {
        public override string Id => "MWF0016";
        public override Severity Severity => Severity.Error;
        
        public override string PropertyName => nameof(MobileFile.Path);

        protected override async Task<ValidationResult> EvaluateAsync(MobileFile target, EntityCache context)
        {
            await Task.Yield();

            var project = target.MobileProject;

            // If the file is in this list it matches itself once, so two or more means another
            // workflow shares its path; a workflow and a menu with the same path are never counted
            // together.
            if (project.MobileWorkflows.Count(w => w.URI.LocalPath == target.URI.LocalPath) > 1)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.ProjectMustNotContainDuplicateFilesMessage, target),
                    PropertyMessage = Translations.ProjectMustNotContainDuplicateFilesPropertyMessage
                };
            }

            // Menus get the same test and the same messages, so the result does not show which of
            // the two lists held the duplicate.
            if (project.MobileMenus.Count(w => w.URI.LocalPath == target.URI.LocalPath) > 1)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.ProjectMustNotContainDuplicateFilesMessage, target),
                    PropertyMessage = Translations.ProjectMustNotContainDuplicateFilesPropertyMessage
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
