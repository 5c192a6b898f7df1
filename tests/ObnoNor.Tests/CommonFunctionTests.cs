/*
 * Checks CommonFunction's helpers directly, with no form shown. For config, it reads and rewrites
 * a key in the shared Paras.config after UiTest.ResetConfig, gets an empty string for an unknown
 * key or a missing file, and gets an exception when updating an unknown key. It also checks the
 * hex conversions used to frame PLC commands.
 */
using System;
using System.IO;
using Xunit;

namespace ObnoNor.Tests
{
    public class CommonFunctionTests
    {
        [Fact]
        public void ConfigReadsAndWritesKeysAndRefusesAMissingOne()
        {
            UiTest.ResetConfig();
            string path = UiTest.ParasConfig;

            Assert.Equal("SemiAuto", CommonFunction.GetAppConfig("PLCMode", path));
            CommonFunction.UpdateAppConfig("PLCMode", "Robot", path);
            Assert.Equal("Robot", CommonFunction.GetAppConfig("PLCMode", path));

            Assert.Equal(string.Empty, CommonFunction.GetAppConfig("NoSuchKey", path));
            Assert.Equal(string.Empty, CommonFunction.GetAppConfig("PLCMode", Path.Combine(Path.GetTempPath(), "missing.config")));
            Assert.Throws<NullReferenceException>(() => CommonFunction.UpdateAppConfig("NoSuchKey", "1", path));
        }

        [Fact]
        public void HexConversionsFrameThePLCCommands()
        {
            // ByteToHexStr converts only the first count bytes: 4 of the 5 give FF011100, and 0
            // gives an empty string.
            Assert.Equal("FF011100", CommonFunction.ByteToHexStr(new byte[] { 0xFF, 0x01, 0x11, 0x00, 0x00 }, 4));
            Assert.Equal(string.Empty, CommonFunction.ByteToHexStr(new byte[] { 0xFF }, 0));
            Assert.Equal(new byte[] { 0xFF, 0x0A, 0x05, 0x00 }, CommonFunction.HexStrToHexByte("FF0A0500"));
            // An odd-length string drops its last digit, so ABC yields the single byte AB.
            Assert.Equal(new byte[] { 0xAB }, CommonFunction.HexStrToHexByte("ABC"));
            Assert.Equal("Wrong HEX string!!!", Assert.Throws<Exception>(() => CommonFunction.HexStrToHexByte("FG")).Message);
            // Gives two lowercase digits (10 becomes 0a) and an empty string for text that is not
            // a number.
            Assert.Equal("0a", CommonFunction.ConvertDecimalToDoubleHex("10"));
            Assert.Equal(string.Empty, CommonFunction.ConvertDecimalToDoubleHex("x"));
        }
    }
}
