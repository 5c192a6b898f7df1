namespace ObnoNor
{
    partial class CalForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalForm));
            this.jigCountLabel = new System.Windows.Forms.Label();
            this.tipLabel = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.portCombo1 = new System.Windows.Forms.ComboBox();
            this.calButton = new System.Windows.Forms.Button();
            this.actualCNoHLabel = new System.Windows.Forms.Label();
            this.actualCNoLLabel = new System.Windows.Forms.Label();
            this.retryTimeLabel = new System.Windows.Forms.Label();
            this.infoText = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // jigCountLabel
            // 
            this.jigCountLabel.AutoSize = true;
            this.jigCountLabel.Location = new System.Drawing.Point(12, 9);
            this.jigCountLabel.Name = "jigCountLabel";
            this.jigCountLabel.Size = new System.Drawing.Size(13, 13);
            this.jigCountLabel.TabIndex = 0;
            this.jigCountLabel.Text = "  ";
            // 
            // tipLabel
            // 
            this.tipLabel.AutoSize = true;
            this.tipLabel.Location = new System.Drawing.Point(12, 80);
            this.tipLabel.Name = "tipLabel";
            this.tipLabel.Size = new System.Drawing.Size(13, 13);
            this.tipLabel.TabIndex = 1;
            this.tipLabel.Text = "  ";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(15, 96);
            this.progressBar1.Maximum = 20;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(425, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 2;
            // 
            // portCombo1
            // 
            this.portCombo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.portCombo1.FormattingEnabled = true;
            this.portCombo1.Location = new System.Drawing.Point(15, 34);
            this.portCombo1.Name = "portCombo1";
            this.portCombo1.Size = new System.Drawing.Size(79, 21);
            this.portCombo1.TabIndex = 8;
            this.portCombo1.Click += new System.EventHandler(this.portCombo1_Click);
            // 
            // calButton
            // 
            this.calButton.Location = new System.Drawing.Point(369, 22);
            this.calButton.Name = "calButton";
            this.calButton.Size = new System.Drawing.Size(71, 43);
            this.calButton.TabIndex = 9;
            this.calButton.Text = "开始校准";
            this.calButton.UseVisualStyleBackColor = true;
            this.calButton.Click += new System.EventHandler(this.calButton_Click);
            // 
            // actualCNoHLabel
            // 
            this.actualCNoHLabel.AutoSize = true;
            this.actualCNoHLabel.Location = new System.Drawing.Point(163, 9);
            this.actualCNoHLabel.Name = "actualCNoHLabel";
            this.actualCNoHLabel.Size = new System.Drawing.Size(10, 13);
            this.actualCNoHLabel.TabIndex = 10;
            this.actualCNoHLabel.Text = " ";
            // 
            // actualCNoLLabel
            // 
            this.actualCNoLLabel.AutoSize = true;
            this.actualCNoLLabel.Location = new System.Drawing.Point(163, 34);
            this.actualCNoLLabel.Name = "actualCNoLLabel";
            this.actualCNoLLabel.Size = new System.Drawing.Size(10, 13);
            this.actualCNoLLabel.TabIndex = 11;
            this.actualCNoLLabel.Text = " ";
            // 
            // retryTimeLabel
            // 
            this.retryTimeLabel.AutoSize = true;
            this.retryTimeLabel.Location = new System.Drawing.Point(366, 80);
            this.retryTimeLabel.Name = "retryTimeLabel";
            this.retryTimeLabel.Size = new System.Drawing.Size(10, 13);
            this.retryTimeLabel.TabIndex = 12;
            this.retryTimeLabel.Text = " ";
            // 
            // infoText
            // 
            this.infoText.HideSelection = false;
            this.infoText.Location = new System.Drawing.Point(15, 125);
            this.infoText.Name = "infoText";
            this.infoText.ReadOnly = true;
            this.infoText.Size = new System.Drawing.Size(425, 60);
            this.infoText.TabIndex = 13;
            this.infoText.Text = "";
            // 
            // CalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(443, 186);
            this.Controls.Add(this.infoText);
            this.Controls.Add(this.retryTimeLabel);
            this.Controls.Add(this.actualCNoLLabel);
            this.Controls.Add(this.actualCNoHLabel);
            this.Controls.Add(this.calButton);
            this.Controls.Add(this.portCombo1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.tipLabel);
            this.Controls.Add(this.jigCountLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CalForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "校准";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalForm_FormClosing);
            this.Load += new System.EventHandler(this.CalForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label jigCountLabel;
        private System.Windows.Forms.Label tipLabel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ComboBox portCombo1;
        private System.Windows.Forms.Button calButton;
        private System.Windows.Forms.Label actualCNoHLabel;
        private System.Windows.Forms.Label actualCNoLLabel;
        private System.Windows.Forms.Label retryTimeLabel;
        private System.Windows.Forms.RichTextBox infoText;
    }
}
