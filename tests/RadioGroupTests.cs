/*
 * Checks that RadioGroup keeps its selection on an enabled item through adding, clicking,
 * disabling and removal, counting Changed events.
 */
namespace WinForm.Controls.Tests;

public class RadioGroupTests
{
    [Fact]
    public void AddSelectDisableAndRemove()
    {
        var group = new RadioGroup();
        using var form = UI.Host(group);
        int changed = 0;
        group.Changed += (s, e) => changed++;
        group.AddItem("A");
        group.AddItem("B");
        group.AddItem("C");
        // The radio buttons sit inside the group's first child.
        var radios = group.Controls[0].Controls.Cast<RadioButton>().ToList();
        Assert.Equal((0, true, 1), (group.SelectedIndex, radios[0].Checked, changed));

        UI.Click(radios[2]);
        Assert.Equal(("C", 2), (group.SelectedText, changed));
        Assert.False(radios[0].Checked);

        // Disabling the checked item moves the check back to index 0 and raises Changed once.
        group.SetItemEnable(2, false);
        Assert.Equal((0, true, 3), (group.SelectedIndex, radios[0].Checked, changed));

        group.Select(1);
        group.RemoveItem(0);
        // The selection stays on B, which is now at index 0.
        Assert.Equal((0, "B", 4), (group.SelectedIndex, group.SelectedText, changed));
        group.RemoveItem(0);
        Assert.Null(group.SelectedText);
    }
}
