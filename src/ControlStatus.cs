namespace WinForm.Controls;

/// <summary>
/// Status of a ProcessControl.
/// </summary>
public enum ControlStatus
{
    Ready,
    Running,
    Paused,
    Warning,
    Error
}
