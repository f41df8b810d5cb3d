/*
 * The row template for the drawer menu. It binds an image to Icon and a label's text and colour to
 * Title and Color, so separator entries show as coloured dash rows using this same template.
 */
using Xamarin.Forms;

namespace GalviZa.Views
{
    public class MenuViewCell : ViewCell
    {
        public MenuViewCell()
        {
            var image = new Image { }; image.SetBinding(Image.SourceProperty, "Icon");

            var title = new Label { VerticalOptions = LayoutOptions.CenterAndExpand }; title.SetBinding(Label.TextProperty, "Title");
            title.SetBinding(Label.TextColorProperty, "Color");

            var layout = new StackLayout
                {
                    Padding = new Thickness(10, 5, 10, 5),
                    Orientation = StackOrientation.Horizontal,
                    Children =
                        {
                            image,
                            title
                        }
                };

            View = layout;
        }
    }
}
