/*
 * A paging bar control with four navigation buttons, a page label pair and a total count label.
 * Setting PageSize or Total recomputes the page count, pulls the current page back into range,
 * then refreshes label text and button enabled states. Setting CurrentPage clamps the value and
 * raises OnPageChanged. Layout uses absolute positions, recomputed after every display update and
 * on each resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinForm.Controls
{
    public class PagerControl : UserControl
    {
        /// <summary>
        /// Read only when the buttons are created in the constructor, so changing it afterwards
        /// does not resize existing buttons.
        /// </summary>
        public Size ButtonSize { get; set; } = new Size(80, 30);
        public int ButtonSpacing { get; set; } = 10;
        public int ControlMargin { get; set; } = 10;
        public int VerticalOffset { get; set; } = 3;

        private RoundButton btnFirst, btnPrev, btnNext, btnLast;
        private Label lblCurrentPage, lblTotalPage, lblTotal;
        public event EventHandler OnPageChanged;

        // 数据属性
        private int pageSize = 10;
        private int total;
        private int pageCount = 1;
        private int currentPage = 1;

        public PagerControl()
        {
            // The child controls must exist before UpdateDisplay writes to their Text and Enabled
            // properties.
            InitializeComponents();
            UpdateDisplay();
            SizeChanged += PagerControl_SizeChanged;
        }

        private void InitializeComponents()
        {
            // 按钮区域
            btnFirst = new RoundButton { Text = "首页", Size = this.ButtonSize };
            btnPrev = new RoundButton { Text = "上一页", Size = this.ButtonSize };
            btnNext = new RoundButton { Text = "下一页", Size = this.ButtonSize };
            btnLast = new RoundButton { Text = "尾页", Size = this.ButtonSize };

            // 页码信息
            lblCurrentPage = new Label { Text = "1", AutoSize = true};
            lblTotalPage = new Label { Text = "/ 1", AutoSize = true };
            lblTotal = new Label { Text = "总数据量: 0", AutoSize = true };

            // 添加控件
            Controls.AddRange(new Control[] {
        btnFirst, btnPrev, btnNext, btnLast,
        lblCurrentPage, lblTotalPage, lblTotal
    });

            // 最小宽度设置
            this.MinimumSize = new Size(350, 100);

            // 添加按钮点击事件
            btnFirst.Click += (s, e) => CurrentPage = 1;
            // Previous and next rely on the CurrentPage setter to keep the page within 1 to
            // PageCount.
            btnPrev.Click += (s, e) => CurrentPage--;
            btnNext.Click += (s, e) => CurrentPage++;
            btnLast.Click += (s, e) => CurrentPage = PageCount;

            UpdateLayout();
        }

        #region 公开属性
        public int PageSize
        {
            get => pageSize;
            set
            {
                pageSize = Math.Max(1, value);
                CalculatePageCount();
                UpdateDisplay();
            }
        }

        // 总页数设为只读
        public int PageCount
        {
            get => pageCount;
            private set => pageCount = value;
        }

        public int Total
        {
            get => total;
            set
            {
                total = Math.Max(0, value);
                CalculatePageCount();
                UpdateDisplay();
            }
        }

        public int CurrentPage
        {
            get => currentPage;
            set
            {
                // Clamps to the range 1 to PageCount, e.g. 7 with five pages becomes 5. The event
                // is raised even when the stored value does not change.
                currentPage = Math.Min(Math.Max(1, value), PageCount);
                UpdateDisplay();
                OnPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        private void CalculatePageCount()
        {
            // Uses ceiling division, e.g. 25 items at 10 per page gives 3 pages. A zero total
            // still yields one page.
            PageCount = (PageSize > 0 && Total > 0)
                ? (int)Math.Ceiling((double)Total / PageSize)
                : 1;

            // 页码自动修正
            if (CurrentPage > PageCount) CurrentPage = PageCount;
        }

        private void UpdateDisplay()
        {
            lblCurrentPage.Text = CurrentPage.ToString();
            lblTotalPage.Text = $"/ {PageCount}";
            lblTotal.Text = $"总数据量: {Total}";

            // 按钮状态
            btnFirst.Enabled = btnPrev.Enabled = CurrentPage > 1;
            // With a single page, both Next and Last are disabled.
            btnNext.Enabled = btnLast.Enabled = CurrentPage < PageCount;

            // 文本宽度变化后重新排列页码
            UpdateLayout();
        }

        private void UpdateLayout()
        {
            // 按钮
            btnFirst.Location = new Point(ControlMargin, ControlMargin);
            btnPrev.Location = new Point(btnFirst.Right + ButtonSpacing, ControlMargin);
            // Last and Next are placed from the right edge, so their positions depend on Width and
            // must be recomputed on resize.
            btnLast.Location = new Point(Width - ControlMargin - btnLast.Width, ControlMargin);
            btnNext.Location = new Point(btnLast.Left - ButtonSpacing - btnNext.Width, ControlMargin);

            // 页码区域
            var totalWidth = lblCurrentPage.Width + lblTotalPage.Width;
            // Centers the page label pair using their AutoSize widths, which change with the text.
            // This is why UpdateDisplay re-runs layout.
            var startX = (Width - totalWidth) / 2;
            lblCurrentPage.Location = new Point(startX, ControlMargin + VerticalOffset);
            lblTotalPage.Location = new Point(lblCurrentPage.Right, ControlMargin + VerticalOffset);

            // 数据量标签
            lblTotal.Location = new Point(ControlMargin,
                btnFirst.Bottom + ControlMargin);
        }

        /// <summary>
        /// Keeps the right-aligned buttons and the centered page labels in place when the control
        /// is resized.
        /// </summary>
        private void PagerControl_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }
    }
}
