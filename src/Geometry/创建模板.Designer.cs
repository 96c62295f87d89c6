namespace Geometry
{
    partial class 创建模板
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.iconButton_next = new FontAwesome.Sharp.IconButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.iconButton_previous = new FontAwesome.Sharp.IconButton();
            this.iconButton_finish = new FontAwesome.Sharp.IconButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.imageControl1 = new LorvoniaImageControl.ImageControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.imageControl2 = new LorvoniaImageControl.ImageControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.imageControl3 = new LorvoniaImageControl.ImageControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.inputFigure_ContrastLow = new InputValue.InputFigure();
            this.checkBox_modelAdvanPar = new System.Windows.Forms.CheckBox();
            this.groupBox_CreatModel = new System.Windows.Forms.GroupBox();
            this.cB_optimization = new System.Windows.Forms.ComboBox();
            this.cB_metric = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.iconButton_aotuLevel = new FontAwesome.Sharp.IconButton();
            this.iconButton_autoAngleStep = new FontAwesome.Sharp.IconButton();
            this.label7 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.inputFigure_NumLevels = new InputValue.InputFigure();
            this.inputFigure_AngleStep = new InputValue.InputFigure();
            this.inputFigure_AngleExtent = new InputValue.InputFigure();
            this.inputFigure_minContrast = new InputValue.InputFigure();
            this.inputFigure_startAngle = new InputValue.InputFigure();
            this.iconButton_autoSize = new FontAwesome.Sharp.IconButton();
            this.trackBar_penWidth = new System.Windows.Forms.TrackBar();
            this.iconButton_autoContrast = new FontAwesome.Sharp.IconButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.iconButton_clearAllRegion = new FontAwesome.Sharp.IconButton();
            this.label3 = new System.Windows.Forms.Label();
            this.iconButton_add = new FontAwesome.Sharp.IconButton();
            this.label2 = new System.Windows.Forms.Label();
            this.iconButton_sub = new FontAwesome.Sharp.IconButton();
            this.inputFigure_minSize = new InputValue.InputFigure();
            this.inputFigure_contrasthigh = new InputValue.InputFigure();
            this.tabPage_center = new System.Windows.Forms.TabPage();
            this.imageControl_center = new LorvoniaImageControl.ImageControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.iF_lineLenght = new InputValue.InputFigure();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.imageControl4 = new LorvoniaImageControl.ImageControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.groupBox_findmodel = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.inputFigure_findMaxOverlap = new InputValue.InputFigure();
            this.inputFigure_findGreediness = new InputValue.InputFigure();
            this.inputFigure_findAngleExtent = new InputValue.InputFigure();
            this.inputFigure_findAngleStart = new InputValue.InputFigure();
            this.textBox_findSum = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.inputFigure_findMinScore = new InputValue.InputFigure();
            this.textBox_findTime = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.cB_findModelAdvanPar = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox_CreatModel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_penWidth)).BeginInit();
            this.tabPage_center.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.groupBox_findmodel.SuspendLayout();
            this.SuspendLayout();
            // 
            // iconButton_next
            // 
            this.iconButton_next.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_next.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_next.IconColor = System.Drawing.Color.Black;
            this.iconButton_next.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_next.IconSize = 48;
            this.iconButton_next.Location = new System.Drawing.Point(241, 2);
            this.iconButton_next.Name = "iconButton_next";
            this.iconButton_next.Rotation = 0D;
            this.iconButton_next.Size = new System.Drawing.Size(104, 41);
            this.iconButton_next.TabIndex = 2;
            this.iconButton_next.Text = "下一步";
            this.iconButton_next.UseVisualStyleBackColor = true;
            this.iconButton_next.Click += new System.EventHandler(this.iconButton_next_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(4, 753);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1048, 45);
            this.panel1.TabIndex = 3;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.iconButton_previous);
            this.panel6.Controls.Add(this.iconButton_finish);
            this.panel6.Controls.Add(this.iconButton_next);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(483, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(565, 45);
            this.panel6.TabIndex = 3;
            // 
            // iconButton_previous
            // 
            this.iconButton_previous.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_previous.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_previous.IconColor = System.Drawing.Color.Black;
            this.iconButton_previous.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_previous.IconSize = 48;
            this.iconButton_previous.Location = new System.Drawing.Point(131, 2);
            this.iconButton_previous.Name = "iconButton_previous";
            this.iconButton_previous.Rotation = 0D;
            this.iconButton_previous.Size = new System.Drawing.Size(104, 41);
            this.iconButton_previous.TabIndex = 2;
            this.iconButton_previous.Text = "上一步";
            this.iconButton_previous.UseVisualStyleBackColor = true;
            this.iconButton_previous.Click += new System.EventHandler(this.iconButton_previous_Click);
            // 
            // iconButton_finish
            // 
            this.iconButton_finish.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_finish.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_finish.IconColor = System.Drawing.Color.Black;
            this.iconButton_finish.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_finish.IconSize = 48;
            this.iconButton_finish.Location = new System.Drawing.Point(351, 2);
            this.iconButton_finish.Name = "iconButton_finish";
            this.iconButton_finish.Rotation = 0D;
            this.iconButton_finish.Size = new System.Drawing.Size(104, 41);
            this.iconButton_finish.TabIndex = 2;
            this.iconButton_finish.Text = "完成";
            this.iconButton_finish.UseVisualStyleBackColor = true;
            this.iconButton_finish.Click += new System.EventHandler(this.iconButton_finish_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage_center);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(4, 44);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1048, 709);
            this.tabControl1.TabIndex = 4;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.imageControl1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1040, 683);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // imageControl1
            // 
            this.imageControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageControl1.EnableShowMask = true;
            this.imageControl1.Location = new System.Drawing.Point(3, 3);
            this.imageControl1.Message = "";
            this.imageControl1.Name = "imageControl1";
            this.imageControl1.ShowBackgroundImage = true;
            this.imageControl1.Size = new System.Drawing.Size(1034, 677);
            this.imageControl1.SoureImage = null;
            this.imageControl1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.imageControl2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1040, 683);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // imageControl2
            // 
            this.imageControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageControl2.EnableShowMask = true;
            this.imageControl2.Location = new System.Drawing.Point(3, 3);
            this.imageControl2.Message = "";
            this.imageControl2.Name = "imageControl2";
            this.imageControl2.ShowBackgroundImage = true;
            this.imageControl2.Size = new System.Drawing.Size(1034, 677);
            this.imageControl2.SoureImage = null;
            this.imageControl2.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.imageControl3);
            this.tabPage3.Controls.Add(this.panel3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1040, 683);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // imageControl3
            // 
            this.imageControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageControl3.EnableShowMask = true;
            this.imageControl3.Location = new System.Drawing.Point(3, 3);
            this.imageControl3.Message = "";
            this.imageControl3.Name = "imageControl3";
            this.imageControl3.ShowBackgroundImage = true;
            this.imageControl3.Size = new System.Drawing.Size(889, 677);
            this.imageControl3.SoureImage = null;
            this.imageControl3.TabIndex = 0;
            this.imageControl3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imageControl3_MouseDown);
            this.imageControl3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imageControl3_MouseMove);
            this.imageControl3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imageControl3_MouseUp);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.inputFigure_ContrastLow);
            this.panel3.Controls.Add(this.checkBox_modelAdvanPar);
            this.panel3.Controls.Add(this.groupBox_CreatModel);
            this.panel3.Controls.Add(this.iconButton_autoSize);
            this.panel3.Controls.Add(this.trackBar_penWidth);
            this.panel3.Controls.Add(this.iconButton_autoContrast);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.iconButton_clearAllRegion);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.iconButton_add);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.iconButton_sub);
            this.panel3.Controls.Add(this.inputFigure_minSize);
            this.panel3.Controls.Add(this.inputFigure_contrasthigh);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(892, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(145, 677);
            this.panel3.TabIndex = 10;
            // 
            // inputFigure_ContrastLow
            // 
            this.inputFigure_ContrastLow.DecimalPlaces = "#0";
            this.inputFigure_ContrastLow.Location = new System.Drawing.Point(4, 18);
            this.inputFigure_ContrastLow.Name = "inputFigure_ContrastLow";
            this.inputFigure_ContrastLow.Size = new System.Drawing.Size(77, 21);
            this.inputFigure_ContrastLow.TabIndex = 5;
            this.inputFigure_ContrastLow.Text = "NaN";
            this.inputFigure_ContrastLow.Value = double.NaN;
            this.inputFigure_ContrastLow.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_creatmodel_UserControlValueChange);
            // 
            // checkBox_modelAdvanPar
            // 
            this.checkBox_modelAdvanPar.AutoSize = true;
            this.checkBox_modelAdvanPar.Checked = true;
            this.checkBox_modelAdvanPar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_modelAdvanPar.Location = new System.Drawing.Point(3, 132);
            this.checkBox_modelAdvanPar.Name = "checkBox_modelAdvanPar";
            this.checkBox_modelAdvanPar.Size = new System.Drawing.Size(96, 16);
            this.checkBox_modelAdvanPar.TabIndex = 9;
            this.checkBox_modelAdvanPar.Text = "显示高级设置";
            this.checkBox_modelAdvanPar.UseVisualStyleBackColor = true;
            this.checkBox_modelAdvanPar.CheckedChanged += new System.EventHandler(this.checkBox_advanPar_CheckedChanged);
            // 
            // groupBox_CreatModel
            // 
            this.groupBox_CreatModel.Controls.Add(this.cB_optimization);
            this.groupBox_CreatModel.Controls.Add(this.cB_metric);
            this.groupBox_CreatModel.Controls.Add(this.label10);
            this.groupBox_CreatModel.Controls.Add(this.iconButton_aotuLevel);
            this.groupBox_CreatModel.Controls.Add(this.iconButton_autoAngleStep);
            this.groupBox_CreatModel.Controls.Add(this.label7);
            this.groupBox_CreatModel.Controls.Add(this.label11);
            this.groupBox_CreatModel.Controls.Add(this.label9);
            this.groupBox_CreatModel.Controls.Add(this.label6);
            this.groupBox_CreatModel.Controls.Add(this.label8);
            this.groupBox_CreatModel.Controls.Add(this.label5);
            this.groupBox_CreatModel.Controls.Add(this.inputFigure_NumLevels);
            this.groupBox_CreatModel.Controls.Add(this.inputFigure_AngleStep);
            this.groupBox_CreatModel.Controls.Add(this.inputFigure_AngleExtent);
            this.groupBox_CreatModel.Controls.Add(this.inputFigure_minContrast);
            this.groupBox_CreatModel.Controls.Add(this.inputFigure_startAngle);
            this.groupBox_CreatModel.Location = new System.Drawing.Point(-1, 154);
            this.groupBox_CreatModel.Name = "groupBox_CreatModel";
            this.groupBox_CreatModel.Size = new System.Drawing.Size(145, 296);
            this.groupBox_CreatModel.TabIndex = 7;
            this.groupBox_CreatModel.TabStop = false;
            this.groupBox_CreatModel.Text = "高级设置";
            // 
            // cB_optimization
            // 
            this.cB_optimization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cB_optimization.FormattingEnabled = true;
            this.cB_optimization.Location = new System.Drawing.Point(12, 269);
            this.cB_optimization.Name = "cB_optimization";
            this.cB_optimization.Size = new System.Drawing.Size(128, 20);
            this.cB_optimization.TabIndex = 9;
            this.cB_optimization.SelectedIndexChanged += new System.EventHandler(this.cB_optimization_SelectedIndexChanged);
            // 
            // cB_metric
            // 
            this.cB_metric.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cB_metric.FormattingEnabled = true;
            this.cB_metric.Location = new System.Drawing.Point(11, 228);
            this.cB_metric.Name = "cB_metric";
            this.cB_metric.Size = new System.Drawing.Size(128, 20);
            this.cB_metric.TabIndex = 9;
            this.cB_metric.SelectedIndexChanged += new System.EventHandler(this.cB_metric_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 173);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 6;
            this.label10.Text = "金字塔级别";
            // 
            // iconButton_aotuLevel
            // 
            this.iconButton_aotuLevel.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_aotuLevel.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_aotuLevel.IconColor = System.Drawing.Color.Black;
            this.iconButton_aotuLevel.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_aotuLevel.IconSize = 48;
            this.iconButton_aotuLevel.Location = new System.Drawing.Point(86, 185);
            this.iconButton_aotuLevel.Name = "iconButton_aotuLevel";
            this.iconButton_aotuLevel.Rotation = 0D;
            this.iconButton_aotuLevel.Size = new System.Drawing.Size(55, 21);
            this.iconButton_aotuLevel.TabIndex = 8;
            this.iconButton_aotuLevel.Text = "自动";
            this.iconButton_aotuLevel.UseVisualStyleBackColor = true;
            this.iconButton_aotuLevel.Click += new System.EventHandler(this.iconButton_aotuLevel_Click);
            // 
            // iconButton_autoAngleStep
            // 
            this.iconButton_autoAngleStep.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_autoAngleStep.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_autoAngleStep.IconColor = System.Drawing.Color.Black;
            this.iconButton_autoAngleStep.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_autoAngleStep.IconSize = 48;
            this.iconButton_autoAngleStep.Location = new System.Drawing.Point(86, 109);
            this.iconButton_autoAngleStep.Name = "iconButton_autoAngleStep";
            this.iconButton_autoAngleStep.Rotation = 0D;
            this.iconButton_autoAngleStep.Size = new System.Drawing.Size(55, 21);
            this.iconButton_autoAngleStep.TabIndex = 8;
            this.iconButton_autoAngleStep.Text = "自动";
            this.iconButton_autoAngleStep.UseVisualStyleBackColor = true;
            this.iconButton_autoAngleStep.Click += new System.EventHandler(this.iconButton_autoAngleStep_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 95);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "角度步长";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 254);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 12);
            this.label11.TabIndex = 6;
            this.label11.Text = "优化";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 213);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "极性";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "角度范围";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 132);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 12);
            this.label8.TabIndex = 6;
            this.label8.Text = "搜索时最小对比度";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "起始角度";
            // 
            // inputFigure_NumLevels
            // 
            this.inputFigure_NumLevels.DecimalPlaces = "#0";
            this.inputFigure_NumLevels.Location = new System.Drawing.Point(10, 186);
            this.inputFigure_NumLevels.Name = "inputFigure_NumLevels";
            this.inputFigure_NumLevels.Size = new System.Drawing.Size(70, 21);
            this.inputFigure_NumLevels.TabIndex = 5;
            this.inputFigure_NumLevels.Text = "NaN";
            this.inputFigure_NumLevels.Value = double.NaN;
            this.inputFigure_NumLevels.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_creatmodel_UserControlValueChange);
            // 
            // inputFigure_AngleStep
            // 
            this.inputFigure_AngleStep.DecimalPlaces = "#0";
            this.inputFigure_AngleStep.Location = new System.Drawing.Point(10, 109);
            this.inputFigure_AngleStep.Name = "inputFigure_AngleStep";
            this.inputFigure_AngleStep.Size = new System.Drawing.Size(70, 21);
            this.inputFigure_AngleStep.TabIndex = 5;
            this.inputFigure_AngleStep.Text = "NaN";
            this.inputFigure_AngleStep.Value = double.NaN;
            this.inputFigure_AngleStep.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_creatmodel_UserControlValueChange);
            // 
            // inputFigure_AngleExtent
            // 
            this.inputFigure_AngleExtent.DecimalPlaces = "#0";
            this.inputFigure_AngleExtent.Location = new System.Drawing.Point(10, 71);
            this.inputFigure_AngleExtent.Name = "inputFigure_AngleExtent";
            this.inputFigure_AngleExtent.Size = new System.Drawing.Size(70, 21);
            this.inputFigure_AngleExtent.TabIndex = 5;
            this.inputFigure_AngleExtent.Text = "NaN";
            this.inputFigure_AngleExtent.Value = double.NaN;
            this.inputFigure_AngleExtent.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_creatmodel_UserControlValueChange);
            // 
            // inputFigure_minContrast
            // 
            this.inputFigure_minContrast.DecimalPlaces = "#0";
            this.inputFigure_minContrast.Location = new System.Drawing.Point(10, 147);
            this.inputFigure_minContrast.Name = "inputFigure_minContrast";
            this.inputFigure_minContrast.Size = new System.Drawing.Size(70, 21);
            this.inputFigure_minContrast.TabIndex = 5;
            this.inputFigure_minContrast.Text = "NaN";
            this.inputFigure_minContrast.Value = double.NaN;
            this.inputFigure_minContrast.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_creatmodel_UserControlValueChange);
            // 
            // inputFigure_startAngle
            // 
            this.inputFigure_startAngle.DecimalPlaces = "#0";
            this.inputFigure_startAngle.Location = new System.Drawing.Point(10, 33);
            this.inputFigure_startAngle.Name = "inputFigure_startAngle";
            this.inputFigure_startAngle.Size = new System.Drawing.Size(70, 21);
            this.inputFigure_startAngle.TabIndex = 5;
            this.inputFigure_startAngle.Text = "NaN";
            this.inputFigure_startAngle.Value = double.NaN;
            this.inputFigure_startAngle.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_creatmodel_UserControlValueChange);
            // 
            // iconButton_autoSize
            // 
            this.iconButton_autoSize.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_autoSize.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_autoSize.IconColor = System.Drawing.Color.Black;
            this.iconButton_autoSize.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_autoSize.IconSize = 48;
            this.iconButton_autoSize.Location = new System.Drawing.Point(87, 97);
            this.iconButton_autoSize.Name = "iconButton_autoSize";
            this.iconButton_autoSize.Rotation = 0D;
            this.iconButton_autoSize.Size = new System.Drawing.Size(55, 21);
            this.iconButton_autoSize.TabIndex = 8;
            this.iconButton_autoSize.Text = "自动";
            this.iconButton_autoSize.UseVisualStyleBackColor = true;
            this.iconButton_autoSize.Click += new System.EventHandler(this.iconButton_autoSize_Click);
            // 
            // trackBar_penWidth
            // 
            this.trackBar_penWidth.Location = new System.Drawing.Point(2, 521);
            this.trackBar_penWidth.Maximum = 100;
            this.trackBar_penWidth.Minimum = 1;
            this.trackBar_penWidth.Name = "trackBar_penWidth";
            this.trackBar_penWidth.Size = new System.Drawing.Size(141, 45);
            this.trackBar_penWidth.TabIndex = 1;
            this.trackBar_penWidth.TickFrequency = 5;
            this.trackBar_penWidth.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trackBar_penWidth.Value = 10;
            // 
            // iconButton_autoContrast
            // 
            this.iconButton_autoContrast.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_autoContrast.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_autoContrast.IconColor = System.Drawing.Color.Black;
            this.iconButton_autoContrast.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_autoContrast.IconSize = 48;
            this.iconButton_autoContrast.Location = new System.Drawing.Point(87, 18);
            this.iconButton_autoContrast.Name = "iconButton_autoContrast";
            this.iconButton_autoContrast.Rotation = 0D;
            this.iconButton_autoContrast.Size = new System.Drawing.Size(55, 59);
            this.iconButton_autoContrast.TabIndex = 8;
            this.iconButton_autoContrast.Text = "自动";
            this.iconButton_autoContrast.UseVisualStyleBackColor = true;
            this.iconButton_autoContrast.Click += new System.EventHandler(this.iconButton_autoContrast_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 507);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "画笔大小";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "最小轮廓尺寸";
            // 
            // iconButton_clearAllRegion
            // 
            this.iconButton_clearAllRegion.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_clearAllRegion.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_clearAllRegion.IconColor = System.Drawing.Color.Black;
            this.iconButton_clearAllRegion.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_clearAllRegion.IconSize = 48;
            this.iconButton_clearAllRegion.Location = new System.Drawing.Point(3, 646);
            this.iconButton_clearAllRegion.Name = "iconButton_clearAllRegion";
            this.iconButton_clearAllRegion.Rotation = 0D;
            this.iconButton_clearAllRegion.Size = new System.Drawing.Size(140, 27);
            this.iconButton_clearAllRegion.TabIndex = 3;
            this.iconButton_clearAllRegion.Text = "清除所有区域";
            this.iconButton_clearAllRegion.UseVisualStyleBackColor = true;
            this.iconButton_clearAllRegion.Click += new System.EventHandler(this.iconButton_clearAllRegion_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "安全对比度";
            // 
            // iconButton_add
            // 
            this.iconButton_add.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_add.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_add.IconColor = System.Drawing.Color.Black;
            this.iconButton_add.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_add.IconSize = 48;
            this.iconButton_add.Location = new System.Drawing.Point(3, 572);
            this.iconButton_add.Name = "iconButton_add";
            this.iconButton_add.Rotation = 0D;
            this.iconButton_add.Size = new System.Drawing.Size(141, 32);
            this.iconButton_add.TabIndex = 4;
            this.iconButton_add.Text = "增加屏蔽区域";
            this.iconButton_add.UseVisualStyleBackColor = true;
            this.iconButton_add.Click += new System.EventHandler(this.iconButton_add_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "最小对比度";
            // 
            // iconButton_sub
            // 
            this.iconButton_sub.Flip = FontAwesome.Sharp.FlipOrientation.Normal;
            this.iconButton_sub.IconChar = FontAwesome.Sharp.IconChar.None;
            this.iconButton_sub.IconColor = System.Drawing.Color.Black;
            this.iconButton_sub.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.iconButton_sub.IconSize = 48;
            this.iconButton_sub.Location = new System.Drawing.Point(3, 610);
            this.iconButton_sub.Name = "iconButton_sub";
            this.iconButton_sub.Rotation = 0D;
            this.iconButton_sub.Size = new System.Drawing.Size(141, 32);
            this.iconButton_sub.TabIndex = 4;
            this.iconButton_sub.Text = "擦除屏蔽区域";
            this.iconButton_sub.UseVisualStyleBackColor = true;
            this.iconButton_sub.Click += new System.EventHandler(this.iconButton_sub_Click);
            // 
            // inputFigure_minSize
            // 
            this.inputFigure_minSize.DecimalPlaces = "#0";
            this.inputFigure_minSize.Location = new System.Drawing.Point(4, 97);
            this.inputFigure_minSize.Name = "inputFigure_minSize";
            this.inputFigure_minSize.Size = new System.Drawing.Size(77, 21);
            this.inputFigure_minSize.TabIndex = 5;
            this.inputFigure_minSize.Text = "NaN";
            this.inputFigure_minSize.Value = double.NaN;
            this.inputFigure_minSize.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_creatmodel_UserControlValueChange);
            // 
            // inputFigure_contrasthigh
            // 
            this.inputFigure_contrasthigh.DecimalPlaces = "#0";
            this.inputFigure_contrasthigh.Location = new System.Drawing.Point(4, 58);
            this.inputFigure_contrasthigh.Name = "inputFigure_contrasthigh";
            this.inputFigure_contrasthigh.Size = new System.Drawing.Size(77, 21);
            this.inputFigure_contrasthigh.TabIndex = 5;
            this.inputFigure_contrasthigh.Text = "NaN";
            this.inputFigure_contrasthigh.Value = double.NaN;
            this.inputFigure_contrasthigh.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_creatmodel_UserControlValueChange);
            // 
            // tabPage_center
            // 
            this.tabPage_center.Controls.Add(this.imageControl_center);
            this.tabPage_center.Controls.Add(this.panel2);
            this.tabPage_center.Location = new System.Drawing.Point(4, 22);
            this.tabPage_center.Name = "tabPage_center";
            this.tabPage_center.Size = new System.Drawing.Size(1040, 683);
            this.tabPage_center.TabIndex = 4;
            this.tabPage_center.Text = "修改模板中心";
            this.tabPage_center.UseVisualStyleBackColor = true;
            // 
            // imageControl_center
            // 
            this.imageControl_center.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageControl_center.EnableShowMask = true;
            this.imageControl_center.Location = new System.Drawing.Point(0, 0);
            this.imageControl_center.Message = "";
            this.imageControl_center.Name = "imageControl_center";
            this.imageControl_center.ShowBackgroundImage = true;
            this.imageControl_center.Size = new System.Drawing.Size(901, 683);
            this.imageControl_center.SoureImage = null;
            this.imageControl_center.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label20);
            this.panel2.Controls.Add(this.label19);
            this.panel2.Controls.Add(this.iF_lineLenght);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(901, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(139, 683);
            this.panel2.TabIndex = 2;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.Red;
            this.label20.Location = new System.Drawing.Point(6, 82);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(89, 12);
            this.label20.TabIndex = 4;
            this.label20.Text = "请设置抓取点位";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 17);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(107, 12);
            this.label19.TabIndex = 3;
            this.label19.Text = "十字线长度(pixel)";
            // 
            // iF_lineLenght
            // 
            this.iF_lineLenght.DecimalPlaces = "#0.000";
            this.iF_lineLenght.Location = new System.Drawing.Point(6, 32);
            this.iF_lineLenght.Name = "iF_lineLenght";
            this.iF_lineLenght.Size = new System.Drawing.Size(118, 21);
            this.iF_lineLenght.TabIndex = 2;
            this.iF_lineLenght.Text = "NaN";
            this.iF_lineLenght.Value = double.NaN;
            this.iF_lineLenght.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.iF_lineLenght_UserControlValueChange);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.imageControl4);
            this.tabPage4.Controls.Add(this.panel5);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(1040, 683);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "匹配模板";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // imageControl4
            // 
            this.imageControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageControl4.EnableShowMask = true;
            this.imageControl4.Location = new System.Drawing.Point(3, 3);
            this.imageControl4.Message = "";
            this.imageControl4.Name = "imageControl4";
            this.imageControl4.ShowBackgroundImage = true;
            this.imageControl4.Size = new System.Drawing.Size(908, 677);
            this.imageControl4.SoureImage = null;
            this.imageControl4.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.groupBox_findmodel);
            this.panel5.Controls.Add(this.textBox_findSum);
            this.panel5.Controls.Add(this.label18);
            this.panel5.Controls.Add(this.inputFigure_findMinScore);
            this.panel5.Controls.Add(this.textBox_findTime);
            this.panel5.Controls.Add(this.label12);
            this.panel5.Controls.Add(this.label17);
            this.panel5.Controls.Add(this.cB_findModelAdvanPar);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(911, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(126, 677);
            this.panel5.TabIndex = 6;
            // 
            // groupBox_findmodel
            // 
            this.groupBox_findmodel.Controls.Add(this.label15);
            this.groupBox_findmodel.Controls.Add(this.label16);
            this.groupBox_findmodel.Controls.Add(this.label14);
            this.groupBox_findmodel.Controls.Add(this.label13);
            this.groupBox_findmodel.Controls.Add(this.inputFigure_findMaxOverlap);
            this.groupBox_findmodel.Controls.Add(this.inputFigure_findGreediness);
            this.groupBox_findmodel.Controls.Add(this.inputFigure_findAngleExtent);
            this.groupBox_findmodel.Controls.Add(this.inputFigure_findAngleStart);
            this.groupBox_findmodel.Location = new System.Drawing.Point(8, 103);
            this.groupBox_findmodel.Name = "groupBox_findmodel";
            this.groupBox_findmodel.Size = new System.Drawing.Size(111, 217);
            this.groupBox_findmodel.TabIndex = 3;
            this.groupBox_findmodel.TabStop = false;
            this.groupBox_findmodel.Text = "高级设置";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(7, 111);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 2;
            this.label15.Text = "遮挡比例";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(5, 152);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 2;
            this.label16.Text = "贪婪系数";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(5, 70);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 12);
            this.label14.TabIndex = 2;
            this.label14.Text = "角度范围";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 33);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 2;
            this.label13.Text = "起始角度";
            // 
            // inputFigure_findMaxOverlap
            // 
            this.inputFigure_findMaxOverlap.DecimalPlaces = "#0.000";
            this.inputFigure_findMaxOverlap.Location = new System.Drawing.Point(7, 126);
            this.inputFigure_findMaxOverlap.Name = "inputFigure_findMaxOverlap";
            this.inputFigure_findMaxOverlap.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findMaxOverlap.TabIndex = 1;
            this.inputFigure_findMaxOverlap.Text = "NaN";
            this.inputFigure_findMaxOverlap.Value = double.NaN;
            this.inputFigure_findMaxOverlap.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_findmodel_UserControlValueChange);
            // 
            // inputFigure_findGreediness
            // 
            this.inputFigure_findGreediness.DecimalPlaces = "#0.000";
            this.inputFigure_findGreediness.Location = new System.Drawing.Point(7, 167);
            this.inputFigure_findGreediness.Name = "inputFigure_findGreediness";
            this.inputFigure_findGreediness.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findGreediness.TabIndex = 1;
            this.inputFigure_findGreediness.Text = "NaN";
            this.inputFigure_findGreediness.Value = double.NaN;
            this.inputFigure_findGreediness.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_findmodel_UserControlValueChange);
            // 
            // inputFigure_findAngleExtent
            // 
            this.inputFigure_findAngleExtent.DecimalPlaces = "#0.000";
            this.inputFigure_findAngleExtent.Location = new System.Drawing.Point(7, 85);
            this.inputFigure_findAngleExtent.Name = "inputFigure_findAngleExtent";
            this.inputFigure_findAngleExtent.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findAngleExtent.TabIndex = 1;
            this.inputFigure_findAngleExtent.Text = "NaN";
            this.inputFigure_findAngleExtent.Value = double.NaN;
            this.inputFigure_findAngleExtent.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_findmodel_UserControlValueChange);
            // 
            // inputFigure_findAngleStart
            // 
            this.inputFigure_findAngleStart.DecimalPlaces = "#0.000";
            this.inputFigure_findAngleStart.Location = new System.Drawing.Point(7, 46);
            this.inputFigure_findAngleStart.Name = "inputFigure_findAngleStart";
            this.inputFigure_findAngleStart.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findAngleStart.TabIndex = 1;
            this.inputFigure_findAngleStart.Text = "NaN";
            this.inputFigure_findAngleStart.Value = double.NaN;
            this.inputFigure_findAngleStart.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_findmodel_UserControlValueChange);
            // 
            // textBox_findSum
            // 
            this.textBox_findSum.Location = new System.Drawing.Point(6, 384);
            this.textBox_findSum.Name = "textBox_findSum";
            this.textBox_findSum.ReadOnly = true;
            this.textBox_findSum.Size = new System.Drawing.Size(113, 21);
            this.textBox_findSum.TabIndex = 5;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 369);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 12);
            this.label18.TabIndex = 2;
            this.label18.Text = "匹配数量";
            // 
            // inputFigure_findMinScore
            // 
            this.inputFigure_findMinScore.DecimalPlaces = "#0.000";
            this.inputFigure_findMinScore.Location = new System.Drawing.Point(8, 20);
            this.inputFigure_findMinScore.Name = "inputFigure_findMinScore";
            this.inputFigure_findMinScore.Size = new System.Drawing.Size(92, 21);
            this.inputFigure_findMinScore.TabIndex = 1;
            this.inputFigure_findMinScore.Text = "NaN";
            this.inputFigure_findMinScore.Value = double.NaN;
            this.inputFigure_findMinScore.UserControlValueChange += new InputValue.InputFigure.ValueChange(this.inputFigure_findmodel_UserControlValueChange);
            // 
            // textBox_findTime
            // 
            this.textBox_findTime.Location = new System.Drawing.Point(6, 342);
            this.textBox_findTime.Name = "textBox_findTime";
            this.textBox_findTime.ReadOnly = true;
            this.textBox_findTime.Size = new System.Drawing.Size(113, 21);
            this.textBox_findTime.TabIndex = 5;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 5);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 2;
            this.label12.Text = "最小得分";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 327);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(77, 12);
            this.label17.TabIndex = 2;
            this.label17.Text = "匹配耗时(ms)";
            // 
            // cB_findModelAdvanPar
            // 
            this.cB_findModelAdvanPar.AutoSize = true;
            this.cB_findModelAdvanPar.Checked = true;
            this.cB_findModelAdvanPar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cB_findModelAdvanPar.Location = new System.Drawing.Point(8, 68);
            this.cB_findModelAdvanPar.Name = "cB_findModelAdvanPar";
            this.cB_findModelAdvanPar.Size = new System.Drawing.Size(72, 16);
            this.cB_findModelAdvanPar.TabIndex = 4;
            this.cB_findModelAdvanPar.Text = "高级设置";
            this.cB_findModelAdvanPar.UseVisualStyleBackColor = true;
            this.cB_findModelAdvanPar.CheckedChanged += new System.EventHandler(this.cB_findModelAdvanPar_CheckedChanged);
            // 
            // 创建模板
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1056, 802);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "创建模板";
            this.Text = "创建模板";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.创建模板_FormClosed);
            this.Load += new System.EventHandler(this.创建模板_Load);
            this.panel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox_CreatModel.ResumeLayout(false);
            this.groupBox_CreatModel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_penWidth)).EndInit();
            this.tabPage_center.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.groupBox_findmodel.ResumeLayout(false);
            this.groupBox_findmodel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private LorvoniaImageControl.ImageControl imageControl1;
        private FontAwesome.Sharp.IconButton iconButton_next;
        private System.Windows.Forms.Panel panel1;
        private FontAwesome.Sharp.IconButton iconButton_previous;
        private FontAwesome.Sharp.IconButton iconButton_finish;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private LorvoniaImageControl.ImageControl imageControl2;
        private System.Windows.Forms.TabPage tabPage3;
        private FontAwesome.Sharp.IconButton iconButton_clearAllRegion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar trackBar_penWidth;
        private LorvoniaImageControl.ImageControl imageControl3;
        private FontAwesome.Sharp.IconButton iconButton_sub;
        private FontAwesome.Sharp.IconButton iconButton_add;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private InputValue.InputFigure inputFigure_minSize;
        private InputValue.InputFigure inputFigure_contrasthigh;
        private InputValue.InputFigure inputFigure_ContrastLow;
        private System.Windows.Forms.GroupBox groupBox_CreatModel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label5;
        private InputValue.InputFigure inputFigure_NumLevels;
        private InputValue.InputFigure inputFigure_AngleStep;
        private InputValue.InputFigure inputFigure_AngleExtent;
        private InputValue.InputFigure inputFigure_minContrast;
        private InputValue.InputFigure inputFigure_startAngle;
        private FontAwesome.Sharp.IconButton iconButton_autoSize;
        private FontAwesome.Sharp.IconButton iconButton_autoContrast;
        private System.Windows.Forms.CheckBox checkBox_modelAdvanPar;
        private System.Windows.Forms.ComboBox cB_optimization;
        private System.Windows.Forms.ComboBox cB_metric;
        private FontAwesome.Sharp.IconButton iconButton_aotuLevel;
        private FontAwesome.Sharp.IconButton iconButton_autoAngleStep;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.CheckBox cB_findModelAdvanPar;
        private System.Windows.Forms.GroupBox groupBox_findmodel;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private InputValue.InputFigure inputFigure_findMaxOverlap;
        private InputValue.InputFigure inputFigure_findGreediness;
        private InputValue.InputFigure inputFigure_findAngleExtent;
        private InputValue.InputFigure inputFigure_findAngleStart;
        private System.Windows.Forms.Label label12;
        private InputValue.InputFigure inputFigure_findMinScore;
        private LorvoniaImageControl.ImageControl imageControl4;
        private System.Windows.Forms.TextBox textBox_findTime;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBox_findSum;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.TabPage tabPage_center;
        private LorvoniaImageControl.ImageControl imageControl_center;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label19;
        private InputValue.InputFigure iF_lineLenght;
        private System.Windows.Forms.Label label20;
    }
}
