/*
 * Checks that a string is exactly thirteen decimal digits and that its last digit matches a check
 * digit computed from the first twelve. ValidateIdNumber does the format test and then compares
 * the final digit with the result of CalcGetControlDigit. The helper returns -1 when parsing
 * fails, and -1 never equals a single digit, so such input is rejected.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace GalviZa.Helpers
{
    public static class IdNumberValidator
    {
        public static bool ValidateIdNumber(string idNumber)
        {
            bool idNumberIsValid = false;

            var pattern = new Regex("^[0-9]{13}$");
            if (pattern.Match(idNumber).Success)
            {
                //Confirm Control digit
                int testControlDigit = int.Parse(idNumber.Last().ToString());

                int calcControlDigit = CalcGetControlDigit(idNumber);

                idNumberIsValid = testControlDigit == calcControlDigit;
            }

            return idNumberIsValid;
        }

        private static int CalcGetControlDigit(string idNumber)
        {
            int result = -1;

            try
            {
                // Digits at even indices 0, 2, …, 10 are summed directly. For example, with
                // 123456789012 the sum is 1+3+5+7+9+1 = 26.
                int iSumOdd = 0;
                for (var i = 0; i < 6; i++)
                {
                    iSumOdd += int.Parse(idNumber[2 * i].ToString());
                }

                int iSumEven = 0;
                for (int i = 0; i < 6; i++)
                {
                    // Digits at odd indices 1 through 11 are joined into one six-digit number. In
                    // the example this gives 246802, doubled to 493604, whose digit sum is 26. The
                    // total is 52, so the check digit is 10-2 = 8.
                    iSumEven = (iSumEven * 10) + int.Parse(idNumber[(2 * i) + 1].ToString());
                }

                iSumEven *= 2;

                int iSumEvenTotal = 0;
                do
                {
                    iSumEvenTotal += iSumEven % 10;
                    iSumEven /= 10;
                }
                while (iSumEven > 0);

                iSumEvenTotal += iSumOdd;

                result = 10 - (iSumEvenTotal % 10);

                // A total that is a multiple of 10 yields 10, which becomes check digit 0.
                if (result == 10) result = 0;
            }
            catch { }

            return result;
        }
    }
}
