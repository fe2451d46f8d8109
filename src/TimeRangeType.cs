namespace WinForm.Controls;

/// <summary>
/// Range chosen in a TimeSelectPanel.
/// </summary>
public enum TimeRangeType
{
    Today,
    ThisWeek,
    ThisMonth,
    ThisQuarter,
    Custom
}
