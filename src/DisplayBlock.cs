/*
 * Shows one reading as a tile with an icon, a title, a value and a unit. Setting Type rebuilds the
 * icon, title and unit through ChangeUI, which switches on the type in three lookups; setting
 * Value only replaces the value label's text. Both setters invalidate the tile so it repaints.
 */
using System.ComponentModel;
using WinForm.Controls.Properties;

namespace WinForm.Controls;

public partial class DisplayBlock : UserControl
{
    private DisplayBlockType _type;
    private string _value = "0";

    [Category("Appearance")]
    [DefaultValue(DisplayBlockType.A1)]
    [Description("A:电流，V:电压，T:时间")]
    public DisplayBlockType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
            ChangeUI();
            Invalidate();
        }
    }

    [Category("Appearance")]
    [DefaultValue("0")]
    [Description("实际值")]
    public string Value
    {
        get
        {
            return _value;
        }
        set
        {
            // The string is shown as given, with no parsing or formatting; Clear puts it back to
            // "0".
            _value = value;
            valueLabel.Text = _value;
            Invalidate();
        }
    }

    public DisplayBlock()
    {
        InitializeComponent();
        // Runs once so the labels follow the initial type rather than the designer's text and
        // image.
        ChangeUI();
        // Mono's Label draws no line taller than itself, so each label grows to fit its font.
        foreach (var label in new[] { titleLabel, valueLabel, unitLabel })
        {
            label.Height = Math.Max(label.Height, label.PreferredHeight);
        }
    }

    public void Clear()
    {
        Value = "0";
    }

    private void ChangeUI()
    {
        iconPic.Image = GetImage();
        titleLabel.Text = GetText();
        unitLabel.Text = GetUnit();
        // Every call replaces the value label's font with a new UniDreamLED font at size 14,
        // overriding the designer font.
        valueLabel.Font = new Font("UniDreamLED", 14);
    }

    private Image? GetImage()
    {
        switch (Type)
        {
            case DisplayBlockType.A1:
            case DisplayBlockType.A2:
                return Resources.cur;
            case DisplayBlockType.V:
                return Resources.vol;
            case DisplayBlockType.T:
                return Resources.time;
            default:
                // Types outside the four listed get no icon, and GetText and GetUnit return empty
                // strings for them.
                return default;
        }
    }

    private string GetText()
    {
        switch (Type)
        {
            case DisplayBlockType.A1:
                return "焊接电流1";
            case DisplayBlockType.A2:
                return "焊接电流2";
            case DisplayBlockType.V:
                return "焊接电压";
            case DisplayBlockType.T:
                return "焊接时间";
            default:
                return "";
        }
    }

    private string GetUnit()
    {
        switch (Type)
        {
            case DisplayBlockType.A1:
            case DisplayBlockType.A2:
                return "kA";
            case DisplayBlockType.V:
                return "V";
            case DisplayBlockType.T:
                return "ms";
            default:
                return "";
        }
    }
}
