/*
 * Tests of SqliteDLTestRecordTableHelper against the DL_Test_Record table in DLTestRecord.db
 * beside the exe. Each test inserts rows through the helper, calls its update methods, then reads
 * columns back through Read, which looks only at the SN's newest row by Create_Date.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace ObnoNor.Tests
{
    /// <summary>
    /// The station's local record of downloads and tests, in the SQLite file beside the exe.
    /// </summary>
    public class SqliteDLTestRecordTableHelperTests
    {
        private static readonly string dbPath = Path.Combine(Application.StartupPath, "DLTestRecord.db");

        public SqliteDLTestRecordTableHelperTests()
        {
            // Each test starts without a file, so the helper has to create the table itself.
            File.Delete(dbPath);
        }

        /// <summary>
        /// Returns the first column of the SN's newest row: null when no row matches and
        /// DBNull.Value when the column is NULL. The column text is spliced into the SQL, so an
        /// aggregate such as count(DL_Result) can be passed and is then taken over all of that SN's
        /// rows.
        /// </summary>
        private static object Read(string sn, string column)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + dbPath + ";Version=3"))
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                conn.Open();
                cmd.CommandText = "select " + column + " from DL_Test_Record where SN='" + sn + "' order by Create_Date desc";
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void InsertRecordAddsRowWithJigAndMO()
        {
            Assert.True(SqliteDLTestRecordTableHelper.InsertRecord("SN1", 2, "MO-1"));

            Assert.Equal(2L, Convert.ToInt64(Read("SN1", "Jig_ID")));
            Assert.Equal("MO-1", Read("SN1", "MO"));
            // ParseExact throws unless Create_Date was stored as text in exactly this format, so
            // this line is the assertion.
            DateTime.ParseExact((string)Read("SN1", "Create_Date"), "yyyy-MM-dd HH:mm:ss", null);
            Assert.Equal(DBNull.Value, Read("SN1", "DL_Result"));
        }

        [Fact]
        public void UpdateDLRecordStoresResultAndDate()
        {
            SqliteDLTestRecordTableHelper.InsertRecord("SN1", 1, "MO-1");

            Assert.True(SqliteDLTestRecordTableHelper.UpdateDLRecord(false, "SN1"));

            Assert.Equal("FAIL", Read("SN1", "DL_Result"));
            Assert.NotEqual(DBNull.Value, Read("SN1", "DL_Date"));
        }

        [Fact]
        public void UpdateTestRecordStoresMeasurements()
        {
            SqliteDLTestRecordTableHelper.InsertRecord("SN1", 1, "MO-1");

            Assert.True(SqliteDLTestRecordTableHelper.UpdateTestRecord(true, "SN1", -89.5, -96,
                new int[] { 40, 41 }, new int[] { 30, 31 }, "12,40", "it's"));

            Assert.Equal("PASS", Read("SN1", "Test_Result"));
            Assert.Equal(-89.5, Convert.ToDouble(Read("SN1", "Power_H")));
            // The arrays fill numbered columns in order: the second H value, 41, goes to
            // CNo_Basic_H2, and the first L value, 30, goes to CNo_Basic_L1.
            Assert.Equal(41L, Convert.ToInt64(Read("SN1", "CNo_Basic_H2")));
            Assert.Equal(30L, Convert.ToInt64(Read("SN1", "CNo_Basic_L1")));
            // The apostrophe checks that a quote in a value reaches the column unchanged.
            Assert.Equal("it's", Read("SN1", "CNo_Actual_L"));
        }

        [Fact]
        public void UpdatesChangeOnlyTheNewestRowOfTheirSN()
        {
            SqliteDLTestRecordTableHelper.InsertRecord("SN1", 1, "MO-1");
            // Backdating the first row makes the next insert the newer one, even if both inserts
            // land in the same second.
            SqlLiteHelper.UpdateData("update DL_Test_Record set Create_Date='2000-01-01 00:00:00'");
            SqliteDLTestRecordTableHelper.InsertRecord("SN1", 1, "MO-1");
            // Another jig's module, recorded after SN1's newest row.
            SqliteDLTestRecordTableHelper.InsertRecord("SN2", 2, "MO-1");
            // Dating SN2 later makes it the newest row of all, so an update that picked the newest
            // row without matching SN would land on SN2.
            SqlLiteHelper.UpdateData("update DL_Test_Record set Create_Date='2099-01-01 00:00:00' where SN='SN2'");

            SqliteDLTestRecordTableHelper.UpdateDLRecord(true, "SN1");
            SqliteDLTestRecordTableHelper.UpdateTestRecord(false, "SN1", -89, -96, new int[] { 40, 46 }, new int[] { 33, 39 }, "", "");

            Assert.Equal("PASS", Read("SN1", "DL_Result"));
            Assert.Equal("FAIL", Read("SN1", "Test_Result"));
            // count skips NULLs, so 1 means the older SN1 row kept a NULL DL_Result.
            Assert.Equal(1L, Convert.ToInt64(Read("SN1", "count(DL_Result)")));
            Assert.Equal(DBNull.Value, Read("SN2", "DL_Result"));
        }
    }
}
