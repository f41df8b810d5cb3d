/*
 * Builds the drawer header: a logo, a welcome line and a balance line, all bound to one
 * MenuHeaderViewModel. The balance wording is chosen once, from the post-paid setting at
 * construction. Post-paid users see an amount owed in rand, others a credit count.
 */
using GalviZa.Helpers;
using GalviZa.Services.Interfaces;
using GalviZa.ViewModels;
using Xamarin.Forms;

namespace GalviZa.Parts
{
    public class MenuHeaderPart : StackLayout
    {
        public MenuHeaderPart()
        {
            // Each header's view model is registered as the refresh service, so a refresh updates
            // the header on screen.
            var viewModel = new MenuHeaderViewModel();
            DependencyService.RegisterSingleton<IRefreshPropertiesService>(viewModel);
            BindingContext = viewModel;

            Padding = new Thickness(5, 25, 5, 10);

            var logo = new Image { Source = "white_logo_nt" };

            var userLabel = new Label { TextColor = Color.White };
            // The format string wraps the bound User value, so a user value of "Ann" shows
            // "Welcome, Ann".
            userLabel.SetBinding(Label.TextProperty, "User", BindingMode.OneWay, null, "Welcome, {0}");

            var creditLabel = new Label { TextColor = Color.White };
            
            if (Settings.IsPostPaid)
            {
                creditLabel.SetBinding(Label.TextProperty, "Credits", BindingMode.OneWay, null, "Your balance is R {0} owed.");                
            }
            else
            {
                creditLabel.SetBinding(Label.TextProperty, "Credits", BindingMode.OneWay, null, "Your balance is {0} credits.");
            }

            Children.Add(logo);
            Children.Add(userLabel);
            Children.Add(creditLabel);
        }
    }
}
