/*
 * Holds the ID number a page binds to and re-queries GalviZaCommand's CanExecute on every change.
 */
using Xamarin.Forms;

namespace GalviZa.ViewModels
{
    public abstract class AbstractIdVerificationViewModel : AbstractVerificationViewModel
    {
        protected AbstractIdVerificationViewModel(Page page) : base(page)
        {
        }

        // ===========================================================
        // GalviZaCommand Definitions
        // ===========================================================
        private string _IdNumber;
        public string IdNumber
        {
            get
            {
                return _IdNumber;
            }
            set
            {
                // Storing the value first means the CanExecute re-query reads the new ID, and the
                // notification then updates the bound entry.
                _IdNumber = value;
                ((Command)GalviZaCommand).ChangeCanExecute();
                OnPropertyChanged("IdNumber");
            }
        }

        protected override void OnGalviZaCommandExecute()
        {
            // Clearing via the setter empties the bound entry and rechecks CanExecute before the
            // base handler runs.
            IdNumber = string.Empty;
            base.OnGalviZaCommandExecute();
        }
    }
}
