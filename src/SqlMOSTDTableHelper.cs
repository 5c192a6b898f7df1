/*
 * Looks up manufacturing-order records in the MO_STD table on a SQL Server. Each method builds a
 * SELECT, passes the MO value as a parameter where one is used, and runs it through
 * SqlServerHelper.SelectToDataSet. It then reads the first table of the returned DataSet, using
 * the public column-name constants to index rows. Apart from GetDataByMONum, which takes its
 * server address from MainForm.serverIP, every server address is passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace ObnoNor
{
    public static class SqlMOSTDTableHelper
    {
        private const string moSTDSheetName = "MO_STD";

        /// <summary>
        /// Column names of MO_STD, used as DataRow indexers so callers avoid repeating literal
        /// names.
        /// </summary>
        public const string MOStr = "MO";
        public const string StatusStr = "Status";
        public const string ModelProductStr = "Model_Product";
        public const string ToolOptionStr = "Tool_Option";
        public const string PCBVerStr = "PCB_Ver";
        public const string OCStr = "OC";
        public const string PNStr = "PN";
        public const string ProduTypeStr = "Produ_Type";
        public const string BOMStr = "BOM";
        public const string SMTFilesStr = "SMT_Files";
        public const string SWStr = "SW";
        public const string ProduPropertyStr = "Produ_Property";
        public const string QuanOrderStr = "Quan_Order";
        public const string QuanShipStr = "Quan_Ship";
        public const string QuanScrapStr = "Quan_Scrap";
        public const string SNHeadStr = "SN_HEAD";
        public const string IMEITACStr = "IMEI_TAC";
        public const string IMEIStartStr = "IMEI_Start";
        public const string IMEIEndStr = "IMEI_End";
        public const string FactoryStr = "Factory";
        public const string UpdateDateStr = "Update_Date";
        public const string OPUserStr = "OP_User";
        public const string CFUserStr = "CF_User";
        public const string RemarkStr = "Remark";
        public const string CreateDateStr = "Create_Date";
        public const string Reserved1Str = "Reserved_1";
        public const string Reserved2Str = "Reserved_2";
        public const string Reserved3Str = "Reserved_3";
        public const string Reserved4Str = "Reserved_4";
        public const string Reserved5Str = "Reserved_5";
        public const string Reserved6Str = "Reserved_6";
        public const string Reserved7Str = "Reserved_7";
        public const string Reserved8Str = "Reserved_8";
        public const string Reserved9Str = "Reserved_9";
        public const string Reserved10Str = "Reserved_10";



        /// <summary>
        /// Returns the MO of every row whose Status is not 'Close'. Under standard SQL comparison,
        /// rows with a NULL Status are not matched either.
        /// </summary>
        public static List<string> GetAllMONum(string serverIP)
        {
            List<string> _allMO = new List<string>();

            string cmdText = "Select MO from MO_STD where Status != 'Close'";
            DataSet _ds = SqlServerHelper.SelectToDataSet( cmdText, null, serverIP);
            // A null DataSet or zero rows yields an empty list rather than null.
            if (_ds != null && _ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    // A DBNull MO becomes an empty string through ToString.
                    _allMO.Add(row[MOStr].ToString());
                }
            }
            return _allMO;
        }
        public static string GetDownloadVersionByMONum(string moNum, string serverIP)
        {
            string cmdText = "Select SW from MO_STD where MO = @moNum";
            // A null moNum is sent as DBNull.Value, and MO = NULL matches no row, so the method
            // returns string.Empty.
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@moNum",(object)moNum ?? DBNull.Value),
            };

            DataSet _ds = SqlServerHelper.SelectToDataSet( cmdText, parameters, serverIP);
            if (_ds != null && _ds.Tables[0].Rows.Count > 0)
            {
                // If several rows share the MO, only the first row's SW is used.
                string _str= _ds.Tables[0].Rows[0][0].ToString();
                // Keeps the first ';'-separated segment, so "A1;B2" gives "A1". Split always
                // returns at least one element, so a value without ';' comes back whole.
                string[] _s = _str.Split(new char[] {';'});
                return _s[0];
            }
            else
                return string.Empty;

        }
        /// <summary>
        /// 取工单相关信息
        /// </summary>
        /// <param name="moNum">工单编码</param>
        /// <returns></returns>
        public static DataSet GetDataByMONum(string moNum)
        {
            string sql = "Select * from MO_STD where MO=@moNum";
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@moNum",moNum),
            };
            // The DataSet is returned unchecked and may be null.
            DataSet ds = SqlServerHelper.SelectToDataSet(sql, parameters,MainForm.serverIP);
            return ds;
        }
        public static bool IsExist(string moNum, string serverIP)
        {

            string sql = "Select COUNT(*) from MO_STD where MO=@moNum";
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@moNum",moNum),
            };
            DataSet ds = SqlServerHelper.SelectToDataSet(sql, parameters, serverIP);
            // COUNT(*) always yields one row, so this check mainly guards a null DataSet.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // Only a count of exactly 1 counts as existing, so duplicate MO rows (count 2 or
                // more) return false.
                if (ds.Tables[0].Rows[0][0].ToString().Equals("1"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
