/*
 * Runs the Super Trace report request for the entered ID number. The constructor fills Help with a
 * description of the report, and the command is enabled only when the base allows it and IdNumber
 * is non-blank. On execute the ID is checked locally, the report is fetched from the service, a
 * toast reports each outcome, and on success the user may open the returned PDF. Paths that reach
 * the base handler clear IdNumber, while the communication-error and server-error paths return
 * early and keep it.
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
    public class SuperTraceViewModel : AbstractIdVerificationViewModel
    {
        public SuperTraceViewModel(Page page) : base(page)
        {
            var sb = new StringBuilder();

            // Append here plus the leading newline of the next AppendLine leaves one blank line
            // before the heading.
            sb.Append("The Super Trace search report is a non-footprinting trace search that offers an extremely flexible input range for finding people. This report offers the most recent contact,employer,deeds and directorship information on file at one of South Africa's leading Credit Bureaus, Compuscan:\n");
            sb.AppendLine("\nPresented Information:\n");
            sb.AppendLine("\tRegistered Names");
            sb.AppendLine("\tSurname");
            sb.AppendLine("\tHome Affiars Verified");
            sb.AppendLine("\t5 Last Known Addresses");
            sb.AppendLine("\t5 Last Known Contact Numbers");
            sb.AppendLine("\t5 Last Known Employers");
            sb.AppendLine("\tAll Deeds Information");
            sb.AppendLine("\tAll Directorship Information");
            sb.AppendLine("\nThis service costs 15 Credits per Request Sent");
            sb.AppendLine("( Successfully or not )");
            Help = sb.ToString();
        }

        protected override bool GalviZaCommandCanExecute()
        {
            // An IdNumber that is null, empty or only spaces disables the command, so clearing it
            // after a search disables the button again.
            return base.GalviZaCommandCanExecute() && !String.IsNullOrWhiteSpace(IdNumber);
        }

        protected async override void OnGalviZaCommandExecute()
        {
            if (!IdNumberValidator.ValidateIdNumber(IdNumber))
            {
                // Invalid ID Number
                await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "Invalid ID Number", TimeSpan.FromSeconds(3));
                base.OnGalviZaCommandExecute();
                return;
            }

            // Show a "Searching" notification
            await App.ToastService.Notify(ToastNotificationType.Info, "GalviZa", "Searching", TimeSpan.FromSeconds(1));
            // The fetch is not awaited: it runs synchronously on the calling thread after the
            // Searching toast.
            var rootObject = GalviZaServices.FetchSuperTraceReport(IdNumber);

            if (rootObject == null)
            {
                await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "A communication error occured. Please check your Internet connection.", TimeSpan.FromSeconds(3));
                return;
            }

            if (rootObject.SystemInfo.status == "error")
            {
                await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", rootObject.SystemInfo.message, TimeSpan.FromSeconds(3));
                // Properties are refreshed on a server error too, but the early return keeps
                // IdNumber in the entry.
                App.RefreshPropertiesService.RefreshProperties();
                return;
            }

            // Notify user of the results
            await App.ToastService.Notify(ToastNotificationType.Success, "GalviZa", rootObject.SystemInfo.message, TimeSpan.FromSeconds(1));

            if (await Page.DisplayAlert("GalviZa", "Would you like to view the Report?", "Yes", "No"))
            {
                // Result.pdf is used as it is, with no extension appended.
                var pdfLink = string.Format("https://www.reportportal.example/assets/pdf_docs/{0}", rootObject.Result.pdf);
                Device.OpenUri(new Uri(pdfLink));
            }

            App.RefreshPropertiesService.RefreshProperties();

            base.OnGalviZaCommandExecute();
        }
    }
}
