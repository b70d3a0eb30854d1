using System;
using Selmetra;

namespace Example
{
    /// <summary>
    /// Prints the user's decimal separator, then each argument as MakeValueInternational reads it.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Console.WriteLine("Decimal separator: \"" + CommonFunctions.DecimalSeparator() + "\"");
            foreach (string numberText in args)
            {
                Console.WriteLine("MakeValueInternational(\"" + numberText + "\") = " + CommonFunctions.MakeValueInternational(numberText));
            }
        }
    }
}
