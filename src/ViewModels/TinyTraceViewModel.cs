/*
 * Runs the Tiny Trace ID verification for the entered number and lets the user open the returned
 * PDF. Help is set in the constructor, and the command needs the base condition plus a non-blank
 * IdNumber. Execution validates the ID locally, fetches the report and shows a toast for each
 * outcome. Only the invalid-ID and success paths call the base handler, which clears IdNumber,
 * while a null response or an error status returns with the ID still entered.
 */
using System;
using System.Text;
using Toasts.Forms.Plugin.Abstractions;
using GalviZa.Helpers;
using GalviZa.Models;
using GalviZa.Services;
using Xamarin.Forms;

namespace GalviZa.ViewModels
{
    public class TinyTraceViewModel : AbstractIdVerificationViewModel
    {
        public TinyTraceViewModel(Page page) : base(page)
        {
            var sb = new StringBuilder();

            sb.Append("Simply type the South African ID number of the person whose details you wish to verify. This service returns the validity of the ID number. If the ID number is valid, the following is also returned:\n");
            sb.AppendLine("\nPresented Information:\n");
            sb.AppendLine("\tRegistered Names");
            sb.AppendLine("\tSurname");
            sb.AppendLine("\tDate of Birth");
            sb.AppendLine("\tAge");
            sb.AppendLine("\tGender");
            sb.AppendLine("\tHome Affiars Verified");
            sb.AppendLine("\tDead or Alive Status");
            sb.AppendLine("\tLast Known Address");
            sb.AppendLine("\tLast Known Contact Number");
            sb.AppendLine("\nThis service costs 5 Credits per Request Sent");
            sb.AppendLine("( Successfully or not )");
            Help = sb.ToString();
        }

        protected override bool GalviZaCommandCanExecute()
        {
            // For example, an IdNumber of only spaces makes this false whatever the base returns,
            // so the button stays disabled.
            return base.GalviZaCommandCanExecute() && !String.IsNullOrWhiteSpace(IdNumber);
        }

        protected async override void OnGalviZaCommandExecute()
        {
            if (!IdNumberValidator.ValidateIdNumber(IdNumber))
            {
                // Invalid ID Number
                await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "Invalid ID Number", TimeSpan.FromSeconds(3));
                // The base handler clears IdNumber, so after the invalid-ID toast the entry is
                // empty and the button disabled.
                base.OnGalviZaCommandExecute();
                return;
            }

            // Show a "Searching" notification
            await App.ToastService.Notify(ToastNotificationType.Info, "GalviZa", "Searching", TimeSpan.FromSeconds(1));
            // Not awaited: the report request runs synchronously right after the Searching toast
            // is awaited.
            var rootObject = GalviZaServices.FetchTinyTraceReport(IdNumber);

            if (rootObject == null)
            {
                await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "A communication error occured. Please check your Internet connection.", TimeSpan.FromSeconds(3));
                return;
            }

            if (rootObject.SystemInfo.status == "error")
            {
                await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", rootObject.SystemInfo.message, TimeSpan.FromSeconds(3));
                // On an error status the properties refresh before returning, and IdNumber is
                // kept.
                App.RefreshPropertiesService.RefreshProperties();
                return;
            }

            // Notify user of the results
            await App.ToastService.Notify(ToastNotificationType.Success, "GalviZa", rootObject.SystemInfo.message, TimeSpan.FromSeconds(1));

            // Answering No skips opening the PDF but still refreshes properties and clears the ID.
            if (await Page.DisplayAlert("GalviZa", "Would you like to view the Report?", "Yes", "No"))
            {
                var pdfLink = string.Format("https://www.reportportal.example/assets/pdf_docs/{0}", rootObject.Result.pdf);
                Device.OpenUri(new Uri(pdfLink));
            }

            App.RefreshPropertiesService.RefreshProperties();

            base.OnGalviZaCommandExecute();
        }
    }
}
