/*
 * Holds state shared by verification screens: the page used for dialogs, a terms-agreement flag,
 * help text and two commands. The main command is enabled only while HasAgreedToTerms is true, and
 * both setters ask it to re-query that. A completed run clears the flag, so the user must agree
 * again before the next request.
 */
using System;
using System.Windows.Input;
using Toasts.Forms.Plugin.Abstractions;
using GalviZa.Services;
using Xamarin.Forms;

namespace GalviZa.ViewModels
{
    public abstract class AbstractVerificationViewModel : ViewModelBase
    {
        private bool _HasAgreedToTerms;
        private string _Help;

        protected AbstractVerificationViewModel(Page page)
        {
            Page = page;

            HelpCommand = new Command(OnHelpExecuted);
            GalviZaCommand = new Command(OnGalviZaCommandExecute, GalviZaCommandCanExecute);
        }

        public Page Page { get; private set; }

        public bool HasAgreedToTerms
        {
            get { return _HasAgreedToTerms; }
            set
            {
                _HasAgreedToTerms = value;
                ((Command)GalviZaCommand).ChangeCanExecute();
                OnPropertyChanged("HasAgreedToTerms");
            }
        }

        public string Help
        {
            get { return _Help; }
            set
            {
                _Help = value;
                ((Command)GalviZaCommand).ChangeCanExecute();
                OnPropertyChanged("Help");
            }
        }

        public ICommand HelpCommand { get; set; }
        public ICommand GalviZaCommand { get; set; }

        private async void OnHelpExecuted()
        {
            // The help text stays on screen for 30 seconds, long enough to read multi-line
            // descriptions.
            await App.ToastService.Notify(ToastNotificationType.Info, "Help", Help, TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// Derived models add their own conditions by AND-ing them with this result.
        /// </summary>
        protected virtual bool GalviZaCommandCanExecute()
        {
            return HasAgreedToTerms;
        }

        /// <summary>
        /// Overrides call this at the end of a run to clear the agreement and disable the command.
        /// </summary>
        protected virtual void OnGalviZaCommandExecute()
        {
            HasAgreedToTerms = false;
        }
    }
}
