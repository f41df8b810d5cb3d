/*
 * Builds the drawer page: a header showing the user and balance, above the menu list, stacked with
 * no spacing. Both are public so RootPage can handle menu selections. Building the header also
 * registers the refresh service that RootPage uses.
 */
using GalviZa.Helpers;
using GalviZa.Models;
using GalviZa.Parts;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public class MenuPage : ContentPage
    {
        public StackLayout MenuHeader { get; set; }
        public ListView Menu { get; set; }

        public MenuPage()
        {
            // The name matches the hamburger drawable, which shows as the drawer's toggle icon.
            Icon = "hamburger";
            Title = "GalviZa";
            BackgroundColor = Color.FromHex("0088CC");

            MenuHeader = new MenuHeaderPart();
            Menu = new MenuListViewPart();

            var layout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = 
                {
                    MenuHeader,
                    Menu
                }
            };

            Content = layout;
        }
    }
}
