namespace WinForm.Controls;

/// <summary>
/// Mutable shared settings; ButtonGroup reads them on every restyle and layout, so changes apply
/// only after RefreshButtonStyles or a layout pass.
/// </summary>
public class ButtonGroupStyle
{
    public Color NormalColor { get; set; } = Color.FromArgb(15, 97, 212); // Custom normal color
    public Color SelectedColor { get; set; } = Color.FromArgb(10, 70, 150); // Custom selected color
    public Color DisabledColor { get; set; } = Color.FromArgb(100, 150, 230); // Custom disabled color
    public Color BorderColor { get; set; } = Color.FromArgb(135, 206, 235);// Custom border color
    public Color TextColor { get; set; } = Color.White; // Custom text color
    public Color DisabledTextColor { get; set; } = Color.LightGray; // Custom disabled text color

    public int BorderSize { get; set; } = 2;
    /// <summary>
    /// Also sets the height of the group itself.
    /// </summary>
    public int ButtonHeight { get; set; } = 40; // Custom height
    public int ButtonMargin { get; set; } = 5; // Custom spacing
    /// <summary>
    /// Extra width added to the measured text width of each button.
    /// </summary>
    public int TextPadding { get; set; } = 20;
    public Cursor DisabledCursor { get; set; } = Cursors.No;
}
