/*
 * Lays out one search history row as a two-by-two grid. Its labels bind one way to search_type,
 * search_parameter and date_time on the cell's BindingContext, so the bound items need properties
 * with those names, and a missing one just leaves its label empty.
 */
using Xamarin.Forms;

namespace GalviZa.Views
{
    public class SearchHistoryItemViewCell : ViewCell
    {
        public SearchHistoryItemViewCell()
        {
            // The second column's default width is also star-sized, so the two columns split the
            // row width evenly.
            var grid = new Grid
            {
                RowDefinitions = { new RowDefinition(), new RowDefinition() },
                ColumnDefinitions =
                {
                    new ColumnDefinition
                        {Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition(),
                }
            };

            Label lblSearchType = new Label { TextColor = Color.FromHex("0074cc"), FontSize = 15, FontAttributes = FontAttributes.Bold};
            lblSearchType.SetBinding(Label.TextProperty, "search_type", BindingMode.OneWay);
            Label lblSearchParameter = new Label { FontSize = 14, TextColor = Color.Black };
            lblSearchParameter.SetBinding(Label.TextProperty, "search_parameter", BindingMode.OneWay);

            Label lblDateTime = new Label { FontSize = 10, FontAttributes = FontAttributes.Bold, TextColor = Color.Black, XAlign = TextAlignment.End  };
            lblDateTime.SetBinding(Label.TextProperty, "date_time", BindingMode.OneWay);

            // Here the arguments are left, right, top and bottom. The heading therefore spans
            // columns 0 to 2 of row 0, which is the whole top line.
            grid.Children.Add(lblSearchType, 0, 2, 0, 1);
            grid.Children.Add(lblSearchParameter, 0,  1);
            // The date sits bottom-right and is right-aligned by XAlign End, beside the search
            // parameter in the bottom-left cell.
            grid.Children.Add(lblDateTime, 1,  1);
            View = grid;
        }
    }
}
