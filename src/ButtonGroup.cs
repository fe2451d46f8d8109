/*
 * Shows a list of strings as a horizontal row of RoundButton controls with at most one selected,
 * styling each button by state and raising Changed when the selection moves. Items arrive through
 * SetItems or AddItem and leave through RemoveItem, and each add or remove reruns UpdateLayout,
 * which places the buttons and resizes the control. Button clicks and enabled changes route back
 * through the SelectedIndex setter, which restyles the old and new choice before raising Changed.
 */
using System.Drawing;
using WinForm.Controls;

namespace WinForm.Controls;

public partial class ButtonGroup : UserControl
{
    /// <summary>
    /// Raised only from the SelectedIndex setter, after restyling, when the index really changes;
    /// ClearButtons and the index shift in RemoveItem change the field directly and raise nothing.
    /// </summary>
    public event EventHandler? Changed;

    private readonly List<RoundButton> buttons = new();
    private ButtonGroupStyle style;
    private int selectedIndex = -1;

    /// <summary>
    /// The object is kept by reference, so the setters below that change BorderColor, ButtonHeight
    /// or ButtonMargin also change the instance the caller passed in; assigning null is ignored.
    /// </summary>
    public ButtonGroupStyle Style
    {
        get => style;
        set
        {
            if (value != null)
            {
                style = value;
                RefreshButtonStyles();
            }
        }
    }

    public int SelectedIndex
    {
        get => selectedIndex;
        set
        {
            // Out-of-range values and the current index are ignored and raise no event; -1 is
            // accepted and clears the selection.
            if (value >= -1 && value < buttons.Count && value != selectedIndex)
            {
                // The old button returns to Normal only if it is enabled, so a disabled one keeps
                // its Disabled look.
                if (selectedIndex >= 0 && buttons[selectedIndex].Enabled)
                {
                    UpdateButtonStyle(buttons[selectedIndex], ButtonState.Normal);
                }
                selectedIndex = value;
                if (selectedIndex >= 0)
                {
                    // A disabled button can still be made current through this setter, and is then
                    // drawn as Disabled rather than Selected.
                    if (buttons[selectedIndex].Enabled)
                    {
                        UpdateButtonStyle(buttons[selectedIndex], ButtonState.Selected);
                    }
                    else
                    {
                        UpdateButtonStyle(buttons[selectedIndex], ButtonState.Disabled);
                    }
                }
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public Color SelectedBorderColor
    {
        get => Style.BorderColor;
        set
        {
            Style.BorderColor = value;
            RefreshButtonStyles();
        }
    }

    public string? SelectedText => selectedIndex >= 0 ? buttons[selectedIndex].Text : null;

    public int ButtonCount => buttons.Count;

    public int ButtonHeight
    {
        get => Style.ButtonHeight;
        set
        {
            Style.ButtonHeight = value;
            UpdateLayout();
        }
    }

    public int ButtonMargin
    {
        get => Style.ButtonMargin;
        set
        {
            Style.ButtonMargin = value;
            UpdateLayout();
        }
    }

    public ButtonGroup()
    {
        style = new ButtonGroupStyle();
        DoubleBuffered = true;
        Size = new Size(200, style.ButtonHeight);
    }

    public void SetItems(List<string> items)
    {
        // A null or empty list leaves the existing buttons and selection untouched.
        if (items == null || items.Count == 0)
            return;
        ClearButtons();
        foreach (var item in items)
        {
            AddItem(item);
        }
        if (buttons.Count > 0)
        {
            SelectedIndex = 0;
        }
    }

    public void AddItem(string text)
    {
        // Width is the measured text plus TextPadding: text 40 px wide with the default padding of
        // 20 gives a 60 px button.
        var button = new RoundButton
        {
            Text = text,
            ForeColor = Style.TextColor,
            FlatStyle = FlatStyle.Flat,
            Size = new Size(TextRenderer.MeasureText(text, Font).Width + Style.TextPadding, Style.ButtonHeight),
            Enabled = true
        };
        UpdateButtonStyle(button, ButtonState.Normal);
        button.Click += Button_Click;
        button.EnabledChanged += Button_EnabledChanged;

        buttons.Add(button);
        Controls.Add(button);
        UpdateLayout();

        // Only a button added while nothing is selected becomes selected, so after ClearButtons
        // the first item is chosen.
        if (selectedIndex == -1 && button.Enabled)
        {
            SelectedIndex = buttons.Count - 1;
        }
    }

    public void RemoveItem(int index)
    {
        if (index < 0 || index >= buttons.Count)
            return;

        var button = buttons[index];
        Controls.Remove(button);
        buttons.RemoveAt(index);
        button.Dispose();

        // Adjust selection
        if (index == selectedIndex)
        {
            // The field is cleared because the old index now points past the end or at another
            // button; the setter then styles the first enabled button found, and if none remains
            // the selection stays -1.
            selectedIndex = -1;
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].Enabled)
                {
                    SelectedIndex = i;
                    break;
                }
            }
        }
        else if (index < selectedIndex)
        {
            // A removal before the selection shifts it down one so the same button stays selected,
            // without raising Changed.
            selectedIndex--;
        }

        UpdateLayout();
    }

    public void SetButtonEnabled(int index, bool enabled)
    {
        if (index >= 0 && index < buttons.Count)
        {
            // Changing Enabled raises EnabledChanged, so restyling and any reselection happen in
            // Button_EnabledChanged.
            buttons[index].Enabled = enabled;
        }
    }

    public void RefreshButtonStyles()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (!buttons[i].Enabled)
            {
                UpdateButtonStyle(buttons[i], ButtonState.Disabled);
            }
            else if (i == selectedIndex)
            {
                UpdateButtonStyle(buttons[i], ButtonState.Selected);
            }
            else
            {
                UpdateButtonStyle(buttons[i], ButtonState.Normal);
            }
        }
    }

    private void ClearButtons()
    {
        foreach (var btn in buttons)
        {
            Controls.Remove(btn);
            btn.Dispose();
        }
        buttons.Clear();
        selectedIndex = -1;
    }

    private void UpdateLayout()
    {
        int currentX = 0;
        int margin = Style.ButtonMargin;
        int height = Style.ButtonHeight;
        foreach (var btn in buttons)
        {
            btn.Location = new Point(currentX, 0);
            btn.Height = height;
            currentX += btn.Width + margin;
        }
        // Every button is followed by the margin, so one margin is taken off the end: widths 60
        // and 80 with margin 5 place buttons at x 0 and 65 and make the control 145 wide; with no
        // buttons the width falls back to 200.
        Width = currentX > 0 ? currentX - margin : 200;
        Height = height;
    }

    private void UpdateButtonStyle(RoundButton button, ButtonState state)
    {
        switch (state)
        {
            case ButtonState.Normal:
                button.BackColor = Style.NormalColor;
                button.ForeColor = Style.TextColor;
                button.FlatAppearance.BorderSize = 0;
                button.Cursor = Cursors.Default;
                break;
            case ButtonState.Selected:
                button.BackColor = Style.SelectedColor;
                button.ForeColor = Style.TextColor;
                button.FlatAppearance.BorderSize = Style.BorderSize;
                button.FlatAppearance.BorderColor = Style.BorderColor;
                button.Cursor = Cursors.Default;
                break;
            case ButtonState.Disabled:
                button.BackColor = Style.DisabledColor;
                button.ForeColor = Style.DisabledTextColor;
                button.FlatAppearance.BorderSize = 0;
                button.Cursor = Style.DisabledCursor;
                break;
        }
    }

    private void Button_Click(object? sender, EventArgs e)
    {
        var button = (RoundButton)sender!;
        int index = buttons.IndexOf(button);
        if (index != selectedIndex && button.Enabled)
        {
            SelectedIndex = index;
        }
    }

    private void Button_EnabledChanged(object? sender, EventArgs e)
    {
        var button = (RoundButton)sender!;
        int index = buttons.IndexOf(button);
        if (!button.Enabled)
        {
            UpdateButtonStyle(button, ButtonState.Disabled);
            // If the disabled button is currently selected, select another enabled button
            if (index == selectedIndex)
            {
                // Clearing first means the selection ends at -1 when no enabled button remains;
                // otherwise the first enabled one is chosen through the setter, which raises
                // Changed.
                selectedIndex = -1;
                for (int i = 0; i < buttons.Count; i++)
                {
                    if (buttons[i].Enabled)
                    {
                        SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        else
        {
            UpdateButtonStyle(button, index == selectedIndex ? ButtonState.Selected : ButtonState.Normal);
        }
    }
}
