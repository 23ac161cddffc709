/*
 * Finds the shared ancestor of several solution items and the nearest folder above an item. Both
 * searches walk the item tree.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Linq;

namespace solroFen.Studio.Core.SolutionRoutines;

public class FindSolutionItemRoutine : ISolutionItemFinder
{
    /// <summary>
    /// Folds the items into one candidate, pairwise. Example: for [folder F, file X inside F], F is
    /// taken first. X's descendants don't contain F, but F's descendants contain X, so F is kept.
    /// If the later item contains the candidate, that item becomes the new candidate instead. An
    /// empty input returns null.
    /// </summary>
    public SolutionItem? FindCommonAncestor(IEnumerable<SolutionItem> items)
    {
        SolutionItem? commonAncestor = null;

        foreach (var selectedItem in items)
        {
            if (commonAncestor is null || GetAllItems(selectedItem)?.Contains(commonAncestor) is true)
            {
                commonAncestor = selectedItem;
                continue;
            }

            // Neither item contains the other. Only two assets can still share an ancestor, and
            // the first entry of their common Parents is used. Any other pairing, or no shared
            // parent, returns null at once.
            if (GetAllItems(commonAncestor)?.Contains(selectedItem) is not true)
            {
                if (selectedItem is Asset selectedAsset && commonAncestor is Asset currentAsset)
                {
                    var commonAssets = selectedAsset.Parents.Intersect(currentAsset.Parents);

                    if (commonAssets.Any())
                    {
                        commonAncestor = commonAssets.First();
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        return commonAncestor;
    }

    /// <summary>
    /// Returns every item under parent. For a solution, it joins the item lists of all its
    /// projects' roots. Any other item type gives null, which the callers' "is true" checks treat
    /// as "contains nothing".
    /// </summary>
    private IEnumerable<SolutionItem>? GetAllItems(SolutionItem parent)
    {
        if (parent is Asset asset)
        {
            return asset.AllItems;
        }
        else if (parent is Project project)
        {
            return project.Root.AllItems;
        }
        else if (parent is Solution solution)
        {
            List<SolutionItem> items = new();

            foreach (var solutionProject in solution.Projects)
            {
                items.AddRange(solutionProject.Root.AllItems);
            }

            return items;
        }

        return null;
    }

    /// <summary>
    /// A project starts from its root asset. The walk then moves up through Parent links, starting
    /// with the item itself.
    /// </summary>
    public FolderAsset? FindNearestFolder(SolutionItem item, IEnumerable<string>? idsToExclude = null)
    {
        Asset? currentAsset = item as Asset ?? (item as Project)?.Root;

        for (var asset = currentAsset; asset is not null; asset = asset.Parent)
        {
            if (asset is FolderAsset folder)
            {
                // An excluded folder is skipped, and the walk continues to its parent rather than
                // stopping. Null idsToExclude excludes nothing. With no eligible folder, the
                // method returns null.
                if (idsToExclude?.Contains(folder.Id) != true)
                {
                    return folder;
                }
            }
        }

        return null;
    }
}
