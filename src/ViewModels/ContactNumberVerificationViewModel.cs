/*
 * View model for the contact number trace page. It builds the help text, enables its command only
 * when a contact number is entered, and on execution validates the number, fetches the report and
 * offers to open it. A null reply counts as a communication failure. An "error" status shows the
 * server's message. Any other reply shows a success toast, then asks whether to open the report's
 * PDF in the browser. Properties are refreshed through App.RefreshPropertiesService after either
 * kind of server reply.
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
    public class ContactNumberVerificationViewModel : AbstractContactNumberVerificationViewModel
    {
        public ContactNumberVerificationViewModel(Page page) : base(page)
        {

            // The help text is built once here and stored in Help from the base class.
            var helpString = new StringBuilder();

            helpString.Append(
                "You provide a 10 Digit South African Land Line or Mobile Contact number and we will provide you a report on the last 6 know users of that Contact Number.\n");
            helpString.AppendLine("\nDetails that are provided are as follows:\n");
            helpString.AppendLine("\tRSA ID Number");
            helpString.AppendLine("\tFirst Name");
            helpString.AppendLine("\tSecond Name");
            helpString.AppendLine("\tSurname");
            helpString.AppendLine("\nThis service costs 5 Credits per Request Sent");
            helpString.AppendLine("( Successfully or not )");

            Help = helpString.ToString();
        }

        /// <summary>
        /// This adds to the base condition. Whitespace-only input counts as empty, so "   " keeps
        /// the command disabled.
        /// </summary>
        protected override bool GalviZaCommandCanExecute()
        {
            return base.GalviZaCommandCanExecute()
                   && !string.IsNullOrWhiteSpace(ContactNumber);
        }

        /// <summary>
        /// async void handler: the returns on failure skip the base call below, and a communication
        /// failure also skips RefreshProperties.
        /// </summary>
        protected override async void OnGalviZaCommandExecute()
        {  
            // Passing CanExecute only means the number is non-blank. Its format is checked here,
            // and a failure only shows a toast.
            if (ContactNumberValidator.ValidateContactNumber(ContactNumber))
            {
                await App.ToastService.Notify(ToastNotificationType.Info, "GalviZa", "Searching", TimeSpan.FromSeconds(1));
                var rootObject = GalviZaServices.FetchContactNumberVerificationReport(ContactNumber);

                if (rootObject == null)
                {
                    await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "A communication error occured. Please check your Internet connection.",
                        TimeSpan.FromSeconds(3));
                    return;
                }

                // Status is compared with "error" exactly. Any other value, including null, takes
                // the success path.
                if (rootObject.SystemInfo.status == "error")
                {
                    await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", rootObject.SystemInfo.message,
                        TimeSpan.FromSeconds(3));
                    // The server did answer, so properties are refreshed here too, unlike the null
                    // case above.
                    App.RefreshPropertiesService.RefreshProperties();
                    return;
                }

                await App.ToastService.Notify(ToastNotificationType.Success, "GalviZa", rootObject.SystemInfo.message,
                    TimeSpan.FromSeconds(1));

                // DisplayAlert gives true for "Yes". Answering "No" skips opening the PDF but
                // still refreshes properties below.
                if (await Page.DisplayAlert("GalviZa", "Would you like to view the Report?", "Yes", "No"))
                {
                    // Result.pdf is appended as a file name under the report folder path.
                    var uri = string.Format("https://www.idreports.example/assets/pdf_docs/{0}", rootObject.Result.pdf);
                    Device.OpenUri(new Uri(uri));
                }

                App.RefreshPropertiesService.RefreshProperties();
            }
            else
            {
                await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "Invalid Contact Number",
                    TimeSpan.FromSeconds(3));
            }
            // This is reached after a success or an invalid number, never after either early
            // return.
            base.OnGalviZaCommandExecute();
        }
    }
}
