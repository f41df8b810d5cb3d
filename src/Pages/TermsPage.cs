/*
 * Full-page web view that loads the terms and conditions from a fixed address, under the title
 * Terms and Conditions.
 */
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public class TermsPage : ContentPage
    {
        public TermsPage()
        {
            Title = "Terms and Conditions";
            // The top padding is 20 on iOS and 0 on Android and Windows Phone.
            Padding = new Thickness(0, Device.OnPlatform(20, 0, 0), 0, 0);

            var webView = new WebView
            {
                Source = new UrlWebViewSource
                {
                    Url = "http://www.reportportal.example/mobile_terms"
                },
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            Content = webView;
        }
    }
}
