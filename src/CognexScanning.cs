using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace ObnoNor
{
    /// <summary>
    /// 扫码枪: triggers the barcode reader of a jig over TCP and reads the code it sends back.
    /// </summary>
    public static class CognexScanning
    {
        /// <summary>
        /// Time in milliseconds allowed for connecting, and then for the whole reply.
        /// </summary>
        private const int Timeout = 3000;

        /// <summary>
        /// 扫码: connects to the reader, sends the trigger command and reads the reply up to the
        /// footer (Paras.config CmdFooter).
        /// </summary>
        /// <param name="ip">reader IP</param>
        /// <param name="port">reader TCP port</param>
        /// <param name="triggerCmd">trigger command, sent as is</param>
        /// <returns>the reply including the footer, or string.Empty on any failure</returns>
        public static string Scan(string ip, int port, string triggerCmd)
        {
            // The config file holds the footer as the literal text "\r\n".
            string footer = CommonFunction.GetAppConfig("CmdFooter", Path.Combine(Application.StartupPath, "Paras.config"))
                .Replace("\\r", "\r").Replace("\\n", "\n");
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult connect = client.BeginConnect(ip, port, null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(Timeout))
                    {
                        CyvotorNLog.Debug(string.Format("Scanner {0}:{1} connect timeout", ip, port));
                        return string.Empty;
                    }
                    client.EndConnect(connect);

                    NetworkStream ns = client.GetStream();
                    ns.WriteTimeout = Timeout;
                    byte[] cmd = Encoding.ASCII.GetBytes(triggerCmd);
                    ns.Write(cmd, 0, cmd.Length);

                    StringBuilder reply = new StringBuilder();
                    byte[] buffer = new byte[256];
                    DateTime deadline = DateTime.Now.AddMilliseconds(Timeout);
                    while (true)
                    {
                        int remaining = (int)(deadline - DateTime.Now).TotalMilliseconds;
                        if (remaining <= 0)
                        {
                            CyvotorNLog.Debug(string.Format("Scanner {0}:{1} reply timeout, received \"{2}\"", ip, port, reply));
                            return string.Empty;
                        }
                        ns.ReadTimeout = remaining;
                        int count = ns.Read(buffer, 0, buffer.Length);
                        if (count == 0)
                        {
                            CyvotorNLog.Debug(string.Format("Scanner {0}:{1} closed the connection, received \"{2}\"", ip, port, reply));
                            return string.Empty;
                        }
                        reply.Append(Encoding.ASCII.GetString(buffer, 0, count));

                        string text = reply.ToString();
                        // Without a footer configured, the first data received is the reply.
                        int end = footer.Length == 0 ? text.Length : text.IndexOf(footer, StringComparison.Ordinal);
                        if (end >= 0)
                        {
                            if (text.Substring(0, end).Trim().Length == 0)
                            {
                                CyvotorNLog.Debug(string.Format("Scanner {0}:{1} sent an empty reply", ip, port));
                                return string.Empty;
                            }
                            return text.Substring(0, end + footer.Length);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CyvotorNLog.Debug(string.Format("Scan {0}:{1} failed, {2}", ip, port, ex.Message));
                return string.Empty;
            }
        }
    }
}
