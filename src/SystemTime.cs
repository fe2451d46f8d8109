/*
 * Shows the current date and time in a label, refreshed by the designer's one-second timer in the
 * current culture's default format.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace WinForm.Controls;

public partial class SystemTime : UserControl
{
    public SystemTime()
    {
        InitializeComponent();
    }

    private void Timer1_Tick(object sender, EventArgs e)
    {
        label1.Text = DateTime.Now.ToString(CultureInfo.CurrentCulture);
    }
}
