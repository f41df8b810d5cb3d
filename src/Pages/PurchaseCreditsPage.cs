/*
 * Hosts a web purchase flow in a WebView and closes itself when the site reaches an outcome page.
 * The starting URL carries the stored API key, escaped, and a null key is sent as empty. Each
 * navigation strips the query string from the current source URL and compares the bare path with
 * three fixed outcome pages. A match shows a toast and pops the page.
 */
using System;
using System.Threading.Tasks;
using RestSharp;
using Xamarin.Forms;
using Toasts.Forms.Plugin.Abstractions;
using Toasts.Forms.Plugin;

namespace GalviZa.Pages
{
	public class PurchaseCreditsPage : ContentPage
	{
		public WebView PurchaseCreditsWebView { get; private set; }

		public PurchaseCreditsPage ()
		{
			Title = "Purchase Credits";

			// Device.OnPlatform gives 20 on iOS and 0 on the other platforms, keeping content
			// below the iOS status bar.
			Padding = new Thickness (0, Device.OnPlatform (20, 0, 0), 0, 0);
			string url = string.Format("https://www.portal.example/mobile_purchase?api_key={0}", Uri.EscapeDataString(Settings.Api ?? string.Empty));
			PurchaseCreditsWebView = new WebView {
				Source = new UrlWebViewSource { Url = url },
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			PurchaseCreditsWebView.Navigated += async (object sender, WebNavigatedEventArgs e) => 
			{
				var webViewUrl = ((UrlWebViewSource)PurchaseCreditsWebView.Source).Url;
				// Example: a thank-you URL ending in ?order=7 is cut at the '?' to its bare path;
				// a URL without '?' is kept whole.
				var cutPosition = webViewUrl.Contains("?") ? webViewUrl.IndexOf('?') : webViewUrl.Length;
				var cleanPath = webViewUrl.Substring(0, cutPosition);

				if (cleanPath == "https://www.portal.example/mobile_thankyou") 
				{
					await DisplayNotificationAndPop(ToastNotificationType.Success, "Purchase Successful");
				}

				if (cleanPath == "https://www.portal.example/mobile_purchase_cancelled") 
				{
					await DisplayNotificationAndPop(ToastNotificationType.Warning, "Purchase Cancelled");
				}

				if (cleanPath == "https://www.portal.example/mobile_error")
				{
					await DisplayNotificationAndPop (ToastNotificationType.Error, "An error occurred");
				}
			};

			Content = PurchaseCreditsWebView;
		}

		/// <summary>
		/// The toast is awaited first, so the page closes back to the one under it only after the
		/// notification call returns.
		/// </summary>
		async Task DisplayNotificationAndPop (ToastNotificationType status, string message)
		{
			await App.ToastService.Notify (status, "GalviZa", message,
				TimeSpan.FromSeconds (3));
			await Navigation.PopAsync ();
		}
	}
}
