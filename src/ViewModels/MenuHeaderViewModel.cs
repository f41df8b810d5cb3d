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
            User = string.Format("{0} {1}", Settings.Title, Settings.LastName);
            RefreshCredits();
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
            RefreshCredits();
        }

        private void RefreshCredits()
        {
            // The balance is written to both Settings and the bound property; a null response or
            // SystemInfo here throws instead of keeping the old value.
            Credits = Settings.Credits = GalviZaServices.CheckPrepaidBalance().SystemInfo.credits;
            // An empty property name tells bindings that every property may have changed.
            OnPropertyChanged(string.Empty);
        }
    }
}
