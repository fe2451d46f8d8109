namespace WinForm.Controls;

/// <summary>
/// Look of a ButtonGroup button.
/// </summary>
public enum ButtonState
{
    Normal,
    Selected,
    Disabled
}
