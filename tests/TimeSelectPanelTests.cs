/*
 * Checks TimeSelectPanel's range presets, custom ranges and layout. Each preset sets StartTime to
 * the start of its period and EndTime to one second before the next period, and locks the pickers.
 * Custom unlocks them, and setting a time directly switches the panel to Custom.
 */
namespace WinForm.Controls.Tests;

public class TimeSelectPanelTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets a fresh panel; two of the tests use
    /// it without hosting it.
    /// </summary>
    private readonly TimeSelectPanel panel = new() { Width = 700 };
    private readonly DateTime today = DateTime.Today;

    /// <summary>
    /// The picker container is the first child of the panel's first child; the start and end
    /// pickers are its children 1 and 3.
    /// </summary>
    private Control Pickers => panel.Controls[0].Controls[0];
    private Control StartPicker => Pickers.Controls[1];
    private Control EndPicker => Pickers.Controls[3];

    [Fact]
    public void PresetsFillAndLockTheirWholeRangeAndCustomUnlocks()
    {
        using var form = UI.Host(panel);
        // Today runs from midnight to 23:59:59.
        Assert.Equal((TimeRangeType.Today, today, today.AddDays(1).AddSeconds(-1)),
            (panel.SelectedRangeType, panel.StartTime, panel.EndTime));
        panel.SetTimeRangeType(TimeRangeType.ThisMonth);
        var month = new DateTime(today.Year, today.Month, 1);
        // The month starts on the 1st and ends at 23:59:59 on its last day.
        Assert.Equal((month, month.AddMonths(1).AddSeconds(-1)), (panel.StartTime, panel.EndTime));
        Assert.False(StartPicker.Enabled);

        // This is the fifth control of the second child, which the assertion shows is the Custom
        // choice; switching to it keeps the month range.
        UI.Click(panel.Controls[0].Controls[1].Controls[4]);
        Assert.Equal((TimeRangeType.Custom, true, month), (panel.SelectedRangeType, EndPicker.Enabled, panel.StartTime));
        // A start after the end throws ArgumentException whether it is set through a property or
        // through SetCustomTimeRange.
        Assert.Throws<ArgumentException>(() => panel.StartTime = panel.EndTime.AddDays(1));
        Assert.Throws<ArgumentException>(() => panel.SetCustomTimeRange(today, today.AddDays(-1)));
        panel.Reset();
        Assert.Equal((TimeRangeType.Today, today, false), (panel.SelectedRangeType, panel.StartTime, EndPicker.Enabled));
    }

    [Fact]
    public void TheWeekStartsOnMondayAndTheQuarterOnItsFirstMonth()
    {
        panel.SetTimeRangeType(TimeRangeType.ThisWeek);
        Assert.Equal(DayOfWeek.Monday, panel.StartTime.DayOfWeek);
        Assert.InRange(today, panel.StartTime, panel.EndTime);
        Assert.Equal(panel.StartTime.AddDays(7).AddSeconds(-1), panel.EndTime);

        panel.SetTimeRangeType(TimeRangeType.ThisQuarter);
        // Quarter starts fall on the 1st of month 1, 4, 7 or 10, the months that leave a remainder
        // of 1 when divided by 3.
        Assert.Equal((1, 1), (panel.StartTime.Day, panel.StartTime.Month % 3));
        Assert.InRange(today, panel.StartTime, panel.EndTime);
        Assert.Equal(panel.StartTime.AddMonths(3).AddSeconds(-1), panel.EndTime);
    }

    [Fact]
    public void EachCustomChangeRaisesTimeRangeChangedOnce()
    {
        using var form = UI.Host(panel);
        int changed = 0;
        panel.TimeRangeChanged += (s, e) => changed++;
        var start = new DateTime(2026, 1, 1);
        panel.SetCustomTimeRange(start, new DateTime(2026, 2, 1));
        Assert.Equal((1, TimeRangeType.Custom, start), (changed, panel.SelectedRangeType, panel.StartTime));
        panel.EndTime = new DateTime(2026, 3, 1);
        // Each custom change raises TimeRangeChanged exactly once.
        Assert.Equal(2, changed);

        panel.SetCustomTimeRange(start, new DateTime(2026, 4, 1));
        panel.EndTime = new DateTime(2026, 5, 1);
        Assert.Equal((4, new DateTime(2026, 5, 1)), (changed, panel.EndTime));

        panel.SetTimeRangeType(TimeRangeType.ThisWeek);
        // The preset raised the count to 5; editing EndTime of a preset raises it once more, to 6,
        // and turns the range to Custom.
        panel.EndTime = panel.EndTime.AddDays(1);
        Assert.Equal((6, TimeRangeType.Custom), (changed, panel.SelectedRangeType));
    }

    [Fact]
    public void PickersStackInTwoRowsBelow500PixelsAndGoBack()
    {
        using var form = UI.Host(panel);
        panel.Width = 450;
        // Pumping lets the resize reach the layout before the pickers are read.
        UI.Pump(100);
        // Below 500 pixels the end picker moves under the start picker, at the same left edge.
        Assert.True(EndPicker.Top >= StartPicker.Bottom);
        Assert.Equal(StartPicker.Left, EndPicker.Left);

        panel.Width = 700;
        UI.Pump(100);
        Assert.Equal(StartPicker.Top, EndPicker.Top);
        Assert.True(EndPicker.Left > StartPicker.Right);
    }
}
