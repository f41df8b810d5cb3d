/*
 * Checks the app's input rules and error paths at two levels: static validators, the statement
 * total and the title converter are called directly, while the other tests drive the app through a
 * Phone object that takes text commands and returns what is shown. Several tests read or set
 * Settings.Api, so each Phone starts from whatever key is stored there. The xUnit collection "app"
 * keeps these tests from running in parallel with other tests in that collection.
 */
using GalviZa.Helpers;
using GalviZa.Models;
using GalviZa.Pages;
using Xunit;

namespace GalviZa.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    [Collection("app")]
    public class RuleTests
    {
        /// <summary>
        /// Beside the two accepted numbers, the rejected cases are a changed last digit, twelve
        /// digits, fourteen digits, and a capital letter O in place of a zero.
        /// </summary>
        [Theory]
        [InlineData("8001015009087", true)]
        [InlineData("7506150800083", true)]
        [InlineData("8001015009088", false)]
        [InlineData("800101500908", false)]
        [InlineData("80010150090877", false)]
        [InlineData("80010150O9087", false)]
        public void IdNumberValidator_ChecksLengthDigitsAndCheckDigit(string idNumber, bool valid)
        {
            Assert.Equal(valid, IdNumberValidator.ValidateIdNumber(idNumber));
        }

        /// <summary>
        /// The two inputs differ only in their last digit, and only 0 is accepted, so a total that
        /// is already a multiple of ten must give a check digit of zero rather than ten.
        /// </summary>
        [Fact]
        public void IdNumberValidator_TakesZeroWhenTheTotalIsAMultipleOfTen()
        {
            Assert.True(IdNumberValidator.ValidateIdNumber("8001015009020"));
            Assert.False(IdNumberValidator.ValidateIdNumber("8001015009021"));
        }

        /// <summary>
        /// Nine digits, eleven digits, a +27 prefix and spaces are all rejected, so only ten bare
        /// digits pass.
        /// </summary>
        [Theory]
        [InlineData("0891234567", true)]
        [InlineData("089123456", false)]
        [InlineData("08912345678", false)]
        [InlineData("+27891234567", false)]
        [InlineData("089 123 4567", false)]
        public void ContactNumberValidator_TakesExactlyTenDigits(string number, bool valid)
        {
            Assert.Equal(valid, ContactNumberValidator.ValidateContactNumber(number));
        }

        [Fact]
        public void StatementTotal_IsCountTimesUnitsTimesPrice()
        {
            // The expected 6.84 for 3 × 2 implies a unit price of 1.14, and a zero count gives
            // zero whatever the amount.
            Assert.Equal(6.84m, new Statement { count = "3", ctransaction_amount = "2" }.total);
            Assert.Equal(0m, new Statement { count = "0", ctransaction_amount = "15" }.total);
        }

        [Fact]
        public void TitleToListIndexConverter_MapsTitlesAndIndexesBothWays()
        {
            // Titles map to their position in this list, so "Mr" is 2, and null or an unlisted
            // title gives -1.
            var converter = new TitleToListIndexConverter(new List<string> { "Dr.", "Miss", "Mr", "Mrs." });

            Assert.Equal(2, converter.Convert("Mr", typeof(int), null, null));
            Assert.Equal(-1, converter.Convert(null, typeof(int), null, null));
            Assert.Equal(-1, converter.Convert("Prof.", typeof(int), null, null));
            Assert.Equal("Mrs.", converter.ConvertBack(3, typeof(string), null, null));
        }

        [Fact]
        public void ProfileValidator_ListsEveryMissingRequiredField()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            phone.Tap("row: Profile");
            foreach (var field in new[] { "First Name", "Last Name", "Mobile", "Address 1", "City", "Postal Code" })
            {
                // Each command is built from the field's item number plus one. The assertions
                // below expect a missing-value message for all six fields, so these commands must
                // leave the fields empty.
                phone.Do((phone.Item(field) + 1).ToString());
            }

            var shown = phone.Tap("button \"Update\"");

            Assert.Contains("[Error] GalviZa: Validation Failed:", shown);
            foreach (var message in new[] { "a First Name", "a Last Name", "a Mobile Number", "an Address", "a City", "a Postal Code" })
            {
                Assert.Contains("Please specify " + message, shown);
            }
            // Title is not in the list above, so no message may be shown for it.
            Assert.DoesNotContain("Please specify a Title", shown);
        }

        [Fact]
        public void StartUp_WithNoKey_ShowsTheLoginPage_WhereTheMenuKeyDoesNothing()
        {
            // A default Phone starts as a fresh install with no stored key.
            var phone = new Phone();

            Assert.StartsWith("== Login ==", phone.Page);
            Assert.DoesNotContain("[Error]", phone.Shown);
            Assert.StartsWith("== Login ==", phone.Do("menu"));
        }

        [Fact]
        public void StartUp_WithARejectedKey_ClearsItAndShowsTheLoginPage()
        {
            // The first Phone gives a fresh install. The second passes freshInstall: false so that
            // it keeps the key set in between, and on start-up that key is refused.
            new Phone();
            Settings.Api = "a-key-the-service-never-issued";

            var phone = new Phone(freshInstall: false);

            Assert.Contains("[Error] GalviZa: Invalid API key. Please log in again.", phone.Shown);
            Assert.StartsWith("== Login ==", phone.Page);
            Assert.Equal(string.Empty, Settings.Api);
        }

        [Fact]
        public void LogIn_RefusesMissingFieldsAndWrongPasswords()
        {
            var phone = new Phone();

            // Email is checked before password, and the absence of "Please wait" shows that no
            // request is sent while a field is missing.
            Assert.Contains("[Error] GalviZa: Please enter Email Address", phone.Tap("button \"Login\""));
            phone.Type("entry \"Email Address\"", Phone.Prepaid);
            Assert.Contains("[Error] GalviZa: Please enter Password", phone.Tap("button \"Login\""));
            Assert.DoesNotContain("Please wait", phone.Shown);

            // A refused login leaves no key stored and stays on the login page.
            var shown = phone.LogIn(Phone.Prepaid, "not-the-password");

            Assert.Contains("[Error] GalviZa: Invalid email address or password", shown);
            Assert.StartsWith("== Login ==", phone.Page);
            Assert.Equal(string.Empty, Settings.Api);
        }

        [Fact]
        public void ReportCommand_NeedsBothTheTextAndTheTerms()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            phone.Tap("row: Contact to ID Number Trace");

            // The button is enabled only when the entry holds non-blank text and the switch is
            // off. Whitespace alone counts as blank.
            phone.Tap("switch off");
            Assert.Contains("button \"GalviZa\" (disabled)", phone.Page);
            phone.Type("entry", "   ");
            Assert.Contains("button \"GalviZa\" (disabled)", phone.Page);
            phone.Type("entry", "0821234567");
            Assert.DoesNotContain("(disabled)", phone.Page);
            phone.Tap("switch on");
            Assert.Contains("button \"GalviZa\" (disabled)", phone.Page);
        }

        [Fact]
        public void ContactNumberReport_RefusesAnInvalidNumberWithoutACharge()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            var before = phone.Balance();
            phone.Tap("row: Contact to ID Number Trace");

            // A nine-digit number is refused before any search begins, and the balance is
            // unchanged.
            var shown = phone.RunReport("082123456");

            Assert.Contains("[Error] GalviZa: Invalid Contact Number", shown);
            Assert.DoesNotContain("Searching", shown);
            Assert.Equal(before, phone.Balance());
        }

        [Fact]
        public void SideMenu_SeparatorsDoNothing_AndLogoutCanBeDeclined()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);

            // A separator row leaves the main page in place.
            phone.Tap("row: ---");
            Assert.StartsWith("== GalviZa ==", phone.Page);

            // "No" answers the logout alert, so the key stays stored and the page does not change.
            var shown = phone.Tap("row: Logout", "No");
            Assert.Contains("[Alert] GalviZa: Are you sure you want to logout?", shown);
            Assert.DoesNotContain("Logged out", shown);
            Assert.NotEmpty(Settings.Api);
            Assert.StartsWith("== GalviZa ==", phone.Page);
        }

        [Fact]
        public void WebPages_MatchTheirResultUrlsWithoutTheQueryString()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            phone.Open("Transaction History");

            phone.Tap("button \"Purchase Credits\"");
            // The query string is ignored when matching result URLs. The cancelled URL shows a
            // warning and returns to Transaction History.
            Assert.Contains("[Warning] GalviZa: Purchase Cancelled", phone.Do("go https://www.portal.example/mobile_purchase_cancelled?ref=1"));
            Assert.StartsWith("== Transaction History ==", phone.Page);

            phone.Tap("button \"Purchase Credits\"");
            // The purchase URL itself raises no message and stays on Purchase Credits, while the
            // error URL reports an error and goes back.
            Assert.DoesNotContain("GalviZa:", phone.Do("go https://www.portal.example/mobile_purchase?step=2"));
            Assert.StartsWith("== Purchase Credits ==", phone.Page);
            Assert.Contains("[Error] GalviZa: An error occurred", phone.Do("go https://www.portal.example/mobile_error?code=5"));
            Assert.StartsWith("== Transaction History ==", phone.Page);

            var loggedOut = new Phone();
            loggedOut.Tap("button \"Forgotten Password\"");
            // With the user logged out, reaching the login URL from the reset or register page
            // returns to the login page without a message, whether or not the URL has a query
            // string.
            Assert.DoesNotContain("GalviZa:", loggedOut.Do("go https://www.checkportal.example/login?from=reset"));
            Assert.StartsWith("== Login ==", loggedOut.Page);
            loggedOut.Tap("button \"Register\"");
            loggedOut.Do("go https://www.checkportal.example/login");
            Assert.StartsWith("== Login ==", loggedOut.Page);
        }
    }
}
