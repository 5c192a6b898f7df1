/*
 * Dialog for choosing the test option and the instrument, with a GPIB card number and address for
 * the GPIB instrument. On load it reads these settings from Paras.config in the startup folder
 * into fields and reflects them in the controls. OK copies the selection back into the public
 * fields, writes all four keys to the same file, and sets DialogResult to OK. An invalid GPIB
 * entry stops that sequence before anything is written.
 */
using System;
using System.Windows.Forms;
namespace ObnoNor
{
    public partial class TestOptionsForm : Form
    {
        #region variable
        /// <summary>
        /// Option codes: 1 means download only, 2 means test only, 3 means download and test.
        /// </summary>
        public int testOptionID = 0;
        public int testInstrument = 0;
        private string parasConfigFilePath = string.Empty;
        /// <summary>
        /// These are set only by OK with the GPIB instrument chosen. Load never parses them, so
        /// with IQ2010 they stay 0 and 0 is saved.
        /// </summary>
        public int gpibNum=0;
        public int gpibAddr=0;
        #endregion

        #region init the Form
        public TestOptionsForm()
        {
            InitializeComponent();
        }

        private void TestOptionsForm_Load(object sender, EventArgs e)
        {
            parasConfigFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Paras.config");
            // A non-numeric value makes Convert.ToInt32 throw FormatException in Load; a null
            // string yields 0.
            testOptionID = Convert.ToInt32(CommonFunction.GetAppConfig("TestOption", parasConfigFilePath));
            testInstrument = Convert.ToInt32(CommonFunction.GetAppConfig("GPSInstrument", parasConfigFilePath));
            string _gpibNum = CommonFunction.GetAppConfig("GPIBNumber", parasConfigFilePath);
            string _gpibAddr = CommonFunction.GetAppConfig("GPIBAddress", parasConfigFilePath);
            // Any other ID leaves the designer default, download and test, checked.
            if (1 == testOptionID)
            {
                downloadRadioButton.Checked = true;
            }
            else if (2 == testOptionID)
            {
                testRadioButton.Checked = true;
            }
            else if (3 == testOptionID)
            {
                downloadTestRadioButton.Checked = true;
            }

            // The GPIB boxes are filled from config only for the GPIB instrument. Otherwise they
            // keep the designer text "0" and "28".
            if (MainForm.INSTRUMENT_TYPE.GPIB == testInstrument)
            {
                smu200RadioButton.Checked = true;
                gpibNumText.Text = _gpibNum;
                gpibAddrText.Text = _gpibAddr;
            }
            else if (MainForm.INSTRUMENT_TYPE.IQ2010 == testInstrument)
            { 
                // Any other instrument value leaves the designer-checked GPIB radio selected.
                iq2010RadioButton.Checked = true;    
            }
        }
        #endregion

        #region do the thing
        private void okButton_Click(object sender, EventArgs e)
        {
            // The radios share a group box, so only one is checked.
            if (downloadRadioButton.Checked)
            {
                testOptionID = 1;
            }
            else if (testRadioButton.Checked)
            {
                testOptionID = 2;
            }
            else if (downloadTestRadioButton.Checked)
            {
                testOptionID = 3;
            }

            if (smu200RadioButton.Checked)
            {
                testInstrument = MainForm.INSTRUMENT_TYPE.GPIB;
                string tmpStr = gpibNumText.Text;
                try
                {
                    // For input such as "" or "abc", the catch returns early. The dialog stays
                    // open and the config is untouched, though testOptionID and testInstrument
                    // have already changed.
                    gpibNum = Convert.ToInt32(tmpStr);
                }
                catch
                {
                    MessageBox.Show("GPIB卡号不合法！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                tmpStr = gpibAddrText.Text;
                try
                {
                    gpibAddr = Convert.ToInt32(tmpStr);
                }
                catch
                {
                    MessageBox.Show("GPIB地址不合法！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else if (iq2010RadioButton.Checked)
            {
                testInstrument = MainForm.INSTRUMENT_TYPE.IQ2010;
            }
            // All four keys are written every time, even when IQ2010 is selected.
            CommonFunction.UpdateAppConfig("TestOption", testOptionID.ToString(), parasConfigFilePath);
            CommonFunction.UpdateAppConfig("GPSInstrument", testInstrument.ToString(), parasConfigFilePath);
            CommonFunction.UpdateAppConfig("GPIBNumber", gpibNum.ToString(), parasConfigFilePath);
            CommonFunction.UpdateAppConfig("GPIBAddress", gpibAddr.ToString(), parasConfigFilePath);
            // On a form shown with ShowDialog, setting DialogResult closes it and returns OK to
            // the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion
    }
}
