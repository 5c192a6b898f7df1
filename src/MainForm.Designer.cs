namespace ObnoNor
{
    public partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.startAllButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.jigGroup4 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.testPassRateLabel4 = new System.Windows.Forms.Label();
            this.testFailLabel4 = new System.Windows.Forms.Label();
            this.testTotalLabel4 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.dlPassRateLabel4 = new System.Windows.Forms.Label();
            this.dlFailLabel4 = new System.Windows.Forms.Label();
            this.dlTotalLabel4 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.testProgressBar4 = new System.Windows.Forms.ProgressBar();
            this.testResultMessageLabel4 = new System.Windows.Forms.Label();
            this.jig4Text = new System.Windows.Forms.RichTextBox();
            this.romProcessLabel4 = new System.Windows.Forms.Label();
            this.resultMessageLabel4 = new System.Windows.Forms.Label();
            this.daProcessLabel4 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.startButton4 = new System.Windows.Forms.Button();
            this.baudCombo4 = new System.Windows.Forms.ComboBox();
            this.progressBar4 = new System.Windows.Forms.ProgressBar();
            this.portCombo4 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.jigGroup3 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.testPassRateLabel3 = new System.Windows.Forms.Label();
            this.testFailLabel3 = new System.Windows.Forms.Label();
            this.testTotalLabel3 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.dlPassRateLabel3 = new System.Windows.Forms.Label();
            this.dlFailLabel3 = new System.Windows.Forms.Label();
            this.dlTotalLabel3 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.testProgressBar3 = new System.Windows.Forms.ProgressBar();
            this.testResultMessageLabel3 = new System.Windows.Forms.Label();
            this.jig3Text = new System.Windows.Forms.RichTextBox();
            this.romProcessLabel3 = new System.Windows.Forms.Label();
            this.daProcessLabel3 = new System.Windows.Forms.Label();
            this.resultMessageLabel3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.startButton3 = new System.Windows.Forms.Button();
            this.progressBar3 = new System.Windows.Forms.ProgressBar();
            this.baudCombo3 = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.portCombo3 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.jigGroup2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.testPassRateLabel2 = new System.Windows.Forms.Label();
            this.testFailLabel2 = new System.Windows.Forms.Label();
            this.testTotalLabel2 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.dlPassRateLabel2 = new System.Windows.Forms.Label();
            this.dlFailLabel2 = new System.Windows.Forms.Label();
            this.dlTotalLabel2 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.testProgressBar2 = new System.Windows.Forms.ProgressBar();
            this.testResultMessageLabel2 = new System.Windows.Forms.Label();
            this.jig2Text = new System.Windows.Forms.RichTextBox();
            this.resultMessageLabel2 = new System.Windows.Forms.Label();
            this.romProcessLabel2 = new System.Windows.Forms.Label();
            this.daProcessLabel2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.startButton2 = new System.Windows.Forms.Button();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.baudCombo2 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.portCombo2 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.jigGroup1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.testPassRateLabel1 = new System.Windows.Forms.Label();
            this.testFailLabel1 = new System.Windows.Forms.Label();
            this.testTotalLabel1 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dlPassRateLabel1 = new System.Windows.Forms.Label();
            this.dlFailLabel1 = new System.Windows.Forms.Label();
            this.dlTotalLabel1 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.testProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.testResultMessageLabel1 = new System.Windows.Forms.Label();
            this.jig1Text = new System.Windows.Forms.RichTextBox();
            this.romProcessLabel1 = new System.Windows.Forms.Label();
            this.daProcessLabel1 = new System.Windows.Forms.Label();
            this.resultMessageLabel1 = new System.Windows.Forms.Label();
            this.startButton1 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.baudCombo1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.portCombo1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.daFilePathText = new System.Windows.Forms.TextBox();
            this.romFilePathText = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.下载ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton5 = new System.Windows.Forms.ToolStripDropDownButton();
            this.工单信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.启动选项ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pLC配置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.功能选项ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton6 = new System.Windows.Forms.ToolStripDropDownButton();
            this.校准夹具1主通道ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.校准夹具2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.校准夹具3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.校准夹具4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.enableCodeCompareSqlButton = new System.Windows.Forms.ToolStripMenuItem();
            this.开启GPS仪器信号输出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关闭GPS仪器信号输出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.nowTimerStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.flashPropStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.plcStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusTimer = new System.Windows.Forms.Timer(this.components);
            this.gcTimer = new System.Windows.Forms.Timer(this.components);
            this.label14 = new System.Windows.Forms.Label();
            this.loopExecutionCheckBox = new System.Windows.Forms.CheckBox();
            this.tipBeforeLabel = new System.Windows.Forms.Label();
            this.tipAfterLabel = new System.Windows.Forms.Label();
            this.moLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.ocLabel = new System.Windows.Forms.Label();
            this.ocLabel1 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.kernelVersionText = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            this.jigGroup4.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.jigGroup3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.jigGroup2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.jigGroup1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // startAllButton
            // 
            this.startAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.startAllButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.startAllButton.Location = new System.Drawing.Point(872, 50);
            this.startAllButton.Name = "startAllButton";
            this.startAllButton.Size = new System.Drawing.Size(75, 50);
            this.startAllButton.TabIndex = 0;
            this.startAllButton.Text = startAllButtonStr;
            this.startAllButton.UseVisualStyleBackColor = true;
            this.startAllButton.Click += new System.EventHandler(this.startAllButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.jigGroup4);
            this.groupBox1.Controls.Add(this.jigGroup3);
            this.groupBox1.Controls.Add(this.jigGroup2);
            this.groupBox1.Controls.Add(this.jigGroup1);
            this.groupBox1.Location = new System.Drawing.Point(12, 163);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(935, 429);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Download Area";
            // 
            // jigGroup4
            // 
            this.jigGroup4.Controls.Add(this.groupBox8);
            this.jigGroup4.Controls.Add(this.groupBox9);
            this.jigGroup4.Controls.Add(this.testProgressBar4);
            this.jigGroup4.Controls.Add(this.testResultMessageLabel4);
            this.jigGroup4.Controls.Add(this.jig4Text);
            this.jigGroup4.Controls.Add(this.romProcessLabel4);
            this.jigGroup4.Controls.Add(this.resultMessageLabel4);
            this.jigGroup4.Controls.Add(this.daProcessLabel4);
            this.jigGroup4.Controls.Add(this.label11);
            this.jigGroup4.Controls.Add(this.startButton4);
            this.jigGroup4.Controls.Add(this.baudCombo4);
            this.jigGroup4.Controls.Add(this.progressBar4);
            this.jigGroup4.Controls.Add(this.portCombo4);
            this.jigGroup4.Controls.Add(this.label12);
            this.jigGroup4.Controls.Add(this.label13);
            this.jigGroup4.Location = new System.Drawing.Point(705, 19);
            this.jigGroup4.Name = "jigGroup4";
            this.jigGroup4.Size = new System.Drawing.Size(218, 404);
            this.jigGroup4.TabIndex = 16;
            this.jigGroup4.TabStop = false;
            this.jigGroup4.Text = "Channel 4";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.testPassRateLabel4);
            this.groupBox8.Controls.Add(this.testFailLabel4);
            this.groupBox8.Controls.Add(this.testTotalLabel4);
            this.groupBox8.Controls.Add(this.label50);
            this.groupBox8.Controls.Add(this.label51);
            this.groupBox8.Controls.Add(this.label52);
            this.groupBox8.Location = new System.Drawing.Point(117, 301);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(95, 97);
            this.groupBox8.TabIndex = 27;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "测试统计";
            this.groupBox8.Visible = false;
            // 
            // testPassRateLabel4
            // 
            this.testPassRateLabel4.AutoSize = true;
            this.testPassRateLabel4.Location = new System.Drawing.Point(50, 72);
            this.testPassRateLabel4.Name = "testPassRateLabel4";
            this.testPassRateLabel4.Size = new System.Drawing.Size(13, 13);
            this.testPassRateLabel4.TabIndex = 24;
            this.testPassRateLabel4.Text = "0";
            // 
            // testFailLabel4
            // 
            this.testFailLabel4.AutoSize = true;
            this.testFailLabel4.ForeColor = System.Drawing.Color.Red;
            this.testFailLabel4.Location = new System.Drawing.Point(50, 45);
            this.testFailLabel4.Name = "testFailLabel4";
            this.testFailLabel4.Size = new System.Drawing.Size(13, 13);
            this.testFailLabel4.TabIndex = 23;
            this.testFailLabel4.Text = "0";
            // 
            // testTotalLabel4
            // 
            this.testTotalLabel4.AutoSize = true;
            this.testTotalLabel4.Location = new System.Drawing.Point(50, 19);
            this.testTotalLabel4.Name = "testTotalLabel4";
            this.testTotalLabel4.Size = new System.Drawing.Size(13, 13);
            this.testTotalLabel4.TabIndex = 22;
            this.testTotalLabel4.Text = "0";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(6, 72);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(41, 13);
            this.label50.TabIndex = 21;
            this.label50.Text = "Pass%:";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(6, 45);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(26, 13);
            this.label51.TabIndex = 20;
            this.label51.Text = "Fail:";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(6, 19);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(34, 13);
            this.label52.TabIndex = 19;
            this.label52.Text = "Total:";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.dlPassRateLabel4);
            this.groupBox9.Controls.Add(this.dlFailLabel4);
            this.groupBox9.Controls.Add(this.dlTotalLabel4);
            this.groupBox9.Controls.Add(this.label56);
            this.groupBox9.Controls.Add(this.label57);
            this.groupBox9.Controls.Add(this.label58);
            this.groupBox9.Location = new System.Drawing.Point(11, 301);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(100, 97);
            this.groupBox9.TabIndex = 26;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "下载统计";
            this.groupBox9.Visible = false;
            // 
            // dlPassRateLabel4
            // 
            this.dlPassRateLabel4.AutoSize = true;
            this.dlPassRateLabel4.Location = new System.Drawing.Point(50, 72);
            this.dlPassRateLabel4.Name = "dlPassRateLabel4";
            this.dlPassRateLabel4.Size = new System.Drawing.Size(13, 13);
            this.dlPassRateLabel4.TabIndex = 24;
            this.dlPassRateLabel4.Text = "0";
            // 
            // dlFailLabel4
            // 
            this.dlFailLabel4.AutoSize = true;
            this.dlFailLabel4.ForeColor = System.Drawing.Color.Red;
            this.dlFailLabel4.Location = new System.Drawing.Point(50, 45);
            this.dlFailLabel4.Name = "dlFailLabel4";
            this.dlFailLabel4.Size = new System.Drawing.Size(13, 13);
            this.dlFailLabel4.TabIndex = 23;
            this.dlFailLabel4.Text = "0";
            // 
            // dlTotalLabel4
            // 
            this.dlTotalLabel4.AutoSize = true;
            this.dlTotalLabel4.Location = new System.Drawing.Point(50, 19);
            this.dlTotalLabel4.Name = "dlTotalLabel4";
            this.dlTotalLabel4.Size = new System.Drawing.Size(13, 13);
            this.dlTotalLabel4.TabIndex = 22;
            this.dlTotalLabel4.Text = "0";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(6, 72);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(41, 13);
            this.label56.TabIndex = 21;
            this.label56.Text = "Pass%:";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(6, 45);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(26, 13);
            this.label57.TabIndex = 20;
            this.label57.Text = "Fail:";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(6, 19);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(34, 13);
            this.label58.TabIndex = 19;
            this.label58.Text = "Total:";
            // 
            // testProgressBar4
            // 
            this.testProgressBar4.Location = new System.Drawing.Point(9, 265);
            this.testProgressBar4.Maximum = 65000;
            this.testProgressBar4.Name = "testProgressBar4";
            this.testProgressBar4.Size = new System.Drawing.Size(196, 10);
            this.testProgressBar4.TabIndex = 23;
            // 
            // testResultMessageLabel4
            // 
            this.testResultMessageLabel4.AutoSize = true;
            this.testResultMessageLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.testResultMessageLabel4.Location = new System.Drawing.Point(10, 281);
            this.testResultMessageLabel4.Name = "testResultMessageLabel4";
            this.testResultMessageLabel4.Size = new System.Drawing.Size(18, 17);
            this.testResultMessageLabel4.TabIndex = 21;
            this.testResultMessageLabel4.Text = "  ";
            // 
            // jig4Text
            // 
            this.jig4Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.jig4Text.Location = new System.Drawing.Point(9, 98);
            this.jig4Text.Name = "jig4Text";
            this.jig4Text.ReadOnly = true;
            this.jig4Text.Size = new System.Drawing.Size(196, 90);
            this.jig4Text.TabIndex = 20;
            this.jig4Text.Text = "";
            this.jig4Text.TextChanged += new System.EventHandler(this.jig4Text_TextChanged);
            // 
            // romProcessLabel4
            // 
            this.romProcessLabel4.AutoSize = true;
            this.romProcessLabel4.Location = new System.Drawing.Point(86, 233);
            this.romProcessLabel4.Name = "romProcessLabel4";
            this.romProcessLabel4.Size = new System.Drawing.Size(13, 13);
            this.romProcessLabel4.TabIndex = 19;
            this.romProcessLabel4.Text = "  ";
            // 
            // resultMessageLabel4
            // 
            this.resultMessageLabel4.AutoSize = true;
            this.resultMessageLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.resultMessageLabel4.Location = new System.Drawing.Point(13, 196);
            this.resultMessageLabel4.Name = "resultMessageLabel4";
            this.resultMessageLabel4.Size = new System.Drawing.Size(18, 17);
            this.resultMessageLabel4.TabIndex = 19;
            this.resultMessageLabel4.Text = "  ";
            // 
            // daProcessLabel4
            // 
            this.daProcessLabel4.AutoSize = true;
            this.daProcessLabel4.Location = new System.Drawing.Point(10, 233);
            this.daProcessLabel4.Name = "daProcessLabel4";
            this.daProcessLabel4.Size = new System.Drawing.Size(13, 13);
            this.daProcessLabel4.TabIndex = 18;
            this.daProcessLabel4.Text = "  ";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(8, 197);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(0, 17);
            this.label11.TabIndex = 13;
            // 
            // startButton4
            // 
            this.startButton4.Location = new System.Drawing.Point(130, 69);
            this.startButton4.Name = "startButton4";
            this.startButton4.Size = new System.Drawing.Size(75, 23);
            this.startButton4.TabIndex = 12;
            this.startButton4.Text = startButtonStr;
            this.startButton4.UseVisualStyleBackColor = true;
            this.startButton4.TextChanged += new System.EventHandler(this.startButton4_TextChanged);
            this.startButton4.Click += new System.EventHandler(this.startButton4_Click);
            // 
            // baudCombo4
            // 
            this.baudCombo4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudCombo4.FormattingEnabled = true;
            this.baudCombo4.Items.AddRange(new object[] {
                "921600",
                "460800",
                "230400",
                "115200",
                "57600",
                "38400",
                "19200",
                "14400",
                "9600",
                "4800",
                "2400",
                "300",
                "110",
                "AUTO"});
            this.baudCombo4.Location = new System.Drawing.Point(127, 42);
            this.baudCombo4.Name = "baudCombo4";
            this.baudCombo4.Size = new System.Drawing.Size(79, 21);
            this.baudCombo4.TabIndex = 17;
            // 
            // progressBar4
            // 
            this.progressBar4.Location = new System.Drawing.Point(9, 218);
            this.progressBar4.Maximum = 300;
            this.progressBar4.Name = "progressBar4";
            this.progressBar4.Size = new System.Drawing.Size(196, 10);
            this.progressBar4.TabIndex = 11;
            // 
            // portCombo4
            // 
            this.portCombo4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.portCombo4.FormattingEnabled = true;
            this.portCombo4.Location = new System.Drawing.Point(127, 17);
            this.portCombo4.Name = "portCombo4";
            this.portCombo4.Size = new System.Drawing.Size(79, 21);
            this.portCombo4.TabIndex = 16;
            this.portCombo4.Click += new System.EventHandler(this.portCombo4_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 50);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 13);
            this.label12.TabIndex = 8;
            this.label12.Text = "Baudrate:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(58, 13);
            this.label13.TabIndex = 6;
            this.label13.Text = "Serial Port:";
            // 
            // jigGroup3
            // 
            this.jigGroup3.Controls.Add(this.groupBox6);
            this.jigGroup3.Controls.Add(this.groupBox7);
            this.jigGroup3.Controls.Add(this.testProgressBar3);
            this.jigGroup3.Controls.Add(this.testResultMessageLabel3);
            this.jigGroup3.Controls.Add(this.jig3Text);
            this.jigGroup3.Controls.Add(this.romProcessLabel3);
            this.jigGroup3.Controls.Add(this.daProcessLabel3);
            this.jigGroup3.Controls.Add(this.resultMessageLabel3);
            this.jigGroup3.Controls.Add(this.label8);
            this.jigGroup3.Controls.Add(this.startButton3);
            this.jigGroup3.Controls.Add(this.progressBar3);
            this.jigGroup3.Controls.Add(this.baudCombo3);
            this.jigGroup3.Controls.Add(this.label9);
            this.jigGroup3.Controls.Add(this.portCombo3);
            this.jigGroup3.Controls.Add(this.label10);
            this.jigGroup3.Location = new System.Drawing.Point(474, 19);
            this.jigGroup3.Name = "jigGroup3";
            this.jigGroup3.Size = new System.Drawing.Size(218, 404);
            this.jigGroup3.TabIndex = 15;
            this.jigGroup3.TabStop = false;
            this.jigGroup3.Text = "Channel 3";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.testPassRateLabel3);
            this.groupBox6.Controls.Add(this.testFailLabel3);
            this.groupBox6.Controls.Add(this.testTotalLabel3);
            this.groupBox6.Controls.Add(this.label38);
            this.groupBox6.Controls.Add(this.label39);
            this.groupBox6.Controls.Add(this.label40);
            this.groupBox6.Location = new System.Drawing.Point(115, 301);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(97, 97);
            this.groupBox6.TabIndex = 27;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "测试统计";
            this.groupBox6.Visible = false;
            // 
            // testPassRateLabel3
            // 
            this.testPassRateLabel3.AutoSize = true;
            this.testPassRateLabel3.Location = new System.Drawing.Point(50, 72);
            this.testPassRateLabel3.Name = "testPassRateLabel3";
            this.testPassRateLabel3.Size = new System.Drawing.Size(13, 13);
            this.testPassRateLabel3.TabIndex = 24;
            this.testPassRateLabel3.Text = "0";
            // 
            // testFailLabel3
            // 
            this.testFailLabel3.AutoSize = true;
            this.testFailLabel3.ForeColor = System.Drawing.Color.Red;
            this.testFailLabel3.Location = new System.Drawing.Point(50, 45);
            this.testFailLabel3.Name = "testFailLabel3";
            this.testFailLabel3.Size = new System.Drawing.Size(13, 13);
            this.testFailLabel3.TabIndex = 23;
            this.testFailLabel3.Text = "0";
            // 
            // testTotalLabel3
            // 
            this.testTotalLabel3.AutoSize = true;
            this.testTotalLabel3.Location = new System.Drawing.Point(50, 19);
            this.testTotalLabel3.Name = "testTotalLabel3";
            this.testTotalLabel3.Size = new System.Drawing.Size(13, 13);
            this.testTotalLabel3.TabIndex = 22;
            this.testTotalLabel3.Text = "0";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(6, 72);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(41, 13);
            this.label38.TabIndex = 21;
            this.label38.Text = "Pass%:";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(6, 45);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(26, 13);
            this.label39.TabIndex = 20;
            this.label39.Text = "Fail:";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(6, 19);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(34, 13);
            this.label40.TabIndex = 19;
            this.label40.Text = "Total:";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.dlPassRateLabel3);
            this.groupBox7.Controls.Add(this.dlFailLabel3);
            this.groupBox7.Controls.Add(this.dlTotalLabel3);
            this.groupBox7.Controls.Add(this.label44);
            this.groupBox7.Controls.Add(this.label45);
            this.groupBox7.Controls.Add(this.label46);
            this.groupBox7.Location = new System.Drawing.Point(9, 301);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(100, 97);
            this.groupBox7.TabIndex = 26;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "下载统计";
            this.groupBox7.Visible = false;
            // 
            // dlPassRateLabel3
            // 
            this.dlPassRateLabel3.AutoSize = true;
            this.dlPassRateLabel3.Location = new System.Drawing.Point(50, 72);
            this.dlPassRateLabel3.Name = "dlPassRateLabel3";
            this.dlPassRateLabel3.Size = new System.Drawing.Size(13, 13);
            this.dlPassRateLabel3.TabIndex = 24;
            this.dlPassRateLabel3.Text = "0";
            // 
            // dlFailLabel3
            // 
            this.dlFailLabel3.AutoSize = true;
            this.dlFailLabel3.ForeColor = System.Drawing.Color.Red;
            this.dlFailLabel3.Location = new System.Drawing.Point(50, 45);
            this.dlFailLabel3.Name = "dlFailLabel3";
            this.dlFailLabel3.Size = new System.Drawing.Size(13, 13);
            this.dlFailLabel3.TabIndex = 23;
            this.dlFailLabel3.Text = "0";
            // 
            // dlTotalLabel3
            // 
            this.dlTotalLabel3.AutoSize = true;
            this.dlTotalLabel3.Location = new System.Drawing.Point(50, 19);
            this.dlTotalLabel3.Name = "dlTotalLabel3";
            this.dlTotalLabel3.Size = new System.Drawing.Size(13, 13);
            this.dlTotalLabel3.TabIndex = 22;
            this.dlTotalLabel3.Text = "0";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(6, 72);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(41, 13);
            this.label44.TabIndex = 21;
            this.label44.Text = "Pass%:";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(6, 45);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(26, 13);
            this.label45.TabIndex = 20;
            this.label45.Text = "Fail:";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(6, 19);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(34, 13);
            this.label46.TabIndex = 19;
            this.label46.Text = "Total:";
            // 
            // testProgressBar3
            // 
            this.testProgressBar3.Location = new System.Drawing.Point(9, 265);
            this.testProgressBar3.Maximum = 65000;
            this.testProgressBar3.Name = "testProgressBar3";
            this.testProgressBar3.Size = new System.Drawing.Size(196, 10);
            this.testProgressBar3.TabIndex = 21;
            // 
            // testResultMessageLabel3
            // 
            this.testResultMessageLabel3.AutoSize = true;
            this.testResultMessageLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.testResultMessageLabel3.Location = new System.Drawing.Point(10, 280);
            this.testResultMessageLabel3.Name = "testResultMessageLabel3";
            this.testResultMessageLabel3.Size = new System.Drawing.Size(18, 17);
            this.testResultMessageLabel3.TabIndex = 22;
            this.testResultMessageLabel3.Text = "  ";
            // 
            // jig3Text
            // 
            this.jig3Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.jig3Text.Location = new System.Drawing.Point(9, 98);
            this.jig3Text.Name = "jig3Text";
            this.jig3Text.ReadOnly = true;
            this.jig3Text.Size = new System.Drawing.Size(196, 90);
            this.jig3Text.TabIndex = 21;
            this.jig3Text.Text = "";
            this.jig3Text.TextChanged += new System.EventHandler(this.jig3Text_TextChanged);
            // 
            // romProcessLabel3
            // 
            this.romProcessLabel3.AutoSize = true;
            this.romProcessLabel3.Location = new System.Drawing.Point(88, 233);
            this.romProcessLabel3.Name = "romProcessLabel3";
            this.romProcessLabel3.Size = new System.Drawing.Size(13, 13);
            this.romProcessLabel3.TabIndex = 20;
            this.romProcessLabel3.Text = "  ";
            // 
            // daProcessLabel3
            // 
            this.daProcessLabel3.AutoSize = true;
            this.daProcessLabel3.Location = new System.Drawing.Point(12, 233);
            this.daProcessLabel3.Name = "daProcessLabel3";
            this.daProcessLabel3.Size = new System.Drawing.Size(13, 13);
            this.daProcessLabel3.TabIndex = 19;
            this.daProcessLabel3.Text = "  ";
            // 
            // resultMessageLabel3
            // 
            this.resultMessageLabel3.AutoSize = true;
            this.resultMessageLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.resultMessageLabel3.Location = new System.Drawing.Point(12, 196);
            this.resultMessageLabel3.Name = "resultMessageLabel3";
            this.resultMessageLabel3.Size = new System.Drawing.Size(18, 17);
            this.resultMessageLabel3.TabIndex = 18;
            this.resultMessageLabel3.Text = "  ";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(8, 197);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(0, 17);
            this.label8.TabIndex = 13;
            // 
            // startButton3
            // 
            this.startButton3.Location = new System.Drawing.Point(130, 69);
            this.startButton3.Name = "startButton3";
            this.startButton3.Size = new System.Drawing.Size(75, 23);
            this.startButton3.TabIndex = 12;
            this.startButton3.Text = startButtonStr;
            this.startButton3.UseVisualStyleBackColor = true;
            this.startButton3.TextChanged += new System.EventHandler(this.startButton3_TextChanged);
            this.startButton3.Click += new System.EventHandler(this.startButton3_Click);
            // 
            // progressBar3
            // 
            this.progressBar3.Location = new System.Drawing.Point(9, 218);
            this.progressBar3.Maximum = 300;
            this.progressBar3.Name = "progressBar3";
            this.progressBar3.Size = new System.Drawing.Size(196, 10);
            this.progressBar3.TabIndex = 11;
            // 
            // baudCombo3
            // 
            this.baudCombo3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudCombo3.FormattingEnabled = true;
            this.baudCombo3.Items.AddRange(new object[] {
                "921600",
                "460800",
                "230400",
                "115200",
                "57600",
                "38400",
                "19200",
                "14400",
                "9600",
                "4800",
                "2400",
                "300",
                "110",
                "AUTO"});
            this.baudCombo3.Location = new System.Drawing.Point(126, 42);
            this.baudCombo3.Name = "baudCombo3";
            this.baudCombo3.Size = new System.Drawing.Size(79, 21);
            this.baudCombo3.TabIndex = 15;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 50);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Baudrate:";
            // 
            // portCombo3
            // 
            this.portCombo3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.portCombo3.FormattingEnabled = true;
            this.portCombo3.Location = new System.Drawing.Point(126, 17);
            this.portCombo3.Name = "portCombo3";
            this.portCombo3.Size = new System.Drawing.Size(79, 21);
            this.portCombo3.TabIndex = 14;
            this.portCombo3.Click += new System.EventHandler(this.portCombo3_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 25);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(58, 13);
            this.label10.TabIndex = 6;
            this.label10.Text = "Serial Port:";
            // 
            // jigGroup2
            // 
            this.jigGroup2.Controls.Add(this.groupBox4);
            this.jigGroup2.Controls.Add(this.groupBox5);
            this.jigGroup2.Controls.Add(this.testProgressBar2);
            this.jigGroup2.Controls.Add(this.testResultMessageLabel2);
            this.jigGroup2.Controls.Add(this.jig2Text);
            this.jigGroup2.Controls.Add(this.resultMessageLabel2);
            this.jigGroup2.Controls.Add(this.romProcessLabel2);
            this.jigGroup2.Controls.Add(this.daProcessLabel2);
            this.jigGroup2.Controls.Add(this.label5);
            this.jigGroup2.Controls.Add(this.startButton2);
            this.jigGroup2.Controls.Add(this.progressBar2);
            this.jigGroup2.Controls.Add(this.baudCombo2);
            this.jigGroup2.Controls.Add(this.label6);
            this.jigGroup2.Controls.Add(this.portCombo2);
            this.jigGroup2.Controls.Add(this.label7);
            this.jigGroup2.Location = new System.Drawing.Point(239, 19);
            this.jigGroup2.Name = "jigGroup2";
            this.jigGroup2.Size = new System.Drawing.Size(218, 404);
            this.jigGroup2.TabIndex = 14;
            this.jigGroup2.TabStop = false;
            this.jigGroup2.Text = "Channel 2";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.testPassRateLabel2);
            this.groupBox4.Controls.Add(this.testFailLabel2);
            this.groupBox4.Controls.Add(this.testTotalLabel2);
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.label25);
            this.groupBox4.Location = new System.Drawing.Point(115, 301);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(97, 97);
            this.groupBox4.TabIndex = 27;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "测试统计";
            this.groupBox4.Visible = false;
            // 
            // testPassRateLabel2
            // 
            this.testPassRateLabel2.AutoSize = true;
            this.testPassRateLabel2.Location = new System.Drawing.Point(50, 72);
            this.testPassRateLabel2.Name = "testPassRateLabel2";
            this.testPassRateLabel2.Size = new System.Drawing.Size(13, 13);
            this.testPassRateLabel2.TabIndex = 24;
            this.testPassRateLabel2.Text = "0";
            // 
            // testFailLabel2
            // 
            this.testFailLabel2.AutoSize = true;
            this.testFailLabel2.ForeColor = System.Drawing.Color.Red;
            this.testFailLabel2.Location = new System.Drawing.Point(50, 45);
            this.testFailLabel2.Name = "testFailLabel2";
            this.testFailLabel2.Size = new System.Drawing.Size(13, 13);
            this.testFailLabel2.TabIndex = 23;
            this.testFailLabel2.Text = "0";
            // 
            // testTotalLabel2
            // 
            this.testTotalLabel2.AutoSize = true;
            this.testTotalLabel2.Location = new System.Drawing.Point(50, 19);
            this.testTotalLabel2.Name = "testTotalLabel2";
            this.testTotalLabel2.Size = new System.Drawing.Size(13, 13);
            this.testTotalLabel2.TabIndex = 22;
            this.testTotalLabel2.Text = "0";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 72);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(41, 13);
            this.label23.TabIndex = 21;
            this.label23.Text = "Pass%:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 45);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(26, 13);
            this.label24.TabIndex = 20;
            this.label24.Text = "Fail:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 19);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(34, 13);
            this.label25.TabIndex = 19;
            this.label25.Text = "Total:";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.dlPassRateLabel2);
            this.groupBox5.Controls.Add(this.dlFailLabel2);
            this.groupBox5.Controls.Add(this.dlTotalLabel2);
            this.groupBox5.Controls.Add(this.label32);
            this.groupBox5.Controls.Add(this.label33);
            this.groupBox5.Controls.Add(this.label34);
            this.groupBox5.Location = new System.Drawing.Point(9, 301);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(100, 97);
            this.groupBox5.TabIndex = 26;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "下载统计";
            this.groupBox5.Visible = false;
            // 
            // dlPassRateLabel2
            // 
            this.dlPassRateLabel2.AutoSize = true;
            this.dlPassRateLabel2.Location = new System.Drawing.Point(50, 72);
            this.dlPassRateLabel2.Name = "dlPassRateLabel2";
            this.dlPassRateLabel2.Size = new System.Drawing.Size(13, 13);
            this.dlPassRateLabel2.TabIndex = 24;
            this.dlPassRateLabel2.Text = "0";
            // 
            // dlFailLabel2
            // 
            this.dlFailLabel2.AutoSize = true;
            this.dlFailLabel2.ForeColor = System.Drawing.Color.Red;
            this.dlFailLabel2.Location = new System.Drawing.Point(50, 45);
            this.dlFailLabel2.Name = "dlFailLabel2";
            this.dlFailLabel2.Size = new System.Drawing.Size(13, 13);
            this.dlFailLabel2.TabIndex = 23;
            this.dlFailLabel2.Text = "0";
            // 
            // dlTotalLabel2
            // 
            this.dlTotalLabel2.AutoSize = true;
            this.dlTotalLabel2.Location = new System.Drawing.Point(50, 19);
            this.dlTotalLabel2.Name = "dlTotalLabel2";
            this.dlTotalLabel2.Size = new System.Drawing.Size(13, 13);
            this.dlTotalLabel2.TabIndex = 22;
            this.dlTotalLabel2.Text = "0";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(6, 72);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(41, 13);
            this.label32.TabIndex = 21;
            this.label32.Text = "Pass%:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(6, 45);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(26, 13);
            this.label33.TabIndex = 20;
            this.label33.Text = "Fail:";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(6, 19);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(34, 13);
            this.label34.TabIndex = 19;
            this.label34.Text = "Total:";
            // 
            // testProgressBar2
            // 
            this.testProgressBar2.Location = new System.Drawing.Point(9, 265);
            this.testProgressBar2.Maximum = 65000;
            this.testProgressBar2.Name = "testProgressBar2";
            this.testProgressBar2.Size = new System.Drawing.Size(196, 10);
            this.testProgressBar2.TabIndex = 20;
            // 
            // testResultMessageLabel2
            // 
            this.testResultMessageLabel2.AutoSize = true;
            this.testResultMessageLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.testResultMessageLabel2.Location = new System.Drawing.Point(12, 280);
            this.testResultMessageLabel2.Name = "testResultMessageLabel2";
            this.testResultMessageLabel2.Size = new System.Drawing.Size(18, 17);
            this.testResultMessageLabel2.TabIndex = 19;
            this.testResultMessageLabel2.Text = "  ";
            // 
            // jig2Text
            // 
            this.jig2Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.jig2Text.Location = new System.Drawing.Point(9, 98);
            this.jig2Text.Name = "jig2Text";
            this.jig2Text.ReadOnly = true;
            this.jig2Text.Size = new System.Drawing.Size(196, 90);
            this.jig2Text.TabIndex = 18;
            this.jig2Text.Text = "";
            this.jig2Text.TextChanged += new System.EventHandler(this.jig2Text_TextChanged);
            // 
            // resultMessageLabel2
            // 
            this.resultMessageLabel2.AutoSize = true;
            this.resultMessageLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.resultMessageLabel2.Location = new System.Drawing.Point(12, 196);
            this.resultMessageLabel2.Name = "resultMessageLabel2";
            this.resultMessageLabel2.Size = new System.Drawing.Size(18, 17);
            this.resultMessageLabel2.TabIndex = 17;
            this.resultMessageLabel2.Text = "  ";
            // 
            // romProcessLabel2
            // 
            this.romProcessLabel2.AutoSize = true;
            this.romProcessLabel2.Location = new System.Drawing.Point(85, 232);
            this.romProcessLabel2.Name = "romProcessLabel2";
            this.romProcessLabel2.Size = new System.Drawing.Size(13, 13);
            this.romProcessLabel2.TabIndex = 16;
            this.romProcessLabel2.Text = "  ";
            // 
            // daProcessLabel2
            // 
            this.daProcessLabel2.AutoSize = true;
            this.daProcessLabel2.Location = new System.Drawing.Point(9, 232);
            this.daProcessLabel2.Name = "daProcessLabel2";
            this.daProcessLabel2.Size = new System.Drawing.Size(13, 13);
            this.daProcessLabel2.TabIndex = 16;
            this.daProcessLabel2.Text = "  ";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(8, 197);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 17);
            this.label5.TabIndex = 13;
            // 
            // startButton2
            // 
            this.startButton2.Location = new System.Drawing.Point(130, 69);
            this.startButton2.Name = "startButton2";
            this.startButton2.Size = new System.Drawing.Size(75, 23);
            this.startButton2.TabIndex = 12;
            this.startButton2.Text = startButtonStr;
            this.startButton2.UseVisualStyleBackColor = true;
            this.startButton2.TextChanged += new System.EventHandler(this.startButton2_TextChanged);
            this.startButton2.Click += new System.EventHandler(this.startButton2_Click);
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(9, 218);
            this.progressBar2.Maximum = 300;
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(196, 10);
            this.progressBar2.TabIndex = 11;
            // 
            // baudCombo2
            // 
            this.baudCombo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudCombo2.FormattingEnabled = true;
            this.baudCombo2.Items.AddRange(new object[] {
                "921600",
                "460800",
                "230400",
                "115200",
                "57600",
                "38400",
                "19200",
                "14400",
                "9600",
                "4800",
                "2400",
                "300",
                "110",
                "AUTO"});
            this.baudCombo2.Location = new System.Drawing.Point(126, 42);
            this.baudCombo2.Name = "baudCombo2";
            this.baudCombo2.Size = new System.Drawing.Size(79, 21);
            this.baudCombo2.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Baudrate:";
            // 
            // portCombo2
            // 
            this.portCombo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.portCombo2.FormattingEnabled = true;
            this.portCombo2.Location = new System.Drawing.Point(126, 17);
            this.portCombo2.Name = "portCombo2";
            this.portCombo2.Size = new System.Drawing.Size(79, 21);
            this.portCombo2.TabIndex = 7;
            this.portCombo2.Click += new System.EventHandler(this.portCombo2_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Serial Port:";
            // 
            // jigGroup1
            // 
            this.jigGroup1.Controls.Add(this.groupBox3);
            this.jigGroup1.Controls.Add(this.groupBox2);
            this.jigGroup1.Controls.Add(this.testProgressBar1);
            this.jigGroup1.Controls.Add(this.testResultMessageLabel1);
            this.jigGroup1.Controls.Add(this.jig1Text);
            this.jigGroup1.Controls.Add(this.romProcessLabel1);
            this.jigGroup1.Controls.Add(this.daProcessLabel1);
            this.jigGroup1.Controls.Add(this.resultMessageLabel1);
            this.jigGroup1.Controls.Add(this.startButton1);
            this.jigGroup1.Controls.Add(this.progressBar1);
            this.jigGroup1.Controls.Add(this.baudCombo1);
            this.jigGroup1.Controls.Add(this.label2);
            this.jigGroup1.Controls.Add(this.portCombo1);
            this.jigGroup1.Controls.Add(this.label1);
            this.jigGroup1.Location = new System.Drawing.Point(6, 19);
            this.jigGroup1.Name = "jigGroup1";
            this.jigGroup1.Size = new System.Drawing.Size(218, 404);
            this.jigGroup1.TabIndex = 6;
            this.jigGroup1.TabStop = false;
            this.jigGroup1.Text = "Channel 1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.testPassRateLabel1);
            this.groupBox3.Controls.Add(this.testFailLabel1);
            this.groupBox3.Controls.Add(this.testTotalLabel1);
            this.groupBox3.Controls.Add(this.label26);
            this.groupBox3.Controls.Add(this.label27);
            this.groupBox3.Controls.Add(this.label28);
            this.groupBox3.Location = new System.Drawing.Point(115, 301);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(97, 97);
            this.groupBox3.TabIndex = 25;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "测试统计";
            this.groupBox3.Visible = false;
            // 
            // testPassRateLabel1
            // 
            this.testPassRateLabel1.AutoSize = true;
            this.testPassRateLabel1.Location = new System.Drawing.Point(50, 72);
            this.testPassRateLabel1.Name = "testPassRateLabel1";
            this.testPassRateLabel1.Size = new System.Drawing.Size(13, 13);
            this.testPassRateLabel1.TabIndex = 24;
            this.testPassRateLabel1.Text = "0";
            // 
            // testFailLabel1
            // 
            this.testFailLabel1.AutoSize = true;
            this.testFailLabel1.ForeColor = System.Drawing.Color.Red;
            this.testFailLabel1.Location = new System.Drawing.Point(50, 45);
            this.testFailLabel1.Name = "testFailLabel1";
            this.testFailLabel1.Size = new System.Drawing.Size(13, 13);
            this.testFailLabel1.TabIndex = 23;
            this.testFailLabel1.Text = "0";
            // 
            // testTotalLabel1
            // 
            this.testTotalLabel1.AutoSize = true;
            this.testTotalLabel1.Location = new System.Drawing.Point(50, 19);
            this.testTotalLabel1.Name = "testTotalLabel1";
            this.testTotalLabel1.Size = new System.Drawing.Size(13, 13);
            this.testTotalLabel1.TabIndex = 22;
            this.testTotalLabel1.Text = "0";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 72);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(41, 13);
            this.label26.TabIndex = 21;
            this.label26.Text = "Pass%:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(6, 45);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(26, 13);
            this.label27.TabIndex = 20;
            this.label27.Text = "Fail:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(6, 19);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(34, 13);
            this.label28.TabIndex = 19;
            this.label28.Text = "Total:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dlPassRateLabel1);
            this.groupBox2.Controls.Add(this.dlFailLabel1);
            this.groupBox2.Controls.Add(this.dlTotalLabel1);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Location = new System.Drawing.Point(9, 301);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(100, 97);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "下载统计";
            this.groupBox2.Visible = false;
            // 
            // dlPassRateLabel1
            // 
            this.dlPassRateLabel1.AutoSize = true;
            this.dlPassRateLabel1.Location = new System.Drawing.Point(50, 72);
            this.dlPassRateLabel1.Name = "dlPassRateLabel1";
            this.dlPassRateLabel1.Size = new System.Drawing.Size(13, 13);
            this.dlPassRateLabel1.TabIndex = 24;
            this.dlPassRateLabel1.Text = "0";
            // 
            // dlFailLabel1
            // 
            this.dlFailLabel1.AutoSize = true;
            this.dlFailLabel1.ForeColor = System.Drawing.Color.Red;
            this.dlFailLabel1.Location = new System.Drawing.Point(50, 45);
            this.dlFailLabel1.Name = "dlFailLabel1";
            this.dlFailLabel1.Size = new System.Drawing.Size(13, 13);
            this.dlFailLabel1.TabIndex = 23;
            this.dlFailLabel1.Text = "0";
            // 
            // dlTotalLabel1
            // 
            this.dlTotalLabel1.AutoSize = true;
            this.dlTotalLabel1.Location = new System.Drawing.Point(50, 19);
            this.dlTotalLabel1.Name = "dlTotalLabel1";
            this.dlTotalLabel1.Size = new System.Drawing.Size(13, 13);
            this.dlTotalLabel1.TabIndex = 22;
            this.dlTotalLabel1.Text = "0";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 72);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(41, 13);
            this.label19.TabIndex = 21;
            this.label19.Text = "Pass%:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 45);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(26, 13);
            this.label18.TabIndex = 20;
            this.label18.Text = "Fail:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 19);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(34, 13);
            this.label17.TabIndex = 19;
            this.label17.Text = "Total:";
            // 
            // testProgressBar1
            // 
            this.testProgressBar1.Location = new System.Drawing.Point(9, 265);
            this.testProgressBar1.Maximum = 65000;
            this.testProgressBar1.Name = "testProgressBar1";
            this.testProgressBar1.Size = new System.Drawing.Size(196, 10);
            this.testProgressBar1.TabIndex = 18;
            // 
            // testResultMessageLabel1
            // 
            this.testResultMessageLabel1.AutoSize = true;
            this.testResultMessageLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.testResultMessageLabel1.Location = new System.Drawing.Point(9, 280);
            this.testResultMessageLabel1.Name = "testResultMessageLabel1";
            this.testResultMessageLabel1.Size = new System.Drawing.Size(18, 17);
            this.testResultMessageLabel1.TabIndex = 17;
            this.testResultMessageLabel1.Text = "  ";
            // 
            // jig1Text
            // 
            this.jig1Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.jig1Text.Location = new System.Drawing.Point(9, 98);
            this.jig1Text.Name = "jig1Text";
            this.jig1Text.ReadOnly = true;
            this.jig1Text.Size = new System.Drawing.Size(196, 90);
            this.jig1Text.TabIndex = 16;
            this.jig1Text.Text = "";
            this.jig1Text.TextChanged += new System.EventHandler(this.jig1Text_TextChanged);
            // 
            // romProcessLabel1
            // 
            this.romProcessLabel1.AutoSize = true;
            this.romProcessLabel1.Location = new System.Drawing.Point(86, 232);
            this.romProcessLabel1.Name = "romProcessLabel1";
            this.romProcessLabel1.Size = new System.Drawing.Size(13, 13);
            this.romProcessLabel1.TabIndex = 15;
            this.romProcessLabel1.Text = "  ";
            // 
            // daProcessLabel1
            // 
            this.daProcessLabel1.AutoSize = true;
            this.daProcessLabel1.Location = new System.Drawing.Point(9, 232);
            this.daProcessLabel1.Name = "daProcessLabel1";
            this.daProcessLabel1.Size = new System.Drawing.Size(13, 13);
            this.daProcessLabel1.TabIndex = 14;
            this.daProcessLabel1.Text = "  ";
            // 
            // resultMessageLabel1
            // 
            this.resultMessageLabel1.AutoSize = true;
            this.resultMessageLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.resultMessageLabel1.Location = new System.Drawing.Point(9, 197);
            this.resultMessageLabel1.Name = "resultMessageLabel1";
            this.resultMessageLabel1.Size = new System.Drawing.Size(18, 17);
            this.resultMessageLabel1.TabIndex = 13;
            this.resultMessageLabel1.Text = "  ";
            // 
            // startButton1
            // 
            this.startButton1.Location = new System.Drawing.Point(130, 69);
            this.startButton1.Name = "startButton1";
            this.startButton1.Size = new System.Drawing.Size(75, 23);
            this.startButton1.TabIndex = 12;
            this.startButton1.Text = startButtonStr;
            this.startButton1.UseVisualStyleBackColor = true;
            this.startButton1.TextChanged += new System.EventHandler(this.startButton1_TextChanged);
            this.startButton1.Click += new System.EventHandler(this.startButton1_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(9, 218);
            this.progressBar1.Maximum = 300;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(196, 10);
            this.progressBar1.TabIndex = 11;
            // 
            // baudCombo1
            // 
            this.baudCombo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudCombo1.FormattingEnabled = true;
            this.baudCombo1.Items.AddRange(new object[] {
                "921600",
                "460800",
                "230400",
                "115200",
                "57600",
                "38400",
                "19200",
                "14400",
                "9600",
                "4800",
                "2400",
                "300",
                "110",
                "AUTO"});
            this.baudCombo1.Location = new System.Drawing.Point(126, 42);
            this.baudCombo1.Name = "baudCombo1";
            this.baudCombo1.Size = new System.Drawing.Size(79, 21);
            this.baudCombo1.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Baudrate:";
            // 
            // portCombo1
            // 
            this.portCombo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.portCombo1.FormattingEnabled = true;
            this.portCombo1.Location = new System.Drawing.Point(126, 17);
            this.portCombo1.Name = "portCombo1";
            this.portCombo1.Size = new System.Drawing.Size(79, 21);
            this.portCombo1.TabIndex = 7;
            this.portCombo1.Click += new System.EventHandler(this.portCombo1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Serial Port:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "DA File:";
            // 
            // daFilePathText
            // 
            this.daFilePathText.Location = new System.Drawing.Point(81, 82);
            this.daFilePathText.Name = "daFilePathText";
            this.daFilePathText.ReadOnly = true;
            this.daFilePathText.Size = new System.Drawing.Size(724, 20);
            this.daFilePathText.TabIndex = 3;
            this.daFilePathText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.daFilePathText_MouseDoubleClick);
            // 
            // romFilePathText
            // 
            this.romFilePathText.Location = new System.Drawing.Point(81, 106);
            this.romFilePathText.Name = "romFilePathText";
            this.romFilePathText.ReadOnly = true;
            this.romFilePathText.Size = new System.Drawing.Size(724, 20);
            this.romFilePathText.TabIndex = 5;
            this.romFilePathText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.romFilePathText_MouseDoubleClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "ROM File:";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripDropDownButton3,
                this.toolStripDropDownButton5,
                this.toolStripDropDownButton2,
                this.toolStripDropDownButton6,
                this.toolStripDropDownButton4,
                this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(956, 25);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.下载ToolStripMenuItem});
            this.toolStripDropDownButton3.Enabled = false;
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(68, 22);
            this.toolStripDropDownButton3.Text = "软件版本";
            this.toolStripDropDownButton3.Visible = false;
            // 
            // 下载ToolStripMenuItem
            // 
            this.下载ToolStripMenuItem.Name = "下载ToolStripMenuItem";
            this.下载ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.下载ToolStripMenuItem.Text = "下载";
            this.下载ToolStripMenuItem.Click += new System.EventHandler(this.下载ToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton5
            // 
            this.toolStripDropDownButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.工单信息ToolStripMenuItem});
            this.toolStripDropDownButton5.Enabled = false;
            this.toolStripDropDownButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton5.Image")));
            this.toolStripDropDownButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton5.Name = "toolStripDropDownButton5";
            this.toolStripDropDownButton5.Size = new System.Drawing.Size(44, 22);
            this.toolStripDropDownButton5.Text = "工单";
            this.toolStripDropDownButton5.Visible = false;
            // 
            // 工单信息ToolStripMenuItem
            // 
            this.工单信息ToolStripMenuItem.Name = "工单信息ToolStripMenuItem";
            this.工单信息ToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.工单信息ToolStripMenuItem.Text = "加载工单信息";
            this.工单信息ToolStripMenuItem.Click += new System.EventHandler(this.工单信息ToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.启动选项ToolStripMenuItem,
                this.pLC配置ToolStripMenuItem,
                this.功能选项ToolStripMenuItem});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(56, 22);
            this.toolStripDropDownButton2.Text = "Config";
            // 
            // 启动选项ToolStripMenuItem
            // 
            this.启动选项ToolStripMenuItem.Name = "启动选项ToolStripMenuItem";
            this.启动选项ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.启动选项ToolStripMenuItem.Text = "Options";
            this.启动选项ToolStripMenuItem.Click += new System.EventHandler(this.启动选项ToolStripMenuItem_Click);
            // 
            // pLC配置ToolStripMenuItem
            // 
            this.pLC配置ToolStripMenuItem.Enabled = false;
            this.pLC配置ToolStripMenuItem.Name = "pLC配置ToolStripMenuItem";
            this.pLC配置ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.pLC配置ToolStripMenuItem.Text = "PLC配置";
            this.pLC配置ToolStripMenuItem.Visible = false;
            this.pLC配置ToolStripMenuItem.Click += new System.EventHandler(this.pLC配置ToolStripMenuItem_Click);
            // 
            // 功能选项ToolStripMenuItem
            // 
            this.功能选项ToolStripMenuItem.Enabled = false;
            this.功能选项ToolStripMenuItem.Name = "功能选项ToolStripMenuItem";
            this.功能选项ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.功能选项ToolStripMenuItem.Text = "功能选项";
            this.功能选项ToolStripMenuItem.Visible = false;
            this.功能选项ToolStripMenuItem.Click += new System.EventHandler(this.功能选项ToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton6
            // 
            this.toolStripDropDownButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton6.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.校准夹具1主通道ToolStripMenuItem,
                this.校准夹具2ToolStripMenuItem,
                this.校准夹具3ToolStripMenuItem,
                this.校准夹具4ToolStripMenuItem});
            this.toolStripDropDownButton6.Enabled = false;
            this.toolStripDropDownButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton6.Image")));
            this.toolStripDropDownButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton6.Name = "toolStripDropDownButton6";
            this.toolStripDropDownButton6.Size = new System.Drawing.Size(68, 22);
            this.toolStripDropDownButton6.Text = "金板校准";
            this.toolStripDropDownButton6.Visible = false;
            // 
            // 校准夹具1主通道ToolStripMenuItem
            // 
            this.校准夹具1主通道ToolStripMenuItem.Name = "校准夹具1主通道ToolStripMenuItem";
            this.校准夹具1主通道ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.校准夹具1主通道ToolStripMenuItem.Text = "校准夹具1(主通道)";
            this.校准夹具1主通道ToolStripMenuItem.Click += new System.EventHandler(this.校准夹具1主通道ToolStripMenuItem_Click);
            // 
            // 校准夹具2ToolStripMenuItem
            // 
            this.校准夹具2ToolStripMenuItem.Name = "校准夹具2ToolStripMenuItem";
            this.校准夹具2ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.校准夹具2ToolStripMenuItem.Text = "校准夹具2";
            this.校准夹具2ToolStripMenuItem.Click += new System.EventHandler(this.校准夹具2ToolStripMenuItem_Click);
            // 
            // 校准夹具3ToolStripMenuItem
            // 
            this.校准夹具3ToolStripMenuItem.Name = "校准夹具3ToolStripMenuItem";
            this.校准夹具3ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.校准夹具3ToolStripMenuItem.Text = "校准夹具3";
            this.校准夹具3ToolStripMenuItem.Click += new System.EventHandler(this.校准夹具3ToolStripMenuItem_Click);
            // 
            // 校准夹具4ToolStripMenuItem
            // 
            this.校准夹具4ToolStripMenuItem.Name = "校准夹具4ToolStripMenuItem";
            this.校准夹具4ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.校准夹具4ToolStripMenuItem.Text = "校准夹具4";
            this.校准夹具4ToolStripMenuItem.Click += new System.EventHandler(this.校准夹具4ToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.enableCodeCompareSqlButton,
                this.开启GPS仪器信号输出ToolStripMenuItem,
                this.关闭GPS仪器信号输出ToolStripMenuItem});
            this.toolStripDropDownButton4.Enabled = false;
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(80, 22);
            this.toolStripDropDownButton4.Text = "管理员工具";
            this.toolStripDropDownButton4.Visible = false;
            // 
            // enableCodeCompareSqlButton
            // 
            this.enableCodeCompareSqlButton.Name = "enableCodeCompareSqlButton";
            this.enableCodeCompareSqlButton.Size = new System.Drawing.Size(206, 22);
            this.enableCodeCompareSqlButton.Text = "关闭扫码数据库比对功能";
            this.enableCodeCompareSqlButton.Click += new System.EventHandler(this.enableCodeCompareSqlButton_Click);
            // 
            // 开启GPS仪器信号输出ToolStripMenuItem
            // 
            this.开启GPS仪器信号输出ToolStripMenuItem.Name = "开启GPS仪器信号输出ToolStripMenuItem";
            this.开启GPS仪器信号输出ToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.开启GPS仪器信号输出ToolStripMenuItem.Text = "开启GPS仪器信号输出";
            this.开启GPS仪器信号输出ToolStripMenuItem.Click += new System.EventHandler(this.开启GPS仪器信号输出ToolStripMenuItem_Click);
            // 
            // 关闭GPS仪器信号输出ToolStripMenuItem
            // 
            this.关闭GPS仪器信号输出ToolStripMenuItem.Name = "关闭GPS仪器信号输出ToolStripMenuItem";
            this.关闭GPS仪器信号输出ToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.关闭GPS仪器信号输出ToolStripMenuItem.Text = "关闭GPS仪器信号输出";
            this.关闭GPS仪器信号输出ToolStripMenuItem.Click += new System.EventHandler(this.关闭GPS仪器信号输出ToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.关于ToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(45, 22);
            this.toolStripDropDownButton1.Text = "Help";
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.关于ToolStripMenuItem.Text = "About";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.nowTimerStatusLabel,
                this.flashPropStatusLabel,
                this.plcStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 595);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(956, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // nowTimerStatusLabel
            // 
            this.nowTimerStatusLabel.Name = "nowTimerStatusLabel";
            this.nowTimerStatusLabel.Size = new System.Drawing.Size(13, 17);
            this.nowTimerStatusLabel.Text = "  ";
            // 
            // flashPropStatusLabel
            // 
            this.flashPropStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.flashPropStatusLabel.Name = "flashPropStatusLabel";
            this.flashPropStatusLabel.Size = new System.Drawing.Size(13, 17);
            this.flashPropStatusLabel.Text = "  ";
            // 
            // plcStatusLabel
            // 
            this.plcStatusLabel.Name = "plcStatusLabel";
            this.plcStatusLabel.Size = new System.Drawing.Size(16, 17);
            this.plcStatusLabel.Text = "   ";
            // 
            // statusTimer
            // 
            this.statusTimer.Enabled = true;
            this.statusTimer.Interval = 1000;
            this.statusTimer.Tick += new System.EventHandler(this.statusTimer_Tick);
            // 
            // gcTimer
            // 
            this.gcTimer.Enabled = true;
            this.gcTimer.Interval = 30000;
            this.gcTimer.Tick += new System.EventHandler(this.gcTimer_Tick);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 34);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(46, 13);
            this.label14.TabIndex = 8;
            this.label14.Text = "工单号:";
            this.label14.Visible = false;
            // 
            // loopExecutionCheckBox
            // 
            this.loopExecutionCheckBox.AutoCheck = false;
            this.loopExecutionCheckBox.AutoSize = true;
            this.loopExecutionCheckBox.Location = new System.Drawing.Point(872, 27);
            this.loopExecutionCheckBox.Name = "loopExecutionCheckBox";
            this.loopExecutionCheckBox.Size = new System.Drawing.Size(74, 17);
            this.loopExecutionCheckBox.TabIndex = 10;
            this.loopExecutionCheckBox.Text = "循环执行";
            this.loopExecutionCheckBox.UseVisualStyleBackColor = true;
            this.loopExecutionCheckBox.Visible = false;
            // 
            // tipBeforeLabel
            // 
            this.tipBeforeLabel.AutoSize = true;
            this.tipBeforeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tipBeforeLabel.ForeColor = System.Drawing.Color.Red;
            this.tipBeforeLabel.Location = new System.Drawing.Point(147, 132);
            this.tipBeforeLabel.Name = "tipBeforeLabel";
            this.tipBeforeLabel.Size = new System.Drawing.Size(30, 31);
            this.tipBeforeLabel.TabIndex = 11;
            this.tipBeforeLabel.Text = "  ";
            // 
            // tipAfterLabel
            // 
            this.tipAfterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tipAfterLabel.AutoSize = true;
            this.tipAfterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tipAfterLabel.ForeColor = System.Drawing.Color.Red;
            this.tipAfterLabel.Location = new System.Drawing.Point(551, 132);
            this.tipAfterLabel.Name = "tipAfterLabel";
            this.tipAfterLabel.Size = new System.Drawing.Size(30, 31);
            this.tipAfterLabel.TabIndex = 12;
            this.tipAfterLabel.Text = "  ";
            // 
            // moLabel
            // 
            this.moLabel.AutoSize = true;
            this.moLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.moLabel.ForeColor = System.Drawing.Color.MediumSeaGreen;
            this.moLabel.Location = new System.Drawing.Point(84, 32);
            this.moLabel.Name = "moLabel";
            this.moLabel.Size = new System.Drawing.Size(21, 20);
            this.moLabel.TabIndex = 13;
            this.moLabel.Text = "--";
            this.moLabel.Visible = false;
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.typeLabel.ForeColor = System.Drawing.Color.MediumSeaGreen;
            this.typeLabel.Location = new System.Drawing.Point(375, 32);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(21, 20);
            this.typeLabel.TabIndex = 15;
            this.typeLabel.Text = "--";
            this.typeLabel.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(306, 34);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(34, 13);
            this.label16.TabIndex = 14;
            this.label16.Text = "机型:";
            this.label16.Visible = false;
            // 
            // ocLabel
            // 
            this.ocLabel.AutoSize = true;
            this.ocLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ocLabel.ForeColor = System.Drawing.Color.MediumSeaGreen;
            this.ocLabel.Location = new System.Drawing.Point(616, 32);
            this.ocLabel.Name = "ocLabel";
            this.ocLabel.Size = new System.Drawing.Size(21, 20);
            this.ocLabel.TabIndex = 17;
            this.ocLabel.Text = "--";
            this.ocLabel.Visible = false;
            // 
            // ocLabel1
            // 
            this.ocLabel1.AutoSize = true;
            this.ocLabel1.Location = new System.Drawing.Point(547, 34);
            this.ocLabel1.Name = "ocLabel1";
            this.ocLabel1.Size = new System.Drawing.Size(25, 13);
            this.ocLabel1.TabIndex = 16;
            this.ocLabel1.Text = "OC:";
            this.ocLabel1.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(15, 62);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(58, 13);
            this.label15.TabIndex = 18;
            this.label15.Text = "内核版本:";
            this.label15.Visible = false;
            // 
            // kernelVersionText
            // 
            this.kernelVersionText.Location = new System.Drawing.Point(81, 55);
            this.kernelVersionText.Name = "kernelVersionText";
            this.kernelVersionText.ReadOnly = true;
            this.kernelVersionText.Size = new System.Drawing.Size(724, 20);
            this.kernelVersionText.TabIndex = 19;
            this.kernelVersionText.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ObnoNor.Properties.Resources.Cydevex_logo;
            this.pictureBox1.Location = new System.Drawing.Point(806, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 21);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(956, 617);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.kernelVersionText);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.ocLabel);
            this.Controls.Add(this.ocLabel1);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.moLabel);
            this.Controls.Add(this.tipAfterLabel);
            this.Controls.Add(this.tipBeforeLabel);
            this.Controls.Add(this.loopExecutionCheckBox);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.romFilePathText);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.daFilePathText);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.startAllButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ObnoNor";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.jigGroup4.ResumeLayout(false);
            this.jigGroup4.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.jigGroup3.ResumeLayout(false);
            this.jigGroup3.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.jigGroup2.ResumeLayout(false);
            this.jigGroup2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.jigGroup1.ResumeLayout(false);
            this.jigGroup1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
