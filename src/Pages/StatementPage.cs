/*
 * Builds the statement screen: a ListView bound to StatementViewModel.Results, with one
 * StatementItemViewCell per row, inside the base page's layout.
 */
using System;

using Xamarin.Forms;
using GalviZa.ViewModels;
using Toasts.Forms.Plugin.Abstractions;

namespace GalviZa.Pages
{
	public class StatementPage : AbstractMainLayoutPage
	{
		public StatementPage ()
		{
			// The month name comes from the current culture, for example "Statement for March".
			Header.HeaderLabel.Text = String.Format ("Statement for {0}", DateTime.Now.ToString ("MMMM"));
			Header.HeaderHelp.IsVisible = false;
			BindingContext = new StatementViewModel (this);
			Title = "Statement";

			BackgroundColor = Color.White;
			var resultListView = new ListView {
				HasUnevenRows = true
			};

			resultListView.ItemTemplate = new DataTemplate (typeof(StatementItemViewCell));
			resultListView.SeparatorVisibility = SeparatorVisibility.Default;
			resultListView.SeparatorColor = Color.FromHex ("ec1c24");

			resultListView.SetBinding (ListView.ItemsSourceProperty, "Results");
			// Clearing the selection stops a tapped row from staying highlighted; rows have no tap
			// action.
			resultListView.ItemSelected += (object sender , SelectedItemChangedEventArgs e) => {
				((ListView)sender).SelectedItem = null;
			};

			MainContent.Children.Add (resultListView);

			Content = MainLayout;
		}
	}
}
