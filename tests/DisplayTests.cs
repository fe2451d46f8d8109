/*
 * Checks that DisplayBlock shows the title, value and unit for its Type, that DisConnectedMask
 * keeps its picture centred, and that SystemTime shows the current time after its timer has run.
 */
namespace WinForm.Controls.Tests;

public class DisplayTests
{
    [Fact]
    public void DisplayBlockShowsTitleValueAndUnitOfItsType()
    {
        var block = new DisplayBlock { Type = DisplayBlockType.V, Value = "12.5" };
        using var form = UI.Host(block);
        // The unit label is the block's first child; the title and value labels are reached
        // through fields.
        var unit = block.Controls[0];
        Assert.Equal(("焊接电压", "12.5", "V"), (block.titleLabel.Text, block.valueLabel.Text, unit.Text));
        Assert.NotNull(block.BackgroundImage);
        using (var bitmap = UI.Capture(block))
        {
            // The WhiteSmoke text of each label shows on the dark background.
            foreach (Control label in new[] { block.titleLabel, block.valueLabel, unit })
            {
                // Label bounds are relative to the block, which matches the block-sized capture; a
                // label counts as drawn when more than 5 of its pixels have a brightness above
                // 0.8.
                var lit = Enumerable.Range(label.Left, label.Width).SelectMany(x => Enumerable.Range(label.Top, label.Height)
                    .Select(y => bitmap.GetPixel(x, y))).Count(pixel => pixel.GetBrightness() > 0.8);
                Assert.True(lit > 5, label.Text);
            }
        }

        // Changing Type rewrites the title and unit on the same label controls.
        block.Type = DisplayBlockType.A2;
        Assert.Equal(("焊接电流2", "kA"), (block.titleLabel.Text, unit.Text));
        block.Type = DisplayBlockType.T;
        Assert.Equal(("焊接时间", "ms"), (block.titleLabel.Text, unit.Text));
        block.Clear();
        Assert.Equal(("0", "0"), (block.Value, block.valueLabel.Text));
    }

    [Fact]
    public void DisConnectedMaskCentresItsPictureAfterLoadAndOnResize()
    {
        var mask = new DisConnectedMask { Size = new Size(800, 600) };
        using var form = UI.Host(mask);
        var picture = mask.Controls[0];
        // The picture's position is half the client space it leaves over, using integer division;
        // after the resize to 500x400 the same formula applies to the new size.
        Assert.Equal(((mask.ClientSize.Width - picture.Width) / 2, (mask.ClientSize.Height - picture.Height) / 2),
            (picture.Left, picture.Top));

        mask.Size = new Size(500, 400);
        Assert.Equal(((500 - picture.Width) / 2, (400 - picture.Height) / 2), (picture.Left, picture.Top));
    }

    [Fact]
    public void SystemTimeShowsTheTimeAfterATick()
    {
        var clock = new SystemTime();
        using var form = UI.Host(clock);
        // The clock changes only on a timer tick, so 1.2 s of messages are pumped before its label
        // is read.
        UI.Pump(1200);
        var shown = DateTime.Parse(clock.Controls[0].Text, System.Globalization.CultureInfo.CurrentCulture);
        Assert.InRange(shown, DateTime.Now.AddSeconds(-3), DateTime.Now);
    }
}
