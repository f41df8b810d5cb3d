/*
 * The drawer's menu list. It shows one MenuViewCell per MenuListData entry, so the menu is fixed
 * when this list is built.
 */
using GalviZa.Models;
using GalviZa.Views;
using Xamarin.Forms;

namespace GalviZa.Parts
{
    public class MenuListViewPart : ListView
    {
        public MenuListViewPart()
        {
            ItemsSource = new MenuListData();
            VerticalOptions = LayoutOptions.FillAndExpand;
            BackgroundColor = Color.Transparent;
            SeparatorVisibility = SeparatorVisibility.None;
            ItemTemplate = new DataTemplate(typeof(MenuViewCell));
        }
    }
}
