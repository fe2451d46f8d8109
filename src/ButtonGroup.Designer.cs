namespace WinForm.Controls;

partial class ButtonGroup
{
    /// <summary> 
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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
        button1 = new Button();
        button2 = new Button();
        SuspendLayout();
        // 
        // button1
        // 
        button1.BackColor = Color.WhiteSmoke;
        button1.BackgroundImageLayout = ImageLayout.Stretch;
        button1.FlatStyle = FlatStyle.Flat;
        button1.Location = new Point(-1, -1);
        button1.Name = "button1";
        button1.Size = new Size(76, 29);
        button1.TabIndex = 0;
        button1.Text = "button1";
        button1.UseVisualStyleBackColor = false;
        // 
        // button2
        // 
        button2.BackColor = Color.WhiteSmoke;
        button2.BackgroundImageLayout = ImageLayout.Stretch;
        button2.FlatStyle = FlatStyle.Flat;
        button2.Location = new Point(73, -1);
        button2.Name = "button2";
        button2.Size = new Size(76, 29);
        button2.TabIndex = 1;
        button2.Text = "button2";
        button2.UseVisualStyleBackColor = false;
        // 
        // ButtonGroup
        // 
        AutoScaleDimensions = new SizeF(7F, 17F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.Transparent;
        Controls.Add(button2);
        Controls.Add(button1);
        Name = "ButtonGroup";
        Size = new Size(414, 29);
        ResumeLayout(false);
    }

    private Button button1;
    private Button button2;

    #endregion
}
