using TorsaRen.Extend;
using Xunit;

namespace TorsaRen.Tests
{
    public class ExConvertHexTests
    {
        [Fact]
        public void HexRoundTrip()
        {
            Assert.Equal("中文abc", ExConvertHex.HexStrToString(ExConvertHex.GetHexStr("中文abc")));
            Assert.Equal(-123456, ExConvertHex.HexStrToInt32(ExConvertHex.GetHexStr(-123456)));
        }
    }
}
