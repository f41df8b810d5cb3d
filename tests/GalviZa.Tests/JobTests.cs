using System.Diagnostics;
using Xunit;

namespace GalviZa.Tests
{
    /// <summary>
    /// One test for each job of shared/JOBS.md, through the app as the device starts it.
    /// </summary>
    [Collection("app")]
    public class JobTests
    {
        /// <summary>
        /// The report page's number entry, named by its placeholder; when it holds no value, the
        /// text is followed straight by the style in parentheses.
        /// </summary>
        const string IdEntry = "entry \"eg. 5402301234567\"";

        [Fact]
        public void StartUp_WithAnAcceptedKey_ShowsTheRootPage()
        {
            // Logging in stores the API key in this install's settings, which the restart below
            // reuses.
            Phone.LoggedIn(Phone.Prepaid);

            // Keeps the settings folder of the install above, so the app starts on the stored key
            // and, since the service accepts that key, opens the root page rather than the login
            // page.
            var restarted = new Phone(freshInstall: false);

            Assert.StartsWith("== Search History ==", restarted.Page);
            Assert.NotEmpty(Settings.Api);
        }

        [Fact]
        public void StartUp_Offline_KeepsTheKeyAndShowsTheStoredBalance()
        {
            // Logs in first so the child app finds the stored key and profile: ProcessStartInfo
            // starts from this process's environment, which includes that install's XDG_DATA_HOME.
            Phone.LoggedIn(Phone.Prepaid);
            var start = new ProcessStartInfo("dotnet") { ArgumentList = { typeof(GalviZa.Droid.MainActivity).Assembly.Location }, RedirectStandardInput = true, RedirectStandardOutput = true };
            // Points the child app at a loopback port just released by FreeLoopbackUrl, so every
            // service call fails as if the phone were offline.
            start.Environment["GALVIZA_SERVICE_URL"] = ServiceFixture.FreeLoopbackUrl() + "/restapi/";

            using var app = Process.Start(start);
            // Opens the menu to show the stored user and balance, then quits; input is closed
            // because no more commands follow.
            app.StandardInput.Write("menu\nquit\n");
            app.StandardInput.Close();
            // Output is read to the end before waiting for exit, so a full output pipe cannot
            // block the child while the test waits.
            var shown = app.StandardOutput.ReadToEnd();
            app.WaitForExit();

            Assert.Equal(0, app.ExitCode);
            // The failed service call raises this error toast, but the key survives and the menu
            // shows the balance saved at the last login.
            Assert.Contains("[Error] GalviZa: An error occured. Please check your Internet connection", shown);
            Assert.Contains("Welcome, " + Settings.Title + " Nkosi", shown);
            Assert.Contains("Your balance is " + Settings.Credits + " credits.", shown);
            Assert.NotEmpty(Settings.Api);
        }

        [Fact]
        public void LogIn_StoresTheProfileAndShowsTheMenuOfTheBillingType()
        {
            // Shown holds what the login tap printed, including its toast.
            var prepaid = Phone.LoggedIn(Phone.Prepaid);

            Assert.Contains("[Success] GalviZa: Login Successful", prepaid.Shown);
            Assert.Equal("Thabo", Settings.FirstName);
            Assert.Equal("Cape Town", Settings.City);
            Assert.False(Settings.IsPostPaid);
            Assert.Contains("row: Transaction History", prepaid.Page);
            Assert.Contains("row: Purchase Credits", prepaid.Page);
            Assert.DoesNotContain("row: Statement", prepaid.Page);
            // After login the side menu is on display, so the menu key hides it and uncovers the
            // root page.
            Assert.StartsWith("== Search History ==", prepaid.Do("menu"));

            // This is a fresh install, so the settings now hold the post-paid user and the menu
            // shows that user's rows.
            var postPaid = Phone.LoggedIn(Phone.PostPaid);

            Assert.True(Settings.IsPostPaid);
            Assert.Contains("row: Statement", postPaid.Page);
            Assert.DoesNotContain("row: Transaction History", postPaid.Page);
        }

        [Fact]
        public void Register_ThankYouPage_ToastsAndCloses()
        {
            var phone = new Phone();

            // Register opens a web view on the registration page, which the service replacement
            // does not serve; the test moves the view straight to the thank-you URL.
            phone.Tap("button \"Register\"");
            Assert.Contains("web view https://www.checkportal.example/mobile_register", phone.Page);

            var shown = phone.Do("go https://www.checkportal.example/mobile_thankyou?id=7");

            Assert.Contains("[Success] GalviZa: Thank you for registering", shown);
            Assert.StartsWith("== Login ==", phone.Page);
        }

        [Fact]
        public void ForgottenPassword_ThankYouPage_ToastsAndCloses()
        {
            var phone = new Phone();

            phone.Tap("button \"Forgotten Password\"");
            // As with registration, only the thank-you URL the web view reaches matters, not the
            // page before it.
            var shown = phone.Do("go https://www.checkportal.example/mobile_thankyou?sent=1");

            Assert.Contains("[Success] GalviZa: Please check your email for further instructions", shown);
            Assert.StartsWith("== Login ==", phone.Page);
        }

        [Fact]
        public void SideMenu_OpensOnceWithTheUserAndBalance_AndOpensTheTappedPage()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);

            // Right after login the side menu is open, headed by the user's title and surname and
            // by the balance.
            Assert.StartsWith("== GalviZa ==", phone.Page);
            Assert.Contains("Welcome, Mr Nkosi", phone.Page);
            Assert.Matches(@"Your balance is \d+ credits\.", phone.Page);

            phone.Tap("row: Profile");
            Assert.StartsWith("== Update Profile ==", phone.Page);

            // A restart on the same install opens the root page rather than the menu, so the menu
            // opens by itself only once, after login.
            Assert.StartsWith("== Search History ==", new Phone(freshInstall: false).Page);
        }

        [Fact]
        public void MenuKey_TogglesTheMenuOnScreen()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);

            // The menu is open after login, so the first press closes it and the second opens it
            // again.
            Assert.StartsWith("== Search History ==", phone.Do("menu"));
            Assert.StartsWith("== GalviZa ==", phone.Do("menu"));
        }

        [Fact]
        public void BackKey_WarnsOnTheRootPage_AndPopsDeeperPages()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            // Closes the menu so that the back key acts on the root page.
            phone.Do("menu");

            var shown = phone.Do("back");
            Assert.Contains("[Warning] Leave GalviZa App?: Press 'back' again to exit", shown);
            Assert.StartsWith("== Search History ==", phone.Page);

            // Profile is pushed above the root page, so back pops it without the warning.
            phone.Open("Profile");
            shown = phone.Do("back");
            Assert.DoesNotContain("Press 'back'", shown);
            Assert.StartsWith("== Search History ==", phone.Page);
        }

        [Fact]
        public void LogOut_ClearsTheStoredUserAndShowsTheLoginPage()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);

            // Yes answers the logout confirmation alert, whose text appears in the output.
            var shown = phone.Open("Logout", "Yes");

            Assert.Contains("[Alert] GalviZa: Are you sure you want to logout?", shown);
            Assert.Contains("[Success] GalviZa: Successfully Logged out!", shown);
            Assert.StartsWith("== Login ==", phone.Page);
            // Logging out blanks the stored key and the profile fields.
            Assert.Equal(string.Empty, Settings.Api);
            Assert.Equal(string.Empty, Settings.FirstName);
            Assert.Equal(string.Empty, Settings.PostalCode);
        }

        [Fact]
        public void SearchHistory_ListsTheSearchesAndOpensTheChosenReport()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            // Runs one Tiny Trace and answers No to viewing it, so a search row exists without a
            // PDF being opened.
            phone.Open("Tiny Trace Report");
            phone.RunReport("8001015009087", "No");

            phone.Open("Search History");
            Assert.Matches(@"row: Tiny Trace Report \| 8001015009087 \| \d{4}-\d\d-\d\d", phone.Page);
            // Yes answers the fetch alert, after which the app opens the report's PDF URL.
            var shown = phone.Tap("row: Tiny Trace Report", "Yes");

            Assert.Contains("[Alert] GalviZa: Fetch Report for Tiny Trace Report - 8001015009087?", shown);
            // The document name is report, user id and transaction number, and that number counts
            // every report run so far by all tests: with four earlier runs it would be
            // tinytrace_1_5.pdf, hence any digits.
            Assert.Matches(@"Opening https://www\.reportportal\.example/assets/pdf_docs/tinytrace_1_\d+\.pdf", shown);
        }

        [Fact]
        public void IdVerification_ChecksTheNumber_RunsTheReport_AndRefreshesTheBalance()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            // The balance is read from the menu header; other tests spend this user's credits too,
            // so only the difference is checked.
            var before = int.Parse(phone.Balance());
            phone.Tap("row: RSA ID Verification Report");
            // The report button stays disabled until the switch is turned on, which RunReport does
            // before tapping the button.
            Assert.Contains("button \"GalviZa\" (disabled)", phone.Page);

            // This number differs from the accepted one below only in its last digit; the app
            // refuses it, and the balance check at the end shows nothing was charged.
            Assert.Contains("[Error] GalviZa: Invalid ID Number", phone.RunReport("8001015009088"));

            var shown = phone.RunReport("8001015009087");

            Assert.Contains("[Success] GalviZa: RSA ID Verification Report created", shown);
            Assert.Contains("[Alert] GalviZa: Would you like to view the Report?", shown);
            Assert.Matches(@"Opening https://www\.idreports\.example/assets/pdf_docs/idverify_1_\d+\.pdf", shown);
            // After the report the entry is empty again and the switch is off, ready for the next
            // number.
            Assert.Contains(IdEntry + ":   (", phone.Page);
            Assert.Contains("switch off", phone.Page);
            // The service charges a prepaid user 3 credits for an ID verification.
            Assert.Equal(before - 3, int.Parse(phone.Balance()));
        }

        /// <summary>
        /// Each row gives the menu row, the value to search, the credits the service charges for
        /// that report and the start of the PDF URL; the transaction number that follows the user
        /// id depends on earlier tests.
        /// </summary>
        [Theory]
        [InlineData("Contact to ID Number Trace", "0821234567", 5, "https://www.idreports.example/assets/pdf_docs/contacttoid_1_")]
        [InlineData("Tiny Trace Report", "8001015009087", 5, "https://www.reportportal.example/assets/pdf_docs/tinytrace_1_")]
        [InlineData("Consumer Trace Report", "5402301234566", 9, "https://www.checkportal.example/assets/pdf_docs/consumertrace_1_")]
        [InlineData("Super Trace Report", "7506150800083", 15, "https://www.reportportal.example/assets/pdf_docs/supertrace_1_")]
        public void TraceReports_ChargeTheirCostAndOpenTheReport(string report, string value, int cost, string pdf)
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            var before = int.Parse(phone.Balance());
            phone.Tap("row: " + report);

            // RunReport answers Yes by default, so the PDF is opened.
            var shown = phone.RunReport(value);

            Assert.Contains("[Success] GalviZa: " + report + " created", shown);
            Assert.Contains("Opening " + pdf, shown);
            Assert.Contains("switch off", phone.Page);
            Assert.Equal(before - cost, int.Parse(phone.Balance()));
        }

        [Fact]
        public void ReportHelp_HeaderTap_ToastsTheHelpText()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            phone.Tap("row: Super Trace Report");

            // Tapping the header's (tap here) item shows the report's help, including its price,
            // as an Info toast.
            var shown = phone.Tap("(tap here)");

            Assert.Contains("[Info] Help: The Super Trace search report", shown);
            Assert.Contains("This service costs 15 Credits per Request Sent", shown);
        }

        [Fact]
        public void TermsAndConditions_LabelTap_OpensTheTermsPage()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            phone.Tap("row: Consumer Trace Report");

            phone.Tap("Terms & Conditions");

            Assert.StartsWith("== Terms and Conditions ==", phone.Page);
            Assert.Contains("web view http://www.reportportal.example/mobile_terms", phone.Page);
        }

        [Fact]
        public void Profile_IsFilledFromTheService_ValidatedAndSent()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            phone.Tap("row: Profile");
            // The title picker and the mobile entry start filled from the profile the service
            // returned at login, and the mobile number is also stored in the settings.
            Assert.Contains("[Mr]", phone.Page);
            Assert.Contains("entry \"\": 0821234567", phone.Page);
            Assert.Equal("0821234567", Settings.Mobile);

            // Item gives the number of the Mobile label, and the entry comes right after it; a
            // number with no value blanks that entry.
            phone.Do((phone.Item("Mobile") + 1).ToString());
            var shown = phone.Tap("button \"Update\"");
            Assert.Contains("[Error] GalviZa: Validation Failed:\nPlease specify a Mobile Number", shown);
            // Only blank fields are named, and the city is still filled.
            Assert.DoesNotContain("Please specify a City", shown);

            // Refills the mobile number, changes the suburb and picks another title, then sends
            // the profile.
            phone.Do(phone.Item("Mobile") + 1 + " 0821234567");
            phone.Do(phone.Item("Suburb") + 1 + " Tamboerskloof");
            phone.Type("picker", "Dr.");
            shown = phone.Tap("button \"Update\"");
            Assert.Contains("[Success] GalviZa: Profile updated successfully", shown);

            // Reopening the profile and the menu shows the suburb and title that the service kept.
            phone.Open("Profile");
            Assert.Contains("entry \"\": Tamboerskloof", phone.Page);
            Assert.Contains("Welcome, Dr. Nkosi", phone.Do("menu"));
            // Puts the title back to Mr, because the service keeps this user's profile for the
            // rest of the run and other tests expect Welcome, Mr Nkosi.
            phone.Open("Profile");
            phone.Type("picker", "Mr");
            phone.Tap("button \"Update\"");
        }

        [Fact]
        public void TransactionHistory_ListsTheTransactionsAndReachesPurchaseCredits()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            phone.Tap("row: Consumer Trace Report");
            // Ensures the history holds a Consumer Trace row, whose amount is its cost of 9
            // credits.
            phone.RunReport("8001015009087", "No");

            phone.Open("Transaction History");
            Assert.Matches(@"row: Consumer Trace Report \| 8001015009087 \| 9 \| \d{4}-\d\d-\d\d", phone.Page);

            phone.Tap("button \"Purchase Credits\"");
            Assert.StartsWith("== Purchase Credits ==", phone.Page);
        }

        [Fact]
        public void PurchaseCredits_CarriesTheKey_AndClosesOnTheThankYouPage()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            phone.Open("Purchase Credits");
            // The purchase page receives the stored API key in its query string.
            Assert.Contains("web view https://www.portal.example/mobile_purchase?api_key=" + Settings.Api, phone.Page);

            // Reaching the thank-you URL ends the purchase and returns to the root page.
            var shown = phone.Do("go https://www.portal.example/mobile_thankyou?ref=12");

            Assert.Contains("[Success] GalviZa: Purchase Successful", shown);
            Assert.StartsWith("== Search History ==", phone.Page);
        }

        [Fact]
        public void Statement_TotalsThisMonthPerApplication()
        {
            // For the post-paid user the balance is the amount owed this month rather than the
            // credits left.
            var phone = Phone.LoggedIn(Phone.PostPaid);
            phone.Tap("row: RSA ID Verification Report");
            phone.RunReport("8001015009087", "No");
            // A second ID verification; each is charged 3 units, and no other test runs reports
            // for this user.
            phone.RunReport("5402301234566", "No");

            // Two reports of 3 units make 6 units, and 6 × 1.14 Rand per unit is 6.84, shown with
            // two decimals.
            Assert.Equal("6.84", phone.Balance());
            phone.Tap("row: Statement");

            // The statement title uses the current month's name, formatted in the current culture.
            Assert.Contains("Statement for " + DateTime.Now.ToString("MMMM"), phone.Page);
            // Both reports share the same application and amount, so the statement groups them
            // into one row with a quantity of 2.
            Assert.Contains("row: RSA ID Verification Report | Qty 2 | Credit Unit 3 | R 6.84", phone.Page);
        }

        [Fact]
        public void AdobeReaderNotice_IsShownOnceAfterInstall()
        {
            var phone = Phone.LoggedIn(Phone.Prepaid);
            // The notice comes with the first start of a fresh install.
            Assert.Contains("[Info] GalviZa: This App works best with Adobe PDF Reader.", phone.Shown);

            // A restart on the same install does not repeat the notice.
            var restarted = new Phone(freshInstall: false);
            Assert.DoesNotContain("Adobe", restarted.Shown);
        }

        [Fact]
        public void Renderers_StyleEntriesPickersAndLists()
        {
            var phone = new Phone();
            // The login entry is drawn with the custom grey background and white text.
            Assert.Contains("entry \"Email Address\":   (background #CCCCCC, text #FFFFFF)", phone.Page);

            // Logs in on this Phone rather than through LoggedIn, so the style checks before and
            // after login run on one install.
            phone.LogIn(Phone.Prepaid, "prepaid123");
            // The menu list is drawn with no selection highlight.
            Assert.Contains("list  (selection highlight alpha 0):", phone.Page);

            phone.Tap("row: Profile");
            // The picker lists the titles with the selected one in brackets, in the same colours
            // as the entries.
            Assert.Contains("picker: Dr. | Miss | [Mr] | Mrs.  (background #CCCCCC, text #FFFFFF)", phone.Page);
        }
    }
}
