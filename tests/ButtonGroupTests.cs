/*
 * Checks ButtonGroup selection, layout and removal through its public members and real clicks,
 * counting Changed events to show which steps raise it. Buttons are read as the group's direct
 * children in item order.
 */
namespace WinForm.Controls.Tests;

public class ButtonGroupTests
{
    [Fact]
    public void ClickSelectsAndDisablingTheSelectedButtonMovesTheSelection()
    {
        var group = new ButtonGroup();
        using var form = UI.Host(group);
        int changed = 0;
        group.Changed += (s, e) => changed++;
        group.SetItems(new List<string> { "One", "Two", "Three" });
        // SetItems selects the first item and raises Changed once.
        Assert.Equal((3, 0, 1), (group.ButtonCount, group.SelectedIndex, changed));

        UI.Click(group.Controls[2]);
        Assert.Equal((2, "Three", 2), (group.SelectedIndex, group.SelectedText, changed));
        Assert.Equal(group.Style.SelectedColor, group.Controls[2].BackColor);
        Assert.Equal(group.Style.NormalColor, group.Controls[0].BackColor);

        // Disabling the selected button moves the selection to index 0 and raises Changed, and
        // clicking the disabled button afterwards changes nothing.
        group.SetButtonEnabled(2, false);
        Assert.Equal((0, 3), (group.SelectedIndex, changed));
        Assert.Equal(group.Style.DisabledColor, group.Controls[2].BackColor);
        UI.Click(group.Controls[2]);
        Assert.Equal(0, group.SelectedIndex);

        group.SelectedIndex = 1;
        Assert.Equal(("Two", 4), (group.SelectedText, changed));
    }

    [Fact]
    public void ButtonsAreLaidOutLeftToRightWithTheMargin()
    {
        var group = new ButtonGroup();
        using var form = UI.Host(group);
        group.SetItems(new List<string> { "A", "A much longer item" });
        Control first = group.Controls[0], second = group.Controls[1];
        Assert.True(second.Width > first.Width);
        // The first button sits at 0, so the second starts one button width plus ButtonMargin
        // along, and the group's width ends at the last button.
        Assert.Equal(first.Width + group.ButtonMargin, second.Left);
        Assert.Equal(second.Right, group.Width);

        group.ButtonHeight = 30;
        Assert.Equal((30, 30), (group.Height, first.Height));
    }

    [Fact]
    public void IgnoredIndicesAndRemovalKeepTheSelectionOnItsItem()
    {
        var group = new ButtonGroup();
        using var form = UI.Host(group);
        group.SetItems(new List<string> { "A", "B", "C" });
        int changed = 0;
        group.Changed += (s, e) => changed++;
        // The out-of-range indices 3 and -2 are ignored and raise no Changed.
        group.SelectedIndex = 3;
        group.SelectedIndex = -2;
        Assert.Equal((0, 0), (group.SelectedIndex, changed));

        group.SelectedIndex = 2;
        // Setting index 2 raised Changed once; removing item 0 shifts the selection to 1 so it
        // stays on "C", and the removal raises no further event.
        group.RemoveItem(0);
        Assert.Equal((1, "C", 1), (group.SelectedIndex, group.SelectedText, changed));

        group.SetButtonEnabled(0, false);
        // B is disabled and C, the selected item, is removed, so no enabled item is left and the
        // index becomes -1.
        group.RemoveItem(1);
        Assert.Equal(-1, group.SelectedIndex);

        group.SetItems(new List<string>());
        Assert.Equal(1, group.ButtonCount);
    }
}
