using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Start;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The recent solutions of the start page: their groups, their order and the filter. The page's
/// list view groups them by HistoryGroup and sorts them with HistoryItemComparer.
/// </summary>
public class StartPageTests
{
    /// <summary>
    /// The entries are read only here, so they get no page and no file system.
    /// </summary>
    private static HistoryItemViewModel Entry(string id, DateTime lastOpened, bool isPinned = false)
        => new(new HistoryItem(id, lastOpened, isPinned), null!, null!);

    [Fact]
    public void RecentSolutionsAreGroupedByWhenTheyWereOpenedAndPinnedOnesComeFirst()
    {
        var now = DateTime.Now;
        var today = Entry(@"C:\Work\Shop\Shop.wfs", now);
        var earlierToday = Entry(@"C:\Work\Crm\Crm.wfs", DateTime.Today);
        var yesterday = Entry(@"C:\Work\Hr\Hr.wfs", DateTime.Today.AddDays(-1).AddHours(12));
        var thisWeek = Entry(@"C:\Work\Fleet\Fleet.wfs", now.AddDays(-5));
        var thisMonth = Entry(@"C:\Work\Stock\Stock.wfs", now.AddDays(-20));
        var older = Entry(@"C:\Work\Old\Old.wfs", now.AddDays(-60));
        var pinned = Entry(@"C:\Work\Main\Main.wfs", now.AddDays(-60), isPinned: true);

        Assert.Equal(HistoryGroup.Today, today.HistoryGroup);
        Assert.Equal(HistoryGroup.Yesterday, yesterday.HistoryGroup);
        Assert.Equal(HistoryGroup.ThisWeek, thisWeek.HistoryGroup);
        Assert.Equal(HistoryGroup.ThisMonth, thisMonth.HistoryGroup);
        Assert.Equal(HistoryGroup.Older, older.HistoryGroup);
        // Pinning wins over the date.
        Assert.Equal(HistoryGroup.Pinned, pinned.HistoryGroup);

        HistoryItemViewModel[] sorted = [.. new[] { older, thisMonth, earlierToday, yesterday, pinned, today, thisWeek }.Order(new HistoryItemComparer())];

        Assert.Equal([pinned, today, earlierToday, yesterday, thisWeek, thisMonth, older], sorted);
    }

    [Fact]
    public void TheFilterMatchesTheSolutionNameOrItsFolderInAnyCase()
    {
        var entry = Entry(Path.Combine("Customers", "Shop", "Webshop.wfs"), DateTime.Now);

        Assert.Equal("Webshop.wfs", entry.SolutionName);
        Assert.True(entry.MatchesFilter("WEBSHOP"));
        Assert.True(entry.MatchesFilter("customers"));
        Assert.False(entry.MatchesFilter("crm"));
    }
}
