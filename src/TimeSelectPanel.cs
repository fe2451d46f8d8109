/*
 * A date-range selector: five radio buttons pick Today, This Week, This Month, This Quarter or
 * Custom, and two date-time pickers show or edit the chosen range. A checked radio runs
 * UpdateTimePickers, which fills and locks the pickers for the preset ranges or unlocks them for
 * Custom; in Custom, picker edits go through TimePicker_ValueChanged, which keeps start no later
 * than end. Every path that settles a new range ends in OnTimeRangeChanged. The picker
 * ValueChanged handlers are detached while code writes both values and re-attached afterwards, so
 * half-written ranges are not reported. On resize, the picker row is rebuilt as one row or two.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinForm.Controls
{
    public class TimeSelectPanel : UserControl
    {
        private RadioButton rbToday;
        private RadioButton rbThisWeek;
        private RadioButton rbThisMonth;
        private RadioButton rbThisQuarter;
        private RadioButton rbCustom;
        private TableLayoutPanel rootPanel;
        private TableLayoutPanel pickerPanel;
        private FlowLayoutPanel radioPanel;
        private DateTimePicker? startTimePicker;
        private DateTimePicker? endTimePicker;
        private Label? startLabel;
        private Label? endLabel;
        public event EventHandler? TimeRangeChanged;

        // Mono has no Control.DeviceDpi; with AutoScaleMode.Dpi this is the screen's DPI.
        private new int DeviceDpi => (int)CurrentAutoScaleDimensions.Width;

        public TimeSelectPanel()
        {
            // Double-buffered painting to reduce flicker while the panel and its children redraw.
            SetStyle(ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.UserPaint |
                    ControlStyles.OptimizedDoubleBuffer, true);
            // Dpi scaling against a 96 DPI design baseline, which is the same 96 that the dpiScale
            // calculations divide by.
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScaleDimensions = new SizeF(96, 96);
            InitializeComponents();
            // rbToday starts checked, but its Checked is set before its handler is attached, so no
            // CheckedChanged fires; this call fills the pickers with today's range. No
            // TimeRangeChanged is raised during construction.
            UpdateTimePickers();
        }

        private void InitializeComponents()
        {
            rootPanel = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                RowCount = 2,
                ColumnCount = 1,
                Padding = new Padding(3),
                AutoSize = true
            };
            rootPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            rootPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            rootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Controls.Add(rootPanel);

            // Both child panels must exist before they are placed in the root's two auto-sized
            // rows.
            InitializeDatePickerPanel();
            InitializeRadioButtonPanel();

            rootPanel.Controls.Add(pickerPanel, 0, 0);
            rootPanel.Controls.Add(radioPanel, 0, 1);

            // The lambda runs on every resize, but AdjustLayout rebuilds the picker panel only
            // when the width crosses its threshold.
            Resize += (s, e) => AdjustLayout();
        }

        private void InitializeDatePickerPanel()
        {
            // Starts in the horizontal layout: label, picker, label, picker, with the two pickers
            // sharing the spare width equally.
            pickerPanel = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                RowCount = 1,
                ColumnCount = 4,
                Margin = new Padding(0, 0, 0, 5)
            };
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            InitializeDateTimePickers();

            pickerPanel.Controls.Add(startLabel, 0, 0);
            pickerPanel.Controls.Add(startTimePicker, 1, 0);
            pickerPanel.Controls.Add(endLabel, 2, 0);
            pickerPanel.Controls.Add(endTimePicker, 3, 0);
        }

        private void InitializeDateTimePickers()
        {
            // A point size already follows the monitor DPI, so only the pixel minimum width is
            // scaled, e.g. 144 DPI gives a scale of 1.5 and 97 pixels.
            float dpiScale = DeviceDpi / 96f;
            // One font instance is shared by both labels and both pickers, and it is disposed
            // through startLabel in Dispose.
            var font = new Font("Microsoft YaHei", 9f);

            startLabel = new Label
            {
                Text = "开始时间",
                TextAlign = ContentAlignment.MiddleLeft,
                AutoSize = true,
                Font = font,
                Margin = new Padding(5, 3, 5, 3),
                MinimumSize = new Size((int)(65 * dpiScale), 0)
            };

            endLabel = new Label
            {
                Text = "结束时间",
                TextAlign = ContentAlignment.MiddleLeft,
                AutoSize = true,
                Font = font,
                Margin = new Padding(10, 3, 5, 3),
                MinimumSize = new Size((int)(65 * dpiScale), 0)
            };

            startTimePicker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "yyyy-MM-dd HH:mm:ss",
                Font = font,
                Dock = DockStyle.Fill,
                Margin = new Padding(0, 3, 10, 3)
            };

            endTimePicker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "yyyy-MM-dd HH:mm:ss",
                Font = font,
                Dock = DockStyle.Fill,
                Margin = new Padding(0, 3, 0, 3)
            };

            startTimePicker.ValueChanged += TimePicker_ValueChanged;
            endTimePicker.ValueChanged += TimePicker_ValueChanged;
        }

        private void InitializeRadioButtonPanel()
        {
            // A second font instance, shared by the radio buttons and disposed through rbToday.
            var font = new Font("Microsoft YaHei", 9f);

            // Adding all five radio buttons to this one container makes them one mutually
            // exclusive group, so checking one unchecks the others.
            radioPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                WrapContents = true,
                Padding = new Padding(0),
                Margin = new Padding(0)
            };

            rbToday = CreateRadioButton("今日", font, true);
            rbThisWeek = CreateRadioButton("本周", font);
            rbThisMonth = CreateRadioButton("本月", font);
            rbThisQuarter = CreateRadioButton("本季度", font);
            rbCustom = CreateRadioButton("自定义", font);

            radioPanel.Controls.Add(rbToday);
            radioPanel.Controls.Add(rbThisWeek);
            radioPanel.Controls.Add(rbThisMonth);
            radioPanel.Controls.Add(rbThisQuarter);
            radioPanel.Controls.Add(rbCustom);
        }

        /// <summary>
        /// The handler is attached after the initializer sets Checked, so creating the initially
        /// checked button raises no event.
        /// </summary>
        private RadioButton CreateRadioButton(string text, Font font, bool isChecked = false)
        {
            var rb = new RadioButton
            {
                Text = text,
                AutoSize = true,
                Font = font,
                Margin = new Padding(3, 0, 10, 0),
                Checked = isChecked
            };
            rb.CheckedChanged += RadioButton_CheckedChanged;
            return rb;
        }

        /// <summary>
        /// Reading returns the picker's value. Writing validates against the current EndTime before
        /// any change, so moving a range later must set EndTime first or use SetCustomTimeRange. A
        /// successful set switches to Custom, which raises TimeRangeChanged.
        /// </summary>
        public DateTime StartTime
        {
            get => startTimePicker!.Value;
            set
            {
                if (value > EndTime)
                {
                    throw new ArgumentException("开始时间不能晚于结束时间");
                }
                startTimePicker!.Value = value;
                if (!rbCustom.Checked)
                {
                    rbCustom.Checked = true;
                }
            }
        }

        /// <summary>
        /// Mirrors StartTime: a value earlier than the current StartTime throws, and otherwise the
        /// picker is written and Custom is checked.
        /// </summary>
        public DateTime EndTime
        {
            get => endTimePicker!.Value;
            set
            {
                if (value < StartTime)
                {
                    throw new ArgumentException("结束时间不能早于开始时间");
                }
                endTimePicker!.Value = value;
                if (!rbCustom.Checked)
                {
                    rbCustom.Checked = true;
                }
            }
        }

        /// <summary>
        /// Returns the first checked button in this order and falls back to Custom.
        /// </summary>
        public TimeRangeType SelectedRangeType
        {
            get
            {
                if (rbToday.Checked) return TimeRangeType.Today;
                if (rbThisWeek.Checked) return TimeRangeType.ThisWeek;
                if (rbThisMonth.Checked) return TimeRangeType.ThisMonth;
                if (rbThisQuarter.Checked) return TimeRangeType.ThisQuarter;
                return TimeRangeType.Custom;
            }
        }

        /// <summary>
        /// If Today is already checked, setting Checked raises no CheckedChanged, so the explicit
        /// call still refreshes the range to the current day, without raising TimeRangeChanged.
        /// Otherwise, the radio handler updates the pickers, raises the event, and this line
        /// updates them again.
        /// </summary>
        public void Reset()
        {
            rbToday.Checked = true;
            UpdateTimePickers();
        }

        /// <summary>
        /// Checking an already checked button raises no CheckedChanged, so no update or event
        /// follows. A value outside the five cases changes nothing.
        /// </summary>
        public void SetTimeRangeType(TimeRangeType rangeType)
        {
            switch (rangeType)
            {
                case TimeRangeType.Today:
                    rbToday.Checked = true;
                    break;
                case TimeRangeType.ThisWeek:
                    rbThisWeek.Checked = true;
                    break;
                case TimeRangeType.ThisMonth:
                    rbThisMonth.Checked = true;
                    break;
                case TimeRangeType.ThisQuarter:
                    rbThisQuarter.Checked = true;
                    break;
                case TimeRangeType.Custom:
                    rbCustom.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Unlike the StartTime and EndTime setters, this checks the pair against each other rather
        /// than against the current values, so any valid range can be set in one call. Detaching
        /// the handlers stops the intermediate state from being corrected or reported.
        /// </summary>
        public void SetCustomTimeRange(DateTime startTime, DateTime endTime)
        {
            if (startTime > endTime)
            {
                throw new ArgumentException("开始时间不能晚于结束时间");
            }
            startTimePicker!.ValueChanged -= TimePicker_ValueChanged;
            endTimePicker!.ValueChanged -= TimePicker_ValueChanged;
            startTimePicker!.Value = startTime;
            endTimePicker!.Value = endTime;
            startTimePicker!.ValueChanged += TimePicker_ValueChanged;
            endTimePicker!.ValueChanged += TimePicker_ValueChanged;
            if (rbCustom.Checked)
            {
                // Already Custom means no radio change will follow, so the event is raised here
                // once.
                OnTimeRangeChanged(EventArgs.Empty);
            }
            else
            {
                // Checking Custom runs UpdateTimePickers through the radio handler, which keeps
                // the picker handlers attached once and raises TimeRangeChanged itself.
                rbCustom.Checked = true;
            }
        }

        /// <summary>
        /// Each change fires this handler twice, once for the button losing its check and once for
        /// the one gaining it. Only the gaining one acts, so each selection updates once and raises
        /// one event.
        /// </summary>
        private void RadioButton_CheckedChanged(object? sender, EventArgs e)
        {
            if (sender is RadioButton rb && rb.Checked)
            {
                UpdateTimePickers();
                OnTimeRangeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Picker edits matter only in Custom, since preset ranges are written with this handler
        /// detached and the pickers are disabled.
        /// </summary>
        private void TimePicker_ValueChanged(object? sender, EventArgs e)
        {
            if (rbCustom.Checked)
            {
                // The edited picker wins and drags the other one along, e.g. moving start past end
                // sets end equal to start. That write re-enters this handler, which finds the
                // values equal and raises the event before this call raises it again.
                if (startTimePicker!.Value > endTimePicker!.Value)
                {
                    if (sender == startTimePicker)
                    {
                        endTimePicker!.Value = startTimePicker.Value;
                    }
                    else
                    {
                        startTimePicker!.Value = endTimePicker.Value;
                    }
                }
                OnTimeRangeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handlers stay detached while the preset values are written, so setting start before end
        /// cannot trip the start-after-end correction.
        /// </summary>
        private void UpdateTimePickers()
        {
            startTimePicker!.ValueChanged -= TimePicker_ValueChanged;
            endTimePicker!.ValueChanged -= TimePicker_ValueChanged;
            try
            {
                var now = DateTime.Now;
                DateTime startTime, endTime;
                if (rbToday.Checked)
                {
                    startTime = now.Date;
                    // One second before the next midnight, e.g. 23:59:59 today.
                    endTime = now.Date.AddDays(1).AddSeconds(-1);
                    SetPickersReadOnly(true);
                }
                else if (rbThisWeek.Checked)
                {
                    // Counts days back to Monday, so weeks run Monday to Sunday, e.g. Wednesday is
                    // 3 - 1 = 2 days back and Sunday is 6 days back.
                    int dayOfWeek = now.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)now.DayOfWeek - 1;
                    startTime = now.Date.AddDays(-dayOfWeek);
                    endTime = startTime.AddDays(7).AddSeconds(-1);
                    SetPickersReadOnly(true);
                }
                else if (rbThisMonth.Checked)
                {
                    // Built from year and month only, so the time part is midnight.
                    startTime = new DateTime(now.Year, now.Month, 1);
                    endTime = startTime.AddMonths(1).AddSeconds(-1);
                    SetPickersReadOnly(true);
                }
                else if (rbThisQuarter.Checked)
                {
                    // First month of the current quarter, e.g. August gives (7 / 3) * 3 + 1 = 7,
                    // so the range runs from July 1 to September 30 23:59:59.
                    int quarterMonth = ((now.Month - 1) / 3) * 3 + 1;
                    startTime = new DateTime(now.Year, quarterMonth, 1);
                    endTime = startTime.AddMonths(3).AddSeconds(-1);
                    SetPickersReadOnly(true);
                }
                else // Custom
                {
                    // Custom keeps whatever the pickers hold, re-attaches the handlers so user
                    // edits are tracked, and returns before the preset values would be written.
                    startTime = startTimePicker!.Value;
                    endTime = endTimePicker!.Value;
                    SetPickersReadOnly(false);
                    startTimePicker!.ValueChanged += TimePicker_ValueChanged;
                    endTimePicker!.ValueChanged += TimePicker_ValueChanged;
                    return;
                }
                // 更新时间选择器的值
                startTimePicker!.Value = startTime;
                endTimePicker!.Value = endTime;
            }
            finally
            {
                // The Custom branch has already re-attached the handlers before returning, so
                // re-attaching here as well would subscribe them twice.
                if (!rbCustom.Checked)
                {
                    startTimePicker!.ValueChanged += TimePicker_ValueChanged;
                    endTimePicker!.ValueChanged += TimePicker_ValueChanged;
                }
            }
        }

        /// <summary>
        /// Disabled pickers take the control colour for presets, and enabled ones take the window
        /// colour for Custom.
        /// </summary>
        private void SetPickersReadOnly(bool readOnly)
        {
            startTimePicker!.Enabled = !readOnly;
            endTimePicker!.Enabled = !readOnly;
            var color = readOnly ? SystemColors.Control : SystemColors.Window;
            startTimePicker!.BackColor = color;
            endTimePicker!.BackColor = color;
        }

        protected override void Dispose(bool disposing)
        {
            // The base call disposes the child controls first; their shared fonts are disposed
            // afterwards.
            base.Dispose(disposing);
            if (disposing)
            {
                // The two fonts shared by the children are this panel's; the children don't
                // dispose them.
                startLabel?.Font.Dispose();
                rbToday?.Font.Dispose();
            }
        }

        protected virtual void OnTimeRangeChanged(EventArgs e)
        {
            TimeRangeChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Switches at 500 pixels scaled by DPI, e.g. 750 pixels at 144 DPI. RowCount records the
        /// current layout, so a rebuild happens only when the width crosses the line.
        /// </summary>
        private void AdjustLayout()
        {
            float dpiScale = DeviceDpi / 96f;
            if (Width < 500 * dpiScale)
            {
                if (pickerPanel.RowCount == 1)
                {
                    ConvertToVerticalLayout();
                }
            }
            else
            {
                if (pickerPanel.RowCount == 2)
                {
                    ConvertToHorizontalLayout();
                }
            }
        }

        private void ConvertToVerticalLayout()
        {
            // Clearing removes the existing children without disposing them, and the fields keep
            // the references, so the same controls are placed again below.
            pickerPanel.Controls.Clear();
            pickerPanel.RowStyles.Clear();
            pickerPanel.ColumnStyles.Clear();

            pickerPanel.RowCount = 2;
            pickerPanel.ColumnCount = 2;
            pickerPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            pickerPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            pickerPanel.Controls.Add(startLabel, 0, 0);
            pickerPanel.Controls.Add(startTimePicker, 1, 0);
            pickerPanel.Controls.Add(endLabel, 0, 1);
            pickerPanel.Controls.Add(endTimePicker, 1, 1);

            startLabel!.Margin = new Padding(5, 3, 5, 3);
            // The end label's left margin drops from 10 to 5 so it lines up under the start label.
            endLabel!.Margin = new Padding(5, 3, 5, 3);
        }

        private void ConvertToHorizontalLayout()
        {
            pickerPanel.Controls.Clear();
            pickerPanel.RowStyles.Clear();
            pickerPanel.ColumnStyles.Clear();

            pickerPanel.RowCount = 1;
            pickerPanel.ColumnCount = 4;
            pickerPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            pickerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            pickerPanel.Controls.Add(startLabel, 0, 0);
            pickerPanel.Controls.Add(startTimePicker, 1, 0);
            pickerPanel.Controls.Add(endLabel, 2, 0);
            pickerPanel.Controls.Add(endTimePicker, 3, 0);

            startLabel!.Margin = new Padding(5, 3, 5, 3);
            // Restores the wider left margin that separates the end label from the start picker
            // beside it.
            endLabel!.Margin = new Padding(10, 3, 5, 3);
        }

    }
}
