/*
 * Reads and updates rows of the TRACK_GPS table and writes matching entries to the history table.
 * The lookups send parameterized SELECTs through SqlServerHelper.SelectToDataSet and take the
 * first column of the first row. The status updates are built as inline SQL text by DownloadOne
 * and TestFixCnoOne. UpdateDownload and UpdateFIXCNO then batch that text with a history insert or
 * update into one ExecuteDBNonQuery call. Some methods take the server address as an argument,
 * while others read MainForm.serverIP.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ObnoNor
{
    public static class SqlTRACKGPSHelper
    {
        /// <summary>
        /// Table name concatenated into every statement below, so renaming the table only needs
        /// this value changed.
        /// </summary>
        private const string trackGPSTableName = "TRACK_GPS";

        /// <summary>
        /// Column names are spliced directly into SQL text, so each must match the database column
        /// exactly as spelled.
        /// </summary>
        public const string imeiStr = "IMEI";
        public const string snStr = "SN";
        public const string moStr = "MO";
        public const string cartonNumbStr = "Carton_Numb";
        public const string statusStr = "Status";
        public const string testHistory1Str = "Test_Histroy_1";
        public const string testHistory2Str = "Test_Histroy_2";
        public const string updateDateStr = "Update_Date";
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
        /// Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Neil
        /// becomes O''Neil. A null input stays null, and string concatenation then turns it into an
        /// empty string, giving IMEI=''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the DataSet from SelectToDataSet as is, without the null or row-count check the
        /// other readers do, so callers must handle those cases.
        /// </summary>
        public static DataSet GetDataByIMEI(string imei,string serverIP)
        {
            string sql ="Select * from " + trackGPSTableName + " where " + imeiStr + "=@imei";

            SqlParameter[] param ={
                new SqlParameter("@imei",imei)                                
            };

            DataSet ds = SqlServerHelper.SelectToDataSet(sql, param,serverIP);
            return ds;
        }

        /// <summary>
        /// Binds the sn argument against the IMEI column and always queries MainForm.serverIP.
        /// Returns the first row's Status as text, or an empty string when there is no row.
        /// </summary>
        public static string GetStatusBySN(string sn)
        {
            string sql = "Select Status from " + trackGPSTableName + " where " + imeiStr + "=@sn";

            SqlParameter[] param ={
                new SqlParameter("@sn",sn)                                
            };

            DataSet ds = SqlServerHelper.SelectToDataSet(sql, param, MainForm.serverIP);
            // Assumes a non-null DataSet holds at least one table before reading Tables[0].
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null rather than an empty string when no row matches. A database NULL in MO
        /// still comes back as "", because DBNull.ToString() yields an empty string.
        /// </summary>
        public static string FindMOByIMEI(string imei,string serverIP)
        {
            string sql = "Select MO from " + trackGPSTableName + " where " + imeiStr + "=@imei";

            SqlParameter[] param ={
                new SqlParameter("@imei",imei)                                
            };

            DataSet ds = SqlServerHelper.SelectToDataSet(sql, param,serverIP);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString();
            }
            return null;
        }

        /// <summary>
        /// Counts rows whose Reserved_3 column equals cartonNum. A null argument is sent as DBNull,
        /// and under SQL Server's default ANSI_NULLS setting "= NULL" matches nothing, giving 0.
        /// </summary>
        public static int GetCountByCartonNum(string cartonNum, string serverIP)
        {
            string sql = "Select COUNT(*) from " + trackGPSTableName + " where " + reserved3Str + "=@cartonNum";

            SqlParameter[] param ={
                new SqlParameter("@cartonNum",(object)cartonNum ?? DBNull.Value)
            };

            DataSet ds = SqlServerHelper.SelectToDataSet(sql, param,serverIP);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // COUNT(*) always yields one row, so the 0 fallback only covers a null DataSet.
                return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
            }
            return 0;
        }

        /// <summary>
        /// Only builds the statement and does not run it. It sets Status to GPS_DL, stamps
        /// Update_Date and appends "[GPS_DL, time]" to Test_Histroy_1 for the row whose IMEI equals
        /// sn.
        /// </summary>
        public static string DownloadOne(string sn)
        {
            string sql = "update " + trackGPSTableName + " set " + statusStr + "='" + MyEnum.GPSStatus.GPS_DL.ToString() + "'," + updateDateStr + "='" + CommonFunction.GetSqlNowTimes() + "'," + testHistory1Str + "=" + testHistory1Str + "+'[GPS_DL, " + CommonFunction.GetSqlNowTimes() + "]' where " + imeiStr + "='" + EscapeSql(sn) + "'"; 

            return sql;
        }
		
		/// <summary>
		/// Same shape as DownloadOne, except the Status written comes from the caller while the
		/// appended history tag is always GPS_FIX_CNO.
		/// </summary>
		public static string TestFixCnoOne(string sn, MyEnum.GPSStatus status)
        {
            string sql = "update " + trackGPSTableName + " set " + statusStr + "='" + status.ToString() + "'," + updateDateStr + "='" + CommonFunction.GetSqlNowTimes() + "'," + testHistory1Str + "=" + testHistory1Str + "+'[GPS_FIX_CNO, " + CommonFunction.GetSqlNowTimes() + "]' where " + imeiStr + "='" + EscapeSql(sn) + "'";

            return sql;
        }

        /// <summary>
        /// Status and history statements run together in a single ExecuteDBNonQuery call. The
        /// TRACK_GPS status row is changed only on a pass, but a history entry is written either
        /// way. The status statement gets a null parameter set because its values are inlined, the
        /// history statement carries its own set, and both lists must stay the same length.
        /// </summary>
        public static bool UpdateDownload(string mo, string sn,bool isPass)
        {
            // Parallel lists: listParam[i] holds the parameters for listSQL[i].
            List<string> listSQL = new List<string>();
            List<SqlParameter[]> listParam = new List<SqlParameter[]>();
            if (isPass)
            {
                string gpsOneSql = SqlTRACKGPSHelper.DownloadOne(sn);
                listSQL.Add(gpsOneSql);
                listParam.Add(null);
            }

            // Checked in a separate call before the batch runs, to choose between inserting a new
            // history row and updating Test_Histroy_1 of an existing one.
            bool isExist = SqlHistorySTDTableHelper.IsExist(sn);

            // History text is built from mo and the pass flag, so a failed download is still
            // recorded.
            string th1 = CommonFunction.GenDLHistory1(mo, isPass);
            if (!isExist)
            {
                // sn fills both of the first two fields; th1 is the only other value, and every
                // remaining field is empty.
                string table2Sql = SqlHistorySTDTableHelper.InsertHistoryRecord(sn, sn,
                    th1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, string.Empty, string.Empty, string.Empty, out SqlParameter[] table2Param);
                listSQL.Add(table2Sql);
                listParam.Add(table2Param);
            }
            else
            {
                string table2Sql = SqlHistorySTDTableHelper.UpdateTH1(sn, th1, out SqlParameter[] table2Param);
                listSQL.Add(table2Sql);
                listParam.Add(table2Param);
            }

            // The boolean result of the batch is passed straight back to the caller.
            bool execRet = SqlServerHelper.ExecuteDBNonQuery(listSQL.ToArray(), listParam.ToArray(),MainForm.serverIP);
            return execRet;
        }
		
		  /// <summary>
		  /// Mirrors UpdateDownload for the fix-CNO step. On a pass it queues TestFixCnoOne's
		  /// inline update with a null parameter slot. It then queues a history insert or
		  /// UpdateTH1, chosen by IsExist and using GenFixCnoHistory1 text. Both statements go to
		  /// one ExecuteDBNonQuery call, and on a failure only the history statement is sent.
		  /// </summary>
		  public static bool UpdateFIXCNO(string mo, string sn,MyEnum.GPSStatus status,bool isPass)
        {
            List<string> listSQL = new List<string>();
            List<SqlParameter[]> listParam = new List<SqlParameter[]>();
            if (isPass)
            {
                string gpsOneSql = SqlTRACKGPSHelper.TestFixCnoOne(sn,status);
                listSQL.Add(gpsOneSql);
                listParam.Add(null);
            }

            bool isExist = SqlHistorySTDTableHelper.IsExist(sn);

            // The history text records this test's result whether or not the status row changes.
            string th1 = CommonFunction.GenFixCnoHistory1(mo, isPass);
            if (!isExist)
            {
                string table2Sql = SqlHistorySTDTableHelper.InsertHistoryRecord(sn, sn,
                    th1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, string.Empty, string.Empty, string.Empty, out SqlParameter[] table2Param);
                listSQL.Add(table2Sql);
                listParam.Add(table2Param);
            }
            else
            {
                string table2Sql = SqlHistorySTDTableHelper.UpdateTH1(sn, th1, out SqlParameter[] table2Param);
                listSQL.Add(table2Sql);
                listParam.Add(table2Param);
            }

            // The return value is ExecuteDBNonQuery's result for the whole batch.
            bool execRet = SqlServerHelper.ExecuteDBNonQuery(listSQL.ToArray(), listParam.ToArray(), MainForm.serverIP);
            return execRet;
        }
    }
}
