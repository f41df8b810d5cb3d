/*
 * View model for the transaction history page, which fetches the history as soon as it is
 * constructed. A null reply or an "error" status shows a toast and leaves Results null. Otherwise
 * Results takes the returned list. The purchase command pushes a purchase credits page onto the
 * stored page's navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Toasts.Forms.Plugin.Abstractions;
using GalviZa.Pages;
using GalviZa.Services;
using Xamarin.Forms;

namespace GalviZa.ViewModels
{
    public class TransactionHistoryViewModel : ViewModelBase
    {
        public TransactionHistoryViewModel(Page page)
        {
            Page = page;
            var rootObject = GalviZaServices.GetTransactionHistory();

            if (rootObject == null)
            {
                // Notify is not awaited because a constructor cannot await, so the toast runs
                // while construction continues.
                App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "An error occured. Please check your Internet connection", TimeSpan.FromSeconds(3));
            }
            else
            {
                if (rootObject.SystemInfo.status == "error")
                {
                    App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", rootObject.SystemInfo.message, TimeSpan.FromSeconds(3));
                }
                else
                {
                    Results = rootObject.TransactionHistory;
                }
            }

            PurchaseCreditsCommand = new Command(async () =>
                await Page.Navigation.PushAsync(new PurchaseCreditsPage())
            );
        }

        public List<Models.TransactionHistory> Results { get; set; }
        public Page Page { get; set; }
        /// <summary>
        /// Read from Settings on each access, with no change notification of its own.
        /// </summary>
        public string Credits { get { return Settings.Credits; } }
        public string ExpiryDate { get; set; }
        public ICommand PurchaseCreditsCommand { get; set; }
    }
}
