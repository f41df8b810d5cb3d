/*
 * Drives the sign-in screen. It checks that email and password are filled in, then calls the login
 * service. On success it copies the returned API key and profile fields into Settings and replaces
 * the app's main page with RootPage. The register and reset commands push their pages modally on
 * top of the page given to the constructor. Every failure path shows a toast and leaves the user
 * on the login page.
 */
using System;
using System.Windows.Input;
using Toasts.Forms.Plugin.Abstractions;
using GalviZa.Pages;
using GalviZa.Services;
using Xamarin.Forms;

namespace GalviZa.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        private string _Email = string.Empty;
        private string _Password = string.Empty;

        public LoginViewModel(Page page)
        {
            Page = page;
            //initialize the commands for the view model
            LoginCommand = new Command(OnLoginCommandExecute);
            RegisterCommand = new Command(OnRegisterCommandExecute);
            ResetCommand = new Command(OnResetCommandExecute);
        }

        public Page Page { get; set; }

        public ICommand LoginCommand { get; set; }

        public ICommand RegisterCommand { get; set; }

        public ICommand ResetCommand { get; set; }

        public string Email
        {
            get { return _Email; }
            set
            {
                _Email = value;
                //Fire off the change event to refresh the display of the control
                ((Command)LoginCommand).ChangeCanExecute();
                OnPropertyChanged("Email");
            }
        }

        public string Password
        {
            get{ return _Password; }
            set
            {
                _Password = value;
                //Fire off the change event to refresh the display of the control
                ((Command)LoginCommand).ChangeCanExecute();
                OnPropertyChanged("Password");
            }
        }

        private async void OnLoginCommandExecute()
        {
            // Blank or whitespace-only fields stop the login before any service call, with email
            // checked first.
            if (string.IsNullOrWhiteSpace(Email))
            {
                App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "Please enter Email Address", TimeSpan.FromSeconds(3));
                return;
            }
            if (string.IsNullOrWhiteSpace(Password))
            {
                App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "Please enter Password", TimeSpan.FromSeconds(3));
                return;
            }

            await App.ToastService.Notify(ToastNotificationType.Info, "GalviZa", "Please wait...", TimeSpan.FromSeconds(2));

            // A null result is treated as a communication failure. Otherwise the server's status
            // field decides between error and success.
            var response = GalviZaServices.Login(Email, Password);
            if(response == null)
            {
                App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "A communication error occured. Please check your Internet connection.", TimeSpan.FromSeconds(3));
                return;
            }

            if(response.SystemInfo.status == "error")
            {
                App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", response.SystemInfo.message, TimeSpan.FromSeconds(3));
                return;
            }

            App.ToastService.Notify(ToastNotificationType.Success, "GalviZa", response.SystemInfo.message, TimeSpan.FromSeconds(1));

            var user = response.UserInfo;

            // The API key and user profile are stored in Settings before the history fetch and the
            // page switch below.
            Settings.Api = response.SecureInfo.API_KEY;
            // Postpaid is true only when the field is exactly the string "1". Any other value,
            // including null, gives false.
            Settings.IsPostPaid = user.user_postpaid == "1";
            Settings.Title = user.user_title;
            Settings.FirstName = user.user_firstname;
            Settings.LastName = user.user_lastname;
            Settings.HomeTelephone = user.user_homenumber;
            Settings.WorkTelephone = user.user_worknumber;
            Settings.Mobile = user.user_mobilenumber;
            Settings.Address1 = user.user_address1;
            Settings.Address2 = user.user_address2;
            Settings.Suburb = user.user_suburb;
            Settings.City = user.user_city;
            Settings.PostalCode = user.user_postalcode;
            GalviZaServices.GetSearchHistory();

            // Replacing MainPage instead of pushing a page leaves the login page off the new
            // navigation stack.
            Application.Current.MainPage = new RootPage();
        }

        protected async void OnRegisterCommandExecute()
        {
            await Page.Navigation.PushModalAsync(new RegistrationPage());
        }

        protected async void OnResetCommandExecute()
        {
            // The reset page pops itself once the web form reaches its thank-you or login address.
            await Page.Navigation.PushModalAsync(new ResetPage());
        }
    }
}
