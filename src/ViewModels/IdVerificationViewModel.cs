/*
 * View model for the ID verification page. It sets the help text, enables its command only for a
 * non-blank ID number, and on execution validates the number, requests the report and offers to
 * open its PDF. Three outcomes follow a valid number. A null reply counts as a communication
 * failure. An "error" status shows the server's message and refreshes properties. Any other reply
 * shows a success toast, asks whether to view the report, and refreshes properties.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Toasts.Forms.Plugin.Abstractions;
using GalviZa.Helpers;
using GalviZa.Models;
using GalviZa.Services;
using Xamarin.Forms;

namespace GalviZa.ViewModels
{
    public class IdVerificationViewModel : AbstractIdVerificationViewModel
    {
        public IdVerificationViewModel(Page page) : base(page)
        {           
            // The help text is assembled once and stored in Help from the base class.
            var helpString = new StringBuilder();
            helpString.Append("Simply type the South African ID number of the person whose details you wish to verify. This service returns the validity of the ID number. If the ID number is valid, the following is also returned:\n\n");
            helpString.AppendLine("\tRegistered Names");
            helpString.AppendLine("\tSurname");
            helpString.AppendLine("\tDate of Birth");
            helpString.AppendLine("\tAge");
            helpString.AppendLine("\tGender");
            helpString.AppendLine("\tCitizenship");
            helpString.AppendLine("\tDead or Alive Status");
            helpString.AppendLine("\nThis service costs 3 credits per successful verification");
            Help = helpString.ToString();
        }

        /// <summary>
        /// Combines the base check with a non-blank IdNumber. For example, "" or "  " leaves the
        /// command disabled.
        /// </summary>
        protected override bool GalviZaCommandCanExecute()
        {
            return base.GalviZaCommandCanExecute()
                   && !string.IsNullOrWhiteSpace(IdNumber);
        }

        /// <summary>
        /// async void: exceptions here are not returned to the caller, and the early returns skip
        /// the base call at the end; only the communication failure also skips the property refresh.
        /// </summary>
        protected override async void OnGalviZaCommandExecute()
        {
            // CanExecute only guarantees non-blank input. The ID format is checked here, and an
            // invalid ID ends with an error toast.
            if (IdNumberValidator.ValidateIdNumber(IdNumber))
            {
                await App.ToastService.Notify(ToastNotificationType.Info, "GalviZa", "Searching", TimeSpan.FromSeconds(1));
                // The result is used directly and never awaited, so the toasts below follow the
                // completed request.
                var rootObject = GalviZaServices.FetchIdVerificationReport(IdNumber);

                if (rootObject == null)
                {
                    await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "A communication error occured. Please check your Internet connection.",
                        TimeSpan.FromSeconds(3));
                    return;
                }

                // Only the exact string "error" is a failure. A null or other status falls through
                // to the success path.
                if (rootObject.SystemInfo.status == "error")
                {
                    await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", rootObject.SystemInfo.message,
                        TimeSpan.FromSeconds(3));
                    // The server replied, so properties are refreshed even on an error, unlike the
                    // null case above.
                    App.RefreshPropertiesService.RefreshProperties();
                    return;
                }

                await App.ToastService.Notify(ToastNotificationType.Success, "GalviZa", rootObject.SystemInfo.message,
                    TimeSpan.FromSeconds(1));

                // A "Yes" answer opens the PDF in the device browser. Either answer still leads to
                // the refresh below.
                if (await Page.DisplayAlert("GalviZa", "Would you like to view the Report?", "Yes", "No"))
                {
                    // The report file name from Result.pdf is appended to the folder path.
                    var uri = string.Format("https://www.idreports.example/assets/pdf_docs/{0}", rootObject.Result.pdf);
                    Device.OpenUri(new Uri(uri));
                }

                App.RefreshPropertiesService.RefreshProperties();
            }
            else
            {
                await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "Invalid ID Number",
                    TimeSpan.FromSeconds(3));
            }
            // Runs after a success or an invalid ID, never after either early return above.
            base.OnGalviZaCommandExecute();
        }
    }
}
