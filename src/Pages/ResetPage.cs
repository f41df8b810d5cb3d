/*
 * Shows the portal's password-reset web form as a modal page and checks each completed navigation
 * to decide when to close. The Navigated handler strips any query string from the current URL and
 * compares the rest with two fixed addresses. Reaching the thank-you page shows a success toast
 * and then pops the modal, while reaching the login page pops it at once.
 */
using System.Threading.Tasks;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public class ResetPage : ContentPage
    {
        public ResetPage()
        {
            Title = "Forgotten Password";
            // Only the first platform argument, iOS, gets a 20-unit top inset.
            Padding = new Thickness(0, Device.OnPlatform(20, 0, 0), 0, 0);

            ResetWebView = new WebView
            {
                Source = new UrlWebViewSource { Url = "https://www.checkportal.example/mobile_reset_password" },
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            ResetWebView.Navigated += async (sender, e) =>
            {
                var webViewUrl = ((UrlWebViewSource)ResetWebView.Source).Url;
                // Everything from the first '?' onward is dropped so that query parameters don't
                // defeat the exact comparisons below.
                var url = webViewUrl.Substring(0, webViewUrl.Contains("?") ? webViewUrl.IndexOf('?') : webViewUrl.Length);
                if (url == "https://www.checkportal.example/mobile_thankyou")
                {
                    await DisplayNotificationAndPop(ToastNotificationType.Success, "Please check your email for further instructions");
                }
                if (url == "https://www.checkportal.example/login")
                {
                    await Navigation.PopModalAsync();
                }


            };

            Content = ResetWebView;
        }

        private async Task DisplayNotificationAndPop(ToastNotificationType status, string message)
        {
            await App.ToastService.Notify(status, "GalviZa", message, System.TimeSpan.FromSeconds(3));
            await Navigation.PopModalAsync();
        }

        public WebView ResetWebView { get; set; }
    }
}
