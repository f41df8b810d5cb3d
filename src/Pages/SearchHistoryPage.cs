/*
 * Shows the user's past search results as a list inside the inherited main layout. The list's
 * items come from the view model's Results property. Tapping a row runs the view model's
 * open-report command with that row and then clears the selection.
 */
using GalviZa.Helpers;
using GalviZa.Models;
using GalviZa.ViewModels;
using GalviZa.Views;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public class SearchHistoryPage : AbstractMainLayoutPage
    {
        public SearchHistoryPage()
        {
            Header.HeaderLabel.Text = "Last 50 Search Results";
            Header.HeaderHelp.IsVisible = false;

            BindingContext = new SearchHistoryViewModel(this);

            Title = "Search History";

            var lstSearchHistory = new ListView
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    ItemTemplate = new DataTemplate(typeof(SearchHistoryItemViewCell)),
                    HasUnevenRows = true,
                    SeparatorVisibility = SeparatorVisibility.Default,
                    SeparatorColor = Color.FromHex("ec1c24")
                };

            // "Results" is looked up by name on SearchHistoryViewModel through the BindingContext
            // set above.
            lstSearchHistory.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Results");
            lstSearchHistory.ItemSelected += (sender, e) =>
            {
                var selectedItem = (SearchHistory)e.SelectedItem;

                // Clearing the selection below raises ItemSelected again with null, so this check
                // stops that second event from opening a report. Clearing also lets the same row
                // be tapped again.
                if (selectedItem != null)
                {
                    ((SearchHistoryViewModel)BindingContext).OpenReportCommand.Execute(selectedItem);

                    ((ListView)sender).SelectedItem = null;
                }
            };

            MainContent.Children.Add(lstSearchHistory);

            // MainLayout, with MainContent inside it, comes from AbstractMainLayoutPage, so the
            // list only appears once it is added there.
            Content = MainLayout;
        }
    }
}
