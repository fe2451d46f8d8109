/*
 * Paints a button entirely by itself: a rounded shape filled with a color chosen from the mouse
 * state, then the image and text placed by ImageAlign, TextAlign and Padding. The mouse overrides
 * only record Normal, Hover or Pressed in ControlState. OnPaint reads that state and Enabled to
 * pick one of the four color properties. GetRoundedRectPath supplies the shape used to fill the
 * background and as the window Region, so corners outside it are clipped away. Each color setter
 * and the Radius setter call Invalidate, so a change shows at once.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace WinForm.Controls
{
    public class RoundedButton : Button
    {
        //按钮的默认颜色
        private Color _baseColor = Color.FromArgb(15, 97, 212);
        private Color _hoverColor = Color.FromArgb(15, 77, 212);
        private Color _normalColor = Color.FromArgb(15, 97, 212);
        private Color _pressedColor = Color.FromArgb(15, 57, 212);
        private Color _disabledColor = Color.LightGray;

        /// <summary>
        /// Used as the side of each corner arc's box in GetRoundedRectPath, so the default 10 gives
        /// a quarter of a 10-pixel ellipse at each corner.
        /// </summary>
        private int radius;//圆角的半径
                           //自定义属性实现
        [Category("布局")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int Radius
        {
            get { return radius; }
            set { radius = value; Invalidate(); }
        }

        // 原始颜色
        [DefaultValue(typeof(Color), "15, 97, 212")]
        public Color NormalColor
        {
            // The DefaultValue attributes match the fields' initial values, so the designer writes
            // a color into the form only when it differs from them.
            get => _normalColor;
            set
            {
                _normalColor = value;
                Invalidate();
            }
        }

        // 禁用状态下的颜色
        [DefaultValue(typeof(Color), "LightGray")]
        public Color DisabledColor
        {
            get => _disabledColor;
            set
            {
                _disabledColor = value;
                Invalidate();
            }
        }

        // 悬停状态下的颜色
        [DefaultValue(typeof(Color), "15, 77, 212")]
        public Color HoverColor
        {
            get => _hoverColor;
            set
            {
                _hoverColor = value;
                Invalidate();
            }
        }

        // 按下状态下的颜色
        [DefaultValue(typeof(Color), "15, 57, 212")]
        public Color PressedColor
        {
            get => _pressedColor;
            set
            {
                _pressedColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A plain auto-property: setting it does not call Invalidate, so a new state's color
        /// appears at the control's next paint.
        /// </summary>
        public ControlState ControlState { get; set; }

        // 鼠标进入事件
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            ControlState = ControlState.Hover;
        }

        // 鼠标离开事件
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ControlState = ControlState.Normal;
        }

        // 鼠标按下事件
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a single left press counts; the second press of a double-click, or any other
            // button, leaves the state unchanged.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                ControlState = ControlState.Pressed;
            }
        }

        // 鼠标释放事件
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // A release inside the client area means the pointer is still over the button, so
                // the state returns to Hover; a release outside falls back to Normal.
                if (ClientRectangle.Contains(e.Location))
                {
                    ControlState = ControlState.Hover;
                }
                else
                {
                    ControlState = ControlState.Normal;
                }
            }
        }


        /// <summary>
        /// With UserPaint set below, OnPaint draws the whole face. ResizeRedraw makes each resize
        /// repaint, which also rebuilds the Region for the new size.
        /// </summary>
        public RoundedButton()
        {
            Radius = 10;
            // 默认会带有控件本身默认的背景颜色等内容，因此设定为Flat类型的边框样式，详情见官方文档（FlatStyle 枚举）。
            FlatStyle = FlatStyle.Flat;
            // 为了去除Button默认的选中效果，设定边框为0，详情见官方文档（FlatAppearance 属性）。
            FlatAppearance.BorderSize = 0;
            // 初始化的时候赋值一个正常的状态
            ControlState = ControlState.Normal;
            // 启用自绘与双缓冲，重绘控件时消除绘制闪烁。
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor, true);

        }

        /// <summary>
        /// 根据基色和偏移量计算颜色
        /// </summary>
        /// <param name="colorBase"></param>
        /// <param name="a"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private Color GetColor(Color colorBase, int a, int r, int g, int b)
        {
            // Adds the signed offsets to each channel and clamps the sum to 0–255. With base (255,
            // 15, 97, 212) and offsets (0, -20, 0, 60), R becomes 0 and B becomes 255, since 272
            // is capped.
            var selfA = colorBase.A;
            var selfR = colorBase.R;
            var selfG = colorBase.G;
            var selfB = colorBase.B;
            a = a + selfA > 255 ? 255 : Math.Max(a + selfA, 0);
            r = r + selfR > 255 ? 255 : Math.Max(r + selfR, 0);
            g = g + selfG > 255 ? 255 : Math.Max(g + selfG, 0);
            b = b + selfB > 255 ? 255 : Math.Max(b + selfB, 0);
            return Color.FromArgb(a, r, g, b);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The standard button and its background are drawn first, then covered by the rounded
            // fill, and the Region set below hides everything outside the path.
            base.OnPaint(e);

            base.OnPaintBackground(e); // 先绘制原始外观（包括事件效果）

            // 设置抗锯齿和渲染质量
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

            var rect = new Rectangle(0, 0, Width, Height);
            using var path = GetRoundedRectPath(rect, radius);
            // The Region is replaced on every paint, so it always matches the current Width,
            // Height and Radius.
            Region = new Region(path);

            /* 涉及到按钮文字必须要尊重control的设置，就不能直接从UI的状态赋值，而是要从control的状态变量赋值，然后根据状态变量来设置UI的呈现形式。*/
            var backColor = ControlState switch
            {
                ControlState.Hover => HoverColor,
                ControlState.Pressed => PressedColor,
                ControlState.Normal => NormalColor,
                _ => NormalColor,
            };


            // 根据按钮是否处于EnabledChanged状态设置颜色样式
            if (!Enabled)
            {
                // Disabled overrides any mouse state. The cursor is set during painting, so it
                // follows Enabled once the control repaints.
                backColor = DisabledColor;
                Cursor = Cursors.No; // 设置Cursor属性为Cursors.No以显示禁用的光标
            }
            else
            {
                Cursor = Cursors.Default; // 启用时恢复默认的光标样式
            }

            var brush = new SolidBrush(backColor);

            try
            {
                // Fill, image and text are drawn in that order, so the text lies on top of the
                // image.
                e.Graphics.FillPath(brush, path);

                // 绘制图像
                if (Image != null)
                {
                    DrawImage(e.Graphics);
                }

                // 绘制文本
                DrawText(e.Graphics, rect);
            }
            finally
            {
                brush?.Dispose();
            }
        }

        private void DrawImage(Graphics g)
        {
            // 计算图像绘制位置
            Rectangle imageRect = CalculateImageRectangle();

            // 绘制图像
            g.DrawImage(Image, imageRect);
        }

        /// <summary>
        /// The image keeps its natural size and is never scaled. Padding counts only on the edge it
        /// is aligned to, and a centered axis ignores it. Example: 100×30 client, 16×16 image and
        /// MiddleCenter give x = 42, y = 7; MiddleRight with Padding.Right 4 gives x = 80.
        /// </summary>
        private Rectangle CalculateImageRectangle()
        {
            Size imageSize = Image.Size;

            Rectangle controlRect = ClientRectangle;
            // An ImageAlign value outside the nine cases leaves the image at (0, 0).
            int x = 0;
            int y = 0;

            // 根据 ImageAlign 属性设置绘制位置
            switch (ImageAlign)
            {
                case ContentAlignment.TopLeft:
                    x = Padding.Left;
                    y = Padding.Top;
                    break;
                case ContentAlignment.TopCenter:
                    x = (controlRect.Width - imageSize.Width) / 2;
                    y = Padding.Top;
                    break;
                case ContentAlignment.TopRight:
                    x = controlRect.Width - imageSize.Width - Padding.Right;
                    y = Padding.Top;
                    break;
                case ContentAlignment.MiddleLeft:
                    x = Padding.Left;
                    y = (controlRect.Height - imageSize.Height) / 2;
                    break;
                case ContentAlignment.MiddleCenter:
                    x = (controlRect.Width - imageSize.Width) / 2;
                    y = (controlRect.Height - imageSize.Height) / 2;
                    break;
                case ContentAlignment.MiddleRight:
                    x = controlRect.Width - imageSize.Width - Padding.Right;
                    y = (controlRect.Height - imageSize.Height) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                    x = Padding.Left;
                    y = controlRect.Height - imageSize.Height - Padding.Bottom;
                    break;
                case ContentAlignment.BottomCenter:
                    x = (controlRect.Width - imageSize.Width) / 2;
                    y = controlRect.Height - imageSize.Height - Padding.Bottom;
                    break;
                case ContentAlignment.BottomRight:
                    x = controlRect.Width - imageSize.Width - Padding.Right;
                    y = controlRect.Height - imageSize.Height - Padding.Bottom;
                    break;
            }

            return new Rectangle(x, y, imageSize.Width, imageSize.Height);
        }

        // 绘制文本
        private void DrawText(Graphics g, Rectangle rect)
        {
            if (string.IsNullOrEmpty(Text))
            {
                return;
            }

            // A fixed 9-point font is created on each paint, so the control's Font property
            // doesn't change the drawn text, while ForeColor does.
            using (Font font = new Font("Microsoft YaHei UI", 9))
            {
                using (Brush brush = new SolidBrush(ForeColor))
                {
                    using StringFormat stringFormat = new StringFormat();

                    // 水平方向上的对齐方式
                    switch (TextAlign)
                    {
                        // The column of TextAlign sets Alignment and its row sets LineAlignment;
                        // for example, BottomRight gives Far on both axes.
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.BottomLeft:
                            stringFormat.Alignment = StringAlignment.Near;
                            break;
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.BottomCenter:
                            stringFormat.Alignment = StringAlignment.Center;
                            break;
                        case ContentAlignment.TopRight:
                        case ContentAlignment.MiddleRight:
                        case ContentAlignment.BottomRight:
                            stringFormat.Alignment = StringAlignment.Far;
                            break;
                    }

                    // 垂直方向上的对齐方式
                    switch (TextAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.TopRight:
                            stringFormat.LineAlignment = StringAlignment.Near;
                            break;
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            stringFormat.LineAlignment = StringAlignment.Center;
                            break;
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            stringFormat.LineAlignment = StringAlignment.Far;
                            break;
                    }

                    // The text box is the control rectangle inset by Padding: 100×30 with Padding
                    // 5 on every side gives (5, 5, 90, 20).
                    Rectangle textRect = new Rectangle(
                        rect.Left + Padding.Left,
                        rect.Top + Padding.Top,
                        rect.Width - Padding.Horizontal,
                        rect.Height - Padding.Vertical);

                    g.DrawString(Text, font, brush, textRect, stringFormat);
                }
            }
        }

        /// <summary>
        /// The caller owns and disposes the returned path. One arc box with side radius is moved
        /// clockwise from the top-left corner, adding a 90° arc at each corner. GraphicsPath joins
        /// consecutive arcs with straight edges, and CloseFigure adds the last edge back to the
        /// start. Example: rect (0, 0, 100, 30) with radius 10 places the boxes at (0, 0), (90, 0),
        /// (90, 20) and (0, 20).
        /// </summary>
        private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            GraphicsPath path = new GraphicsPath();

            // Top left arc
            path.AddArc(arcRect, 180, 90);

            // Top right arc
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);

            // Bottom right arc
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);

            // Bottom left arc
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Only forwards to the base; the repaint after a resize comes from ResizeRedraw.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }
    }
}
