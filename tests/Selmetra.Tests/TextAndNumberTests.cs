/*
 * Covers the text and number helpers: QuoteExtract field ranges, MakeValueInternational,
 * IsNumeric, ToNumeric and Val parsing, the locale decimal separator and conversions between point
 * and comma, NumbersOnly cleaning, AlterNumberInText, name cleaning, and small conversions. Tests
 * that depend on the locale set LC_ALL only inside a using block: "C" gives a point separator and
 * "de_DE.UTF-8" gives a comma. Several helpers return -9999 on failure, but Val and
 * MakeValueInternational return 0 in some cases, so each case shows which value to expect.
 */
using Selmetra;
using Xunit;

namespace Selmetra.Tests
{
    public class TextAndNumberTests
    {
        [Fact]
        public void QuoteExtractTakesTrimmedFields()
        {
            // Fields count from 0 and the end is exclusive, so range 1 to 2 takes only " Value ",
            // which is trimmed to "Value".
            Assert.Equal("Value", CommonFunctions.QuoteExtract("Name; Value ;Unit", 1, 2, ";"));
            Assert.Equal(" a , b ", CommonFunctions.QuoteExtract(" a , b ", 0, 2, ",", true));
            // With false, only the outer spaces of the joined range go; " , " inside stays, giving
            // "a , b", while true keeps the text exactly as it was.
            Assert.Equal("a , b", CommonFunctions.QuoteExtract(" a , b ", 0, 2, ",", false));
        }

        /// <summary>
        /// The int.MaxValue end is clamped to the field count, so it takes everything from field 1
        /// onward.
        /// </summary>
        [Theory]
        [InlineData("a,b", 0, 2, "a,b")]         // the end is exclusive and may be the field count
        [InlineData("a,b,c", 0, 2, "a,b")]
        [InlineData("a,b", 2, 3, "")]            // a start past the last field
        [InlineData("a,b,c", 1, 1, "b")]         // a zero-width range
        [InlineData("a,b,c", 1, int.MaxValue, "b,c")]
        [InlineData("a,b,c,d", 1, 0, "b,c")]     // a start past the end counts to the last field
        [InlineData("", 0, 1, "")]
        public void QuoteExtractRanges(string text, int startAt, int endAt, string expected)
        {
            Assert.Equal(expected, CommonFunctions.QuoteExtract(text, startAt, endAt, ","));
        }

        [Fact]
        public void MakeValueInternationalReadsNumberText()
        {
            using (new EnvironmentVariable("LC_ALL", "C"))
            {
                // The unit after the space is dropped and 3.75 is read with the point separator of
                // "C".
                Assert.Equal(3.75, CommonFunctions.MakeValueInternational("3.75 kg"));
            }
        }

        /// <summary>
        /// "1.2.3" stops before the second point, "%" is dropped, and null, blank and negative text
        /// give 0. "5kg" with no space gives -9999, unlike "3.75 kg".
        /// </summary>
        [Theory]
        [InlineData("2.5%", 2.5)]
        [InlineData("1.2.3", 1.2)]
        [InlineData("12", 12d)]
        [InlineData(null, 0d)]
        [InlineData("  ", 0d)]
        [InlineData("-1", 0d)]
        [InlineData("5kg", -9999d)]
        public void MakeValueInternationalCutsAndRejects(string text, double expected)
        {
            using (new EnvironmentVariable("LC_ALL", "C"))
            {
                Assert.Equal(expected, CommonFunctions.MakeValueInternational(text));
            }
        }

        [Fact]
        public void MakeValueInternationalUnderCommaSeparator()
        {
            using (new EnvironmentVariable("LC_ALL", "de_DE.UTF-8"))
            {
                // Under a comma locale, "1,5", "2,5%" and "1.5" are all read with either separator
                // as the decimal mark.
                Assert.Equal(1.5, CommonFunctions.MakeValueInternational("1,5"));
                Assert.Equal(2.5, CommonFunctions.MakeValueInternational("2,5%"));
                Assert.Equal(1.5, CommonFunctions.MakeValueInternational("1.5"));
            }
        }

        [Fact]
        public void NumericTestsAndParsing()
        {
            bool success;
            // Exponent form counts as numeric, but trailing letters, null and blank do not; the
            // char overload accepts digits, and a lone '-' is rejected.
            Assert.True(CommonFunctions.IsNumeric("3e-4"));
            Assert.False(CommonFunctions.IsNumeric("12abc"));
            Assert.False(CommonFunctions.IsNumeric((string)null));
            Assert.False(CommonFunctions.IsNumeric("  "));
            Assert.True(CommonFunctions.IsNumeric('7'));
            Assert.False(CommonFunctions.IsNumeric('-'));

            Assert.Equal(2.5, CommonFunctions.ToNumeric("2.5", out success));
            Assert.True(success);
            // Failure returns -9999 and sets success to false, and the char overload works the
            // same way.
            Assert.Equal(-9999, CommonFunctions.ToNumeric("x", out success));
            Assert.False(success);
            Assert.Equal(7, CommonFunctions.ToNumeric('7', out success));
            Assert.True(success);
            Assert.Equal(-9999, CommonFunctions.ToNumeric('x', out success));
            Assert.False(success);
        }

        [Fact]
        public void ValTakesTheLongestParsablePrefix()
        {
            // Reading stops at the first character that does not fit, so "12.5abc" gives 12.5 and
            // "12z" gives 12. With no digits, as in "abc", or "9" in base 3, the result is 0.
            Assert.Equal(12.5, CommonFunctions.Val("12.5abc"));
            Assert.Equal(0, CommonFunctions.Val("abc"));
            Assert.Equal(255, CommonFunctions.Val("ff", 16));
            Assert.Equal(5, CommonFunctions.Val("101", 2));
            Assert.Equal(12, CommonFunctions.Val("12z", 10));
            Assert.Equal(0, CommonFunctions.Val("9", 3));
        }

        [Fact]
        public void DecimalSeparatorFollowsTheUserLocale()
        {
            using (new EnvironmentVariable("LC_ALL", "C"))
            {
                Assert.Equal(".", CommonFunctions.DecimalSeparator());
            }
            using (new EnvironmentVariable("LC_ALL", "de_DE.UTF-8"))
            {
                Assert.Equal(",", CommonFunctions.DecimalSeparator());
                // The char form gives the same separator as the string form.
                Assert.Equal(',', CommonFunctions.DecimalSeparatorChar());
            }
            // A locale that cannot be loaded gives no answer, and the library falls back to ".".
            using (new EnvironmentVariable("LC_ALL", "xx_XX.UTF-8"))
            {
                Assert.Equal(".", CommonFunctions.DecimalSeparator());
            }
        }

        [Fact]
        public void SeparatorConversionUnderPoint()
        {
            using (new EnvironmentVariable("LC_ALL", "C"))
            {
                // Under a point locale, a lone comma becomes a point, but "1.234,5" has both marks
                // and stays unchanged; ForceDecimal leaves "1,5" as it is. Null gives an empty
                // string from both.
                Assert.Equal("1.5", CommonFunctions.FormatInternational("1,5"));
                Assert.Equal("1.234,5", CommonFunctions.FormatInternational("1.234,5"));
                Assert.Equal("1,5", CommonFunctions.ForceDecimal("1,5"));
                Assert.Equal(string.Empty, CommonFunctions.FormatInternational(null));
                Assert.Equal(string.Empty, CommonFunctions.ForceDecimal(null));
            }
        }

        [Fact]
        public void SeparatorConversionUnderComma()
        {
            using (new EnvironmentVariable("LC_ALL", "de_DE.UTF-8"))
            {
                // Under a comma locale, the conversions run the other way: FormatInternational
                // turns a point into a comma, and ForceDecimal turns a comma into a point. A
                // leading ",5" is left as it is.
                Assert.Equal("1,5", CommonFunctions.FormatInternational("1.5"));
                Assert.Equal("1.5", CommonFunctions.ForceDecimal("1,5"));
                Assert.Equal(",5", CommonFunctions.ForceDecimal(",5"));
            }
        }

        [Fact]
        public void NumbersOnlySanitisesAnEntry()
        {
            // Letters are dropped and the decimal point is kept.
            Assert.Equal("12.5", CommonFunctions.NumbersOnly("abc12.5x"));
        }

        /// <summary>
        /// A minus sign is dropped in both modes, as "-12" and "1-2" show. An E or e exponent with
        /// its sign is kept. Whole-number mode removes the point and joins the digits, so "12.5"
        /// becomes "125" and is not rounded.
        /// </summary>
        [Theory]
        [InlineData("1E5", true, false, "1E5")]
        [InlineData("1e5", true, false, "1e5")]
        [InlineData("2.5E-3x", true, false, "2.5E-3")]
        [InlineData("-12", true, false, "12")]
        [InlineData("12.5", false, true, "125")]
        [InlineData("1-2", false, false, "12")]
        [InlineData("abc", false, false, "")]
        public void NumbersOnlyRules(string text, bool positiveOnly, bool wholeNumbersOnly, string expected)
        {
            Assert.Equal(expected, CommonFunctions.NumbersOnly(text, positiveOnly, wholeNumbersOnly));
        }

        [Fact]
        public void AlterNumberInTextBumpsTheLastNumber()
        {
            // The last number in the text gets the step added: 12+1 gives 13, and 1.5+0.25 gives
            // 1.75 with " beta" kept. Text without digits stays unchanged, and null becomes empty.
            Assert.Equal("file13", CommonFunctions.AlterNumberInText("file12", 1));
            Assert.Equal("v1.75 beta", CommonFunctions.AlterNumberInText("v1.5 beta", 0.25));
            Assert.Equal("no digits", CommonFunctions.AlterNumberInText("no digits", 1));
            Assert.Equal(string.Empty, CommonFunctions.AlterNumberInText(null, 1));
        }

        [Fact]
        public void NameAndTextCleaning()
        {
            // Text is cut at the first invalid character, so "dir:name?x" keeps only "dir" and
            // does not just drop the ':' and '?'.
            Assert.Equal("dir", CommonFunctions.InvalidCharCheck("dir:name?x"));
            Assert.Equal("plain", CommonFunctions.InvalidCharCheck("plain"));
            Assert.Equal(string.Empty, CommonFunctions.InvalidCharCheck(null));
            // Text is cut at the first NUL character, and everything after it is discarded.
            Assert.Equal("ab", CommonFunctions.NullTrim("ab\0cd"));
            Assert.Equal("ab", CommonFunctions.NullTrim("ab"));
            Assert.Equal(string.Empty, CommonFunctions.NullTrim(null));
        }

        [Fact]
        public void Conversions()
        {
            Assert.Equal(1, CommonFunctions.BoolToInt(true));
            Assert.Equal(0, CommonFunctions.BoolToInt(false));
            Assert.Equal("1", CommonFunctions.BoolToString(true));
            Assert.Equal("0", CommonFunctions.BoolToString(false));
            Assert.Equal("FF", CommonFunctions.Hex(255));
            // -1 prints as its 32-bit two's-complement form, eight F's.
            Assert.Equal("FFFFFFFF", CommonFunctions.Hex(-1));
        }
    }
}
