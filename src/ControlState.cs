namespace WinForm.Controls;

/// <summary>
/// Pointer state of a RoundedButton; picks its fill colour.
/// </summary>
public enum ControlState
{
    Normal,
    Hover,
    Pressed
}
