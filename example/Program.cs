/*
 * Builds one dark demo window that places each library control in a scrolling flow panel, sends
 * their change and click events to the console, binds two popups to buttons and then runs the
 * message loop. Controls are created and wired first, added to the panel in batches, and
 * Application.Run blocks until the window is closed.
 */
using WinForm.Controls;

// One form hosting each control of the library; their events are written to the console.
var form = new Form { Text = "WinForm.Controls", Size = new Size(1000, 720), BackColor = Color.FromArgb(60, 63, 65), ForeColor = Color.White };
var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
form.Controls.Add(flow);

var buttonGroup = new ButtonGroup();
// Changed is subscribed only after SetItems, so the selection SetItems makes on its own (the first
// item, per the tests) is not printed.
buttonGroup.SetItems(new List<string> { "Day", "Week", "Month" });
buttonGroup.Changed += (s, e) => Console.WriteLine($"ButtonGroup: {buttonGroup.SelectedText}");

var radioGroup = new RadioGroup();
foreach (var item in new[] { "Low", "Medium", "High" })
    radioGroup.AddItem(item);
radioGroup.Changed += (s, e) => Console.WriteLine($"RadioGroup: {radioGroup.SelectedText}");

var pager = new PagerControl { Width = 500, Total = 95 };
pager.OnPageChanged += (s, e) => Console.WriteLine($"PagerControl: page {pager.CurrentPage} of {pager.PageCount}");

var timePanel = new TimeSelectPanel { Size = new Size(620, 80) };
timePanel.TimeRangeChanged += (s, e) => Console.WriteLine($"TimeSelectPanel: {timePanel.SelectedRangeType} {timePanel.StartTime} - {timePanel.EndTime}");

flow.Controls.AddRange(new Control[] { buttonGroup, radioGroup, pager, timePanel });
// The array is indexed by the enum's integer value, so its order follows A1, A2, V, T and it needs
// one entry per member or the loop throws IndexOutOfRangeException.
var values = new[] { "12.5", "11.8", "380", "250" };
foreach (DisplayBlockType type in Enum.GetValues(typeof(DisplayBlockType)))
    flow.Controls.Add(new DisplayBlock { Type = type, Value = values[(int)type] });

var roundButton = new RoundButton { Text = "RoundButton", Size = new Size(120, 36) };
roundButton.Click += (s, e) => Console.WriteLine("RoundButton: click");
var roundedButton = new RoundedButton { Text = "RoundedButton", Size = new Size(120, 36) };
roundedButton.Click += (s, e) => Console.WriteLine("RoundedButton: click");

// ProcessControl has no look of its own: it holds its Start and Pause buttons here.
var process = new ProcessControl { Name = "Welder", Size = new Size(180, 40) };
var start = new RoundButton { Text = "Start", Size = new Size(80, 36) };
// Left = 90 puts Pause to the right of the 80-wide Start with a 10-pixel gap, and both stay inside
// the 180-wide ProcessControl.
var pause = new RoundButton { Text = "Pause", Size = new Size(80, 36), Left = 90 };
start.Click += (s, e) => process.Start();
pause.Click += (s, e) => process.Pause();
process.Started += (s, e) => Console.WriteLine($"ProcessControl: {process.Status}");
process.Paused += (s, e) => Console.WriteLine($"ProcessControl: {process.Status}");
process.Controls.AddRange(new Control[] { start, pause });

var customPopupButton = new RoundButton { Text = "CustomPopup", Size = new Size(120, 36) };
var popupFormButton = new RoundButton { Text = "PopupForm (hover)", Size = new Size(140, 36) };
flow.Controls.AddRange(new Control[] { roundButton, roundedButton, new SystemTime(), process,
    customPopupButton, popupFormButton, new DisConnectedMask { Size = new Size(480, 250) } });

// Each call makes a new Label, since a control can have only one parent and each popup hosts its
// own content.
Label PopupContent(string text) => new() { Text = text, Size = new Size(180, 60), BackColor = Color.LightYellow, ForeColor = Color.Black };
var customPopup = new CustomPopup(PopupContent("CustomPopup content"));
customPopup.BindTo(customPopupButton);
var popupForm = new PopupForm(PopupContent("PopupForm content"));
// With Hover, the tests show the content appears when the pointer enters and hides once the
// pointer has left both the button and the content.
popupForm.BindTo(popupFormButton, PopupForm.PopUpTrigger.Hover);

Application.Run(form);
