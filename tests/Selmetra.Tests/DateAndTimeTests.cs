/*
 * Tests conversions between dates, seconds and TimeSpan values, elapsed-time text, yyyyMMdd date
 * serials, and a Delay that keeps handling window messages. Assertions measured against
 * DateTime.Now check ranges, not exact values, so a slow run still passes.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Selmetra;
using Xunit;

namespace Selmetra.Tests
{
    public class DateAndTimeTests
    {
        [Fact]
        public void SecondsAndSpans()
        {
            // DateTime(1,1,2) is exactly one day after year 1 day 1, so 86400 shows that the count
            // of seconds starts at the same point as Ticks.
            Assert.Equal(86400d, CommonFunctions.DateToSeconds(new DateTime(1, 1, 2)));
            Assert.Equal(TimeSpan.FromSeconds(90.5), CommonFunctions.TimeSpanFromSecondsAbsolute(90.5));
            // NaN yields a zero span instead of an exception.
            Assert.Equal(TimeSpan.Zero, CommonFunctions.TimeSpanFromSecondsAbsolute(double.NaN));

            double minuteAgo = CommonFunctions.DateToSeconds(DateTime.Now.AddMinutes(-1));
            // A point one minute ago should give about 60 elapsed seconds; the range up to 65
            // covers slow runs.
            Assert.InRange(CommonFunctions.TimeSpanFromSecondsRelative(minuteAgo).TotalSeconds, 59.5, 65);
            Assert.InRange(CommonFunctions.TimeDifference(DateTime.Now.AddSeconds(-2)), 1.9f, 5f);
        }

        [Fact]
        public void DayHourMinuteSecondShowsElapsedParts()
        {
            // About 1 day, 0 hours and 5 minutes have passed, and the expected text leaves the
            // zero parts out and puts a space after each part.
            Assert.Equal("1d 5min ", CommonFunctions.DayHourMinuteSecond(DateTime.Now.AddDays(-1).AddMinutes(-5), false));
            // Dividing by 10,000,000 turns 100 ns ticks into whole seconds from year 1, which is
            // what the long overload expects.
            long twoHoursAgo = DateTime.Now.AddHours(-2).Ticks / 10000000L;
            Assert.Equal("2hrs ", CommonFunctions.DayHourMinuteSecond(twoHoursAgo, false));
            // A time still to come leaves every part out.
            Assert.Equal(string.Empty, CommonFunctions.DayHourMinuteSecond(DateTime.Now.AddDays(2), false));
        }

        [Fact]
        public void DateSerials()
        {
            Assert.Equal("20240305", CommonFunctions.DateSerialFromDateTime(new DateTime(2024, 3, 5)));
            Assert.Equal(new DateTime(2024, 3, 15), CommonFunctions.DateTimeFromDateSerial("20240315"));
            Assert.Equal(new DateTime(2024, 3, 15), CommonFunctions.DateTimeFromDateSerial("2024-03-15"));
            // Null and text that cannot be read both return 1 January 1980.
            Assert.Equal(new DateTime(1980, 1, 1), CommonFunctions.DateTimeFromDateSerial(null));
            Assert.Equal(new DateTime(1980, 1, 1), CommonFunctions.DateTimeFromDateSerial("2024xx15"));
        }

        [Fact]
        public void DelayKeepsTheGuiActive()
        {
            int ticks = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) => ticks++;
                timer.Start();
                Stopwatch watch = Stopwatch.StartNew();
                // The timer fires only if window messages are handled on this thread, so ticks > 0
                // shows that Delay does not simply block; the 400 ms lower bound allows for timer
                // granularity.
                CommonFunctions.Delay(450);
                Assert.InRange(watch.ElapsedMilliseconds, 400, 5000);
            }
            Assert.True(ticks > 0);
        }
    }
}
