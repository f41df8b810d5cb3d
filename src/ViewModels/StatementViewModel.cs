/*
 * Loads the statement synchronously in the constructor and exposes its rows as Results for
 * StatementPage's list. A null response or a SystemInfo status of "error" shows a three-second
 * error toast and leaves Results null, so the list stays empty.
 */
using System;
using System.Collections.Generic;
using GalviZa.Models;
using GalviZa.Services;
using Xamarin.Forms;
using GalviZa.Pages;
using Toasts.Forms.Plugin.Abstractions;

namespace GalviZa.ViewModels
{
	public class StatementViewModel : ViewModelBase
	{
		public StatementViewModel (Page page)
		{
			Page = page;
			var rootObject = GalviZaServices.GetStatement ();
            if (rootObject == null)
            {
                // The toast call is not awaited, so construction finishes without waiting for it.
                App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", "An error occured. Please check your Internet connection",
                    TimeSpan.FromSeconds(3));
            } else
            {
                if (rootObject.SystemInfo.status == "error")
                {
                    App.ToastService.Notify(ToastNotificationType.Error, "GalviZa", rootObject.SystemInfo.message,
                    TimeSpan.FromSeconds(3));
                }
                else
                {
                    Results = rootObject.Statement;
                }
            }

		}

		public List<Statement> Results { get; set; }

		public Page Page { get; private set; }
	}
}
