/*
 * Runs the SQL Server work for the station: queries into a DataSet, batches of statements in one
 * transaction, and a read of the server clock. Each call opens its own connection from
 * GetConnectionString, with a 3-second connect timeout, and disposes it before returning, so the
 * calls share no state. Every failure is logged through CyvotorNLog.Debug and comes back as null
 * or false instead of an exception, so callers must check the result.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ObnoNor
{
    /// <summary>
    /// SQL Server访问的辅助类，连接IMEI数据库
    /// </summary>
    public static class SqlServerHelper
    {
        /// <summary>
        /// Seconds to wait for the server, so an unreachable server does not hold the station
        /// for the default 15 seconds on every call.
        /// </summary>
        private const int connectTimeout = 3;

        /// <summary>
        /// The connection string of GenConnectionString with the short connect timeout added.
        /// </summary>
        private static string GetConnectionString(string serverIP)
        {
            // The timeout is appended as a keyword, so the result is the generated string followed
            // by ";Connect Timeout=3".
            return CommonFunction.GenConnectionString(serverIP) + ";Connect Timeout=" + connectTimeout;
        }

        /// <summary>
        /// 执行查询，返回结果集
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="parameters">参数，可为null</param>
        /// <param name="serverIP">服务器地址</param>
        /// <returns>结果集，失败时返回null</returns>
        public static DataSet SelectToDataSet(string cmdText, SqlParameter[] parameters, string serverIP)
        {
            // The try also covers the constructors, so a malformed connection string ends in null
            // too.
            try
            {
                using (SqlConnection conn = new SqlConnection(GetConnectionString(serverIP)))
                using (SqlCommand cmd = new SqlCommand(cmdText, conn))
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    DataSet ds = new DataSet();
                    // Fill opens the closed connection itself and closes it afterwards, so no Open
                    // call is needed here; a statement that returns several result sets fills one
                    // table per set.
                    adapter.Fill(ds);
                    // A parameter belongs to one collection at a time; clearing lets the caller
                    // reuse its array.
                    cmd.Parameters.Clear();
                    return ds;
                }
            }
            catch (Exception ex)
            {
                CyvotorNLog.Debug(string.Format("SelectToDataSet failed: {0}\r\n{1}", cmdText, ex));
                // Null, not an empty DataSet, marks failure, so a query that finds no rows can be
                // told apart from one that failed.
                return null;
            }
        }

        /// <summary>
        /// 在一个事务中执行多条语句，全部成功才提交
        /// </summary>
        /// <param name="sqls">SQL语句</param>
        /// <param name="parameters">每条语句的参数，null表示无参数</param>
        /// <param name="serverIP">服务器地址</param>
        /// <returns>提交成功返回true，否则回滚并返回false</returns>
        public static bool ExecuteDBNonQuery(string[] sqls, SqlParameter[][] parameters, string serverIP)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(GetConnectionString(serverIP)))
                {
                    // A transaction can only begin on an open connection, unlike Fill above.
                    conn.Open();
                    using (SqlTransaction trans = conn.BeginTransaction())
                    {
                        try
                        {
                            // Statements run in array order on one connection and transaction; the
                            // first one that throws skips the rest and goes to the rollback. An
                            // empty sqls array runs nothing, commits and returns true.
                            for (int i = 0; i < sqls.Length; i++)
                            {
                                using (SqlCommand cmd = new SqlCommand(sqls[i], conn, trans))
                                {
                                    // parameters may be null or shorter than sqls: with three
                                    // statements and parameters of length 1, only the first
                                    // statement gets parameters and the other two run without any.
                                    if (parameters != null && i < parameters.Length && parameters[i] != null)
                                    {
                                        cmd.Parameters.AddRange(parameters[i]);
                                    }
                                    cmd.ExecuteNonQuery();
                                    // Detaching the parameters lets the caller add the same
                                    // SqlParameter objects to another command later.
                                    cmd.Parameters.Clear();
                                }
                            }
                            trans.Commit();
                            return true;
                        }
                        catch (Exception ex)
                        {
                            CyvotorNLog.Debug(string.Format("ExecuteDBNonQuery failed, rolling back: {0}\r\n{1}", string.Join("; ", sqls), ex));
                            // Undoes every statement this batch already executed, so none of a
                            // partly run batch remains.
                            trans.Rollback();
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Connection failures, and a failed rollback, end here.
                CyvotorNLog.Debug(string.Format("ExecuteDBNonQuery failed: {0}", ex));
                return false;
            }
        }

        /// <summary>
        /// 读取服务器当前时间
        /// </summary>
        /// <param name="serverIP">服务器地址</param>
        /// <returns>服务器时间，读取失败返回null</returns>
        public static DateTime? GetSqlTime(string serverIP)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(GetConnectionString(serverIP)))
                using (SqlCommand cmd = new SqlCommand("select getdate()", conn))
                {
                    conn.Open();
                    // ExecuteScalar gives the first column of the first row, here the server's
                    // local clock, which can differ from the station's clock.
                    return Convert.ToDateTime(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here, not the whole exception as in the other
                // methods.
                CyvotorNLog.Debug(string.Format("GetSqlTime failed: {0}", ex.Message));
                return null;
            }
        }
    }
}
