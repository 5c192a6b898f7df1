using System;
using System.Data;
using System.Windows.Forms;
namespace ObnoNor
{
    public partial class LoadMOForm : Form
    {
        #region variable
        /// <summary>
        /// Whether the module must be told to report CNo before it is tested. Shared by MainForm
        /// and CalForm; changed only by OK in this dialog, and not saved in Paras.config.
        /// </summary>
        public static bool needOpenCNo = false;
        private string parasConfigFilePath = string.Empty;
        private string serverIP = string.Empty;

        /// <summary>
        /// Work order number (MO).
        /// </summary>
        public string MONumber { get; private set; } = string.Empty;
        /// <summary>
        /// Model_Product of the work order.
        /// </summary>
        public string Series { get; private set; } = string.Empty;
        /// <summary>
        /// Produ_Type of the work order.
        /// </summary>
        public string Type { get; private set; } = string.Empty;
        /// <summary>
        /// Status of the work order.
        /// </summary>
        public string Status { get; private set; } = string.Empty;
        /// <summary>
        /// PN of the work order.
        /// </summary>
        public string PN { get; private set; } = string.Empty;
        /// <summary>
        /// OC of the work order.
        /// </summary>
        public string OC { get; private set; } = string.Empty;
        /// <summary>
        /// The part of SW before the first ';'.
        /// </summary>
        public string DLVersion { get; private set; } = string.Empty;
        /// <summary>
        /// The part of SW after the first ';'; empty when SW holds no ';'.
        /// </summary>
        public string KernelVersion { get; private set; } = string.Empty;
        /// <summary>
        /// Quan_Order of the work order; 0 when it is empty or not a number.
        /// </summary>
        public int TestStationQuantity { get; private set; } = 0;
        #endregion

        #region init the Form
        public LoadMOForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the open work orders of the server. A server that cannot be reached gives an
        /// empty list, and an order number can still be typed.
        /// </summary>
        private void LoadMOForm_Load(object sender, EventArgs e)
        {
            parasConfigFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Paras.config");
            serverIP = CommonFunction.GetAppConfig("ServerIP", parasConfigFilePath);
            moCombo.Items.AddRange(SqlMOSTDTableHelper.GetAllMONum(serverIP).ToArray());
            needOpenCNoCheckBox.Checked = needOpenCNo;
        }
        #endregion

        #region do the thing
        private void okButton_Click(object sender, EventArgs e)
        {
            string mo = moCombo.Text.Trim();
            if (string.IsNullOrEmpty(mo) || !SqlMOSTDTableHelper.IsExist(mo, serverIP))
            {
                MessageBox.Show("工单号不合法！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DataSet ds = SqlMOSTDTableHelper.GetDataByMONum(mo);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("工单号不合法！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A NULL column reads as an empty string.
            DataRow row = ds.Tables[0].Rows[0];
            MONumber = row[SqlMOSTDTableHelper.MOStr].ToString();
            Series = row[SqlMOSTDTableHelper.ModelProductStr].ToString();
            Type = row[SqlMOSTDTableHelper.ProduTypeStr].ToString();
            Status = row[SqlMOSTDTableHelper.StatusStr].ToString();
            PN = row[SqlMOSTDTableHelper.PNStr].ToString();
            OC = row[SqlMOSTDTableHelper.OCStr].ToString();
            DLVersion = SqlMOSTDTableHelper.GetDownloadVersionByMONum(mo, serverIP);
            string sw = row[SqlMOSTDTableHelper.SWStr].ToString();
            int index = sw.IndexOf(';');
            KernelVersion = index >= 0 ? sw.Substring(index + 1) : string.Empty;
            int quantity;
            TestStationQuantity = int.TryParse(row[SqlMOSTDTableHelper.QuanOrderStr].ToString(), out quantity) ? quantity : 0;
            needOpenCNo = needOpenCNoCheckBox.Checked;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion
    }
}
