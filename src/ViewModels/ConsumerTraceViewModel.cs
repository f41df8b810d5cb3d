/*
 * Runs a consumer trace lookup for a thirteen-digit ID number and offers to open the resulting PDF
 * report. The constructor fills the inherited help text. The command is enabled only when the base
 * terms check passes and an ID number has been entered. On execution the number is first checked
 * locally, then the service is called. Errors, success and the report prompt are reported to the
 * user, and the header is refreshed.
 */
using System;
using System.Text;
using GalviZa.Helpers;
using GalviZa.Services;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;

namespace GalviZa.ViewModels
{
    public class ConsumerTraceViewModel : AbstractIdVerificationViewModel
    {
        public ConsumerTraceViewModel(Page page) : base(page)
        {
            var help = new StringBuilder();
            help.Append("The Consumer Trace search report is a non-footprinting trace search that offers an extremely flexible input range for finding people. This report offers the most recent contact and employer information on file at one of South Africa's leading Credit Bureaus, Compuscan:\n");
            help.AppendLine("\nPresented Information:\n");
            help.AppendLine("\tRegistered Names");
            help.AppendLine("\tSurname");
            help.AppendLine("\tHome Affiars Verified");
            help.AppendLine("\t5 Last Known Addresses");
            help.AppendLine("\t5 Last Known Contact Numbers");
            help.AppendLine("\t5 Last Known Employers");
            help.AppendLine("\nThis service costs 9 Credits per Request Sent");
            help.AppendLine("( Successfully or not )");

            Help = help.ToString();

        }

        protected override bool GalviZaCommandCanExecute()
        {
            // Both agreement to the terms and a non-blank ID number are needed.
            return base.GalviZaCommandCanExecute() && !string.IsNullOrWhiteSpace(IdNumber);
        }

        protected override async void OnGalviZaCommandExecute()
        {
            // A number that fails the format or check-digit test is rejected here without any
            // service call.
            if (IdNumberValidator.ValidateIdNumber(IdNumber))
            {
                await App.ToastService.Notify(ToastNotificationType.Info, "GalviZa", "Searching", TimeSpan.FromSeconds(1));

                var response = GalviZaServices.FetchConsumerTraceReport(IdNumber);

                // A null response is treated as a communication failure. This return, like the one
                // below, skips the base reset, so the terms agreement stays set.
                if (response == null)
                {
                    await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa",
                        "A communication error occured. Please check your Internet connection.", TimeSpan.FromSeconds(3));
                    return;
                }

                // The help text says requests are charged whether or not they succeed, so the
                // header is refreshed on this error path too.
                if (response.SystemInfo.status == "error")
                {
                    await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", response.SystemInfo.message, TimeSpan.FromSeconds(3));
                    App.RefreshPropertiesService.RefreshProperties();
                    return;
                }

                await App.ToastService.Notify(ToastNotificationType.Success, "GalviZa", response.SystemInfo.message, TimeSpan.FromSeconds(1));

                if (await Page.DisplayAlert("GalviZa", "Would you like to view the Report?", "Yes", "No"))
                {
                    // The report's file name from the response is appended to a fixed document
                    // folder.
                    string path = string.Format("https://www.checkportal.example/assets/pdf_docs/{0}", response.Result.pdf);

                    Device.OpenUri(new Uri(path));
                }

                App.RefreshPropertiesService.RefreshProperties();
            }
            else
            {
                await App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "Invalid ID Number", TimeSpan.FromSeconds(3));
            }
            // This runs after both the valid-lookup and invalid-number paths and clears the terms
            // agreement.
            base.OnGalviZaCommandExecute();
        }
    }
}
