/*
 * Runs write statements against a SQLite file in the program's startup directory through
 * Mono.Data.Sqlite. Each UpdateData call opens its own connection under a process-wide lock. It
 * makes sure the DL_Test_Record table exists, runs the given SQL, and reports the outcome as a
 * bool instead of throwing. Callers pass complete statement text, because this helper takes no
 * parameters.
 */
using System;
using Mono.Data.Sqlite;

namespace ObnoNor
{
    /// <summary>
    /// 本地SQLite文件的辅助类，文件位于程序目录下
    /// </summary>
    public static class SqlLiteHelper
    {
        /// <summary>
        /// 数据库文件名
        /// </summary>
        private const string dbFileName = "DLTestRecord.db";

        /// <summary>
        /// 表名，与SqliteDLTestRecordTableHelper中的一致
        /// </summary>
        private const string dlTestRecordTableName = "DL_Test_Record";

        /// <summary>
        /// Creates DL_Test_Record with the columns of SqliteDLTestRecordTableHelper. Dates are
        /// text in "yyyy-MM-dd HH:mm:ss", which sorts as time does.
        /// </summary>
        private const string createTableStr = "create table if not exists " + dlTestRecordTableName + "("
            + SqliteDLTestRecordTableHelper.snStr + " text,"
            + SqliteDLTestRecordTableHelper.createDateStr + " text,"
            + SqliteDLTestRecordTableHelper.jigIDStr + " integer,"
            + SqliteDLTestRecordTableHelper.moStr + " text,"
            + SqliteDLTestRecordTableHelper.dlResultStr + " text,"
            + SqliteDLTestRecordTableHelper.dlDateStr + " text,"
            + SqliteDLTestRecordTableHelper.testResultStr + " text,"
            + SqliteDLTestRecordTableHelper.powerHStr + " real,"
            + SqliteDLTestRecordTableHelper.powerLStr + " real,"
            + SqliteDLTestRecordTableHelper.cnoBasicH1Str + " integer,"
            + SqliteDLTestRecordTableHelper.cnoBasicL1Str + " integer,"
            + SqliteDLTestRecordTableHelper.cnoBasicH2Str + " integer,"
            + SqliteDLTestRecordTableHelper.cnoBasicL2Str + " integer,"
            + SqliteDLTestRecordTableHelper.cnoActualHStr + " text,"
            + SqliteDLTestRecordTableHelper.cnoActualLStr + " text,"
            + SqliteDLTestRecordTableHelper.testDateStr + " text)";

        /// <summary>
        /// The channels run on their own threads; one writer at a time keeps SQLite from
        /// answering "database is locked".
        /// </summary>
        private static readonly object dbLock = new object();

        /// <summary>
        /// 执行一条增删改语句，表不存在时先建表
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>执行成功返回true，失败返回false</returns>
        public static bool UpdateData(string sql)
        {
            // Resolved on each call from the startup directory rather than the working directory,
            // so the same file is used wherever the program was launched from.
            string path = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, dbFileName);
            try
            {
                // The lock covers opening, table creation and the statement together, so a second
                // thread waits until the first has disposed its connection.
                lock (dbLock)
                {
                    using (SqliteConnection conn = new SqliteConnection("Data Source=" + path + ";Version=3"))
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        conn.Open();
                        // Runs before every statement, and "if not exists" makes it a no-op once
                        // the table is there, so even the first write to a fresh file finds its
                        // table.
                        cmd.CommandText = createTableStr;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = sql;
                        // The statement runs unchanged. One that affects no rows still counts as
                        // success.
                        cmd.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The statement and the full exception are logged. The lock was already released
                // when the exception left the lock block, so other channels can keep writing.
                CyvotorNLog.Debug(string.Format("SQLite update failed: {0}\r\n{1}", sql, ex));
                return false;
            }
        }
    }
}
