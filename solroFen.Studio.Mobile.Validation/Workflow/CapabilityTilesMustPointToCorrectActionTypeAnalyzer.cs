/*
 * Raises error MWF0014 when a capability has a navigate tile whose destination is not among the
 * tile IDs of the menu its address points to. Items that are not capabilities, capabilities
 * without navigate tiles, addresses that are not absolute mwf URIs and addresses that match no
 * menu all pass.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using System.Linq;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class CapabilityTilesMustPointToCorrectActionTypeAnalyzer : Analyzer<MobileWorkflowItem>
    {
        public override string Id => "MWF0014";
        public override Severity Severity => Severity.Error;

        protected override async Task<ValidationResult> EvaluateAsync(MobileWorkflowItem target, EntityCache context)
        {
            await Task.Yield();

            if (target is not Capability capability)
            {
                return ValidationResult.ValidResult;
            }

            // Where is lazy, so Any only checks whether one navigate tile exists.
            var isAnyUsed = capability.Tiles.Where(x => x.Action is NavigateAction);

            if (!isAnyUsed.Any())
            {
                return ValidationResult.ValidResult;
            }

            if (!Uri.TryCreate(capability.Address, UriKind.Absolute, out var addressUri))
            {
                return ValidationResult.ValidResult;
            }

            if (addressUri.Scheme != "mwf")
            {
                return ValidationResult.ValidResult;
            }

            var mMenu = target.Workflow.MobileProject.MobileMenus.FirstOrDefault(m => m.URI.LocalPath == addressUri.AbsolutePath);

            if (mMenu == null)
            {
                return ValidationResult.ValidResult;
            }

            foreach (var tile in capability.Tiles)
            {
                if (tile.Action is NavigateAction navigateAction)
                {
                    // Destination is compared with each ID using default equality; the first
                    // missing destination ends the check, and the message names the action's type
                    // rather than the tile.
                    if (!mMenu.Tiles.Select(x => x.ID).Contains(navigateAction.Destination))
                    {
                        return new ValidationResult(Id)
                        {
                            Message =
                               string.Format(Translations.CapabilityTilePointsToNonExistingMenuTileMessage,
                                   navigateAction.GetType().Name),
                            PropertyMessage = string.Format(Translations.CapabilityTilePointsToNonExistingMenuTilePropertyMessage,
                                   navigateAction.GetType().Name)
                        };
                    }
                }
            }

            return ValidationResult.ValidResult;
        }
    }
}
