/*
 * Shows a disconnection image centred inside a transparent control. Centring runs once on Load,
 * and the Resize handler is attached only then, so size changes before loading do not move the
 * image.
 */
using System.ComponentModel;
using WinForm.Controls.Properties;

namespace WinForm.Controls;

public class DisConnectedMask : UserControl
{
    public DisConnectedMask()
    {
        InitializeComponent();
        Load += (s, e) =>
        {
            CenterPictureBox();
            Resize += (s, e) => CenterPictureBox();
        };
    }

    private void CenterPictureBox()
    {
        if (pictureBox1.Parent != null)
        {
            Size parentSize = pictureBox1.Parent.ClientSize;
            // Integer halves of the spare space: a 764 by 604 parent and a 458 by 234 image place
            // it at 153, 185; the offsets go negative when the image is larger than the parent.
            pictureBox1.Left = (parentSize.Width - pictureBox1.Width) / 2;
            pictureBox1.Top = (parentSize.Height - pictureBox1.Height) / 2;
        }
    }

    /// <summary> 
    /// 必需的设计器变量。
    /// </summary>
    private IContainer components = null;

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region 组件设计器生成的代码

    /// <summary> 
    /// 设计器支持所需的方法 - 不要修改
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        pictureBox1 = new PictureBox();
        ((ISupportInitialize)pictureBox1).BeginInit();
        SuspendLayout();
        // 
        // pictureBox1
        // 
        pictureBox1.Anchor = AnchorStyles.None;
        pictureBox1.Image = Resources.error_disconnection;
        pictureBox1.Location = new Point(167, 177);
        pictureBox1.Margin = new Padding(2);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new Size(458, 234);
        pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
        pictureBox1.TabIndex = 0;
        pictureBox1.TabStop = false;
        // 
        // DisConnectedMask
        // 
        AutoScaleDimensions = new SizeF(11F, 24F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.Transparent;
        Controls.Add(pictureBox1);
        Margin = new Padding(5, 4, 5, 4);
        Size = new Size(764, 604);
        ((ISupportInitialize)pictureBox1).EndInit();
        ResumeLayout(false);
    }

    private PictureBox pictureBox1;

    #endregion
}
