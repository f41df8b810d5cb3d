/*
 * Adds the controls verification pages share, below any earlier content: a terms switch two-way
 * bound to HasAgreedToTerms and a button bound to GalviZaCommand on the binding context.
 */
using GalviZa.Views;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public abstract class AbstractVerificationPage : AbstractMainLayoutPage
    {
        protected AbstractVerificationPage()
        {
            var termsSwitch = new LabeledSwitch
            {
                LabelText = "Terms & Conditions",
                LabelTextColor = Color.FromHex("0088cc"),
            };
            termsSwitch.SetBinding(LabeledSwitch.IsToggledProperty, new Binding("HasAgreedToTerms", BindingMode.TwoWay));
            // The link-coloured label opens the terms and conditions.
            var termsTap = new TapGestureRecognizer();
            // Only the switch's label is tappable, and each tap pushes a new TermsPage onto this
            // page's navigation stack.
            termsTap.Tapped += async (sender, e) => await Navigation.PushAsync(new TermsPage());
            termsSwitch.TextLabel.GestureRecognizers.Add(termsTap);

            var verifyButton = new Button
            {
                Text = "GalviZa",
                BackgroundColor = Color.FromHex("0074cc"),
                TextColor = Color.White,
            };
            // Binds by name to GalviZaCommand on the page's binding context.
            verifyButton.SetBinding(Button.CommandProperty, "GalviZaCommand");

            // In this order the switch sits above the button, and subclass constructors then
            // insert their entries at index 0, above both.
            MainContent.Children.Add(termsSwitch);
            MainContent.Children.Add(verifyButton);
        }
    }
}
