/*
 * Accepts only exactly ten digits 0-9: 0891234567 passes, while 089 123 4567 or +27891234567
 * fails.
 */
using System.Text.RegularExpressions;

namespace GalviZa.Helpers
{
    public static class ContactNumberValidator
    {
        public static bool ValidateContactNumber(string contactNumber)
        {
            var regex = new Regex("^[0-9]{10}$");
            return regex.Match(contactNumber).Success;
        }
    }
}
