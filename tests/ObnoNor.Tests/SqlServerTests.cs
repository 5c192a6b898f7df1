/*
 * Runs the station's SQL Server helpers and the work-order dialog against a Python process that
 * serves the IMEI database, seeded for each test from the orders script. Each test creates a
 * SqlServerStub in a using block. Its constructor starts the process and points MainForm.serverIP
 * and the config at it; Dispose stops the process and restores both, so tests do not share rows.
 * Row reads back the single row for the test IMEI, so each assert sees what the helpers wrote.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ObnoNor.Tests
{
    /// <summary>
    /// The IMEI database the station shares, through stubs/sqlserver/sqlserver.py: a SQL Server
    /// stand-in that keeps its rows in SQLite.
    /// </summary>
    public class SqlServerTests
    {
        /// <summary>
        /// Starts the stand-in on a free port with the given rows, and points MainForm.serverIP and
        /// Paras.config's ServerIP (read by LoadMOForm and GetSqlNowTimes) at it.
        /// </summary>
        private sealed class SqlServerStub : IDisposable
        {
            private readonly Process process;
            /// <summary>
            /// A new folder for each instance keeps each test's database and seed file apart.
            /// </summary>
            private readonly string folder = Path.Combine(Path.GetTempPath(), "SqlServerTests-" + Guid.NewGuid().ToString("N"));
            private readonly string savedServerIP = MainForm.serverIP;

            public SqlServerStub(string seedSql)
            {
                UiTest.ResetConfig();
                Directory.CreateDirectory(folder);
                string seed = Path.Combine(folder, "seed.sql");
                File.WriteAllText(seed, seedSql);
                string repo = Application.StartupPath;
                // Walks up from the application folder to the first folder that contains
                // stubs/sqlserver.
                while (!Directory.Exists(Path.Combine(repo, "stubs", "sqlserver")))
                {
                    repo = Path.GetDirectoryName(repo);
                }
                process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --db \"{1}\" --port 0 --seed \"{2}\"",
                    Path.Combine(repo, "stubs", "sqlserver", "sqlserver.py"), Path.Combine(folder, "IMEI.db"), seed))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                // A missing first line is replaced by a message that fails the StartsWith check
                // below and shows why.
                string line = process.StandardOutput.ReadLine() ?? "the stand-in did not start";
                Assert.StartsWith("listening on 127.0.0.1:", line);
                ServerIP = "127.0.0.1," + line.Substring(line.LastIndexOf(':') + 1);
                MainForm.serverIP = ServerIP;
                CommonFunction.UpdateAppConfig("ServerIP", ServerIP, UiTest.ParasConfig);
            }

            public string ServerIP { get; private set; }

            public void Dispose()
            {
                // Pooled connections to the stopped process are dropped so later tests do not
                // reuse them.
                SqlConnection.ClearAllPools();
                process.Kill();
                // The process has exited before its folder, which holds IMEI.db, is deleted.
                process.WaitForExit();
                process.Dispose();
                MainForm.serverIP = savedServerIP;
                UiTest.ResetConfig();
                Directory.Delete(folder, true);
            }
        }

        private const string imei = "867000000000001";

        /// <summary>
        /// MO-1 is open with full details, MO-2 is closed and MO-3 is open. The module's IMEI
        /// belongs to MO-1 with status NEW.
        /// </summary>
        private const string orders =
            "insert into MO_STD (MO, Status, Model_Product, OC, Produ_Type, SW, Quan_Order) values ('MO-1', 'Open', 'GT-1', 'OC-7', 'Tracker', 'DL-2.1;K-3.4', 500);\n" +
            "insert into MO_STD (MO, Status) values ('MO-2', 'Close');\n" +
            "insert into MO_STD (MO, Status) values ('MO-3', 'Open');\n" +
            "insert into TRACK_GPS (IMEI, SN, MO, Status) values ('" + imei + "', 'SN-1', 'MO-1', 'NEW');\n";

        /// <summary>
        /// SingleOrDefault gives null when the IMEI has no row in the table, and throws if it has
        /// more than one.
        /// </summary>
        private static DataRow Row(string table)
        {
            DataSet ds = SqlServerHelper.SelectToDataSet("select * from " + table + " where IMEI=@imei",
                new[] { new SqlParameter("@imei", imei) }, MainForm.serverIP);
            return ds.Tables[0].Rows.Cast<DataRow>().SingleOrDefault();
        }

        [Fact]
        public void LoadWorkOrderListsOpenOrdersFillsMainFormAndRefusesAnUnknownOne()
        {
            using (new SqlServerStub(orders))
            {
                MainForm form = UiTest.Show(() => new MainForm());
                try
                {
                    UiTest.Click(form, "工单信息ToolStripMenuItem_Click");
                    LoadMOForm dialog = UiTest.WaitForForm<LoadMOForm>();
                    ComboBox moCombo = UiTest.Field<ComboBox>(dialog, "moCombo");
                    Button okButton = UiTest.Field<Button>(dialog, "okButton");
                    // The test waits because the list may fill after the dialog appears. Items are
                    // sorted before comparing because their order is not checked.
                    Assert.True(UiTest.WaitFor(() => UiTest.Get(dialog, () => moCombo.Items.Count) > 0));
                    Assert.Equal(new[] { "MO-1", "MO-3" }, UiTest.Get(dialog, () => moCombo.Items.Cast<string>().OrderBy(s => s).ToArray()));

                    // An order that is not in the list is refused with a box, and the dialog stays
                    // open.
                    UiTest.Do(dialog, () => moCombo.Text = "MO-9");
                    dialog.BeginInvoke(new MethodInvoker(() => okButton.PerformClick()));
                    Assert.True(UiTest.WaitFor(() => UiTest.Seen("提示: 工单号不合法！")));
                    Assert.NotEqual(DialogResult.OK, UiTest.Get(dialog, () => dialog.DialogResult));

                    UiTest.Do(dialog, () => moCombo.SelectedItem = "MO-1");
                    dialog.BeginInvoke(new MethodInvoker(() => okButton.PerformClick()));
                    Assert.True(UiTest.WaitFor(() => UiTest.Get(form, () => UiTest.Field<Label>(form, "moLabel").Text) == "MO-1"));
                    // MO-1's Produ_Type and OC go to the labels. Its SW value "DL-2.1;K-3.4" is
                    // split at ';' into dlVersion and the kernel version text. Quan_Order 500
                    // becomes testStationQuantity.
                    Assert.Equal(new[] { "Tracker", "OC-7", "K-3.4" }, UiTest.Get(form, () => new[]
                    {
                        UiTest.Field<Label>(form, "typeLabel").Text, UiTest.Field<Label>(form, "ocLabel").Text,
                        UiTest.Field<TextBox>(form, "kernelVersionText").Text
                    }));
                    Assert.Equal("DL-2.1", UiTest.Field<string>(form, "dlVersion"));
                    Assert.Equal(500, UiTest.Field<int>(form, "testStationQuantity"));
                }
                finally
                {
                    UiTest.Do(form, () => form.Close());
                }
            }
        }

        [Fact]
        public void PassesSetStatusAndHistoryFailsOnlyHistoryAndAFailedBatchRollsBack()
        {
            using (new SqlServerStub(orders))
            {
                // This is the start of a pass entry in HISTORY_STD: "[", then the program version,
                // then PASS.
                string pass = "[" + AboutForm.version + ",PASS,";
                // A passing download sets Status and Update_Date in TRACK_GPS and starts its
                // history with a GPS_DL entry. It also adds a HISTORY_STD entry that ends with the
                // work order.
                Assert.True(SqlTRACKGPSHelper.UpdateDownload("MO-1", imei, true));
                DataRow track = Row("TRACK_GPS");
                Assert.Equal("GPS_DL", track["Status"]);
                Assert.InRange((DateTime)track["Update_Date"], DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
                Assert.StartsWith("[GPS_DL, ", (string)track["Test_Histroy_1"]);
                string history = (string)Row("HISTORY_STD")["Test_Histroy_1"];
                Assert.StartsWith(pass + "GPS_DL,", history);
                Assert.EndsWith(",MO-1]", history);

                // A known module: the entry is appended to its history row.
                Assert.True(SqlTRACKGPSHelper.UpdateFIXCNO("MO-1", imei, MyEnum.GPSStatus.GPS_FIX_CNO, true));
                Assert.Equal("GPS_FIX_CNO", Row("TRACK_GPS")["Status"]);
                Assert.Contains("][GPS_FIX_CNO, ", (string)Row("TRACK_GPS")["Test_Histroy_1"]);
                history = (string)Row("HISTORY_STD")["Test_Histroy_1"];
                Assert.StartsWith(pass + "GPS_DL,", history);
                Assert.Contains("]" + pass + "GPS_FIX_CNO,", history);

                // A fail leaves TRACK_GPS alone and only adds to the history.
                string trackHistory = (string)Row("TRACK_GPS")["Test_Histroy_1"];
                Assert.True(SqlTRACKGPSHelper.UpdateDownload("MO-1", imei, false));
                Assert.Equal("GPS_FIX_CNO", Row("TRACK_GPS")["Status"]);
                Assert.Equal(trackHistory, Row("TRACK_GPS")["Test_Histroy_1"]);
                history = (string)Row("HISTORY_STD")["Test_Histroy_1"];
                // The fail entry is appended after the earlier ones and ends with this PC's name
                // and the work order.
                Assert.Contains("][" + AboutForm.version + ",FAIL,GPS_DL,", history);
                Assert.EndsWith("," + CommonFunction.GetPCName() + ",MO-1]", history);

                // The second statement fails, so the first one is rolled back with it.
                Assert.False(SqlServerHelper.ExecuteDBNonQuery(new[]
                {
                    "update TRACK_GPS set Status='PACKED' where IMEI=@imei",
                    "update NO_SUCH_TABLE set Status='PACKED'"
                }, new[] { new[] { new SqlParameter("@imei", imei) }, null }, MainForm.serverIP));
                // Each parameter array pairs with the statement at the same index, with null for
                // the statement that has none.
                Assert.Equal("GPS_FIX_CNO", Row("TRACK_GPS")["Status"]);
            }
        }

        [Fact]
        public void LookupsReturnTheModulesMOAndStatusAndTheServerTime()
        {
            using (SqlServerStub server = new SqlServerStub(orders))
            {
                // An IMEI with no TRACK_GPS row gives null here, but GetStatusBySN gives an empty
                // string for an unknown value.
                Assert.Equal("MO-1", SqlTRACKGPSHelper.FindMOByIMEI(imei, server.ServerIP));
                Assert.Null(SqlTRACKGPSHelper.FindMOByIMEI("000", server.ServerIP));
                Assert.Equal("NEW", SqlTRACKGPSHelper.GetStatusBySN(imei));
                Assert.Equal(string.Empty, SqlTRACKGPSHelper.GetStatusBySN("000"));

                // Both clock reads must be within 5 seconds of local time, and GetSqlNowTimes
                // returns its text in yyyy-MM-dd HH:mm:ss form.
                DateTime? serverTime = SqlServerHelper.GetSqlTime(server.ServerIP);
                Assert.True(serverTime.HasValue);
                Assert.InRange(serverTime.Value, DateTime.Now.AddSeconds(-5), DateTime.Now.AddSeconds(5));
                DateTime now = DateTime.ParseExact(CommonFunction.GetSqlNowTimes(), "yyyy-MM-dd HH:mm:ss", null);
                Assert.InRange(now, DateTime.Now.AddSeconds(-5), DateTime.Now.AddSeconds(5));
            }
        }

        [Fact]
        public void WithoutAServerQueriesReturnNullAndBatchesFalse()
        {
            // Binding to port 0 and stopping at once yields a loopback port with nothing listening
            // on it.
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            string closed = "127.0.0.1," + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // Failed connections are reported as null or false rather than as exceptions.
            Assert.Null(SqlServerHelper.SelectToDataSet("select MO from MO_STD", null, closed));
            Assert.False(SqlServerHelper.ExecuteDBNonQuery(new[] { "update MO_STD set Status='Close'" }, null, closed));
            Assert.Null(SqlServerHelper.GetSqlTime(closed));
        }
    }
}
