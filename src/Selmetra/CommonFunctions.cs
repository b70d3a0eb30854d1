using Microsoft.VisualBasic;
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Shell;
using Constants;

namespace Selmetra
{
    /// <summary>
    /// General project wide common functions, defined for System.Double, System.String, dates, files and list controls.
    /// <para> </para>
    /// Refer to class/function headers for additional information.
    /// </summary>
    public sealed class CommonFunctions
    {
        #region Constructors
        /// <summary>
        /// Empty default constructor - prevents instantiation of sealed final class.
        /// </summary>
        private CommonFunctions()
        {
        }
        #endregion Constructors

        #region Input text parsing utility functions

        /// <summary>
        /// List and combo entry pairing shown text with an id; the lookup helpers cast every item
        /// to this type, so other item types make them fail.
        /// </summary>
        public struct ComboAndListItem
        {
            public string Display;
            public string ID;

            public ComboAndListItem(string display, string ItemID)
            {
                this.Display = display;
                this.ID = ItemID;
            }

            /// <summary>
            /// Controls show ToString, so only Display is visible to the user.
            /// </summary>
            public override string ToString()
            {
                return this.Display;
            }
        }

        /// <summary>
        /// Extracts fields from a string using a delimiter. Returned values are not trimmed.
        /// </summary>
        /// <param name="textToExtractFrom">Input string to extract fields from</param>
        /// <param name="startAt">Index of first field to start extracting at.</param>
        /// <param name="endAt">Index of last field to end (exclusive)</param>
        /// <param name="delimiter">Delimiter which splits textToExtractFrom</param>
        /// <param name="noTrim">If true then output will not be trimmed of whitespace</param>
        /// <returns>The fields joined by delimiter where startAt and endAt are 0 based indexes</returns>
        public static string QuoteExtract(string textToExtractFrom, int startAt, int endAt, string delimiter, bool noTrim)
        {
            // Passes noTrim straight through, so the result is left untrimmed only when noTrim is
            // true.
            return QuoteExtractS(textToExtractFrom, startAt, endAt, delimiter, noTrim);
        }

        /// <summary>
        /// Extracts fields from a string using a delimiter. Returned values are trimmed.
        /// </summary>
        /// <param name="textToExtractFrom">Input string to extract fields from</param>
        /// <param name="startAt">Index of first field to start extracting at.</param>
        /// <param name="endAt">Index of last field to end (exclusive)</param>
        /// <param name="delimiter">Delimiter which splits textToExtractFrom</param>
        /// <returns>The fields (with no leading or trailing spaces) joined by delimiter where startAt and   endAt are 0 based indexes</returns>
        public static string QuoteExtract(string textToExtractFrom, int startAt, int endAt, string delimiter)
        {
            // This overload always trims the result.
            return QuoteExtractS(textToExtractFrom, startAt, endAt, delimiter, false);
        }

        /// <summary>
        /// Extracts fields from a string using a delimiter.  (static version)
        /// </summary>
        /// <param name="textToExtractFrom">Input string to extract fields from</param>
        /// <param name="startAt">Index of first field to start extracting at.</param>
        /// <param name="endAt">Index of last field to end (exclusive)</param>
        /// <param name="delimiter">Delimiter which splits textToExtractFrom</param>
        /// <param name="noTrim">If true then output will not be trimmed of whitespace</param>
        /// <returns>The fields joined by delimiter where startAt and   endAt are 0 based indexes</returns>
        private static string QuoteExtractS(string textToExtractFrom, int startAt, int endAt, string delimiter, bool noTrim)
        {
            int endExtractionAt;

            string[] quote;
            string quoteToReturn;

            try
            {
                if (textToExtractFrom.Length < 1)
                {
                    return string.Empty;
                }
                // Empty pieces are kept, so field indexes match delimiter positions; e.g. "a,,b"
                // split on "," gives three parts.
                quote = textToExtractFrom.Split(new string[] { delimiter }, StringSplitOptions.None);

                // A start past the last field yields empty rather than throwing.
                if (startAt > quote.GetUpperBound(0))
                {
                    return string.Empty;
                }

                // Clamps the exclusive end to the number of fields, so the last field can be
                // included.
                endExtractionAt = endAt > quote.Length ? quote.Length : endAt;
                quoteToReturn = string.Empty;

                int joinEnd;
                // When the start is past the clamped end, the count runs to the last field
                // instead.
                if (startAt > endExtractionAt)
                {
                    joinEnd = quote.GetUpperBound(0);
                }
                else
                {
                    joinEnd = endExtractionAt;
                }
                // A zero-width range returns the single field at startAt.
                if ((joinEnd - startAt) == 0)
                {
                    quoteToReturn = quote[startAt];
                }
                else if (endAt == int.MaxValue)
                {
                    quoteToReturn = string.Join(delimiter, quote, startAt, quote.Length - startAt);
                }
                else
                {
                    // The end index is exclusive: e.g. "a%b%c" with 0..2 on "%" gives "a%b".
                    quoteToReturn = string.Join(delimiter, quote, startAt, joinEnd - startAt);
                }

                if (noTrim)
                {
                    return quoteToReturn;
                }
                else
                {
                    return quoteToReturn.Trim();

                }

            }
            catch (Exception e)
            {
                // Errors also pop up a message box, so this must not be called off the UI thread
                // or in unattended runs.
                MessageBox.Show("Error quoteExtract(): " + e.Message);
                Console.WriteLine("Error quoteExtract(): " + e.Message);
                return string.Empty;
            }

        }

        /// <summary>
        /// Converts number text to a System.Double, cutting it at the first space, a '%' sign or a second decimal separator.
        /// </summary>
        /// <param name="numberText">Text with number character(s) to be examined</param>
        /// <returns>If numberText is not null it's value is returned, 0 is returned if numberText is null</returns>
        public static double MakeValueInternational(string numberText)
        {
            // Null gives 0, not ErrorResult.
            if (numberText == null)
            {
                return 0d;
            }

            int pointer; //Used with indexOf - points to the index of the selection
            string adjustedString;

            try
            {
                numberText = numberText.Trim();
                //first chop off anything after the first space
                pointer = numberText.IndexOf(" ", 0);
                //Check to see if there are any spaces and then extract to just before the first space
                if (pointer > 0)
                {
                    numberText = numberText.Substring(0, pointer);
                }

                // Empty after trimming also gives 0.
                if (numberText.Length == 0)
                {
                    return 0;
                }

                // The first character must be numeric, so a leading sign or separator also returns
                // 0.
                if (!CommonFunctions.IsNumeric(numberText.Substring(0, 1)))
                {
                    return 0;
                }
                // Locates the locale separator; the branch below runs only when the text starts
                // with it.
                pointer = numberText.IndexOf(CommonFunctions.DecimalSeparator());
                if (pointer == 0)
                {
                    // Looks up the other separator so a mixed-up input can be rewritten with the
                    // locale one.
                    if (CommonFunctions.DecimalSeparator() == ".")
                    {
                        pointer = numberText.IndexOf(",");
                    }
                    else if (CommonFunctions.DecimalSeparator() == ",")
                    {
                        pointer = numberText.IndexOf(".");
                    }
                    if (pointer != 0)
                    {
                        numberText = numberText.Substring(0, pointer - 1) + CommonFunctions.DecimalSeparator() + numberText.Substring(pointer + 1, numberText.Length - pointer - 1);
                    }
                    // Parses with the invariant culture after cutting at the first '%'.
                    return double.Parse(CommonFunctions.ForceDecimal(CommonFunctions.QuoteExtract(numberText, 0, 1, "%")), CultureInfo.InvariantCulture);
                }

                //Now look for a second decimal separator and always choose the first one
                adjustedString = CommonFunctions.QuoteExtract(numberText, 0, 1, "%");
                // Keeps the text up to the second separator only; e.g. "1.2.3" with "." becomes
                // "1.2".
                adjustedString = CommonFunctions.QuoteExtract(adjustedString, 0, 2, CommonFunctions.DecimalSeparator());

                // Invariant parsing expects '.', so the user's separator is turned into '.' first.
                return double.Parse(CommonFunctions.ForceDecimal(adjustedString), CultureInfo.InvariantCulture);

            }
            catch (ArgumentNullException argNullE)
            {
                CommonFunctions.LogError(argNullE.Message);
            }
            catch (ArgumentOutOfRangeException argOoRE)
            {
                CommonFunctions.LogError(argOoRE.Message);
            }
            catch (ArgumentException argE)
            {
                CommonFunctions.LogError(argE.Message);
            }
            catch (FormatException formatE)
            {
                CommonFunctions.LogError(formatE.Message);
                return AppConstants.ErrorResult;
            }
            // Reached only after an argument exception above; retries the same cut-down text once
            // more.
            adjustedString = CommonFunctions.QuoteExtract(numberText, 0, 1, "%");
            adjustedString = CommonFunctions.QuoteExtract(adjustedString, 0, 2, CommonFunctions.DecimalSeparator());
            try
            {
                return double.Parse(CommonFunctions.ForceDecimal(adjustedString), CultureInfo.InvariantCulture);

            }
            catch (ArgumentNullException argNullE)
            {
                CommonFunctions.LogError(argNullE.Message);
                // All parse failures here return the ErrorResult sentinel, not 0.
                return AppConstants.ErrorResult;
            }
            catch (FormatException formatE)
            {
                CommonFunctions.LogError(formatE.Message);
                return AppConstants.ErrorResult;
            }
            catch (OverflowException overflowE)
            {
                CommonFunctions.LogError(overflowE.Message);
                return AppConstants.ErrorResult;
            }
            catch (ArgumentException argE)
            {
                CommonFunctions.LogError(argE.Message);
                return AppConstants.ErrorResult;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error MakeValueInternational(): " + e.Message);
                return AppConstants.ErrorResult;
            }
        }

        /// <summary>
        /// Is it numeric?
        /// </summary>
        /// <param name="numberText">System.String to be tested for IsNumeric()</param>
        /// <returns>True if input can be converted to a System.Double</returns>
        public static bool IsNumeric(string numberText)
        {
            return IsNumericS(numberText);
        }

        /// <summary>
        /// Is it numeric?
        /// </summary>
        /// <param name="numberCharacter">Input data which is examined to find out if it's a simple number</param>
        /// <returns>True if data can be cast to a System.Double</returns>
        public static bool IsNumeric(char numberCharacter)
        {
            // Single characters pass through the same string test.
            return IsNumericS(Convert.ToString(numberCharacter, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns true if the System.String can be converted to a System.Double
        /// </summary>
        /// <param name="numberText"></param>
        /// <returns></returns>
        private static bool IsNumericS(string numberText)
        {
            //returns true if double can be returned with tryParse, false if the text is null or length is 0
            //has built in support for exponential double values e.g. 3e-4 returns true
            try
            {
                // Null and whitespace-only text are non-numeric, never thrown on.
                if (numberText == null)
                {
                    return false;
                }
                if (numberText.Trim().Length == 0)
                {
                    return false;
                }
                double output;
                // Normalises the separator to the locale before parsing with the current culture;
                // exponent forms like 3e-4 pass.
                return double.TryParse(CommonFunctions.FormatInternational(numberText), out output);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error IsNumeric(): " + e.Message);
                return false;
            }
        }


        /// <summary>
        /// Reads the user's decimal separator from Windows on every call, so changes to regional
        /// settings take effect immediately.
        /// </summary>
        public static string DecimalSeparator()
        {
            try
            {
                int charactersWritten;
                StringBuilder localeData = new StringBuilder(255);
                charactersWritten = NativeMethods.GetLocaleInfo(NativeMethods.UserLocaleId, NativeMethods.DecimalSeparatorType, localeData, localeData.Capacity);
                // charactersWritten counts the terminating null, so one is dropped; e.g. 2 gives
                // a one-character separator.
                if (charactersWritten > 0)
                    return localeData.ToString().Substring(0, (charactersWritten - 1));


                // Falls back to "." if the lookup fails.
                return ".";
            }
            catch (Exception e)
            {
                Console.WriteLine("Error DecimalSeparator(): " + e.Message);
                return ".";
            }
        }
        /// <summary>
        /// Uses the output of decimalSeparator, takes the first character and returns it as a char
        /// </summary>
        /// <returns></returns>
        public static char DecimalSeparatorChar()
        {
            // Only the first character is used, so a multi-character separator is cut short.
            return CommonFunctions.DecimalSeparator().ToCharArray()[0];
        }





        #endregion Input text parsing utility functions

        #region Date and time functions

        /// <summary>
        /// Returns a TimeSpan from a double constructed using the current time in seconds
        /// since the start of the current DateTime
        /// </summary>
        /// <param name="timeInS">Number of seconds + fraction of second</param>
        /// <returns>TimeSpan from a double</returns>
        public static TimeSpan TimeSpanFromSecondsRelative(double timeInS)
        {
            try
            {
                // Ticks are 100 ns, so dividing by 10,000,000 gives seconds since year 1; the
                // result is now minus timeInS.
                return TimeSpan.FromSeconds((DateTime.Now.Ticks / 10000000d) - timeInS);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error TimeSpanFromSecondsRelative(): " + e.Message);
                return TimeSpan.FromTicks(0);
            }
        }

        /// <summary>
        /// Given a number of seconds returns a TimeSpan scaled using default C# calculations
        /// Seconds can have floating point values.
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static TimeSpan TimeSpanFromSecondsAbsolute(double seconds)
        {
            try
            {
                // Out-of-range or NaN input returns a zero span via the catch.
                return TimeSpan.FromSeconds(seconds);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error TimeSpanFromSecondsAbsolute(): " + e.Message);
                return TimeSpan.FromTicks(0);
            }
        }

        /// <summary>
        /// Convert a DateTime to system current seconds
        /// </summary>
        /// <param name="dateToS"></param>
        /// <returns></returns>
        public static double DateToSeconds(DateTime dateToS)
        {
            try
            {
                // Same seconds-since-year-1 scale as TimeSpanFromSecondsRelative uses.
                return dateToS.Ticks / 10000000d;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error DateToSeconds(): " + e.Message);
                return 0;
            }
        }

        /// <summary>
        /// Pause for the given number of milliseconds while keeping the GUI active
        /// </summary>
        /// <param name="millisecondsTimeout">Milliseconds to pause</param>
        public static void Delay(int millisecondsTimeout)
        {
            try
            {
                // Loop until the timeout has completed.
                int loopCountTotal = millisecondsTimeout / 100;

                if (loopCountTotal == 0)
                {
                    // Under 100 ms sleeps in one go without pumping messages.
                    System.Threading.Thread.Sleep(millisecondsTimeout);
                }
                else
                {
                    for (int loopCount = 0; loopCount < loopCountTotal; loopCount++)
                    {
                        // The timeout has not yet completed.
                        // Pause for a short time.
                        System.Threading.Thread.Sleep(100);

                        // Ensure the GUI stays active, although blocked.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    System.Threading.Thread.Sleep(millisecondsTimeout % 100);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Delay(): " + e.Message);
            }
        }

        /// <summary>
        /// Treats seconds as an absolute timestamp in seconds since year 1, not a duration;
        /// multiplying by 10,000,000 converts to ticks.
        /// </summary>
        public static string DayHourMinuteSecond(long seconds, bool includeSeconds)
        {
            //cannot handle null input data as it is a primitive
            return DayHourMinuteSecondS(seconds * 10000000L, includeSeconds);
        }


        public static string DayHourMinuteSecond(DateTime dateAsDayHourMinuteSecond, bool includeSeconds)
        {
            return DayHourMinuteSecondS(dateAsDayHourMinuteSecond.Ticks, includeSeconds);
        }

        private static string DayHourMinuteSecondS(long ticksAsDayHourMinuteSecond, bool includeSeconds)
        {
            //Compares local time with input

            TimeSpan elapsedTime;
            string returnValue;
            //TimeSpan has too many properties and too few methods - this code depends heavily on successfully guessing how each
            //property is popoulated by the engine...
            //http://msdn.microsoft.com/en-us/library/system.timespan_properties%28vs.71%29.aspx
            try
            {
                // Shows how long ago the tick value was; a future value gives a negative span,
                // whose parts are not above 0 and so are left out.
                elapsedTime = new TimeSpan(DateTime.Now.Ticks - ticksAsDayHourMinuteSecond);
                // Zero-valued parts are left out; e.g. 1 day 0 hrs 5 min prints "1d 5min "
                // followed by seconds when requested.
                returnValue
                    = (elapsedTime.Days > 0 ? elapsedTime.Days + "d " : "")
                    + (elapsedTime.Hours > 0 ? elapsedTime.Hours + "hrs " : "")
                    + (elapsedTime.Minutes > 0 ? elapsedTime.Minutes + "min " : "")
                    + (includeSeconds ? (elapsedTime.Seconds.ToString() + "s ") : "");
            }
            catch (Exception e)
            {
                Console.WriteLine("Error dayHourMinuteSecond(): " + e.Message);
                returnValue = string.Empty;
            }
            return returnValue;
        }
        #region String sanitizers

        /// <summary>
        /// Defaults allow both negative and fractional values.
        /// </summary>
        public static string NumbersOnly(string textEntry)
        {
            return NumbersOnlyS(textEntry, false, false);
        }

        public static string NumbersOnly(string textEntry, bool positiveOnly, bool wholeNumbersOnly)
        {
            return NumbersOnlyS(textEntry, positiveOnly, wholeNumbersOnly);
        }

        /// <summary>
        /// Scans backwards so removing a character does not shift the indexes still to visit.
        /// </summary>
        private static string NumbersOnlyS(string textEntry, bool positiveOnly, bool wholeNumbersOnly)
        {
            try
            {
                for (int DataPlace = textEntry.Length - 1; DataPlace >= 0; DataPlace--)
                {
                    // Returns early when the whole text is already numeric, but only when neither
                    // restriction applies.
                    if (CommonFunctions.IsNumeric(textEntry))
                        if (!positiveOnly && !wholeNumbersOnly)
                            return textEntry;
                    if (CommonFunctions.IsNumeric(textEntry[DataPlace]) == false)
                    {
                        switch (textEntry[DataPlace])
                        {
                            // 'e' and 'E' are kept for exponent notation.
                            case 'e':
                            case 'E':
                                continue;
                            //Continue on, can't eliminate this legit double format
                            case '-':
                                // A leading minus is kept unless positiveOnly is set.
                                if (DataPlace == 0) //First character, which is always valid
                                {
                                    if (positiveOnly) textEntry = textEntry.Remove(DataPlace, 1);
                                    continue;
                                }
                                // A minus right after an exponent marker is part of the exponent.
                                if (textEntry[DataPlace - 1] == 'e' || textEntry[DataPlace - 1] == 'E')
                                {
                                    continue;
                                }
                                textEntry = textEntry.Remove(DataPlace, 1);
                                break;//Continue on with exponential double after negative
                            // Only '.' is treated as a decimal point here, whatever the locale
                            // separator is.
                            case '.':
                                if (wholeNumbersOnly)
                                {
                                    textEntry = textEntry.Remove(DataPlace, 1);
                                    continue;
                                }
                                else
                                {
                                    continue;
                                }
                            default:
                                textEntry = textEntry.Remove(DataPlace, 1);
                                break;
                        }
                    }
                }
                // Trailing characters are removed until the text parses; an all-invalid string
                // throws here and returns empty via the catch.
                while (!CommonFunctions.IsNumeric(textEntry))
                {
                    textEntry = textEntry.Remove(textEntry.Length - 1, 1);
                }
                return textEntry;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error numbersOnly(): " + e.Message);
                return string.Empty;
            }
        }
        #endregion
        #endregion Date and time functions

        #region FormatConversions

        /// <summary>
        /// Replaces the system decimal separator in the text with a period.
        /// </summary>
        /// <param name="textWithSeparator"></param>
        /// <returns></returns>
        public static string ForceDecimal(string textWithSeparator)
        {
            try
            {
                if (textWithSeparator == null)
                {
                    return string.Empty;
                }

                // Rewriting happens only when the locale separator is not "." and is found past
                // the first character.
                int separatorIndex = textWithSeparator.IndexOf(CommonFunctions.DecimalSeparator());
                if (CommonFunctions.DecimalSeparator() != "." && separatorIndex != 0)
                {
                    textWithSeparator = ForceDecimalS(textWithSeparator, separatorIndex);
                }
                return textWithSeparator;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error ForceDecimal(): " + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Replaces the character at separatorIndex with '.'; -1 means no separator and leaves the
        /// text unchanged.
        /// </summary>
        private static string ForceDecimalS(string textWithSeparator, int separatorIndex)
        {
            try
            {
                if (separatorIndex == -1)
                {
                    return textWithSeparator;
                }

                StringBuilder adjustedNumber = new StringBuilder(textWithSeparator.Substring(0, separatorIndex));
                adjustedNumber.Append('.');
                adjustedNumber.Append(textWithSeparator.Substring(separatorIndex + 1));
                return adjustedNumber.ToString();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error ForceDecimal(a, b): " + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Puts the locale separator at separatorIndex; under a "." locale this matches
        /// ForceDecimalS.
        /// </summary>
        private static string ForceSystemSeparator(string textWithSeparator, int separatorIndex)
        {
            try
            {
                if (CommonFunctions.DecimalSeparator() == ".")
                {
                    return ForceDecimalS(textWithSeparator, separatorIndex);
                }
                else
                {
                    if (separatorIndex == -1)
                    {
                        return textWithSeparator;
                    }
                    StringBuilder adjustedNumber = new StringBuilder(textWithSeparator.Substring(0, separatorIndex));
                    adjustedNumber.Append(CommonFunctions.DecimalSeparator());
                    adjustedNumber.Append(textWithSeparator.Substring(separatorIndex + 1));
                    return adjustedNumber.ToString();
                }
            }

            catch (Exception e)
            {
                Console.WriteLine("Error ForceSystemSeparator(): " + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts the other separator to the locale one so current-culture parsing accepts it;
        /// text already containing the locale separator is left as is.
        /// </summary>
        public static string FormatInternational(string textWithSeparator)
        {
            try
            {


                //Has no effect on exponential doubles
                if (textWithSeparator == null)
                {
                    return string.Empty;
                }

                int separatorIndex = textWithSeparator.IndexOf(CommonFunctions.DecimalSeparator());
                if (separatorIndex > -1 || textWithSeparator.Length == 0)
                {
                    return textWithSeparator;
                }

                if (CommonFunctions.DecimalSeparator() == ".")
                {
                    // Under a "." locale the first ',' becomes '.'; e.g. "1,5" gives "1.5".
                    return ForceDecimalS(textWithSeparator, (textWithSeparator.IndexOf(',')));
                }
                else if (CommonFunctions.DecimalSeparator() == ",")
                {
                    // Under a ',' locale the first '.' becomes ','; e.g. "1.5" gives "1,5".
                    return ForceSystemSeparator(textWithSeparator, (textWithSeparator.IndexOf('.')));
                }
                else
                {
                    return textWithSeparator;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error FormatInternational(): " + e.Message);
                return string.Empty;
            }
        }

        #endregion FormatConversions

        #region MiscellaneousUtilities
        /// <summary>
        /// Deletes via the shell with undo enabled, so local files go to the recycle bin; returns
        /// false on any failure.
        /// </summary>
        public static bool SafeDelete(string fileName)
        {
            System.IO.FileInfo aFile = null;
            System.IO.DriveInfo aDrive = null;
            try
            {
                aFile = new System.IO.FileInfo(fileName);
            }
            catch (Exception e)
            {
                CommonFunctions.LogError(e.Message);
                return false;
            }
            try
            {
                // DirectoryName is null for a root path, which makes this constructor fail and
                // return false.
                aDrive = new System.IO.DriveInfo(aFile.DirectoryName);
            }
            catch (Exception e)
            {
                CommonFunctions.LogError(e.Message);
                return false;
            }

            //Need to handle network drives
            if (aDrive.DriveType.ToString() == "Network")
            {
                try
                {
                    // The copy path gets an extra backslash while the delete path does not;
                    // Windows accepts both forms.
                    System.IO.File.Copy(aFile.FullName, System.IO.Path.GetTempPath() + @"\" + aFile.Name, true);
                    if (SafeDeleteS(System.IO.Path.GetTempPath() + aFile.Name))
                    {
                        System.IO.File.Delete(fileName);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    CommonFunctions.LogError(e.Message);
                    return false;
                }
            }
            else
            {
                // Local and removable drives go straight to the shell delete.
                return SafeDeleteS(fileName);
            }
        }

        private static bool SafeDeleteS(string fileName)
        {
            try
            {
                ShellFileOperation fileOperation = new ShellFileOperation();
                fileOperation.SetOperation(NativeMethods.FileOperationType.FO_DELETE);
                // AllowUndo makes FO_DELETE recycle instead of destroy.
                fileOperation.Options.AllowUndo = true;

                // No confirmation prompt, but SimpleProgress still shows a progress dialog without
                // file names.
                fileOperation.Options.NoConfirmation = true;
                fileOperation.SetProgressTitle("Deleting...");

                fileOperation.Options.SimpleProgress = true;

                // Only one path is passed; the helper adds the double-null terminator the list
                // format needs.
                fileOperation.SetSourcePaths(fileName);

                return fileOperation.Execute();
            }

            catch (Exception e)
            {
                Console.WriteLine("Error safeDelete(): " + e.Message);
                return false;
            }
        }

        public static string SystemPath()
        {
            return System.Environment.SystemDirectory;
        }

        public static string BoolToString(bool value)
        {
            if (value == false)
                return "0";
            else
                return "1";
        }

        public static int GetFileCount(string directorySpec)
        {
            try
            {
                return System.IO.Directory.GetFiles(directorySpec).Length;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error GetFileCount(): " + e.Message);
                return AppConstants.ErrorResult;
            }
        }
        /// <summary>
        /// This is for directories and filenames for Windows OSs.
        /// Checks \ / : * ? " < > |
        /// </summary>
        /// <param name="data">Directory or filename for output to the operating system</param>
        /// <returns>Returns the text left of the first invalid character, the whole text if no invalid characters are found</returns>
        public static string InvalidCharCheck(string data)
        {
            try
            {
                if (data == null)
                {
                    return "";
                }
                // 1000 marks "not found", so invalid characters at index 1000 or later are
                // ignored.
                int foundIndex = 1000;
                int leftMostIndex = 1000;
                char[] invalidChars = { '?', '\\', '/', '<', '>', ':', '*', '|', '"' };
                for (int i = 0; i < invalidChars.Length; i++)
                {
                    if (data.Contains(Convert.ToString(invalidChars[i], CultureInfo.InvariantCulture)))
                    {
                        // foundIndex keeps its last value across iterations, so a character not
                        // found reuses the previous index harmlessly.
                        foundIndex = data.IndexOf(invalidChars[i]);
                    }

                    if (foundIndex < leftMostIndex)
                    {
                        leftMostIndex = foundIndex;
                    }
                }
                if (leftMostIndex < 1000)
                {
                    return data.Substring(0, leftMostIndex);
                }
                return data;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error InvalidCharCheck(): " + e.Message);
                return string.Empty;
            }
        }

        public static string GetDirectoryNameFromFileName(string fileSpec)
        {
            try
            {
                return new System.IO.FileInfo(fileSpec).DirectoryName;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error GetDirectoryNameFromFileName(): " + e.Message);
                return string.Empty;
            }
        }

        public static bool MakeDir(string newDir)
        {
            try
            {
                return System.IO.Directory.CreateDirectory(newDir).Exists;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error MakeDir(): " + e.Message);
                return false;
            }
        }
        /// <summary>
        /// The argument obsoleteDir may or may not be the fully qualified pathname of the directory and the argument recursive specifies whether to perform a recursive deletion.
        /// </summary>
        /// <param name="obsoleteDir"></param>
        /// <param name="recursive"></param>
        /// <returns></returns>

        public static bool RemoveDir(string obsoleteDir, bool recursive)
        {
            try
            {

                System.IO.Directory.Delete(obsoleteDir, recursive);
                // Confirms the directory is gone after the delete returns.
                return (!System.IO.Directory.Exists(obsoleteDir));
            }
            catch (Exception e)
            {
                CommonFunctions.LogError(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Close off input string
        /// </summary>
        /// <param name="data">String to remove NULLS from</param>
        /// <returns>String which contains a NULL trimmed from the end of input string</returns>
        public static string NullTrim(string data)
        {
            //When incorporating sendMessage strings the sting must be trimmed of the NULL \0 character
            try
            {
                if (data == null)
                {
                    return "";
                }

                if (data.Contains(char.ToString('\0')))
                {
                    // Cuts at the first null, dropping everything after it.
                    return data.Substring(0, data.IndexOf(char.ToString('\0')));
                }
                return data;

            }
            catch (Exception e)
            {
                Console.WriteLine("Error NullTrim(): " + e.Message);
                return string.Empty;
            }

        }

        /// <summary>
        /// Given a date serial returns a date time
        /// </summary>
        /// <param name="dateSerial">Date serial expressed in yyyy-mm-dd or yyyymmdd format</param>
        /// <returns></returns>
        public static DateTime DateTimeFromDateSerial(string dateSerial)
        {
            if (dateSerial == null)
            {
                // Null and unparsable input both return 1 January 1980, parsed with the current
                // culture.
                return DateTime.Parse("01/01/1980", CultureInfo.CurrentCulture);
            }
            try
            {
                // Eight characters with no '-' or '/' are read as yyyymmdd; e.g. "20240315" gives
                // 15 March 2024.
                if (!dateSerial.Contains("-") && !dateSerial.Contains("/") && dateSerial.Length == 8)
                {
                    return new DateTime(int.Parse(dateSerial.Substring(0, 4), CultureInfo.InvariantCulture),
                        int.Parse(dateSerial.Substring(4, 2), CultureInfo.InvariantCulture),
                        int.Parse(dateSerial.Substring(6, 2), CultureInfo.InvariantCulture));
                }
                else
                {
                    // Any other form is parsed with the current culture, so dash or slash order
                    // depends on regional settings.
                    return DateTime.Parse(dateSerial, CultureInfo.CurrentCulture);
                }
            }
            catch (Exception e)
            {
                CommonFunctions.LogError(e.Message);
                return DateTime.Parse("01/01/1980", CultureInfo.CurrentCulture);
            }
        }

        private static void LogError(string message)
        {
            try
            {
                System.IO.File.AppendAllText(AppConstants.LogFileName, message + Environment.NewLine);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error LogError(): " + e.Message);
            }
        }

        public static string ReadTextFile(string filePathAndName)
        {
            try
            {
                return System.IO.File.ReadAllText(filePathAndName);
            }
            catch (Exception e)
            {
                LogError(e.Message);
                // Returns null, not empty, on failure.
                return null;
            }
        }

        /// <summary>
        /// Recurses through all child controls, turning off tab stops throughout the tree.
        /// </summary>
        public static void RemoveTabstops(Control control)
        {
            try
            {
                control.TabStop = false;
                foreach (Control aControl in control.Controls)
                {
                    RemoveTabstops(aControl);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error RemoveTabStops(): " + e.Message);
            }
        }
        /// <summary>
        /// Converts a boolean type to an integer type
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int BoolToInt(bool value)
        {
            if (value == false)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Given a date and time, convert to a date serial - ensures 4 digit years and 2 digit months and days
        /// </summary>
        /// <param name="dateTime">Requested date to represent as a serial</param>
        /// <returns>An 8 character date serial in format yyyymmdd</returns>
        public static string DateSerialFromDateTime(DateTime dateTime)
        {
            try
            {
                // Zero-padded so the serial is always eight digits and sorts as text; e.g.
                // 2024-03-05 gives "20240305".
                return dateTime.Year.ToString("0000") + dateTime.Month.ToString("00") + dateTime.Day.ToString("00");
            }
            catch (Exception e)
            {
                Console.WriteLine("Error DateSerialFromDateTime(): " + e.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Given a file, dir, or service name find the last number in it and change it by delta
        /// </summary>
        /// <param name="numberWithText"></param>
        /// <param name="delta"></param>
        /// <returns></returns>
        public static string AlterNumberInText(string numberWithText, double delta)
        {
            try
            {
                int dataLength, i, j;
                double returnedDouble;

                dataLength = numberWithText.Length;
                returnedDouble = AppConstants.ErrorResult;
                j = dataLength - 1;
                // Finds the last single character that parses, taken as the number's end.
                for (i = dataLength - 1; i > -1; i--)
                {
                    if (double.TryParse(CommonFunctions.FormatInternational(numberWithText.Substring(i, 1)), out returnedDouble))
                    {
                        j = i;
                        break;
                    }
                }

                returnedDouble = AppConstants.ErrorResult;
                // From the left, takes the longest span ending at j that parses, skipping
                // whitespace starts; e.g. "file12" with delta 1 gives "file13".
                for (i = 0; i < j + 1; i++)
                {
                    if (numberWithText.Substring(i, 1).Trim().Length > 0)
                    {
                        if (double.TryParse(CommonFunctions.FormatInternational(numberWithText.Substring(i, (j - i + 1))), out returnedDouble))
                        {
                            // The new value is formatted with the current culture, so a fractional
                            // delta may introduce the locale separator.
                            return numberWithText.Substring(0, i) + (returnedDouble + delta).ToString()
                                + numberWithText.Substring(j + 1);
                        }
                    }
                }
                // Text with no parsable number comes back unchanged.
                return numberWithText;
            }

            catch (Exception e)
            {
                Console.WriteLine("Error AlterNumberInText(): " + e.Message);
                return string.Empty;
            }
        }
        public static double ToNumeric(string numberText, out bool success)
        {
            try
            {
                success = true;
                // Uses the current culture, so the accepted separator depends on regional
                // settings.
                return double.Parse(numberText);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error ToNumeric(): " + e.Message);
                success = false;
                return AppConstants.ErrorResult;
            }
        }
        /// <summary>
        /// Change the character to a string and then parse it
        /// </summary>
        /// <param name="numberCharacter"></param>
        /// <param name="success"></param>
        /// <returns></returns>
        public static double ToNumeric(char numberCharacter, out bool success)
        {
            try
            {
                success = true;
                return double.Parse(numberCharacter.ToString());
            }
            catch (Exception e)
            {
                Console.WriteLine("Error ToNumeric(): " + e.Message);
                success = false;
                return AppConstants.ErrorResult;
            }
        }

        public static void SetSelectedItemByName(ComboBox cbCombo, string name, int defaultIndex)
        {
            try
            {
                for (int i = 0; i < cbCombo.Items.Count; i++)
                {
                    // Every item must be a ComboAndListItem, or the cast throws and nothing is
                    // selected.
                    if (((CommonFunctions.ComboAndListItem)cbCombo.Items[i]).Display.Equals(name))
                    {
                        cbCombo.SelectedIndex = i;
                        return;
                    }
                }
                // Falls back to defaultIndex; an out-of-range default throws and is swallowed.
                cbCombo.SelectedIndex = defaultIndex;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error SetSelectedItemByName(): " + e.Message);
            }
        }

        public static void SetSelectedItemById(ComboBox cbCombo, string id, int defaultIndex)
        {
            try
            {
                for (int i = 0; i < cbCombo.Items.Count; i++)
                {
                    if (((CommonFunctions.ComboAndListItem)cbCombo.Items[i]).ID.Equals(id))
                    {
                        cbCombo.SelectedIndex = i;
                        return;
                    }
                }
                cbCombo.SelectedIndex = defaultIndex;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error SetSelectedItemById(): " + e.Message);

            }
        }

        public static double Val(string data)
        {
            try
            {
                double returnedDouble;
                // Drops trailing characters until the text parses, keeping the longest parsable
                // prefix; e.g. "12.5abc" gives 12.5.
                while (data != string.Empty)
                {
                    if (!double.TryParse(FormatInternational(data), out returnedDouble))
                    {
                        data = data.Remove(data.Length - 1); //Yep, also deletes decimal separator as well
                    }
                    else
                    {
                        return returnedDouble;
                    }
                }
                // Text with no parsable prefix gives 0.
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Val(): " + e.Message);
                return AppConstants.ErrorResult;
            }

        }

        public static int Val(string data, int numberBase)
        {
            try
            {
                while (data != string.Empty)
                {
                    try
                    {
                        // Base must be 2, 8, 10 or 16; any other base throws on every try and ends
                        // at 0.
                        return Convert.ToInt32(data, numberBase);
                    }
                    catch (Exception)
                    {
                        data = data.Remove(data.Length - 1);
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Val(): " + e.Message);
                return AppConstants.ErrorResult;
            }
        }

        public static int FindListIndex(ComboBox cbCombo, string id)
        {
            try
            {
                for (int i = 0; i < cbCombo.Items.Count; i++)
                {
                    if (((CommonFunctions.ComboAndListItem)cbCombo.Items[i]).ID.Equals(id))
                    {
                        return i;
                    }
                }
                // -1 means not found or an error.
                return -1;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error FindListIndex(): " + e.Message);
                return -1;
            }
        }

        public static int FindListIndex(ListBox lbList, string id)
        {
            try
            {
                for (int i = 0; i < lbList.Items.Count; i++)
                {
                    if (((CommonFunctions.ComboAndListItem)lbList.Items[i]).ID.Equals(id))
                    {
                        return i;
                    }
                }
                return -1;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error FindListIndex(): " + e.Message);
                return -1;
            }
        }

        public static string FindSelectedId(ListBox lbList)
        {
            try
            {
                // Multi-select lists return empty rather than one id.
                if (lbList.SelectionMode != SelectionMode.One)
                {
                    return string.Empty;
                }
                // With nothing selected, SelectedIndex is -1, the indexer throws, and empty is
                // returned.
                return ((CommonFunctions.ComboAndListItem)lbList.Items[lbList.SelectedIndex]).ID;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error FindSelectedId(): " + e.Message);
                return string.Empty;
            }
        }

        public static string FindSelectedId(ComboBox cbCombo)
        {
            try
            {
                return ((CommonFunctions.ComboAndListItem)cbCombo.Items[cbCombo.SelectedIndex]).ID;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error FindSelectedId(): " + e.Message);
                return string.Empty;
            }
        }

        public static float TimeDifference(DateTime start)
        {
            try
            {
                DateTime end = DateTime.Now;
                // float keeps about 7 significant digits, so large tick differences lose
                // sub-second precision.
                float ticks = end.Ticks - start.Ticks;
                // Ticks divided by 10,000,000 gives seconds.
                return ticks / 10000000;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error TimeDifference(): " + e.Message);
                return 0;
            }
        }

        public static void LogToFile(string fileSpec, string message
            , string category, string context, out string error)
        {
            error = string.Empty;
            if (System.IO.File.Exists(fileSpec) == false)
            {
                try
                {
                    // Creates the file and closes the handle at once so the append below can open
                    // it.
                    using (System.IO.File.Create(fileSpec))
                    {

                    }
                }
                catch (Exception e)
                {
                    error = "File creation failed or insufficient permissions.\r" + e.Message;
                    return;
                }
            }
            try
            {
                StringBuilder record = new StringBuilder();
                // Each record is timestamp||category||context||message, ending in a newline.
                record.Append(DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff"));
                record.Append("||"); //delimiter
                record.Append(category);
                record.Append("||");
                record.Append(context);
                record.Append("||");
                record.AppendLine(message);
                System.IO.File.AppendAllText(fileSpec, record.ToString());
            }
            catch (Exception e)
            {
                Console.WriteLine("Error LogToFile(): " + e.Message);
                error = "File append failed or insufficient permissions.\r" + e.Message;
            }
        }

        public static void LogToFile(string fileSpec, string message
            , string context, out string error)
        {
            LogToFile(fileSpec, message, string.Empty, context, out error);
        }

        public static void LogToFile(string fileSpec, string message)
        {
            string error = string.Empty;
            LogToFile(fileSpec, message, string.Empty, string.Empty, out error);
        }

        public static void LogToFile(string fileSpec, string message, out string error)
        {
            LogToFile(fileSpec, message, string.Empty, string.Empty, out error);
        }

        public static string Hex(int number)
        {
            try
            {
                // Uppercase hexadecimal; negative numbers show their two's-complement form.
                return Conversion.Hex(number);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        #endregion MiscellaneousUtilities
    }
}
