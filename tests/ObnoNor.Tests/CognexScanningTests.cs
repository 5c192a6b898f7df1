using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ObnoNor.Tests
{
    /// <summary>
    /// Scans against a listener on 127.0.0.1 standing in for the barcode reader. The footer comes
    /// from Paras.config in the test output folder (CmdFooter \r\n).
    /// </summary>
    public class CognexScanningTests
    {
        [Fact]
        public async Task ScanSendsTriggerAndReturnsReplyUpToFooter()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                Task<string> reader = Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream ns = client.GetStream();
                        ns.ReadTimeout = 3000;
                        byte[] buffer = new byte[16];
                        int count = ns.Read(buffer, 0, buffer.Length);
                        string trigger = Encoding.ASCII.GetString(buffer, 0, count);
                        // The reply comes in two pieces, as it may over TCP.
                        byte[] part1 = Encoding.ASCII.GetBytes("8801234");
                        byte[] part2 = Encoding.ASCII.GetBytes("567890 12\r\n");
                        ns.Write(part1, 0, part1.Length);
                        Thread.Sleep(100);
                        ns.Write(part2, 0, part2.Length);
                        // Keep the connection open until the scanner side closes it.
                        ns.Read(buffer, 0, buffer.Length);
                        return trigger;
                    }
                });

                string code = CognexScanning.Scan("127.0.0.1", port, "+");

                Assert.Equal("8801234567890 12\r\n", code);
                Assert.Same(reader, await Task.WhenAny(reader, Task.Delay(3000)));
                Assert.Equal("+", await reader);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ScanReturnsEmptyWhenNoReaderListens()
        {
            // Take a free port, then close it again so that the connection is refused.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Assert.Equal(string.Empty, CognexScanning.Scan("127.0.0.1", port, "+"));
        }
    }
}
