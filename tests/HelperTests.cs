/*
 * Unit tests for the TorsaRen.Extend helpers, written as xUnit facts that share no state. Hex
 * encoders turn scalars, lists and strings into fixed-width hex text, and most hex checks encode
 * then decode and compare the result with the input. Other facts check the null-tolerant string
 * and object helpers, fixed-width integer text, digit and range math, week, month and year
 * boundaries, mobile-number cleanup and a start, stop and reset cycle of the stopwatch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Extend.Extend;
using Xunit;

namespace TorsaRen.Tests
{
    public class ExConvertHexTests
    {
        [Fact]
        public void HexRoundTrip()
        {
            // Chinese characters must survive the encode and decode round trip unchanged.
            Assert.Equal("中文abc", ExConvertHex.HexStrToString(ExConvertHex.GetHexStr("中文abc")));
            // Each char takes 4 hex digits, so "A" gives "0041", and an Int32 takes 8, so 1 gives
            // "00000001".
            Assert.Equal("0041", "A".GetHexStr());
            Assert.Equal(-123456, ExConvertHex.HexStrToInt32(ExConvertHex.GetHexStr(-123456)));
            Assert.Equal("00000001", 1.GetHexStr());
            Assert.Equal(-2L, ExConvertHex.HexStrToInt64(ExConvertHex.GetHexStr(-2L)));
            // The input here has one digit, far below the Int16 width, and it still decodes to 15.
            Assert.Equal(15, ExConvertHex.HexStrToInt16("F"));
            Assert.Equal(2.5, ExConvertHex.HexStrToDouble(ExConvertHex.GetHexStr(2.5)));
            Assert.True(ExConvertHex.HexStrToBoolean(ExConvertHex.GetHexStr(true)));
            Assert.Equal(Color.Red.ToArgb(), ExConvertHex.HexStrToColor(ExConvertHex.GetHexStr(Color.Red)).ToArgb());
            // When the text is too long, the rightmost digits are kept: "12345" at width 4 gives
            // "2345".
            Assert.Equal("2345", ExConvertHex.UniformHexNumStr("12345", 4));
            // A null string stays null rather than becoming empty hex.
            Assert.Null(ExConvertHex.GetHexStr((string)null));
        }

        [Fact]
        public void CuttingTakesOneValueAtATime()
        {
            // The text is 8 hex digits for the Int32 7, then 4 for the Int16 3, then a non-hex
            // tail. Each TryCut call reads its type's width off the front and shortens text
            // through ref, so the calls must come in the same order as the pieces.
            string text = ExConvertHex.GetHexStr(7) + ExConvertHex.GetHexStr((short)3) + "zz";
            Assert.Equal(7, ExConvertHex.TryCutInt32(ref text, 0));
            Assert.Equal(3, ExConvertHex.TryCutInt16(ref text, 0));
            Assert.Equal("zz", text);
        }

        [Fact]
        public void ListsOfNumbersAsFixedWidthHex()
        {
            string ints = ExBuildListWithHexChar.GetHexStr(new List<int> { 1, -1, 300 });
            // Three Int32 values at 8 hex digits each give 24 characters with no separator, so
            // decoding splits the text purely by width.
            Assert.Equal(24, ints.Length);
            Assert.Equal(new[] { 1, -1, 300 }, ExBuildListWithHexChar.HexStrToInt32List(ints));
            Assert.Equal(new[] { true, false }, ExBuildListWithHexChar.HexStrToBooleanList(ExBuildListWithHexChar.GetHexStr(new List<bool> { true, false })));
            Assert.Equal(new[] { 'x', '中' }, ExBuildListWithHexChar.HexStrToCharList(ExBuildListWithHexChar.GetHexStr(new List<char> { 'x', '中' })));
            Assert.Equal(new long[] { long.MaxValue }, ExBuildListWithHexChar.HexStrToInt64List(ExBuildListWithHexChar.GetHexStr(new List<long> { long.MaxValue })));

            // With the flag false, items are joined as they are. With true, each item is encoded,
            // so an item holding the separator ("a,b") or an empty item comes back intact.
            ExBuildStrListWithSplt plain = new ExBuildStrListWithSplt(',', false);
            Assert.Equal("a,b", plain.ListToStr(new List<string> { "a", "b" }));
            ExBuildStrListWithSplt encoded = new ExBuildStrListWithSplt(',', true);
            Assert.Equal(new[] { "a,b", "" , "丙" }, encoded.StrToList(encoded.ListToStr(new List<string> { "a,b", "", "丙" })));
            // Empty text decodes to an empty list, not to a list holding one empty item.
            Assert.Empty(encoded.StrToList(""));
        }
    }

    public class TextAndNumberTests
    {
        [Fact]
        public void StringHelpers()
        {
            // SafeTrim passes null through, and whitespace-only text does not count as valuable.
            Assert.Null(((string)null).SafeTrim());
            Assert.True(((string)null).IsNullOrEmpty());
            Assert.False(ExString.IsValuable("  "));
            // The value is padded on the left with the given char up to the width, and cut from
            // the left when too long: 12345 at width 3 gives "345".
            Assert.Equal("007", ExString.ToUniformString(7, 3, '0'));
            Assert.Equal("345", ExString.ToUniformString(12345, 3, '0'));
            Assert.Equal("a;b", ExString.ListToString(new List<string> { "a", "b" }, ';'));
            // An empty list joins to null, not to "".
            Assert.Null(ExString.ListToString(new List<string>(), ';'));
            // Adjacent separators keep an empty item between them.
            Assert.Equal(new[] { "a", "", "b" }, ExString.StringToList("a;;b", ';'));
            // The last occurrence is replaced. When the separator is absent, as in "abc", the
            // separator and the replacement are appended, giving "abc.x".
            Assert.Equal("a.b.x", ExString.replaceLast("a.b.c", ".", "x"));
            Assert.Equal("abc.x", ExString.replaceLast("abc", ".", "x"));
            // Only the text after the last "-" is replaced, so "ab-1" becomes "ab-2".
            Assert.Equal("ab-2", ExString.replaceLastUniform("ab-1", "-", "2"));
            // The length is clamped to what is left (2 chars from index 1), and null gives "".
            Assert.Equal("bc", "abc".SafeSubstring(1, 10));
            Assert.Equal("", ExString.SafeSubstring(null, 2));
            string s = "abcdef";
            // Cut by count returns the first n chars and leaves the rest in s. A null s returns ""
            // and is itself set to "".
            Assert.Equal("ab", ExString.Cut(ref s, 2));
            Assert.Equal("cdef", s);
            s = null;
            Assert.Equal("", ExString.Cut(ref s, 2));
            Assert.Equal("", s);
            s = "k=v;rest";
            // Cut by separator returns the text before it and drops the separator. Once no
            // separator is left, the whole remainder is returned and s becomes null.
            Assert.Equal("k=v", ExString.Cut(ref s, ";"));
            Assert.Equal("rest", ExString.Cut(ref s, ";"));
            Assert.Null(s);
            // Each bare "\n" becomes "\r\n".
            Assert.Equal("a\r\nb", ExString.WSStringToWinString("a\nb"));
            IList<string> list = new List<string> { "Ab" };
            // The list is changed in place.
            ExString.StringListToUpper(list);
            Assert.Equal("AB", list[0]);
        }

        [Fact]
        public void ObjectHelpers()
        {
            // Null gives the text "is Null" instead of throwing.
            Assert.Equal("is Null", ((object)null).ToStr());
            // Each type's default counts: 0, the empty string, Guid.Empty, and the enum member
            // with value 0 (Sunday). Non-zero numbers of either sign and a new object do not
            // count.
            Assert.True(0.IsDefault());
            Assert.True("".IsDefault());
            Assert.True(Guid.Empty.IsDefault());
            Assert.True(DayOfWeek.Sunday.IsDefault());
            Assert.False(5.IsDefault());
            Assert.False((-5).IsDefault());
            Assert.False(new object().IsDefault());
            // The short type name comes back both from a value and from a Type.
            Assert.Equal("Int32", 5.GetTypeName());
            Assert.Equal("String", typeof(string).GetTypeName());
            Assert.True(Ex.CompareValue(null, 1) < 0);
            Assert.True(Ex.CompareValue(2, 1) > 0);
            Assert.Equal("x", Ex.As<string>("x"));
            Assert.Null(Ex.As<string>(1));
            Assert.Throws<Exception>(() => Ex.To<string>(1));
        }

        [Fact]
        public void FixedWidthIntegerText()
        {
            // The fixed width for Int16 is 6: one sign place plus 5 digits, enough for 32767.
            Assert.Equal(6, ((short)1).Length());
            // With true, the digits are zero-padded after the sign (-5 gives "-00005"). With
            // false, the text is space-padded to the Int32 width of 11: ten spaces and then "5".
            Assert.Equal("-00005", ExTrimnessIntStr.ToString((short)-5, true));
            Assert.Equal("          5", ExTrimnessIntStr.ToString(5, false));
            // Surrounding spaces are trimmed before parsing. TryToInt32 returns the fallback 9
            // when the text is not a number.
            Assert.Equal(12, ExTrimnessIntStr.ToInt32(" 12 "));
            Assert.Equal(9, " x ".TryToInt32(9));
            Assert.Equal(3L, "3".TryToInt64(0));
        }

        [Fact]
        public void MathDatesAndNumbers()
        {
            // 9 is clamped into [1,5], giving 5. With the fourth argument, an out-of-range value
            // returns -1 instead of being clamped.
            Assert.Equal(5, ExMath.Bound(9, 1, 5));
            Assert.Equal(-1, ExMath.Bound(9, 1, 5, -1));
            // Digit positions count from the units at 0, so position 2 of 12345 is 3.
            // SetDecimalBit replaces that digit with 9, giving 12945.
            Assert.Equal(3, ExMath.GetDecimalBit(12345, 2));
            Assert.Equal(12945, ExMath.SetDecimalBit(12345, 2, 9));
            // A digit of 10 is rejected. Assert.Throws<Exception> requires exactly
            // System.Exception, so a derived type such as ArgumentException would fail this and
            // every other Throws<Exception> here.
            Assert.Throws<Exception>(() => ExMath.SetDecimalBit(1, 2, 10));

            DateTime day = new DateTime(2024, 5, 15, 8, 9, 10);
            // day is a Wednesday. The week start goes back three days to Sunday and keeps the time
            // of day, as the month end does, while the year end comes back at midnight.
            Assert.Equal(new DateTime(2024, 5, 12, 8, 9, 10), ExDateTime.getFirstDateOfWeek(day));
            Assert.Equal(new DateTime(2024, 5, 31, 8, 9, 10), ExDateTime.getLastDateOfMonth(day));
            Assert.Equal(new DateTime(2024, 12, 31), ExDateTime.getLastDateOfYear(day));
            // The weekday's Chinese name follows the given prefix.
            Assert.Equal("星期三", ExDateTime.DayOfWeekToChiese(day.DayOfWeek, "星期"));
            // Five parts give the two-digit year, month and day, then the separator, then hour and
            // minute, as yyMMdd HHmm.
            Assert.Equal("240515 0809", ExDateTime.DateTimeToUniformStr(day, 5, " "));
            DateTimePicker picker = new DateTimePicker();
            // DateTime.MinValue lies below DateTimePicker.MinDate, and the picker is expected to
            // end up exactly at MinDate.
            ExDateTime.SetDateTimePickerValue(picker, DateTime.MinValue);
            Assert.Equal(picker.MinDate, picker.Value);

            // Spaces and the +86 prefix are stripped to leave 11 digits. A number not starting
            // with 1, or one that is too short, gives null.
            Assert.Equal("13912345678", ExCommon.GetCheckedMobileNumber(" +8613912345678 "));
            Assert.Null(ExCommon.GetCheckedMobileNumber("23912345678"));
            Assert.Null(ExCommon.GetCheckedMobileNumber("1391234"));
            // Only digits match, and a leading zero is allowed.
            Assert.Matches(ExRegex.cOnlyNumber, "0123");
            Assert.DoesNotMatch(ExRegex.cOnlyNumber, "12a");
        }

        [Fact]
        public void StopwatchMeasuresAndReports()
        {
            ExStopwatch watch = new ExStopwatch();
            watch.Start();
            System.Threading.Thread.Sleep(30);
            watch.Stop();
            // The 25 to 5000 range absorbs timer resolution and slow machines around the 30 ms
            // sleep.
            Assert.InRange(watch.FlowMillisecond, 25, 5000);
            // The text ends with the Chinese millisecond unit.
            Assert.EndsWith("毫秒", watch.GetFlowMillisecondsStr());
            Ui.AnswerMessageBox(watch.Search, DialogResult.OK);
            watch.Reset();
            // After Reset the elapsed time reads 0.
            Assert.Equal(0, watch.FlowMillisecond);
        }
    }
}
