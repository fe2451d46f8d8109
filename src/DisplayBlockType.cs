namespace WinForm.Controls;

/// <summary>
/// What a DisplayBlock shows: A1/A2 current, V voltage, T time.
/// </summary>
public enum DisplayBlockType
{
    A1,
    A2,
    V,
    T
}
