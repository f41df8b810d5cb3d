/*
 * Builds a page listing transaction history under the inherited header. A view model created with
 * this page supplies Results, which is bound as the list's items, and PurchaseCreditsCommand,
 * which is bound to the button under the list. Both controls go into MainContent before MainLayout
 * becomes the page content.
 */
using GalviZa.ViewModels;
using GalviZa.Views;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public class TransactionHistoryPage : AbstractMainLayoutPage
    {
        public TransactionHistoryPage()
        {
            Header.HeaderLabel.Text = "Last 50 Transactions";
            Header.HeaderHelp.IsVisible = false;

            // The view model fetches the history in its constructor, so the list's data is loaded
            // while this page is still being built.
            BindingContext = new TransactionHistoryViewModel(this);

            Title = "Transaction History";

            BackgroundColor = Color.White;

            var resultListView = new ListView
            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(TransactionHistoryItemViewCell)),
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("ec1c24"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            resultListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Results");

            // The selection is cleared at once, so rows are display only and a tap leaves no item
            // selected.
            resultListView.ItemSelected += (sender, e) =>
            {
                ((ListView) sender).SelectedItem = null;
            };

            var purchaseCreditsButton = new Button
            {
                Text = "Purchase Credits",
                BackgroundColor = Color.FromHex("0074cc"),
                TextColor = Color.White,
            };
            purchaseCreditsButton.SetBinding(Button.CommandProperty, "PurchaseCreditsCommand");

            // The list is added first, so it sits above the purchase button in MainContent's child
            // order.
            MainContent.Children.Add(resultListView);
            MainContent.Children.Add(purchaseCreditsButton);

            Content = MainLayout;
        }
    }
}
