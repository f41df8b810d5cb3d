/*
 * Loads search history once during construction and exposes it as Results; a null response or an
 * error status shows a toast and leaves Results null. OpenReportCommand takes a SearchHistory
 * item, asks for confirmation through Page, then opens that item's PDF document with the device's
 * handler for web links.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Toasts.Forms.Plugin.Abstractions;
using GalviZa.Models;
using GalviZa.Services;
using Xamarin.Forms;

namespace GalviZa.ViewModels
{
    public class SearchHistoryViewModel : ViewModelBase
    {
        public SearchHistoryViewModel(Page page)
        {
            this.Page = page;
            // Loading happens before the command is created, but an early return in
            // InitialiseViewModel does not stop OpenReportCommand being set.
            this.InitialiseViewModel();

            // Command Initializations
            this.OpenReportCommand = new Command(this.OnOpenCommandExecute);
        }

        public List<SearchHistory> Results { get; set; }

        public void InitialiseViewModel()
        {

            var rootObject = GalviZaServices.GetSearchHistory();

            if (rootObject == null)
            {
                App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "An error occured. Please check your Internet connection", TimeSpan.FromSeconds(3));
                return;
            }

            // The status check is an exact, case-sensitive match on error, so any other status
            // counts as success.
            if (rootObject.SystemInfo.status == "error")
            {
                App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", rootObject.SystemInfo.message, TimeSpan.FromSeconds(3));
                return;
            }

            // Results raises no change notification, so calling InitialiseViewModel again replaces
            // the list without telling bindings.
            Results = rootObject.SearchHistory;
        }

        // ===========================================================
        // Object Definitions
        // ===========================================================

        public Page Page { get; private set; }

        // ===========================================================
        // Command Definitions
        // ===========================================================

        public ICommand OpenReportCommand { get; set; }

        private async void OnOpenCommandExecute(object parameter)
        {
            var searchHistory = parameter as SearchHistory;
            // The parameter is expected to be a SearchHistory; anything else leaves searchHistory
            // null and the format call throws.
            var fetchConfirmationResult = await Page.DisplayAlert("GalviZa", string.Format("Fetch Report for {0} - {1}?", searchHistory.search_type, searchHistory.search_parameter), "Yes", "No");
            if (fetchConfirmationResult)
            {
                await App.ToastService.Notify(ToastNotificationType.Info, "Search History", "Fetching Report", TimeSpan.FromSeconds(1));
                // The document name gets .pdf appended: a document_name of abc gives a link ending
                // in /abc.pdf.
                var url = string.Format("https://www.reportportal.example/assets/pdf_docs/{0}.pdf", searchHistory.document_name);
                Device.OpenUri(new Uri(url));
            }
        }
    }
}
