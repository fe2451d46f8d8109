/*
 * Shows a content control in a borderless owned window under a bound control, opening and closing
 * it by click or by hover. BindTo attaches the trigger handlers and finds the bound control's
 * form, which ShowPopUp needs before it shows anything; each show builds a new host window at the
 * spot CalculateBestLocation picks within the boundary. While the popup is visible, a message
 * filter watches left-button presses across the application and hides it on a press outside its
 * window. In hover mode a 500 ms timer delays hiding so the pointer can move onto the popup.
 */
using WinForm.Controls;

namespace WinForm.Controls;

public class CustomPopup : UserControl
{
    public enum PopUpTrigger
    {
        Click,
        Hover
    }

    public CustomPopup()
    {
        InitializeComponent();
    }

    public CustomPopup(Control content)
    {
        InitializeComponent();
        SetContent(content);
    }

    public CustomPopup(Control content, Control boundary)
    {
        InitializeComponent();
        SetContent(content);
        SetBoundaryControl(boundary);
    }

    private Control _boundControl;
    private Control content;
    private System.Windows.Forms.Timer _mouseLeaveTimer;
    private bool _isMouseOver = false;
    private PopUpTrigger _trigger;
    private Control _boundaryControl;
    private Form _ownerForm;
    private PopUpMessageFilter filter;

    /// <summary>
    /// It only observes messages and returns false, so each message still reaches its target.
    /// </summary>
    private class PopUpMessageFilter : IMessageFilter
    {
        public CustomPopup Popup { get; }

        public PopUpMessageFilter(CustomPopup popUp)
        {
            Popup = popUp;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == 513) // WM_LBUTTONDOWN
            {
                // Control.MousePosition and a top-level form's Bounds are both in screen
                // coordinates, so they compare directly.
                var mousePos = Control.MousePosition;
                if (Popup.Parent is Form popUpForm)
                {
                    // A click on the bound control is left to its toggle, so a second click hides.
                    if (!popUpForm.Bounds.Contains(mousePos)
                        && Control.FromHandle(m.HWnd) != Popup._boundControl)
                    {
                        Popup.HidePopUp();
                        Application.RemoveMessageFilter(this);
                    }
                }
            }
            return false;
        }

    }

    //当用户更改弹出窗体的可见性时发生
    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        if (Visible)
        {
            // A fresh filter is added each time the popup becomes visible, and the stored one is
            // removed when it hides.
            filter = new PopUpMessageFilter(this);

            Application.AddMessageFilter(filter);
        }
        else
        {
            Application.RemoveMessageFilter(filter);
        }
    }

    public void SetContent(Control content)
    {
        if (this.content != null)
        {
            // Earlier content is only removed from the controls, not disposed; the popup then
            // takes the new content's size.
            Controls.Remove(this.content);
        }
        this.content = content;
        Controls.Add(content);
        this.Size = content.Size;
    }

    public void BindTo(Control control, PopUpTrigger trigger = PopUpTrigger.Click)
    {
        _boundControl = control;
        _trigger = trigger;

        if (_trigger == PopUpTrigger.Click)
        {
            _boundControl.Click += BoundControl_Click;
        }
        else
        {
            _boundControl.MouseEnter += BoundControl_MouseEnter;
            _boundControl.MouseLeave += BoundControl_MouseLeave;
            MouseEnter += Popup_MouseEnter;
            MouseLeave += Popup_MouseLeave;
        }


        // The nearest Form ancestor becomes the owner; if the control is not on a form yet,
        // _ownerForm stays null and ShowPopUp does nothing.
        Control? parent = _boundControl.Parent;
        while (parent != null && !(parent is Form)) parent = parent.Parent;
        _ownerForm = parent as Form;
    }

    public void SetBoundaryControl(Control boundaryControl)
    {
        _boundaryControl = boundaryControl;
    }

    private void BoundControl_Click(object sender, EventArgs e)
    {
        TogglePopUp();
    }

    private void BoundControl_MouseEnter(object sender, EventArgs e)
    {
        _isMouseOver = true;
        ShowPopUp();
    }

    private void BoundControl_MouseLeave(object sender, EventArgs e)
    {
        _isMouseOver = false;
        // Leaving starts the timer instead of hiding, so reaching the popup within 500 ms stops
        // it.
        _mouseLeaveTimer.Start();
    }

    private void Popup_MouseEnter(object sender, EventArgs e)
    {
        _isMouseOver = true;
        _mouseLeaveTimer.Stop();
    }

    private void Popup_MouseLeave(object sender, EventArgs e)
    {
        _isMouseOver = false;
        _mouseLeaveTimer.Start();
    }

    private void MouseLeaveTimer_Tick(object sender, EventArgs e)
    {
        // The flag is rechecked because entering the bound control again sets it without stopping
        // the timer.
        if (!_isMouseOver)
        {
            HidePopUp();
            _mouseLeaveTimer.Stop();
        }
    }

    private void InitializeComponent()
    {
        this.AutoSize = true;
        this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.BorderStyle = BorderStyle.FixedSingle;
        this.Visible = false;

        _mouseLeaveTimer = new System.Windows.Forms.Timer();
        _mouseLeaveTimer.Interval = 500;
        _mouseLeaveTimer.Tick += MouseLeaveTimer_Tick;
    }

    private void TogglePopUp()
    {
        if (Visible)
        {
            HidePopUp();
        }
        else
        {
            ShowPopUp();
        }
    }

    private void ShowPopUp()
    {
        if (_boundControl != null && _ownerForm != null)
        {
            Point pos = CalculateBestLocation();
            // 上一次显示的窗口在弹出框移走后释放
            Form? oldForm = Parent as Form;

            // 创建一个新的工具窗口
            Form popUpForm = new Form()
            {
                StartPosition = FormStartPosition.Manual,
                Location = _ownerForm.PointToScreen(pos),
                Size = this.Size,
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                Owner = _ownerForm
            };
            // 在新窗体上显示弹出框
            popUpForm.Controls.Add(this);
            // The old host is disposed only after Controls.Add has moved this control out of it,
            // so its disposal does not take the popup along; the owner form is never disposed
            // here.
            if (oldForm != null && oldForm != _ownerForm)
            {
                oldForm.Dispose();
            }

            this.Dock = DockStyle.Fill;
            Visible = true;
            popUpForm.Show();
        }
    }

    private Point CalculateBestLocation()
    {
        // The bound control's bottom-left corner, in owner-form client coordinates, is the default
        // top-left of the popup.
        Point location = _boundControl.PointToScreen(new Point(0, _boundControl.Height));
        location = _ownerForm.PointToClient(location);

        if (_boundaryControl == null)
        {
            // With no boundary set, the owner form is used and kept as the boundary for later
            // shows.
            _boundaryControl = _ownerForm;
        }

        // The boundary's client rectangle is taken into owner-form coordinates, where it sits.
        Rectangle boundary = _ownerForm.RectangleToClient(
            _boundaryControl.RectangleToScreen(_boundaryControl.ClientRectangle));
        Rectangle bounds = new Rectangle(location, this.Size);

        if (bounds.Right > boundary.Right)
        {
            location.X = boundary.Right - this.Width;
        }
        if (bounds.Bottom > boundary.Bottom)
        {
            // If there is no room below, the popup is placed above the bound control, whose top is
            // its height above the corner found above.
            location.Y = location.Y - _boundControl.Height - this.Height;
        }

        // Example: corner (100, 200), bound height 30, popup 150 by 120, boundary right 220 and
        // bottom 280 give X = 220 - 150 = 70 and Y = 200 - 30 - 120 = 50; these clamps then keep
        // it from starting left of or above the boundary.
        location.X = Math.Max(boundary.Left, location.X);
        location.Y = Math.Max(boundary.Top, location.Y);

        return location;
    }

    private void HidePopUp()
    {
        // Hiding keeps the host window alive; ShowPopUp disposes it when the popup next moves to a
        // new window.
        if (Parent is Form popUpForm && popUpForm != _ownerForm)
        {
            popUpForm.Hide();
        }
    }
}
