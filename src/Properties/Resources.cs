namespace WinForm.Controls.Properties;

/// <summary>
/// The controls' images, read from the PNGs embedded beside this file (blank placeholders for
/// the missing art).
/// </summary>
internal static class Resources
{
    internal static Bitmap cur => Load("cur");

    internal static Bitmap vol => Load("vol");

    internal static Bitmap time => Load("time");

    internal static Bitmap 组合背景 => Load("组合背景");

    internal static Bitmap error_disconnection => Load("error_disconnection");

    private static Bitmap Load(string name) =>
        new(typeof(Resources).Assembly.GetManifestResourceStream(name + ".png")!);
}
