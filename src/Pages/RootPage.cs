/*
 * Drives the app once the user is logged in. It joins the menu drawer to a navigation stack that
 * starts at search history. Menu selections either push a new page onto that stack or confirm and
 * perform logout. Back presses on the first page need a second press within two seconds to exit.
 * Opening the drawer refreshes the header through the registered refresh service.
 */
using System;
using System.Text;
using GalviZa.Models;
using GalviZa.Parts;
using GalviZa.Services.Interfaces;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Threading;
using Toasts.Forms.Plugin.Abstractions;

namespace GalviZa.Pages
{
    public class RootPage : MasterDetailPage, IDisplayAndroidMenuService
    {
        /// <summary>
        /// Static and shared with WaitTwoSeconds, which resets it on a background thread.
        /// </summary>
        private static int BackPressedCount;

        readonly MenuPage menuPage;

        public RootPage()
        {
            menuPage = new MenuPage();
            menuPage.Menu.ItemSelected += (sender, e) => NavigateTo(e.SelectedItem as MenuEntry);

            Master = menuPage;

            Detail = new NavigationPage(new SearchHistoryPage())
                {
                    BarBackgroundColor = Color.FromHex("0074cc")
                };

            // Lets other pages push onto this detail stack through App.Navigation instead of their
            // own navigation.
            App.Navigation = Detail.Navigation;

            // This happens only once
            if (!Settings.HasUserLearntNavMenu)
            {
                // Opens the drawer once on first use and stores the flag, so later launches start
                // closed.
                Settings.HasUserLearntNavMenu = IsPresented = true;
            }

            // Shows only once after app has been installed
            if (!Settings.HasUserBeenInformedAboutAdobeReader)
            {
                var notice = new StringBuilder("This App works best with Adobe PDF Reader. ");
                notice.AppendLine("Please search for 'adobe pdf' in the Play Store");

                App.ToastService.Notify(
                ToastNotificationType.Info,
                "GalviZa",
                notice.ToString(),
                TimeSpan.FromSeconds(120));

                Settings.HasUserBeenInformedAboutAdobeReader = true;
            }

            IsPresentedChanged += (sender, args) =>
                {
                    if (IsPresented)
                    {
                        // Relies on the service that MenuHeaderPart registered while menuPage was
                        // built, so the header shows current user and credit values each time the
                        // drawer opens.
                        App.RefreshPropertiesService.RefreshProperties();
                    }
                };
        }

        protected override bool OnBackButtonPressed()
        {
            BackPressedCount++;

            int navigationStackCount = Detail.Navigation.NavigationStack.Count;

            // Example: the first back press on the root page makes the count 1, shows the toast
            // and returns true, which keeps the app open. A second press within two seconds makes
            // the count 2, falls through, resets it and lets the base handler exit. After two
            // seconds WaitTwoSeconds resets the count to 0, so the next press warns again.
            if (navigationStackCount == 1 && BackPressedCount == 1)
            {
                App.ToastService.Notify(
                    ToastNotificationType.Warning,
                    "Leave GalviZa App?",
                    "Press 'back' again to exit",
                    TimeSpan.FromSeconds(2));

                new Task(WaitTwoSeconds).Start();

                return BackPressedCount <= 2 || base.OnBackButtonPressed();
            }

            // Any press on a deeper page, or a second press in time, resets the count and uses the
            // default back behaviour.
            BackPressedCount = 0;

            return base.OnBackButtonPressed();
        }

        static void WaitTwoSeconds()
        {
            // The sleep matches the 2-second toast; after it the exit confirmation expires.
            Thread.Sleep(2000);

            BackPressedCount = 0;
        }

        public void DisplayMenu()
        {
            IsPresented = !IsPresented;
        }

        async void NavigateTo(MenuEntry menuEntry)
        {
            // Clearing first lets the same entry be chosen again. It also raises ItemSelected once
            // more with a null item, which the null check below ignores.
            menuPage.Menu.SelectedItem = null;

            if (menuEntry != null)
            {
                var displayPage = menuEntry.TargetType;

                // Separator entries have no TargetType and stop here.
                if (displayPage != null)
                {
                    if (menuEntry.Title == "Logout")
                    {
                        if (await DisplayAlert("GalviZa", "Are you sure you want to logout?", "Yes", "No"))
                        {
                            Settings.Api = string.Empty;
                            Settings.IsPostPaid = false;
                            Settings.Title = string.Empty;
                            Settings.FirstName = string.Empty;
                            Settings.LastName = string.Empty;
                            Settings.HomeTelephone = string.Empty;
                            Settings.WorkTelephone = string.Empty;
                            Settings.Mobile = string.Empty;
                            Settings.Address1 = string.Empty;
                            Settings.Address2 = string.Empty;
                            Settings.Suburb = string.Empty;
                            Settings.City = string.Empty;
                            Settings.PostalCode = string.Empty;

                            // Replacing MainPage discards this RootPage and its navigation stack.
                            // The settings are cleared before this, so the login state is gone
                            // when the new page appears.
                            Application.Current.MainPage = new LoginPage();

                            await App.ToastService.Notify(
                                    ToastNotificationType.Success,
                                    "GalviZa",
                                    "Successfully Logged out!",
                                    TimeSpan.FromSeconds(3));
                        }
                    }
                    else
                    {
                        var page = (Page)Activator.CreateInstance(displayPage);

                        // Each selection pushes a new page instance, even when that page is
                        // already on the stack.
                        await Detail.Navigation.PushAsync(page);

                        IsPresented = false;
                    }
                }
            }
        }
    }
}
