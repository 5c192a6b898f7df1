/*
 * Lets the user choose how many channels to use, from one to four. On load it reads StartOption
 * from Paras.config beside the exe and checks the matching radio button. OK writes the checked
 * choice back and sets DialogResult.OK, which ends a modal ShowDialog. startOptionID holds first
 * the value read, then the value saved, so the caller can read it once the dialog returns.
 * parasConfigFilePath is set only in Load and reused by OK, so OK relies on Load having run first.
 */
using System;
using System.Windows.Forms;
namespace ObnoNor
{
    public partial class StartOptionsForm : Form
    {
        #region variable
        /// <summary>
        /// Number of channels in use, 1 to 4, saved in Paras.config as StartOption.
        /// </summary>
        public int startOptionID = 0;
        private string parasConfigFilePath = string.Empty;
        #endregion

        #region init the Form
        public StartOptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any code other than 1 to 3 leaves the designer default checked: four channels, as
        /// MainForm.LoadStartOption enables all four for it.
        /// </summary>
        private void StartOptionsForm_Load(object sender, EventArgs e)
        {
            parasConfigFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Paras.config");
            startOptionID = Convert.ToInt32(CommonFunction.GetAppConfig("StartOption", parasConfigFilePath));
            if (1 == startOptionID)
            {
                oneRadioButton.Checked = true;
            }
            else if (2 == startOptionID)
            {
                twoRadioButton.Checked = true;
            }
            else if (3 == startOptionID)
            {
                threeRadioButton.Checked = true;
            }
        }
        #endregion

        #region do the thing
        private void okButton_Click(object sender, EventArgs e)
        {
            if (oneRadioButton.Checked)
            {
                startOptionID = 1;
            }
            else if (twoRadioButton.Checked)
            {
                startOptionID = 2;
            }
            else if (threeRadioButton.Checked)
            {
                startOptionID = 3;
            }
            else
            {
                // Reached when the fourth button is checked. Four is also what any unrecognised
                // saved code shows as, so reopening the dialog keeps it.
                startOptionID = 4;
            }
            // Written before DialogResult is set, so Paras.config already holds the new choice
            // when ShowDialog returns.
            CommonFunction.UpdateAppConfig("StartOption", startOptionID.ToString(), parasConfigFilePath);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion
    }
}
