using System;
using System.Windows.Forms;
namespace ObnoNor
{
    public partial class DownloadFWForm : Form
    {
        #region variable
        private string parasConfigFilePath = string.Empty;
        #endregion

        #region init the Form
        public DownloadFWForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the saved DA and ROM paths. MainForm.LoadFile reads them again after the restart
        /// that follows this dialog.
        /// </summary>
        private void DownloadFWForm_Load(object sender, EventArgs e)
        {
            parasConfigFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Paras.config");
            daFileText.Text = CommonFunction.GetAppConfig("DAFile", parasConfigFilePath);
            romFileText.Text = CommonFunction.GetAppConfig("ROMFile", parasConfigFilePath);
        }
        #endregion

        #region do the thing
        /// <summary>
        /// Chooses the DA file. Nothing is saved until OK.
        /// </summary>
        private void daFileText_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ChooseFile(daFileText, "DA file (*.bin)|*.bin");
        }

        /// <summary>
        /// Chooses the ROM file. Nothing is saved until OK.
        /// </summary>
        private void romFileText_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ChooseFile(romFileText, "ROM file (*.bin)|*.bin");
        }

        /// <summary>
        /// Puts the file chosen in an open-file dialog into the box.
        /// </summary>
        private static void ChooseFile(TextBox box, string filter)
        {
            using (OpenFileDialog fileDlg = new OpenFileDialog())
            {
                fileDlg.Filter = filter;
                fileDlg.FilterIndex = 1;
                fileDlg.RestoreDirectory = true;
                fileDlg.Multiselect = false;
                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    box.Text = fileDlg.FileName;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Both paths are checked before either is saved, so a bad one leaves the dialog open
            // with the old config intact.
            string daFile = daFileText.Text;
            if (string.IsNullOrEmpty(daFile) || !System.IO.File.Exists(daFile))
            {
                MessageBox.Show("DA文件不合法！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string romFile = romFileText.Text;
            if (string.IsNullOrEmpty(romFile) || !System.IO.File.Exists(romFile))
            {
                MessageBox.Show("ROM文件不合法！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            CommonFunction.UpdateAppConfig("DAFile", daFile, parasConfigFilePath);
            CommonFunction.UpdateAppConfig("ROMFile", romFile, parasConfigFilePath);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion
    }
}
