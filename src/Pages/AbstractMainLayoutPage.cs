/*
 * Builds the shared white page frame: a three-row grid holding a header, a scrollable stack for
 * subclass content and a logo banner. Subclasses add their controls to MainContent from their own
 * constructors, which run after this one.
 */
using GalviZa.Views;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public abstract class AbstractMainLayoutPage : ContentPage
    {
        private Image _Banner;

        protected AbstractMainLayoutPage()
        {
            Banner.Source = "coloured_logo_wt";
            BackgroundColor = Color.White;

            MainContent = new StackLayout
            {                 
                Padding = new Thickness(5, 10, 5, 10),
                Spacing = 20,
            };

            var layout = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 10, 5, 10),
            };

            // Star rows 0 and 2 share the height left after the Auto middle row equally: if the
            // content needs 200 of 500 units, the header and banner rows get 150 each.
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            MainLayout = layout;

            Header = new HeaderView();

            // Header is placed in the grid only here, so assigning Header later changes the
            // property but not what the grid shows.
            MainLayout.Children.Add(Header, 0, 0);
            MainLayout.Children.Add(
                new ScrollView
                {
                    VerticalOptions = LayoutOptions.Start,
                    Content = MainContent
                }, 0, 1);
            MainLayout.Children.Add(Banner, 0, 2);

            Content = MainLayout;
        }

        protected Image Banner { get { return _Banner ?? (_Banner = new Image()); } }
        protected HeaderView Header { get; set; }
        protected StackLayout MainContent { get; private set; }
        protected Grid MainLayout { get; private set; }
    }
}
