/*
 * Static helpers for the rest of the program. They read and rewrite the value attribute of add
 * elements in an XML config file, build the database connection string, convert between bytes and
 * hex text, decrypt Base64 RSA text, and build bracketed history records. The history builders
 * call GetSqlNowTimes, which reads ServerIP from Paras.config through GetAppConfig, asks the
 * database for its time and falls back to the local clock. They then call GetPCName. Reading turns
 * every error into an empty string, while updating lets exceptions reach the caller.
 */
using System;
using System.Linq;
using System.Text;

namespace ObnoNor
{
    /// <summary>
    /// 包含程序需要的一些辅助函数
    /// </summary>
    public static class CommonFunction
    {
        /// <summary>
        /// 读取xml文件appSetting中Key的值
        /// </summary>
        /// <param name="strKey">需要查找的Key</param>
        /// <returns>Key对应的值</returns>
        public static string GetAppConfig(String strKey, string filePath)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // A null resolver keeps Load from fetching external resources such as DTDs or entities
            // named in the file.
            doc.XmlResolver = null;
            try
            {
                doc.Load(filePath);
                System.Xml.XmlNode xNode;
                xNode = doc.SelectSingleNode("//appSettings");
                // The key is spliced into the XPath text as is, so the key must not contain an
                // apostrophe, or the expression fails to parse.
                System.Xml.XmlElement xElem1 = (System.Xml.XmlElement)xNode.SelectSingleNode("//add[@key='" + strKey + "']");
                if (xElem1 != null) return xElem1.GetAttribute("value");
                return string.Empty;
            }
            catch
            {
                // A missing file, a missing appSettings node (xNode is then null) or a bad
                // expression all land here and give an empty string, the same result as an absent
                // key.
                return string.Empty;
            }
        }

        /// <summary>
        /// 更新xml文件appSetting中add标签中key的值
        /// </summary>
        /// <param name="strKey">需要更新的key值</param>
        public static void UpdateAppConfig(String strKey, String newValue, string filePath)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            System.Xml.XmlNode xNode;
            System.Xml.XmlElement xElem1;
            xNode = doc.SelectSingleNode("//appSettings");

            // There is no catch here: a missing file, appSettings node or key element raises an
            // exception, and the file is saved only when the element was found and set.
            xElem1 = (System.Xml.XmlElement)xNode.SelectSingleNode("//add[@key='" + strKey + "']");

            xElem1.SetAttribute("value", newValue);

            doc.Save(filePath);
        }

        public static string GenConnectionString(string serverIP)
        {
            // Only the server address varies; the database name and login are fixed text.
            return "Data Source=" + serverIP + ";Initial Catalog=IMEI;Persist Security Info=True;User ID=xx;Password=xxxx";
        }

        public static string ByteToHexStr(byte[] bytes, int count = -1)
        {
            string returnStr = "";

            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    // A count of -1 converts the whole array; for bytes {0x0A, 0xFF, 0x10} and
                    // count 2 the loop stops at i = 2 and gives "0AFF", and a count past the end
                    // simply ends at the array length.
                    if ((count != -1) && (i >= count)) break;

                    returnStr += bytes[i].ToString("X2");
                }
            }

            return returnStr;
        }

        public static byte[] HexStrToHexByte(string hexStr)
        {
            // An odd length drops the last character: "ABC" gives a one-byte array holding 0xAB. A
            // null string throws here, outside the try.
            byte[] bytes = new byte[hexStr.Length / 2];

            try
            {
                for (int index = 0, j = 0; index <= hexStr.Length - 2; index += 2, j++)
                    bytes[j] = (byte)Convert.ToInt32(hexStr.Substring(index, 2), 16);

                return bytes;
            }
            catch
            {
                // Any pair that is not valid hex ends up here, and the original exception's detail
                // is replaced by this generic one.
                throw new Exception("Wrong HEX string!!!");
            }
        }


        public static string ConvertDecimalToDoubleHex(string source)
        {
            string result = string.Empty;
            try
            {
                // "10" becomes "a" and then "0a" below; digits are lowercase and padded only to
                // two, so "4096" gives "1000", and non-numeric or overflowing input leaves the
                // result empty through the empty catch.
                result = Convert.ToString(Convert.ToInt32(source), 16);
                if (result.Length< 2)
                {
                    result = "0" + result;
                }
            }
            catch
            { }
            finally
            { }

            return result;
        }

        public static string RSADecrypt(string content)
        {
            string privateKey = @"RSA_PRIVATE_KEY_XML_PLACEHOLDER";

            System.Security.Cryptography.RSACryptoServiceProvider rsa =
                new System.Security.Cryptography.RSACryptoServiceProvider();

            rsa.FromXmlString(privateKey);
            // false selects PKCS#1 v1.5 padding instead of OAEP; bad Base64 or a failed decrypt
            // throws to the caller, and the plaintext bytes are read as UTF-8.
            byte[] data = rsa.Decrypt(Convert.FromBase64String(content), false);
            return System.Text.Encoding.UTF8.GetString(data);
        }

        public static string GetSqlNowTimes()
        {
            // Paras.config is looked up in the application's startup directory, not the working
            // directory.
            string filePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Paras.config");
            string IP = CommonFunction.GetAppConfig("ServerIP", filePath);
            DateTime? time = SqlServerHelper.GetSqlTime(IP);
            // When the database time is unavailable, the local clock is used, in the same 24-hour
            // format.
            return time.HasValue ? time.Value.ToString("yyyy-MM-dd HH:mm:ss") : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string GenDLHistory1(string mo, bool isPass)
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("[");
            // The finished record reads "[version,PASS,GPS_DL,time,pcname,mo]" with FAIL in place
            // of PASS on failure; each call runs a fresh database time query.
            strb.Append(AboutForm.version + ","+(isPass ? "PASS," : "FAIL,"));
            strb.Append("GPS_DL,");
            strb.Append(CommonFunction.GetSqlNowTimes() + ",");
            strb.Append(CommonFunction.GetPCName() + ",");
            strb.Append(mo);
            strb.Append("]");
            return strb.ToString();
        }

        public static string GenFixCnoHistory1(string mo, bool isPass)
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("[");
            strb.Append(AboutForm.version + "," + (isPass ? "PASS," : "FAIL,"));
            // Same layout as GenDLHistory1, with only the stage tag different.
            strb.Append("GPS_FIX_CNO,");
            strb.Append(CommonFunction.GetSqlNowTimes() + ",");
            strb.Append(CommonFunction.GetPCName() + ",");
            strb.Append(mo);
            strb.Append("]");
            return strb.ToString();
        }

        public static string GetPCName()
        {
            try
            {
                // If the host name cannot be read, the record gets an empty name field instead of
                // failing.
                return System.Net.Dns.GetHostName();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
