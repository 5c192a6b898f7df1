/*
 * Builds SQL text for the DL_Test_Record table and hands it to SqlLiteHelper.UpdateData, returning
 * that call's bool. InsertRecord creates a row for an SN with its creation time. UpdateDLRecord
 * and UpdateTestRecord later write download and test results into that SN's newest row, chosen by
 * max(Create_Date), so an insert must come first for an update to find a row. Timestamps use
 * yyyy-MM-dd HH:mm:ss, so text comparison in max() follows time order. Values are spliced in as
 * quoted literals, and string arguments go through EscapeSql first.
 */
using System;

namespace ObnoNor
{
    /// <summary>
    /// SqliteDLTestRecordTableHelper的辅助类
    /// </summary>
    public static class SqliteDLTestRecordTableHelper
    {
        /// <summary>
        /// 表名
        /// </summary>
        private const string dlTestRecordTableName = "DL_Test_Record";

        public const string snStr = "SN";
        public const string createDateStr = "Create_Date";
        public const string jigIDStr = "Jig_ID";
        public const string moStr = "MO";
        public const string dlResultStr = "DL_Result";
        public const string dlDateStr = "DL_Date";
        public const string testResultStr = "Test_Result";
        public const string powerHStr = "Power_H";
        public const string powerLStr = "Power_L";
        public const string cnoBasicH1Str = "CNo_Basic_H1";
        public const string cnoBasicL1Str = "CNo_Basic_L1";
        public const string cnoBasicH2Str = "CNo_Basic_H2";
        public const string cnoBasicL2Str = "CNo_Basic_L2";
        public const string cnoActualHStr = "CNo_Actual_H";
        public const string cnoActualLStr = "CNo_Actual_L";
        public const string testDateStr = "Test_Date";

        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each quote so it stays inside the literal: O'Neil becomes O''Neil. A null
            // result concatenates as an empty string, giving ''.
            return value == null ? null : value.Replace("'", "''");
        }
        
        /// <summary>
        /// 新增一条记录
        /// </summary>
        /// <returns></returns>
        public static bool InsertRecord(string sn, int jigID, string mo)
        {
            // Create_Date has one-second resolution. Two inserts of the same SN within one second
            // share the max value, so later updates match both rows.
            string insertRecordStr = "insert into "
                + dlTestRecordTableName
                + "(" + snStr + "," + createDateStr + "," + jigIDStr + "," + moStr + ") values ('"
                + EscapeSql(sn) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','"+ jigID +"','"+ EscapeSql(mo) +"')";
            return SqlLiteHelper.UpdateData(insertRecordStr);
        }

        /// <summary>
        /// Only this SN's newest row (by Create_Date) is updated; rows of other SNs inserted later
        /// do not matter.
        /// </summary>
        public static bool UpdateDLRecord(bool res,string sn)        
        {
            // If the SN has no row, the subquery yields NULL and the where clause matches nothing.
            string updateRecordStr = "update " + dlTestRecordTableName + " set "
                   + dlResultStr + "='" + (res ? "PASS" : "FAIL") + "'," + dlDateStr + "='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                   "' where " + snStr + "='" + EscapeSql(sn) + "' and " + createDateStr + "=(select max(" + createDateStr + ") from " + dlTestRecordTableName + " where " + snStr + "='" + EscapeSql(sn) + "')";
            return SqlLiteHelper.UpdateData(updateRecordStr);
        }

        public static bool UpdateTestRecord(bool res, string sn,double powerH,double powerL,int[] cnoBasicH,int[] cnoBasicL,string cnoActualH,string cnoActualL)
        {
            // powerH and powerL use the current culture's default ToString, so 12.5 is written as
            // 12.5 or 12,5 depending on that culture.
            string updateRecordStr = "update " + dlTestRecordTableName + " set "
                   + testResultStr + "='" + (res ? "PASS" : "FAIL") + "'," + testDateStr + "='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                   + "'," + powerHStr + "='" + powerH + "'," + powerLStr + "='" + powerL + "'," + cnoBasicH1Str + "='" + cnoBasicH[0]
                   + "'," + cnoBasicH2Str + "='" + cnoBasicH[1] + "'," + cnoBasicL1Str + "='" + cnoBasicL[0] + "'," + cnoBasicL2Str + "='" + cnoBasicL[1]
                   + "'," + cnoActualHStr + "='" + EscapeSql(cnoActualH) + "'," + cnoActualLStr + "='" + EscapeSql(cnoActualL)
                   + "' where " + snStr + "='" + EscapeSql(sn) + "' and " + createDateStr + "=(select max(" + createDateStr + ") from " + dlTestRecordTableName + " where " + snStr + "='" + EscapeSql(sn) + "')";
            return SqlLiteHelper.UpdateData(updateRecordStr);
        }

    }
}
