/*
 * Decides the first screen at launch. If saved settings hold an API value, it checks that login
 * with the server while the constructor runs. On an error status, or if the check throws, it
 * clears that value, which logs the user out before the first page is chosen. It also exposes
 * shared services and the detail navigation for other code to use.
 */
using System;
using GalviZa.Pages;
using GalviZa.ViewModels;
using GalviZa.Services;
using Xamarin.Forms;
using GalviZa.Services.Interfaces;
using GalviZa.Models;
using Toasts.Forms.Plugin.Abstractions;

namespace GalviZa
{
    public class App : Application
    {
        public App()
        {
            // Only a stored login is checked; with no API value the app goes straight to the login
            // page.
            if (IsUserLoggedIn)
            {
                try
                {
                    AuthenticationRootObject authenticationRootObject = GalviZaServices.AuthenticationCheck();

                    // A null result only shows a toast and keeps the stored login, so the user
                    // still reaches the root page offline.
                    if (authenticationRootObject == null)
                    {
                        ToastService.Notify(
                            ToastNotificationType.Error,
                            "GalviZa",
                            "An error occured. Please check your Internet connection",
                            TimeSpan.FromSeconds(3));
                    }
                    else if (authenticationRootObject.SystemInfo.status == "error")
                    {
                        ToastService.Notify(
                            ToastNotificationType.Error,
                            "GalviZa",
                            authenticationRootObject.SystemInfo.message,
                            TimeSpan.FromSeconds(3));

                        // Clearing the API value makes IsUserLoggedIn false, so the check further
                        // down picks the login page.
                        Settings.Api = string.Empty;
                    }
                }
                catch (Exception)
                {
                    Settings.Api = string.Empty;
                }
            }

            // IsUserLoggedIn is read again here rather than reusing the first result, because the
            // check above may have cleared the login.
            MainPage = IsUserLoggedIn ? new RootPage() : new LoginPage();
        }

        public static IToastNotificator ToastService
        {
            get { return DependencyService.Get<IToastNotificator>(); }
        }

        /// <summary>
        /// The main page when it is a RootPage, so the Android Menu key toggles the root page on
        /// screen; null on the login page.
        /// </summary>
        public static IDisplayAndroidMenuService DisplayAndroidMenuService
        {
            get { return Current.MainPage as IDisplayAndroidMenuService; }
        }

        public static IRefreshPropertiesService RefreshPropertiesService
        {
            get { return DependencyService.Get<IRefreshPropertiesService>(); }
        }

        public static bool IsUserLoggedIn
        {
            get { return !String.IsNullOrWhiteSpace(Settings.Api); }
        }

        /// <summary>
        /// RootPage sets this to its detail page's navigation; it stays null while the login page
        /// is shown.
        /// </summary>
        public static INavigation Navigation { get; set; }
    }
}
