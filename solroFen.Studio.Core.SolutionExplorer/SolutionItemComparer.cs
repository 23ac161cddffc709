/*
 * Sorts explorer tree items. Nulls come first, then folders before files and non-asset items
 * before assets. Anything else is ordered by name, ignoring case under the current culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace solroFen.Studio.Core.SolutionExplorer
{
    internal class SolutionItemComparer : IComparer<SolutionItemViewModel>, IComparer
    {
        public int Compare(object first, object second)
        {
            // Anything that is not a SolutionItemViewModel becomes null here, so it sorts together
            // with the nulls.
            return Compare(first as SolutionItemViewModel, second as SolutionItemViewModel);
        }

        public int Compare(SolutionItemViewModel first, SolutionItemViewModel second)
        {
            if (first == null && second == null)
            {
                return 0;
            }

            if (first == null)
            {
                return -1;
            }

            if (second == null)
            {
                return 1;
            }

            if (first is FolderViewModel && second is FileViewModel)
            {
                return -1;
            }

            if (first is FileViewModel && second is FolderViewModel)
            {
                return 1;
            }

            if (!(first is AssetViewModel) && second is AssetViewModel)
            {
                return -1;
            }

            if (first is AssetViewModel && !(second is AssetViewModel))
            {
                return 1;
            }

            // Reached only when no type rule decides. For example, two folders "Beta" and "alpha"
            // give a positive result, so "alpha" comes first.
            return string.Compare(first.Name, second.Name, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
