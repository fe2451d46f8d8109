/*
 * Checks where CustomPopup and PopupForm appear and when they show or hide, using real clicks and
 * pointer moves. The popup window opens just below the bound control, flips above and clamps when
 * an optional boundary control leaves no room, and hides on a click elsewhere or after the pointer
 * has left. xUnit builds a new instance per test, so the fields give each test fresh controls.
 */
namespace WinForm.Controls.Tests;

public class PopupTests
{
    private readonly Button button = new() { Location = new Point(20, 20), Size = new Size(100, 30) };
    private readonly Button other = new() { Location = new Point(400, 20), Size = new Size(100, 30) };
    private readonly Label content = new() { Size = new Size(120, 60), BackColor = Color.Yellow };

    /// <summary>
    /// This is the screen point of the button's bottom-left corner, where a popup with enough room
    /// opens.
    /// </summary>
    private Point BelowButton => button.PointToScreen(new Point(0, button.Height));

    /// <summary>
    /// A button near the bottom right of a panel that sits inside the form.
    /// </summary>
    private static Button InPanel(Form form, out Panel panel)
    {
        // The 400x300 panel holds a 40x30 button at (350, 260), leaving only 10 pixels to its
        // right and below it, too little for 120x60 content.
        panel = new Panel { Bounds = new Rectangle(200, 300, 400, 300) };
        var inner = new Button { Bounds = new Rectangle(350, 260, 40, 30) };
        panel.Controls.Add(inner);
        form.Controls.Add(panel);
        return inner;
    }

    [Fact]
    public void CustomPopupTogglesBelowTheBoundControlAndHidesOnAClickAway()
    {
        using var form = UI.Host(button, other);
        var popup = new CustomPopup(content);
        popup.BindTo(button);
        UI.Click(button);
        Assert.True(popup.Visible);
        // The popup is shown inside its own form, and that form's location is the screen position
        // checked.
        Assert.Equal(BelowButton, popup.FindForm().Location);
        UI.Click(button);
        Assert.False(popup.Visible);

        UI.Click(button);
        Assert.True(popup.Visible);
        UI.Click(other);
        Assert.False(popup.Visible);
        // After three shows the host form owns exactly one popup window.
        Assert.Single(form.OwnedForms);

        // No room below or right inside the panel: above the button, at the panel's right edge.
        var inner = InPanel(form, out var panel);
        var bounded = new CustomPopup(new Label { Size = content.Size }, panel);
        bounded.BindTo(inner);
        UI.Click(inner);
        // For a popup as big as its 120x60 label, x = 400 - 120 = 280 against the panel's right
        // edge and y = 260 - 60 = 200 just above the button.
        var expected = new Point(panel.Width - bounded.Width, inner.Top - bounded.Height);
        Assert.Equal(panel.PointToScreen(expected), bounded.FindForm().Location);
    }

    [Fact]
    public void CustomPopupOnHoverKeepsOneWindowAndHidesAfterLeaving()
    {
        using var form = UI.Host(button, other);
        var popup = new CustomPopup(content);
        popup.BindTo(button, CustomPopup.PopUpTrigger.Hover);
        UI.MoveTo(button);
        UI.MoveTo(other);
        UI.MoveTo(button);
        // Moving out and back before the hide takes effect leaves one visible owned window.
        Assert.Single(form.OwnedForms, f => f.Visible);
        UI.MoveTo(other);
        // The hide comes a while after the pointer leaves, so messages are pumped before checking.
        UI.Pump(600);
        Assert.DoesNotContain(form.OwnedForms, f => f.Visible);
    }

    [Fact]
    public void PopupFormTogglesOnClickShowsAndHidesAndIsUnhookedByDispose()
    {
        using var form = UI.Host(button);
        var popup = new PopupForm(content);
        popup.BindTo(button, PopupForm.PopUpTrigger.Click);
        UI.Click(button);
        Assert.True(content.Visible);
        // PopupForm puts the content itself on a popup form, so visibility and location are read
        // from the content.
        Assert.Equal(BelowButton, content.FindForm().Location);
        UI.Click(button);
        Assert.False(content.Visible);

        popup.Show();
        Assert.True(content.Visible);
        popup.Hide();
        Assert.False(content.Visible);

        // After Dispose a click no longer shows the content, and the content is left on no form.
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
        // The pointer on the content counts as still inside, so the content is still shown 800 ms
        // later.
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
        // With the button 50 pixels from the right and 40 from the bottom, the content flips above
        // it and is pulled left so its right edge meets the client area's right edge.
        var expected = new Point(form.ClientSize.Width - content.Width, button.Top - content.Height);
        Assert.Equal(form.PointToScreen(expected), content.FindForm().Location);

        var inner = InPanel(form, out var panel);
        var label = new Label { Size = content.Size };
        using var bounded = new PopupForm(label, panel);
        bounded.BindTo(inner);
        bounded.Show();
        expected = new Point(panel.Width - label.Width, inner.Top - label.Height);
        Assert.Equal(panel.PointToScreen(expected), label.FindForm().Location);
    }
}
