/*
 * Row template for the statement list: a two-row, three-column grid with the application name
 * across the top and quantity, credit unit and total below. Every label binds one way to a
 * Statement property, and format strings add the "Qty", "Credit Unit" and "R" prefixes.
 */
using Xamarin.Forms;

namespace GalviZa
{
	public class StatementItemViewCell : ViewCell
	{
		public StatementItemViewCell ()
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

			var lblCount = new Label {
				FontSize = 14,
				TextColor = Color.Black
			};
                
			lblCount.SetBinding (Label.TextProperty, "count", BindingMode.OneWay , null, "Qty {0}");

            var lblCreditUnit = new Label
            {
                FontSize = 14,
                TextColor = Color.Black
            };

            lblCreditUnit.SetBinding(Label.TextProperty, "ctransaction_amount", BindingMode.OneWay, null, "Credit Unit {0}");

			var lblTotal = new Label {
				FontSize = 10,
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.Black,
				XAlign = TextAlignment.End
			};

			// total is a decimal, so 6.84 is shown as "R 6.84", using the current culture's
			// separator.
			lblTotal.SetBinding (Label.TextProperty, "total", BindingMode.OneWay , null, "R {0}");
			// Columns 0 up to but not including 2, so the name covers the first two columns of row
			// 0 and leaves the total's column empty.
			grid.Children.Add (lblApplication, 0 ,2,0, 1);
			grid.Children.Add(lblCount , 0, 1);
			grid.Children.Add(lblCreditUnit, 1, 1);
			grid.Children.Add(lblTotal, 2, 1);


			View = grid;
		}
	}
}
