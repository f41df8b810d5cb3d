/*
 * Supplies the menu header's user label and credit balance, and implements
 * IRefreshPropertiesService so other code can ask it to reload them. The label comes from
 * Settings, and the balance comes from a query to the service. Both are loaded at construction and
 * again on each RefreshProperties call.
 */
using GalviZa.Services;
using GalviZa.Services.Interfaces;

namespace GalviZa.ViewModels
{
    public class MenuHeaderViewModel : ViewModelBase, IRefreshPropertiesService
    {
        private string _User;
        private string _Credits;

        public MenuHeaderViewModel()
        {
            RefreshProperties();
        }

        public string User
        {
            get { return _User; }
            private set
            {
                _User = value;
                OnPropertyChanged("User");
            }
        }

        public string Credits
        {
            get { return _Credits; }
            private set
            {
                _Credits = value;
                OnPropertyChanged("Credits");
            }
        }

        public void RefreshProperties()
        {
            // The label is the stored title and surname separated by a space.
            User = string.Format("{0} {1}", Settings.Title, Settings.LastName);
            RefreshCredits();
        }

        private void RefreshCredits()
        {
            // The balance is written to both Settings and the bound property; with no response the
            // stored balance is kept.
            var rootObject = GalviZaServices.CheckPrepaidBalance();
            Credits = Settings.Credits = rootObject == null ? Settings.Credits : rootObject.SystemInfo.credits;
            // An empty property name tells bindings that every property may have changed.
            OnPropertyChanged(string.Empty);
        }
    }
}
