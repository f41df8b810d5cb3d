/*
 * Holds the editable profile fields for the profile page, loads them from GalviZaServices when
 * constructed, and sends them back when the update command runs. Loading copies each field from
 * the service's UserInfo into both the bindable property and Settings, so Settings keeps the last
 * values read from the service. Every property setter raises a change notification so two-way
 * bound controls follow the model. The update command validates the model with ProfileValidator,
 * packs the fields into a name-keyed dictionary for GalviZaServices.UpdateProfile, and reports
 * each outcome through a toast.
 */
using System.Windows.Input;
using FluentValidation;
using System.Text;
using Toasts.Forms.Plugin.Abstractions;
using GalviZa.Helpers;
using GalviZa.Services;
using Xamarin.Forms;
using System.Collections.Generic;

namespace GalviZa.ViewModels
{
    public class UserProfileViewModel : ViewModelBase
    {
        #region constructor
        /// <summary>
        /// Loading runs before the command is created. On the success path GetUserInfo reaches no
        /// await, so all properties are filled before the constructor returns. On either error path
        /// the method yields at the toast, and the properties stay null.
        /// </summary>
        public UserProfileViewModel()
        {
            GetUserInfo();
            UpdateProfileCommand = new Command(OnUpdateProfileExecute);
        }
        #endregion

        /// <summary>
        /// The method is async void so it can be called from the constructor, and the constructor
        /// cannot observe its exceptions. The service call itself is not awaited and returns its
        /// result directly.
        /// </summary>
        private async void GetUserInfo()
        {
            var rootObject = GalviZaServices.GetUserInfo();
            // A null result is treated as a communication failure. A non-null result whose
            // SystemInfo.status is "error" shows the server's message instead. Both paths leave
            // the properties and Settings unchanged.
            if (rootObject != null)
            {
                if (rootObject.SystemInfo.status == "error")
                {
                    await
                        App.ToastService.Notify(ToastNotificationType.Error, "GalviZa",
                            rootObject.SystemInfo.message,
                            System.TimeSpan.FromSeconds(3), null);
                    return;
                }

                // Each chained assignment writes the service value to Settings first and then
                // assigns the same value to the property, which raises its change notification.
                // For example, a user_title of "Mrs." becomes both Title and Settings.Title, and
                // the picker then shows index 3.
                Title = Settings.Title = rootObject.UserInfo.user_title;
                FirstName = Settings.FirstName = rootObject.UserInfo.user_firstname;
                LastName = Settings.LastName = rootObject.UserInfo.user_lastname;
                HomeTelephone = Settings.HomeTelephone = rootObject.UserInfo.user_homenumber;
                WorkTelephone = Settings.WorkTelephone = rootObject.UserInfo.user_worknumber;
                Mobile = Settings.Mobile = rootObject.UserInfo.user_mobilenumber;
                Address1 = Settings.Address1 = rootObject.UserInfo.user_address1;
                Address2 = Settings.Address2 = rootObject.UserInfo.user_address2;
                Suburb = Settings.Suburb = rootObject.UserInfo.user_suburb;
                City = Settings.City = rootObject.UserInfo.user_city;
                PostalCode = Settings.PostalCode = rootObject.UserInfo.user_postalcode;
            }
            else
            {
                await
                    App.ToastService.Notify(ToastNotificationType.Error, "GalviZa",
                        "A communication error occured. Please check your Internet connection.",
                        System.TimeSpan.FromSeconds(3), null);
            }
        }



        #region Properties

        /// <summary>
        /// Gets or sets the update profile button command.
        /// </summary>
        /// <value>The update profile button command.</value>
        public ICommand UpdateProfileCommand { get; set; }

        /// <summary>
        /// The backing fields start as null and stay null when loading fails, in which case the
        /// title picker shows no selection.
        /// </summary>
        string _Title;
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return _Title; }
            // The setter raises the notification on every assignment, even when the value is
            // unchanged. The string passed must match the property name for bindings to refresh,
            // and the properties below follow the same pattern.
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }

        string _FirstName;
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName
        {
            get { return _FirstName; }
            set
            {
                _FirstName = value;
                OnPropertyChanged("FirstName");
            }
        }

        string _LastName;
        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName
        {
            get { return _LastName; }
            set
            {
                _LastName = value;
                OnPropertyChanged("LastName");
            }
        }

        string _HomeTelephone;
        /// <summary>
        /// Gets or sets the home telephone.
        /// </summary>
        /// <value>The home telephone.</value>
        public string HomeTelephone
        {
            get { return _HomeTelephone; }
            set
            {
                _HomeTelephone = value;
                OnPropertyChanged("HomeTelephone");
            }
        }

        string _WorkTelephone;
        /// <summary>
        /// Gets or sets the work telephone.
        /// </summary>
        /// <value>The work telephone.</value>
        public string WorkTelephone
        {
            get { return _WorkTelephone; }
            set
            {
                _WorkTelephone = value;
                OnPropertyChanged("WorkTelephone");
            }
        }

        string _Mobile;
        /// <summary>
        /// Gets or sets the mobile.
        /// </summary>
        /// <value>The mobile.</value>
        public string Mobile
        {
            get { return _Mobile; }
            set
            {
                _Mobile = value;
                OnPropertyChanged("Mobile");
            }
        }

        string _Address1;
        /// <summary>
        /// Gets or sets the address1.
        /// </summary>
        /// <value>The address1.</value>
        public string Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }
        string _Address2;
        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>The address2.</value>
        public string Address2
        {
            get { return _Address2; }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }
        string _Suburb;
        /// <summary>
        /// Gets or sets the suburb.
        /// </summary>
        /// <value>The suburb.</value>
        public string Suburb
        {
            get { return _Suburb; }
            set
            {
                _Suburb = value;
                OnPropertyChanged("Suburb");
            }
        }
        string _City;
        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        public string City
        {
            get { return _City; }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }
        string _PostalCode;
        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        /// <value>The postal code.</value>
        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }

        #endregion

        #region commands
        /// <summary>
        /// Called when [update profile execute].
        /// </summary>
        private async void OnUpdateProfileExecute()
        {
            // ProfileValidator checks this view model's current property values, which the page's
            // two-way bindings keep in step with the form.
            var validator = new ProfileValidator();
            var validationResults = validator.Validate(this).Errors;
            // On failure, the messages are joined one per line under a heading and shown for 10
            // seconds, and nothing is sent to the service. Validate runs a second time here, so
            // IsValid comes from a separate pass over the same values as the errors collected
            // above.
            if (!validator.Validate(this).IsValid)
            {
                var message = new StringBuilder("Validation Failed:\n");
                foreach (var validationResult in validationResults)
                {
                    message.AppendLine(validationResult.ErrorMessage);
                }
                await
                    App.ToastService.Notify(ToastNotificationType.Error, "GalviZa",
                        message.ToString(),
                        System.TimeSpan.FromSeconds(10), null);
            }
            else
            {
                // The keys are the property names, one entry per form field. A null field is
                // stored as a null value rather than left out.
                var profileInfo = new Dictionary<string, string>();
                profileInfo["Title"] = Title;
                profileInfo["FirstName"] = FirstName;
                profileInfo["LastName"] = LastName;
                profileInfo["HomeTelephone"] = HomeTelephone;
                profileInfo["WorkTelephone"] = WorkTelephone;
                profileInfo["Mobile"] = Mobile;
                profileInfo["Address1"] = Address1;
                profileInfo["Address2"] = Address2;
                profileInfo["Suburb"] = Suburb;
                profileInfo["City"] = City;
                profileInfo["PostalCode"] = PostalCode;
                // The reply is checked in the same order as when loading: null first, then
                // SystemInfo.status. SystemInfo is read only after the null check has passed.
                var rootObject = GalviZaServices.UpdateProfile(profileInfo);
                if (rootObject == null)
                {
                    await
                        App.ToastService.Notify(ToastNotificationType.Error, "GalviZa",
                            "A communication error occured. Please check your Internet connection.",
                            System.TimeSpan.FromSeconds(3), null);
                    return;
                }
                
                if (rootObject.SystemInfo.status == "error")
                {
                    await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa",
                                rootObject.SystemInfo.message,
                                System.TimeSpan.FromSeconds(3), null);
                    return;
                }
                // Success shows the server's message for one second. Settings is not written here,
                // so it keeps the values last stored by GetUserInfo.
                await App.ToastService.Notify(ToastNotificationType.Success, "GalviZa",
                            rootObject.SystemInfo.message,
                            System.TimeSpan.FromSeconds(1), null);
            }

        }
        #endregion

    }
}
