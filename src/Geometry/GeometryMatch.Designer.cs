namespace Geometry
{
    partial class GeometryMatch
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_creatTemplate = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tB_time = new System.Windows.Forms.TextBox();
            this.cB_findModelAdvanPar = new System.Windows.Forms.CheckBox();
            this.groupBox_findmodel = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.inputFigure_minContrast = new InputValue.InputFigure();
            this.inputFigure_findMaxOverlap = new InputValue.InputFigure();
            this.inputFigure_findGreediness = new InputValue.InputFigure();
            this.inputFigure_findAngleExtent = new InputValue.InputFigure();
            this.inputFigure_findAngleStart = new InputValue.InputFigure();
            this.label3 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.inputFigure_findMinScore = new InputValue.InputFigure();
            this.label1 = new System.Windows.Forms.Label();
            this.imageControl2 = new LorvoniaImageControl.ImageControl();
            this.cB_realTimeImage = new System.Windows.Forms.CheckBox();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_loadImage = new System.Windows.Forms.Button();
            this.btn_GrabImageTest = new System.Windows.Forms.Button();
            this.imageControl1 = new LorvoniaImageControl.ImageControl();
            this.panel1.SuspendLayout();
            this.groupBox_findmodel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_creatTemplate
            // 
            this.btn_creatTemplate.Location = new System.Drawing.Point(0, 3);
            this.btn_creatTemplate.Name = "btn_creatTemplate";
            this.btn_creatTemplate.Size = new System.Drawing.Size(156, 43);
            this.btn_creatTemplate.TabIndex = 1;
            this.btn_creatTemplate.Text = "创建模板";
            this.btn_creatTemplate.UseVisualStyleBackColor = true;
            this.btn_creatTemplate.Click += new System.EventHandler(this.btn_creatTemplate_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tB_time);
            this.panel1.Controls.Add(this.cB_findModelAdvanPar);
            this.panel1.Controls.Add(this.groupBox_findmodel);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.inputFigure_findMinScore);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.imageControl2);
            this.panel1.Controls.Add(this.cB_realTimeImage);
            this.panel1.Controls.Add(this.btn_save);
            this.panel1.Controls.Add(this.btn_loadImage);
            this.panel1.Controls.Add(this.btn_GrabImageTest);
            this.panel1.Controls.Add(this.btn_creatTemplate);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(1226, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(158, 761);
            this.panel1.TabIndex = 2;
            // 
            // tB_time
            // 
            this.tB_time.Location = new System.Drawing.Point(28, 682);
            this.tB_time.Name = "tB_time";
            this.tB_time.Size = new System.Drawing.Size(94, 21);
            this.tB_time.TabIndex = 13;
            // 
            // cB_findModelAdvanPar
            // 
            this.cB_findModelAdvanPar.AutoSize = true;
            this.cB_findModelAdvanPar.Checked = true;
            this.cB_findModelAdvanPar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cB_findModelAdvanPar.Location = new System.Drawing.Point(28, 382);
            this.cB_findModelAdvanPar.Name = "cB_findModelAdvanPar";
            this.cB_findModelAdvanPar.Size = new System.Drawing.Size(72, 16);
            this.cB_findModelAdvanPar.TabIndex = 12;
            this.cB_findModelAdvanPar.Text = "高级设置";
            this.cB_findModelAdvanPar.UseVisualStyleBackColor = true;
            this.cB_findModelAdvanPar.CheckedChanged += new System.EventHandler(this.cB_findModelAdvanPar_CheckedChanged);
            // 
            // groupBox_findmodel
            // 
            this.groupBox_findmodel.Controls.Add(this.label2);
            this.groupBox_findmodel.Controls.Add(this.label15);
            this.groupBox_findmodel.Controls.Add(this.label16);
            this.groupBox_findmodel.Controls.Add(this.label14);
            this.groupBox_findmodel.Controls.Add(this.label13);
            this.groupBox_findmodel.Controls.Add(this.inputFigure_minContrast);
            this.groupBox_findmodel.Controls.Add(this.inputFigure_findMaxOverlap);
            this.groupBox_findmodel.Controls.Add(this.inputFigure_findGreediness);
            this.groupBox_findmodel.Controls.Add(this.inputFigure_findAngleExtent);
            this.groupBox_findmodel.Controls.Add(this.inputFigure_findAngleStart);
            this.groupBox_findmodel.Location = new System.Drawing.Point(20, 443);
            this.groupBox_findmodel.Name = "groupBox_findmodel";
            this.groupBox_findmodel.Size = new System.Drawing.Size(111, 216);
            this.groupBox_findmodel.TabIndex = 11;
            this.groupBox_findmodel.TabStop = false;
            this.groupBox_findmodel.Text = "高级设置";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 174);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "最小对比度";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 96);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 2;
            this.label15.Text = "遮挡比例";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 135);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 2;
            this.label16.Text = "贪婪系数";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 55);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 12);
            this.label14.TabIndex = 2;
            this.label14.Text = "角度范围";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 18);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 2;
            this.label13.Text = "起始角度";
            // 
            // inputFigure_minContrast
            // 
            this.inputFigure_minContrast.DecimalPlaces = "#0";
            this.inputFigure_minContrast.Location = new System.Drawing.Point(10, 189);
            this.inputFigure_minContrast.Name = "inputFigure_minContrast";
            this.inputFigure_minContrast.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_minContrast.TabIndex = 1;
            this.inputFigure_minContrast.Text = "NaN";
            this.inputFigure_minContrast.Value = double.NaN;
            this.inputFigure_minContrast.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_UserControlValueChange);
            // 
            // inputFigure_findMaxOverlap
            // 
            this.inputFigure_findMaxOverlap.DecimalPlaces = "#0.000";
            this.inputFigure_findMaxOverlap.Location = new System.Drawing.Point(10, 111);
            this.inputFigure_findMaxOverlap.Name = "inputFigure_findMaxOverlap";
            this.inputFigure_findMaxOverlap.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findMaxOverlap.TabIndex = 1;
            this.inputFigure_findMaxOverlap.Text = "NaN";
            this.inputFigure_findMaxOverlap.Value = double.NaN;
            this.inputFigure_findMaxOverlap.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_UserControlValueChange);
            // 
            // inputFigure_findGreediness
            // 
            this.inputFigure_findGreediness.DecimalPlaces = "#0.000";
            this.inputFigure_findGreediness.Location = new System.Drawing.Point(10, 150);
            this.inputFigure_findGreediness.Name = "inputFigure_findGreediness";
            this.inputFigure_findGreediness.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findGreediness.TabIndex = 1;
            this.inputFigure_findGreediness.Text = "NaN";
            this.inputFigure_findGreediness.Value = double.NaN;
            this.inputFigure_findGreediness.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_UserControlValueChange);
            // 
            // inputFigure_findAngleExtent
            // 
            this.inputFigure_findAngleExtent.DecimalPlaces = "#0.000";
            this.inputFigure_findAngleExtent.Location = new System.Drawing.Point(8, 70);
            this.inputFigure_findAngleExtent.Name = "inputFigure_findAngleExtent";
            this.inputFigure_findAngleExtent.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findAngleExtent.TabIndex = 1;
            this.inputFigure_findAngleExtent.Text = "NaN";
            this.inputFigure_findAngleExtent.Value = double.NaN;
            this.inputFigure_findAngleExtent.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_UserControlValueChange);
            // 
            // inputFigure_findAngleStart
            // 
            this.inputFigure_findAngleStart.DecimalPlaces = "#0.000";
            this.inputFigure_findAngleStart.Location = new System.Drawing.Point(8, 31);
            this.inputFigure_findAngleStart.Name = "inputFigure_findAngleStart";
            this.inputFigure_findAngleStart.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findAngleStart.TabIndex = 1;
            this.inputFigure_findAngleStart.Text = "NaN";
            this.inputFigure_findAngleStart.Value = double.NaN;
            this.inputFigure_findAngleStart.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_UserControlValueChange);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 667);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "检测耗时(ms)";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(30, 401);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 10;
            this.label12.Text = "最小得分";
            // 
            // inputFigure_findMinScore
            // 
            this.inputFigure_findMinScore.DecimalPlaces = "#0.000";
            this.inputFigure_findMinScore.Location = new System.Drawing.Point(28, 416);
            this.inputFigure_findMinScore.Name = "inputFigure_findMinScore";
            this.inputFigure_findMinScore.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findMinScore.TabIndex = 9;
            this.inputFigure_findMinScore.Text = "NaN";
            this.inputFigure_findMinScore.Value = double.NaN;
            this.inputFigure_findMinScore.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_UserControlValueChange);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 209);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "模板";
            // 
            // imageControl2
            // 
            this.imageControl2.Location = new System.Drawing.Point(1, 224);
            this.imageControl2.Message = "";
            this.imageControl2.Name = "imageControl2";
            this.imageControl2.ShowBackgroundImage = true;
            this.imageControl2.Size = new System.Drawing.Size(154, 152);
            this.imageControl2.SoureImage = null;
            this.imageControl2.TabIndex = 3;
            // 
            // cB_realTimeImage
            // 
            this.cB_realTimeImage.AutoSize = true;
            this.cB_realTimeImage.Location = new System.Drawing.Point(3, 66);
            this.cB_realTimeImage.Name = "cB_realTimeImage";
            this.cB_realTimeImage.Size = new System.Drawing.Size(96, 16);
            this.cB_realTimeImage.TabIndex = 2;
            this.cB_realTimeImage.Text = "显示实时图像";
            this.cB_realTimeImage.UseVisualStyleBackColor = true;
            this.cB_realTimeImage.CheckedChanged += new System.EventHandler(this.cB_realTimeImage_CheckedChanged);
            // 
            // btn_save
            // 
            this.btn_save.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_save.Location = new System.Drawing.Point(0, 707);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(158, 54);
            this.btn_save.TabIndex = 1;
            this.btn_save.Text = "保存";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_loadImage
            // 
            this.btn_loadImage.Location = new System.Drawing.Point(0, 82);
            this.btn_loadImage.Name = "btn_loadImage";
            this.btn_loadImage.Size = new System.Drawing.Size(156, 43);
            this.btn_loadImage.TabIndex = 1;
            this.btn_loadImage.Text = "加载图像";
            this.btn_loadImage.UseVisualStyleBackColor = true;
            this.btn_loadImage.Click += new System.EventHandler(this.btn_loadImage_Click);
            // 
            // btn_GrabImageTest
            // 
            this.btn_GrabImageTest.Location = new System.Drawing.Point(-1, 152);
            this.btn_GrabImageTest.Name = "btn_GrabImageTest";
            this.btn_GrabImageTest.Size = new System.Drawing.Size(156, 43);
            this.btn_GrabImageTest.TabIndex = 1;
            this.btn_GrabImageTest.Text = "拍照测试";
            this.btn_GrabImageTest.UseVisualStyleBackColor = true;
            this.btn_GrabImageTest.Click += new System.EventHandler(this.grabImageTest_Click);
            // 
            // imageControl1
            // 
            this.imageControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageControl1.Location = new System.Drawing.Point(0, 0);
            this.imageControl1.Message = "";
            this.imageControl1.Name = "imageControl1";
            this.imageControl1.ShowBackgroundImage = true;
            this.imageControl1.Size = new System.Drawing.Size(1226, 761);
            this.imageControl1.SoureImage = null;
            this.imageControl1.TabIndex = 0;
            // 
            // GeometryMatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1384, 761);
            this.Controls.Add(this.imageControl1);
            this.Controls.Add(this.panel1);
            this.Name = "GeometryMatch";
            this.Text = "GeometryMatch";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GeometryMatch_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GeometryMatch_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox_findmodel.ResumeLayout(false);
            this.groupBox_findmodel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private LorvoniaImageControl.ImageControl imageControl1;
        private System.Windows.Forms.Button btn_creatTemplate;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cB_realTimeImage;
        private System.Windows.Forms.Button btn_loadImage;
        private System.Windows.Forms.CheckBox cB_findModelAdvanPar;
        private System.Windows.Forms.GroupBox groupBox_findmodel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private InputValue.InputFigure inputFigure_minContrast;
        private InputValue.InputFigure inputFigure_findMaxOverlap;
        private InputValue.InputFigure inputFigure_findGreediness;
        private InputValue.InputFigure inputFigure_findAngleExtent;
        private InputValue.InputFigure inputFigure_findAngleStart;
        private System.Windows.Forms.Label label12;
        private InputValue.InputFigure inputFigure_findMinScore;
        private System.Windows.Forms.Label label1;
        private LorvoniaImageControl.ImageControl imageControl2;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.TextBox tB_time;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_GrabImageTest;
    }
}
