/*
 * Warns when a web project holds more than one .swf or .scp file asset with the same name, and
 * reports all duplicated names in one message.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Project
{
	public class FilesOfProjectShouldHaveUniqueNameAnalyzer : Analyzer<WebProject>
	{
		public override string Id => "WP0003";

		public override Severity Severity => Severity.Warning;

		public override string PropertyName => string.Empty;

		protected override async Task<ValidationResult> EvaluateAsync(WebProject target, EntityCache context)
		{
			await Task.Yield();
			// The suffix test ignores case, but the grouping below compares names
			// case-sensitively, so "a.swf" and "A.SWF" are not counted as duplicates.
			IEnumerable<FileAsset> source = from f in target.AllItems.OfType<FileAsset>()
				where f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase) || f.Name.EndsWith(".scp", StringComparison.OrdinalIgnoreCase)
				select f;
			if (!source.Any())
			{
				return ValidationResult.ValidResult;
			}
			var enumerable = from f in source
				group f by f.Name;
			List<string> list = new List<string>();
			// For example, assets menu.scp, menu.scp and x.swf give groups of 2 and 1, so only
			// menu.scp is listed, and several duplicated names are joined with ", ".
			foreach (var item in enumerable)
			{
				if (item.Count() > 1)
				{
					list.Add(item.Key);
				}
			}
			if (list.Count > 0)
			{
				return new ValidationResult
				{
					Message = string.Format(Translations.FilesOfProjectShouldHaveUniqueNamesMessage, string.Join(", ", list))
				};
			}
			return ValidationResult.ValidResult;
		}
	}
}
