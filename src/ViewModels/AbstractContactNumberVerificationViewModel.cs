/*
 * Holds the contact number a page binds to and keeps GalviZaCommand's enabled state in step with
 * it.
 */
using Xamarin.Forms;

namespace GalviZa.ViewModels
{
    public abstract class AbstractContactNumberVerificationViewModel : AbstractVerificationViewModel
    {
        protected AbstractContactNumberVerificationViewModel(Page page) : base(page)
        {
        }

        // ===========================================================
        // GalviZaCommand Definitions
        // ===========================================================
        private string _ContactNumber;
        public string ContactNumber
        {
            get
            {
                return _ContactNumber;
            }
            set
            {
                // Storing the value before ChangeCanExecute means the re-query sees the new
                // number, and the change is then raised for the bound entry.
                _ContactNumber = value;
                ((Command)GalviZaCommand).ChangeCanExecute();
                OnPropertyChanged("ContactNumber");
            }
        }

        protected override void OnGalviZaCommandExecute()
        {
            // Clearing through the setter empties the bound entry and rechecks CanExecute before
            // the base handler runs.
            ContactNumber = string.Empty;
            base.OnGalviZaCommandExecute();
        }
    }
}
