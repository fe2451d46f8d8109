/*
 * Draws a flat, borderless button whose window region is cut to a rounded rectangle on each paint.
 * Its blue back color is swapped for a lighter blue while the button is disabled.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;

namespace WinForm.Controls
{
    public class RoundButton : Button
    {
        public RoundButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackColor = Color.FromArgb(15, 97, 212);
            ForeColor = Color.White;

            this.EnabledChanged += RoundButton_EnabledChanged;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // radius is passed as the arc's box size, so each corner is a quarter of a 10-pixel
            // ellipse. The region is rebuilt from the current Width and Height on every paint, so
            // it follows resizes.
            var radius = 10;
            using GraphicsPath path = new GraphicsPath();
            path.AddArc(0, 0, radius, radius, 180, 90);
            path.AddArc(Width - radius, 0, radius, radius, 270, 90);
            path.AddArc(Width - radius, Height - radius, radius, radius, 0, 90);
            path.AddArc(0, Height - radius, radius, radius, 90, 90);
            path.CloseFigure();
            Region = new Region(path);
            base.OnPaint(pevent);
        }

        private void RoundButton_EnabledChanged(object? sender, EventArgs e)
        {
            if (Enabled)
            {
                BackColor = Color.FromArgb(15, 97, 212);
            }
            else
            {
                BackColor = Color.FromArgb(100, 150, 230);
            }
        }
    }
}
