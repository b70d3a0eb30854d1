namespace Constants
{
    /// <summary>
    /// Shared literal values used across the helper functions.
    /// </summary>
    internal static class AppConstants
    {
        #region Constants

        /// <summary>
        /// Sentinel returned by numeric helpers on failure; callers cannot tell it apart from a
        /// genuine -9999 result.
        /// </summary>
        public const int ErrorResult = -9999; //if this value is returned then there was a conversion error
        /// <summary>
        /// Custom format: at least four decimals, up to six, and an exponent of at least two digits
        /// with a sign shown only when negative.
        /// </summary>
        public const string ScientificNumberFormat = "0.0000##E-00"; //forced exponential double return format
        public const int OptionOne = 1;
        public const int OptionTwo = 2;
        public const int OptionThree = 3;
        public const int OptionFour = 4;
        public const int OptionFive = 5;
        public const int OptionSix = 6;
        public const int OptionSeven = 7;
        public const char AccentChar = 'ä';
        /// <summary>
        /// A relative name, so the log is written to the process's current working directory.
        /// </summary>
        public const string LogFileName = "ZalsaTo.log";//default log file name
        #endregion
    }
}
