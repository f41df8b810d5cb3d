/*
 * Grey header bar with a bold title on the left and a "?" help label on the right. The title
 * column takes the remaining width, and the help column sizes to its text. Pages set
 * HeaderLabel.Text and may hide HeaderHelp through the public properties.
 */
using Xamarin.Forms;

namespace GalviZa.Views
{
	public class HeaderView : ContentView
	{
		public Label HeaderLabel { get; set; }

		public Label HeaderHelp { get; set; }

		public HeaderView ()
		{
			BackgroundColor = Color.FromHex("E9E9E9");
			var grid = new Grid {
				Padding = 5,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent,
				ColumnDefinitions = 
				{
					new ColumnDefinition {Width = new GridLength (1, GridUnitType.Star)},
					new ColumnDefinition {Width = new GridLength (1, GridUnitType.Auto)}
				}
			};


			HeaderLabel = new Label {
				FontAttributes = FontAttributes.Bold,
				FontSize = 14,
				TextColor = Color.FromHex ("555555"),
				BackgroundColor = Color.Transparent,
				XAlign = TextAlignment.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center
			};

			HeaderHelp = new Label {
				Text = "?",
				FontAttributes = FontAttributes.Bold,
				FontSize = 20,
				TextColor = Color.FromHex ("555555"),
				BackgroundColor = Color.Transparent,
				XAlign = TextAlignment.End,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center
			};

			var tapGestureRecognizer = new TapGestureRecognizer ();
			// The recognizer sits on the whole grid and binds to HelpCommand on the inherited
			// BindingContext, so a tap anywhere in the header runs it, even when HeaderHelp is
			// hidden.
			tapGestureRecognizer.SetBinding (TapGestureRecognizer.CommandProperty, "HelpCommand");
			grid.GestureRecognizers.Add (tapGestureRecognizer);

			grid.Children.Add (HeaderLabel, 0, 0);
			grid.Children.Add (HeaderHelp, 1, 0);
			Content = grid;
		}
	}
}
