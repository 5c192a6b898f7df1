using System;
using System.Windows.Forms;
namespace ObnoNor
{
    public partial class AboutForm : Form
    {
        /// <summary>
        /// Software version: the main window's title and the version field of the history records.
        /// </summary>
        public static string version = "ObnoNor V1.0.0";

        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            versionLabel.Text = version;
        }
    }
}
