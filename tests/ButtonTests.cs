/*
 * Checks the two button styles and ProcessControl by their visible results. RoundedButton's fill
 * is read back from the screen while the real pointer hovers, presses and leaves; RoundButton's
 * BackColor is read directly; and each ProcessControl call is checked for the status and event it
 * produces.
 */
namespace WinForm.Controls.Tests;

public class ButtonTests
{
    [Fact]
    public void RoundedButtonFillFollowsHoverPressAndEnabled()
    {
        var button = new RoundedButton { Size = new Size(100, 40), Text = "OK" };
        using var form = UI.Host(button);
        Color Fill()
        {
            // Samples a pixel 6 pixels in from the left edge at half the height of the 40-high
            // button, inside the fill and clear of the centred text.
            using var bitmap = UI.Capture(button);
            return bitmap.GetPixel(6, 20);
        }
        Assert.Equal(button.NormalColor.ToArgb(), Fill().ToArgb());
        UI.MoveTo(button);
        Assert.Equal(button.HoverColor.ToArgb(), Fill().ToArgb());
        UI.Xdotool("mousedown 1");
        Assert.Equal(button.PressedColor.ToArgb(), Fill().ToArgb());
        UI.Xdotool("mouseup 1");
        Assert.Equal(button.HoverColor.ToArgb(), Fill().ToArgb());
        // Parks the pointer where UI.Host puts it, so the disabled fill is read with the button no
        // longer under the pointer.
        UI.Xdotool("mousemove 1270 1010");
        button.Enabled = false;
        Assert.Equal((button.DisabledColor.ToArgb(), Cursors.No), (Fill().ToArgb(), button.Cursor));
    }

    [Fact]
    public void RoundButtonColourFollowsEnabled()
    {
        var button = new RoundButton { Enabled = false };
        // The colour follows Enabled even when Enabled is set in the initializer before the
        // control is shown.
        Assert.Equal(Color.FromArgb(100, 150, 230), button.BackColor);
        button.Enabled = true;
        Assert.Equal(Color.FromArgb(15, 97, 212), button.BackColor);
    }

    [Fact]
    public void ProcessControlCallsSetTheirStatusAndRaiseTheirEvent()
    {
        var process = new ProcessControl { Name = "welder" };
        var log = new List<string>();
        process.Started += (s, e) => log.Add("started");
        process.Paused += (s, e) => log.Add("paused");
        process.Resumed += (s, e) => log.Add("resumed");
        process.Warned += (s, message) => log.Add(message);
        process.Errored += (s, error) => log.Add(error.Message);
        process.Stopped += (s, e) => log.Add("stopped");
        process.Resetted += (s, e) => log.Add("resetted");
        var statuses = new List<ControlStatus>();
        // The calls run in this order and the status is read after each one; SetError takes no
        // message, and its error's Message begins with the control's Name.
        foreach (Action call in new Action[] { process.Start, process.Pause, process.Resume, () => process.SetWarning("hot"),
                     process.SetError, process.Stop, process.Reset })
        {
            call();
            statuses.Add(process.Status);
        }
        Assert.Equal(new[] { "started", "paused", "resumed", "hot", "welder发生错误", "stopped", "resetted" }, log);
        // Both Stop and Reset leave the status at Ready.
        Assert.Equal("Running Paused Running Warning Error Ready Ready", string.Join(" ", statuses));
    }
}
