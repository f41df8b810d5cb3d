/*
 * Runs sign-up inside a web view pointed at the portal's mobile registration page, and closes this
 * modal page according to where the web view lands. After each navigation the query string is cut
 * from the current URL and the rest is compared with two fixed addresses. The thank-you page shows
 * a three-second success toast and then pops the modal; the login page pops it at once.
 */
using System.Threading.Tasks;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public class RegistrationPage : ContentPage
    {
        public RegistrationPage()
        {
            Title = "Register";
            // Device.OnPlatform(20, 0, 0) gives a top padding of 20 on iOS only and 0 on Android
            // and Windows Phone.
            Padding = new Thickness(0, Device.OnPlatform(20, 0, 0), 0, 0);

            RegistrationWebView = new WebView
            {
                Source = new UrlWebViewSource { Url = "https://www.checkportal.example/mobile_register" },
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            RegistrationWebView.Navigated += async (sender, e) =>
            {
                // The URL is read from the web view's Source, not from the event arguments, and
                // the cast throws if Source is anything but a UrlWebViewSource.
                var webViewUrl = ((UrlWebViewSource)RegistrationWebView.Source).Url;
                // Everything from the first '?' is dropped, so a URL ending in mobile_thankyou?x=1
                // compares as one ending in mobile_thankyou. A URL without '?' is kept whole.
                var url = webViewUrl.Substring(0, webViewUrl.Contains("?") ? webViewUrl.IndexOf('?') : webViewUrl.Length);
                // Reaching the thank-you page means the account was created.
                if (url == "https://www.checkportal.example/mobile_thankyou")
                {
                    await DisplayNotificationAndPop(ToastNotificationType.Success, "Thank you for registering. Please check your email to activate your account");
                }
                // Landing on the site's login page means the user went back to sign in.
                if (url == "https://www.checkportal.example/login")
                {
                    await Navigation.PopModalAsync();
                }
            };

            Content = RegistrationWebView;
        }

        private async Task DisplayNotificationAndPop(ToastNotificationType status, string message)
        {
            await App.ToastService.Notify(status, "GalviZa", message, System.TimeSpan.FromSeconds(3));
            await Navigation.PopModalAsync();
        }

        public WebView RegistrationWebView { get; set; }
    }
}
