using System.Diagnostics;

namespace WinForm.Controls.Tests;

/// <summary>
/// Hosts controls on a shown form and drives them with the real pointer (xdotool on the display).
/// </summary>
internal static class UI
{
    public static Form Host(params Control[] controls)
    {
        Xdotool("mousemove 1270 1010");
        var form = new Form
        {
            StartPosition = FormStartPosition.Manual,
            Location = new Point(0, 0),
            Size = new Size(900, 700)
        };
        form.Controls.AddRange(controls);
        form.Show();
        Pump(200);
        return form;
    }

    /// <summary>
    /// Timers tick and input arrives only while messages are pumped.
    /// </summary>
    public static void Pump(int milliseconds)
    {
        var end = DateTime.Now.AddMilliseconds(milliseconds);
        while (DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static void MoveTo(Control control, string then = "")
    {
        var p = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
        Xdotool($"mousemove {p.X} {p.Y} {then}");
    }

    /// <summary>
    /// Waits out the double-click time, so the next click is a click of its own.
    /// </summary>
    public static void Click(Control control)
    {
        MoveTo(control, "click 1");
        Pump(SystemInformation.DoubleClickTime);
    }

    public static void Xdotool(string arguments)
    {
        Process.Start("xdotool", arguments).WaitForExit();
        Pump(300);
    }

    /// <summary>
    /// What the screen shows of the control (Mono's DrawToBitmap leaves its children out).
    /// </summary>
    public static Bitmap Capture(Control control)
    {
        Pump(100);
        var bitmap = new Bitmap(control.Width, control.Height);
        using var graphics = Graphics.FromImage(bitmap);
        graphics.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.Size);
        return bitmap;
    }
}
