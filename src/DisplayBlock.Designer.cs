namespace WinForm.Controls
{
    partial class DisplayBlock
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
            valueLabel = new Label();
            iconPic = new PictureBox();
            titleLabel = new Label();
            unitLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)iconPic).BeginInit();
            SuspendLayout();
            // 
            // valueLabel
            // 
            valueLabel.Font = new Font("Microsoft YaHei UI", 11F, FontStyle.Regular, GraphicsUnit.Point);
            valueLabel.Location = new Point(3, 38);
            valueLabel.Name = "valueLabel";
            valueLabel.Size = new Size(86, 20);
            valueLabel.TabIndex = 0;
            valueLabel.Text = "0";
            valueLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // iconPic
            // 
            iconPic.Image = Properties.Resources.cur;
            iconPic.Location = new Point(13, 5);
            iconPic.Name = "iconPic";
            iconPic.Size = new Size(20, 20);
            iconPic.SizeMode = PictureBoxSizeMode.Zoom;
            iconPic.TabIndex = 1;
            iconPic.TabStop = false;
            // 
            // titleLabel
            // 
            titleLabel.Font = new Font("Microsoft YaHei UI", 11F, FontStyle.Bold, GraphicsUnit.Point);
            titleLabel.Location = new Point(44, 5);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(89, 19);
            titleLabel.TabIndex = 2;
            titleLabel.Text = "焊接电流";
            titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // unitLabel
            // 
            unitLabel.Font = new Font("Microsoft YaHei UI", 11F, FontStyle.Regular, GraphicsUnit.Point);
            unitLabel.Location = new Point(95, 38);
            unitLabel.Name = "unitLabel";
            unitLabel.Size = new Size(38, 20);
            unitLabel.TabIndex = 3;
            unitLabel.Text = "A";
            unitLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // DisplayBlock
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            BackgroundImage = Properties.Resources.组合背景;
            BackgroundImageLayout = ImageLayout.Stretch;
            Controls.Add(unitLabel);
            Controls.Add(titleLabel);
            Controls.Add(iconPic);
            Controls.Add(valueLabel);
            DoubleBuffered = true;
            ForeColor = Color.WhiteSmoke;
            Name = "DisplayBlock";
            Size = new Size(136, 69);
            ((System.ComponentModel.ISupportInitialize)iconPic).EndInit();
            ResumeLayout(false);
        }
        public Label titleLabel;
        public Label valueLabel;
        private PictureBox iconPic;
        private Label unitLabel;

        #endregion
    }
}
