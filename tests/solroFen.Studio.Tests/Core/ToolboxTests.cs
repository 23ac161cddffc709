using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Toolbox;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The toolbox lists the active editor's items grouped by <see cref="ToolboxItemViewModel.Category"/>
/// and filters them through the search box. The grouping view itself is WPF; these are the item
/// rules it groups and filters by.
/// </summary>
public class ToolboxTests
{
    [Fact]
    public void GroupsAnItemWithoutCategoryUnderGeneralAndFiltersByNameOrDescription()
    {
        var tile = new ToolboxItemViewModel(new ToolboxItemDefinition { Name = "Tile", Category = "Views", Description = "A start tile" });
        var note = new ToolboxItemViewModel(new ToolboxItemDefinition { Name = "Note" });

        Assert.Equal("Views", tile.Category);
        Assert.Equal("General", note.Category);
        Assert.True(tile.MatchesFilter("START"));
        Assert.True(note.MatchesFilter("no"));
        Assert.False(note.MatchesFilter("tile"));
    }
}
