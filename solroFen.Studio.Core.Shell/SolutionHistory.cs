/*
 * Records each opening of a solution in the persisted history settings, keyed by the solution's
 * Id. A matching entry gets its last-opened time set to the current local time; if there is none,
 * a new entry is appended. The settings are saved in either case.
 */
using System;
using System.Linq;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Shell;

public class SolutionHistory : ISolutionHistory
{
    public void UpdateHistory(Solution solution)
    {
        // Initialize if null
        if (Properties.History.Default.SolutionHistory == null)
        {
            Properties.History.Default.SolutionHistory = [];
        }

        // Check if an entry for this solution already exists
        var existingEntry = Properties.History.Default.SolutionHistory.FirstOrDefault(i => i.Id == solution.Id);
        if (existingEntry == null)
        {
            existingEntry = new HistoryItem(solution.Id, DateTime.Now, false);
            Properties.History.Default.SolutionHistory.Add(existingEntry);
        }
        else
        {
            // Only the first entry with a matching Id is refreshed, and no second entry is added.
            existingEntry.LastOpened = DateTime.Now;
        }

        // Save settings
        Properties.History.Default.Save();
    }
}
