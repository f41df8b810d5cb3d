/*
 * Row template for transaction history: the application name spans the top row, with comment,
 * amount and date below. Labels bind one way to TransactionHistory string properties with no
 * format string, so values show exactly as deserialized.
 */
using Xamarin.Forms;

namespace GalviZa.Views
{
	public class TransactionHistoryItemViewCell : ViewCell
	{
		public TransactionHistoryItemViewCell ()
		{
			var grid = new Grid {
				RowDefinitions = {
					new RowDefinition(),
					new RowDefinition()
				},
				ColumnDefinitions = {
					new ColumnDefinition{ Width = new GridLength (1, GridUnitType.Star) },
					new ColumnDefinition{ Width = GridLength.Auto },
					new ColumnDefinition{ Width = GridLength.Auto },
				}
			};

			var lblApplication = new Label {
				TextColor = Color.FromHex ("0074cc"),
				FontSize = 15,
				FontAttributes = FontAttributes.Bold
			};

			lblApplication.SetBinding (Label.TextProperty, "ctransaction_application", BindingMode.OneWay);

			var lblComment = new Label {
				FontSize = 14,
				TextColor = Color.Black
			};

			lblComment.SetBinding (Label.TextProperty, "ctransaction_comment", BindingMode.OneWay);

			var lblAmount = new Label {
				FontSize = 14,
				TextColor = Color.Black
			};

			lblAmount.SetBinding (Label.TextProperty, "ctransaction_amount", BindingMode.OneWay);

			// The date is smaller and right-aligned within its auto-width column.
			var lblDate = new Label {
				FontSize = 10,
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.Black,
				XAlign = TextAlignment.End
			};

			lblDate.SetBinding (Label.TextProperty, "ctransaction_date", BindingMode.OneWay);
			// Columns 0 up to but not including 2, so the name covers the comment and amount
			// columns while the date's column stays free in row 0.
			grid.Children.Add (lblApplication, 0 ,2,0, 1);
			grid.Children.Add(lblComment , 0, 1);
			grid.Children.Add(lblAmount, 1, 1);
			grid.Children.Add(lblDate, 2, 1);
			View = grid;
		}
	}
}
