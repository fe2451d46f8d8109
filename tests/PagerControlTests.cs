/*
 * Drives PagerControl through its four navigation buttons and its properties, checking the page
 * count, the clamping of the current page and which buttons are enabled.
 */
namespace WinForm.Controls.Tests;

public class PagerControlTests
{
    [Fact]
    public void TheFourButtonsMoveThePageAndEnableAtTheEdges()
    {
        var pager = new PagerControl { Width = 600, PageSize = 10, Total = 25 };
        using var form = UI.Host(pager);
        int changed = 0;
        pager.OnPageChanged += (s, e) => changed++;
        // The first four children are the first, previous, next and last buttons; child 4 shows
        // the current page and child 5 the "/ N" total.
        Control first = pager.Controls[0], prev = pager.Controls[1], next = pager.Controls[2], last = pager.Controls[3];
        // 25 items at 10 per page round up to 3 pages.
        Assert.Equal((3, 1), (pager.PageCount, pager.CurrentPage));
        Assert.Equal((false, true), (first.Enabled, next.Enabled));

        UI.Click(next);
        Assert.Equal((2, 1, "2"), (pager.CurrentPage, changed, pager.Controls[4].Text));
        UI.Click(last);
        Assert.Equal((3, false, false, true), (pager.CurrentPage, next.Enabled, last.Enabled, prev.Enabled));
        UI.Click(prev);
        Assert.Equal(2, pager.CurrentPage);
        UI.Click(first);
        // Each of the four clicks changed the page, so OnPageChanged fired four times.
        Assert.Equal((1, 4), (pager.CurrentPage, changed));

        // Two-digit page: the "/ N" label still starts after the page number.
        pager.Total = 205;
        UI.Click(last);
        Control current = pager.Controls[4], totalPage = pager.Controls[5];
        Assert.Equal(("21", "/ 21"), (current.Text, totalPage.Text));
        Assert.True(totalPage.Left >= current.Right, $"{totalPage.Left} < {current.Right}");
    }

    [Fact]
    public void PagesFollowTotalAndPageSizeAndTheCurrentPageClamps()
    {
        var pager = new PagerControl { PageSize = 10, Total = 95 };
        Assert.Equal(10, pager.PageCount);
        // CurrentPage is clamped into the range 1 to PageCount.
        pager.CurrentPage = 99;
        Assert.Equal(10, pager.CurrentPage);
        pager.CurrentPage = -3;
        Assert.Equal(1, pager.CurrentPage);

        pager.CurrentPage = 10;
        // A Total of 30 leaves 3 pages, so page 10 is clamped to 3.
        pager.Total = 30;
        Assert.Equal((3, 3), (pager.PageCount, pager.CurrentPage));
        // A PageSize of 0 is raised to 1, giving one page per item.
        pager.PageSize = 0;
        Assert.Equal((1, 30), (pager.PageSize, pager.PageCount));
        pager.Total = -5;
        // A negative Total becomes 0, which still counts as one page, so every navigation button
        // is disabled.
        Assert.Equal((0, 1, 1), (pager.Total, pager.PageCount, pager.CurrentPage));
        Assert.All(pager.Controls.OfType<RoundButton>(), button => Assert.False(button.Enabled));
    }
}
