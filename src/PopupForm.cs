/*
 * Shows a caller-supplied control inside a borderless form placed just below a bound control, or
 * above it when it would cross a boundary control. BindTo hooks the bound control's Click, or its
 * MouseEnter and MouseLeave. It also finds the enclosing form, which becomes the popup's owner and
 * the coordinate space for placement. ShowPopUp gets a point in owner-client coordinates from
 * CalculateBestLocation and converts it to screen coordinates. For the hover trigger, a 500 ms
 * timer polls the pointer and hides the popup once it is off both the bound control and the popup.
 * Dispose frees the timer and form and unhooks the handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinForm.Controls
{
    /// <summary>
    /// Wraps a borderless, taskbar-less Form shown beside a bound control; dispose it to unhook the
    /// trigger's handlers and free the form.
    /// </summary>
    public class PopupForm : IDisposable
    {
        public enum PopUpTrigger
        {
            Click,
            Hover
        }

        private Control _boundControl;
        private Control _content;
        private Form _popupForm;
        private PopUpTrigger _trigger;
        private Control _boundaryControl;
        private Form _ownerForm;
        private System.Windows.Forms.Timer _mouseLeaveTimer;
        /// <summary>
        /// Set only by the bound control's enter and leave events; the popup's own area is checked
        /// separately, by pointer position, in the timer tick.
        /// </summary>
        private bool _isMouseOver = false;
        private bool _disposed = false;

        public PopupForm()
        {
            InitializeComponent();
        }

        public PopupForm(Control content)
        {
            InitializeComponent();
            SetContent(content);
        }

        public PopupForm(Control content, Control boundary)
        {
            InitializeComponent();
            SetContent(content);
            SetBoundaryControl(boundary);
        }

        private void InitializeComponent()
        {
            _popupForm = new Form()
            {
                StartPosition = FormStartPosition.Manual,
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false
            };

            _mouseLeaveTimer = new System.Windows.Forms.Timer();
            _mouseLeaveTimer.Interval = 500;
            _mouseLeaveTimer.Tick += MouseLeaveTimer_Tick;
        }

        /// <summary>
        /// The form takes the content's size at this call, and later size changes of the content
        /// don't resize it. Earlier content is removed from the form but not disposed, so the
        /// caller still owns it.
        /// </summary>
        public void SetContent(Control content)
        {
            _content = content;
            _popupForm.Controls.Clear();
            _popupForm.Controls.Add(content);
            _popupForm.Size = content.Size; // 根据内容大小调整弹出窗口大小
        }

        /// <summary>
        /// Call this only after the control sits on a form. The owner is found by walking Parent at
        /// this moment only, and if no ancestor is a Form the owner stays null and ShowPopUp shows
        /// nothing.
        /// </summary>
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
            }

            var parent = _boundControl.Parent;
            while (parent != null && !(parent is Form))
            {
                parent = parent.Parent;
            }

            _ownerForm = parent as Form;
            // An owned form stays above its owner and closes with it.
            _popupForm.Owner = _ownerForm;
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
            // Hiding is delayed 500 ms so the pointer can move from the bound control onto the
            // popup.
            _mouseLeaveTimer.Start();
        }

        /// <summary>
        /// While the pointer is on the bound control or the popup, the timer keeps running and
        /// checks again every 500 ms. The first tick that finds it off both hides the popup and
        /// stops the timer.
        /// </summary>
        private void MouseLeaveTimer_Tick(object sender, EventArgs e)
        {
            // The popup stays while the pointer is over its window, content included.
            if (!_isMouseOver && !_popupForm.Bounds.Contains(Control.MousePosition))
            {
                HidePopUp();
                _mouseLeaveTimer.Stop();
            }
        }

        private void TogglePopUp()
        {
            if (_popupForm.Visible)
            {
                HidePopUp();
            }
            else
            {
                ShowPopUp();
            }
        }

        public void Show()
        {
            ShowPopUp();
        }

        public void Hide()
        {
            HidePopUp();
        }

        // 实现 IDisposable 接口中的 Dispose 方法
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // 实现带有 bool 参数的 Dispose 方法
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls do nothing.
            if (!_disposed)
            {
                if (disposing)
                {
                    // 释放托管资源
                    _mouseLeaveTimer.Dispose();
                    if (_popupForm != null)
                    {
                        // Disposing the form also disposes its child controls, so the content goes
                        // with it.
                        _popupForm.Dispose();
                        _popupForm = null;
                    }

                    // Removing a handler that was never added has no effect, so all three are
                    // detached whatever trigger was chosen.
                    if (_boundControl != null)
                    {
                        _boundControl.Click -= BoundControl_Click;
                        _boundControl.MouseEnter -= BoundControl_MouseEnter;
                        _boundControl.MouseLeave -= BoundControl_MouseLeave;
                        _boundControl = null;
                    }

                    _content = null;
                    _boundaryControl = null;
                    _ownerForm = null;
                }

                _disposed = true;
            }
        }

        ~PopupForm()
        {
            // 析构函数中调用 Dispose(false) 来释放非托管资源
            Dispose(false);
        }

        private void ShowPopUp()
        {
            // Show and both trigger paths end here, and without a bound control and owner it
            // returns silently. Calling it while the popup is visible only moves the popup to a
            // newly computed place.
            if (_boundControl != null && _ownerForm != null)
            {
                var location = CalculateBestLocation();
                _popupForm.Location = _ownerForm.PointToScreen(location);
                _popupForm.Show();
            }
        }

        /// <summary>
        /// Returns owner-client coordinates. Example: bottom-left at (300, 200), bound height 25,
        /// popup 200×150 and boundary (0, 0, 400, 300). The right edge 500 &gt; 400 gives X = 200,
        /// the bottom 350 &gt; 300 gives Y = 200 − 25 − 150 = 25, and the clamps keep (200, 25).
        /// </summary>
        private Point CalculateBestLocation()
        {
            // 获取当前控件的左下角坐标
            var location = _boundControl.PointToScreen(new Point(0, _boundControl.Height));
            location = _ownerForm.PointToClient(location);

            // 获取边界控件的矩形区域
            if (_boundaryControl == null)
            {
                // Once set here, the owner form stays the boundary for later calls until
                // SetBoundaryControl replaces it.
                _boundaryControl = _ownerForm;
            }

            // The boundary's client rectangle is taken into owner client coordinates, where it sits.
            var boundaryRect = _ownerForm.RectangleToClient(
                _boundaryControl.RectangleToScreen(_boundaryControl.ClientRectangle));

            // 检查弹出窗口是否超出边界
            var popupRect = new Rectangle(location, _popupForm.Size);

            // Both tests use the unshifted rectangle, so each axis is adjusted independently.
            if (popupRect.Right > boundaryRect.Right)
            {
                location.X = boundaryRect.Right - _popupForm.Width;
            }

            if (popupRect.Bottom > boundaryRect.Bottom)
            {
                // Flips above the bound control, whose top is its height above the corner found
                // above.
                location.Y = location.Y - _boundControl.Height - _popupForm.Height;
            }

            // 确保弹出窗口不会显示在边界控件外
            location.X = Math.Max(boundaryRect.Left, location.X);
            // The clamps come last, so a popup larger than the boundary keeps its left or top edge
            // inside it and passes the far edge.
            location.Y = Math.Max(boundaryRect.Top, location.Y);

            return location;
        }

        private void HidePopUp()
        {
            _popupForm.Hide();
        }
    }
}
