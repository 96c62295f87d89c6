namespace GeometryMatch.界面
{
    partial class 设置模板中心
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.imageControl1 = new LorvoniaImageControl.ImageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.iF_lineLenght = new InputValue.InputFigure();
            this.iF_angleOffset = new InputValue.InputFigure();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageControl1
            // 
            this.imageControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageControl1.Location = new System.Drawing.Point(4, 28);
            this.imageControl1.Message = "";
            this.imageControl1.Name = "imageControl1";
            this.imageControl1.ShowBackgroundImage = true;
            this.imageControl1.Size = new System.Drawing.Size(906, 602);
            this.imageControl1.SoureImage = null;
            this.imageControl1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.iF_angleOffset);
            this.panel1.Controls.Add(this.iF_lineLenght);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(782, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(128, 602);
            this.panel1.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "模板偏移角度";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "十字线长度(pixel)";
            // 
            // iF_lineLenght
            // 
            this.iF_lineLenght.DecimalPlaces = "#0.000";
            this.iF_lineLenght.Location = new System.Drawing.Point(3, 29);
            this.iF_lineLenght.Name = "iF_lineLenght";
            this.iF_lineLenght.Size = new System.Drawing.Size(118, 21);
            this.iF_lineLenght.TabIndex = 0;
            this.iF_lineLenght.Text = "非数字";
            this.iF_lineLenght.Value = double.NaN;
            this.iF_lineLenght.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.iF_lineLenght_UserControlValueChange);
            // 
            // iF_angleOffset
            // 
            this.iF_angleOffset.DecimalPlaces = "#0.000";
            this.iF_angleOffset.Location = new System.Drawing.Point(3, 97);
            this.iF_angleOffset.Name = "iF_angleOffset";
            this.iF_angleOffset.Size = new System.Drawing.Size(118, 21);
            this.iF_angleOffset.TabIndex = 0;
            this.iF_angleOffset.Text = "非数字";
            this.iF_angleOffset.Value = double.NaN;
            this.iF_angleOffset.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.iF_angleOffset_UserControlValueChange);
            // 
            // 设置模板中心
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(914, 634);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.imageControl1);
            this.Name = "设置模板中心";
            this.Text = "设置模板中心";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.设置模板中心_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private LorvoniaImageControl.ImageControl imageControl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private InputValue.InputFigure iF_lineLenght;
        private System.Windows.Forms.Label label3;
        private InputValue.InputFigure iF_angleOffset;
    }
}
