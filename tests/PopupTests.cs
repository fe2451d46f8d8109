namespace WinForm.Controls.Tests;

public class PopupTests
{
    private readonly Button button = new() { Location = new Point(20, 20), Size = new Size(100, 30) };
    private readonly Button other = new() { Location = new Point(400, 20), Size = new Size(100, 30) };
    private readonly Label content = new() { Size = new Size(120, 60), BackColor = Color.Yellow };

    private Point BelowButton => button.PointToScreen(new Point(0, button.Height));

    [Fact]
    public void CustomPopupTogglesBelowTheBoundControlAndHidesOnAClickAway()
    {
        using var form = UI.Host(button, other);
        var popup = new CustomPopup(content);
        popup.BindTo(button);
        UI.Click(button);
        Assert.True(popup.Visible);
        Assert.Equal(BelowButton, popup.FindForm().Location);
        UI.Click(button);
        Assert.False(popup.Visible);

        UI.Click(button);
        Assert.True(popup.Visible);
        UI.Click(other);
        Assert.False(popup.Visible);
    }

    [Fact]
    public void PopupFormTogglesOnClickShowsAndHidesAndIsUnhookedByDispose()
    {
        using var form = UI.Host(button);
        var popup = new PopupForm(content);
        popup.BindTo(button, PopupForm.PopUpTrigger.Click);
        UI.Click(button);
        Assert.True(content.Visible);
        Assert.Equal(BelowButton, content.FindForm().Location);
        UI.Click(button);
        Assert.False(content.Visible);

        popup.Show();
        Assert.True(content.Visible);
        popup.Hide();
        Assert.False(content.Visible);

        popup.Dispose();
        UI.Click(button);
        Assert.Null(content.FindForm());
    }

    [Fact]
    public void PopupFormOnHoverHidesOnlyAfterThePointerLeftBoth()
    {
        using var form = UI.Host(button, other);
        using var popup = new PopupForm(content);
        popup.BindTo(button, PopupForm.PopUpTrigger.Hover);
        UI.MoveTo(button);
        Assert.True(content.Visible);
        Assert.Equal(BelowButton, content.FindForm().Location);

        UI.MoveTo(content);
        UI.Pump(800);
        Assert.True(content.Visible);
        UI.MoveTo(other);
        UI.Pump(500);
        Assert.False(content.Visible);
    }

    [Fact]
    public void PopupFormFlipsAboveAndClampsInsideTheBoundary()
    {
        using var form = UI.Host(button);
        button.Location = new Point(form.ClientSize.Width - 50, form.ClientSize.Height - 40);
        using var popup = new PopupForm(content);
        popup.BindTo(button);
        popup.Show();
        var expected = new Point(form.ClientSize.Width - content.Width, button.Top - content.Height);
        Assert.Equal(form.PointToScreen(expected), content.FindForm().Location);
    }
}
