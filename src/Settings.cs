/*
 * Keeps user preferences, profile and account details as key/value pairs in the platform settings
 * store provided by the Xam.Settings plugin. Each static property pairs a constant key string with
 * a default, reads through GetValueOrDefault and writes through AddOrUpdateValue, so values
 * survive app restarts. No state is cached in this class: every read or write goes straight to the
 * store.
 */
namespace GalviZa
{
    using Refractored.Xam.Settings;
    using Refractored.Xam.Settings.Abstractions;
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {		
        #region Setting Constants
        /// <summary>
        /// Returned when nothing has been stored yet, so a fresh install reads false until the
        /// setter runs.
        /// </summary>
        private static bool HasUserLearntNavMenuDefault = false;
        /// <summary>
        /// Key strings identify entries in the persistent store. Renaming one leaves values saved
        /// under the old name unreachable. Each key must stay unique, or two properties would
        /// overwrite each other's value.
        /// </summary>
        private const string HasUserLearntNavMenuKey = "user_learnt_menu_key";

        /// <summary>
        /// Storage key behind the Api property; the constant names the entry, and the property
        /// exposes its value.
        /// </summary>
        private const string ApiKey = "api_key";
        private static string ApiDefault = string.Empty;
        
        private const string TitleKey = "title_key";
        private static string TitleDefault = string.Empty;        

        private const string FirstNameKey = "first_name_key";
        private static string FirstNameDefault = string.Empty;

        private const string LastNameKey = "last_name_key";
        private static string LastNameDefault = string.Empty;

        private const string HomeTelephoneKey = "home_telephone_key";
        private static string HomeTelephoneDefault = string.Empty;

        private const string WorkTelephoneKey = "work_telephone_key";
        private static string WorkTelephoneDefault = string.Empty;

        private const string MobileKey = "mobile_key";
        private static string MobileDefault = string.Empty;

        private const string Address1Key = "address_1_key";
        private static string Address1Default = string.Empty;

        private const string Address2Key = "address_2_key";
        private static string Address2Default = string.Empty;

        private const string SuburbKey = "suburb_key";
        private static string SuburbDefault = string.Empty; 

        private const string CityKey = "city_key";
        private static string CityDefault = string.Empty;

        private const string PostalCodeKey = "postal_code_key";
        private static string PostalCodeDefault = string.Empty;

        /// <summary>
        /// Credits are kept as text, so callers must parse the string before doing arithmetic on
        /// it.
        /// </summary>
        private const string CreditsKey = "credits_key";
        private static string CreditsDefault = string.Empty;

        private const string IsPostPaidKey = "post_paid_key";
        private static bool IsPostPaidDefault = false;

        private const string HasUserBeenInformedAboutAdobeReaderKey = "has_user_been_informed_about_adobe_reader";
        private static bool HasUserBeenInformedAboutAdobeReaderDefault = false;
        #endregion


        /// <summary>
        /// Resolves CrossSettings.Current on every access rather than caching it, so each property
        /// uses whatever instance the plugin returns at that moment.
        /// </summary>
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        #region Setting Properties
        /// <summary>
        /// Reading returns the stored bool for the key, or the default when the key is absent.
        /// Assigning writes the value to the store immediately.
        /// </summary>
        public static bool HasUserLearntNavMenu
        {
            get { return AppSettings.GetValueOrDefault(HasUserLearntNavMenuKey, HasUserLearntNavMenuDefault); }
            set { AppSettings.AddOrUpdateValue(HasUserLearntNavMenuKey, value); }
        }

        /// <summary>
        /// Uses the same get/set pattern as the other string properties: a read returns the stored
        /// string if present, otherwise the default, and a set replaces any earlier value under the
        /// key.
        /// </summary>
        public static string Api
        {
            get { return AppSettings.GetValueOrDefault(ApiKey, ApiDefault); }
            set { AppSettings.AddOrUpdateValue(ApiKey, value); }
        }

        public static string Title
        {
            get { return AppSettings.GetValueOrDefault(TitleKey, TitleDefault); }
            set { AppSettings.AddOrUpdateValue(TitleKey, value); }
        }


        /// <summary>
        /// Profile fields such as name, phones and address each have their own key, so updating one
        /// leaves the others untouched.
        /// </summary>
        public static string FirstName
        {
            get { return AppSettings.GetValueOrDefault(FirstNameKey, FirstNameDefault); }
            set { AppSettings.AddOrUpdateValue(FirstNameKey, value); }
        }

        public static string LastName
        {
            get { return AppSettings.GetValueOrDefault(LastNameKey, LastNameDefault); }
            set { AppSettings.AddOrUpdateValue(LastNameKey, value); }
        }

        public static string HomeTelephone
        {
            get { return AppSettings.GetValueOrDefault(HomeTelephoneKey, HomeTelephoneDefault); }
            set { AppSettings.AddOrUpdateValue(HomeTelephoneKey, value); }
        }


        public static string WorkTelephone
        {
            get { return AppSettings.GetValueOrDefault(WorkTelephoneKey, WorkTelephoneDefault); }
            set { AppSettings.AddOrUpdateValue(WorkTelephoneKey, value); }
        }

        public static string Mobile
        {
            get { return AppSettings.GetValueOrDefault(MobileKey, MobileDefault); }
            set { AppSettings.AddOrUpdateValue(MobileKey, value); }
        }

        public static string Address1
        {
            get { return AppSettings.GetValueOrDefault(Address1Key, Address1Default); }
            set { AppSettings.AddOrUpdateValue(Address1Key, value); }
        }

        public static string Address2
        {
            get { return AppSettings.GetValueOrDefault(Address2Key, Address2Default); }
            set { AppSettings.AddOrUpdateValue(Address2Key, value); }
        }

        public static string Suburb
        {
            get { return AppSettings.GetValueOrDefault(SuburbKey, SuburbDefault); }
            set { AppSettings.AddOrUpdateValue(SuburbKey, value); }
        }

        public static string City
        {
            get { return AppSettings.GetValueOrDefault(CityKey, CityDefault); }
            set { AppSettings.AddOrUpdateValue(CityKey, value); }
        }

        public static string PostalCode
        {
            get { return AppSettings.GetValueOrDefault(PostalCodeKey, PostalCodeDefault); }
            set { AppSettings.AddOrUpdateValue(PostalCodeKey, value); }
        }

        /// <summary>
        /// A write replaces the whole stored string. No parsing or validation happens here, so any
        /// text, including a non-number, is saved as given.
        /// </summary>
        public static string Credits
        {
            get { return AppSettings.GetValueOrDefault(CreditsKey, CreditsDefault); }
            set { AppSettings.AddOrUpdateValue(CreditsKey, value); }
        }

        /// <summary>
        /// Bool entries must be read and written as bool. Each key here is used with a single type,
        /// which keeps the typed reads in GetValueOrDefault consistent.
        /// </summary>
        public static bool IsPostPaid
        {
            get { return AppSettings.GetValueOrDefault(IsPostPaidKey, IsPostPaidDefault); }
            set { AppSettings.AddOrUpdateValue(IsPostPaidKey, value); }
        }

        /// <summary>
        /// Defaults to false, so this notice flag reads as not shown until code sets it to true.
        /// </summary>
        public static bool HasUserBeenInformedAboutAdobeReader
        {
            get { return AppSettings.GetValueOrDefault(HasUserBeenInformedAboutAdobeReaderKey, HasUserBeenInformedAboutAdobeReaderDefault); }
            set { AppSettings.AddOrUpdateValue(HasUserBeenInformedAboutAdobeReaderKey, value); }
        }
        #endregion

    }
}
