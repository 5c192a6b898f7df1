/*
 * Builds and runs SQL Server statements for the HISTORY_STD table, which has one row per module
 * keyed on the IMEI column. IsExist runs its own count query against MainForm.serverIP.
 * InsertHistoryRecord and UpdateTH1 run nothing: each returns statement text and hands its
 * parameters back through an out argument for the caller to execute. Values always travel as named
 * parameters, and only the constant table and column names are spliced into the SQL text.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ObnoNor
{
    /// <summary>
    /// HISTORY_STD表的辅助类，每个模块一行，按IMEI列查找（调用方传入SN）
    /// </summary>
    public static class SqlHistorySTDTableHelper
    {
        /// <summary>
        /// Spliced directly into every statement text, so it must stay a plain table name.
        /// </summary>
        private const string historySTDTableName = "HISTORY_STD";

        /// <summary>
        /// The lookup key in IsExist and UpdateTH1, and the first column written by
        /// InsertHistoryRecord.
        /// </summary>
        public const string imeiStr = "IMEI";
        public const string snStr = "SN";
        /// <summary>
        /// Spelled like TRACK_GPS's Test_Histroy_1 so both tables name their history alike.
        /// </summary>
        public const string testHistory1Str = "Test_Histroy_1";
        public const string testHistory2Str = "Test_Histroy_2";
        public const string testHistory3Str = "Test_Histroy_3";
        public const string testHistory4Str = "Test_Histroy_4";
        public const string testHistory5Str = "Test_Histroy_5";
        public const string testHistory6Str = "Test_Histroy_6";
        public const string testHistory7Str = "Test_Histroy_7";
        public const string testHistory8Str = "Test_Histroy_8";
        public const string testHistory9Str = "Test_Histroy_9";
        public const string testHistory10Str = "Test_Histroy_10";
        public const string testHistory11Str = "Test_Histroy_11";
        public const string testHistory12Str = "Test_Histroy_12";
        public const string testHistory13Str = "Test_Histroy_13";
        public const string reserved1Str = "Reserved_1";
        public const string reserved2Str = "Reserved_2";
        public const string reserved3Str = "Reserved_3";
        public const string reserved4Str = "Reserved_4";
        public const string reserved5Str = "Reserved_5";
        public const string reserved6Str = "Reserved_6";
        public const string reserved7Str = "Reserved_7";
        public const string reserved8Str = "Reserved_8";
        public const string reserved9Str = "Reserved_9";
        public const string reserved10Str = "Reserved_10";

        /// <summary>
        /// Every column in table order, matching the values InsertHistoryRecord takes.
        /// </summary>
        private static readonly string[] allColumns = {
            imeiStr, snStr, testHistory1Str, testHistory2Str, testHistory3Str, testHistory4Str,
            testHistory5Str, testHistory6Str, testHistory7Str, testHistory8Str, testHistory9Str,
            testHistory10Str, testHistory11Str, testHistory12Str, testHistory13Str,
            reserved1Str, reserved2Str, reserved3Str, reserved4Str, reserved5Str, reserved6Str,
            reserved7Str, reserved8Str, reserved9Str, reserved10Str
        };

        /// <summary>
        /// True when the module already has a history row.
        /// </summary>
        public static bool IsExist(string sn)
        {
            // COUNT(*) returns exactly one row even when nothing matches, so the answer is read
            // from that row's single cell.
            string sql = "Select COUNT(*) from " + historySTDTableName + " where " + imeiStr + "=@sn";

            SqlParameter[] param ={
                new SqlParameter("@sn",(object)sn ?? DBNull.Value)
            };

            // A null DataSet is treated like a missing row, so IsExist returns false.
            DataSet ds = SqlServerHelper.SelectToDataSet(sql, param, MainForm.serverIP);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // The boxed cell is converted rather than cast. Any count above zero means true,
                // including several rows for one IMEI.
                return Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0;
            }
            return false;
        }

        /// <summary>
        /// Only builds the statement that inserts a new history row; the caller runs it with the
        /// parameters handed out. A null value is stored as an empty string.
        /// </summary>
        public static string InsertHistoryRecord(string imei, string sn, string testHistory1,
            string testHistory2, string testHistory3, string testHistory4, string testHistory5,
            string testHistory6, string testHistory7, string testHistory8, string testHistory9,
            string testHistory10, string testHistory11, string testHistory12, string testHistory13,
            string reserved1, string reserved2, string reserved3, string reserved4, string reserved5,
            string reserved6, string reserved7, string reserved8, string reserved9, string reserved10,
            out SqlParameter[] parameters)
        {
            // Kept in the same order as allColumns, because each of the 25 values is bound by
            // index to the column at the same position. Adding a column means adding it to both
            // lists in step.
            string[] values = {
                imei, sn, testHistory1, testHistory2, testHistory3, testHistory4, testHistory5,
                testHistory6, testHistory7, testHistory8, testHistory9, testHistory10, testHistory11,
                testHistory12, testHistory13,
                reserved1, reserved2, reserved3, reserved4, reserved5, reserved6, reserved7, reserved8,
                reserved9, reserved10
            };

            parameters = new SqlParameter[allColumns.Length];
            for (int i = 0; i < allColumns.Length; i++)
            {
                // Parameter names reuse the column names, so column Test_Histroy_1 binds
                // @Test_Histroy_1. Storing an empty string instead of NULL lets later UpdateTH1
                // appends work, because NULL plus text gives NULL in SQL Server by default.
                parameters[i] = new SqlParameter("@" + allColumns[i], values[i] ?? string.Empty);
            }
            // With the 25 columns this yields "insert into HISTORY_STD(IMEI,SN,...,Reserved_10)
            // values (@IMEI,@SN,...,@Reserved_10)": the leading "@" and the ",@" separator
            // together prefix every name.
            string sql = "insert into " + historySTDTableName + "(" + string.Join(",", allColumns)
                + ") values (@" + string.Join(",@", allColumns) + ")";
            return sql;
        }

        /// <summary>
        /// Only builds the statement that appends th1 to the module's Test_Histroy_1; the caller
        /// runs it with the parameters handed out.
        /// </summary>
        public static string UpdateTH1(string sn, string th1, out SqlParameter[] parameters)
        {
            // A null th1 appends nothing, while a null sn is sent as DBNull.
            parameters = new SqlParameter[]{
                new SqlParameter("@th1",(object)th1 ?? string.Empty),
                new SqlParameter("@sn",(object)sn ?? DBNull.Value)
            };
            // The append happens inside SQL, so no read is needed first: a cell holding "A" with
            // th1 "B" becomes "AB". Running the statement twice appends twice.
            string sql = "update " + historySTDTableName + " set " + testHistory1Str + "=" + testHistory1Str + "+@th1 where " + imeiStr + "=@sn";
            return sql;
        }
    }
}
