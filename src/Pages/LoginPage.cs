/*
 * Builds the login screen in code: a logo, email and password entries and three buttons stacked in
 * one scrolling column. Every input and button is bound by property name to the LoginViewModel
 * created with this page. Entered text lands in the view model's Email and Password, and taps run
 * its LoginCommand, RegisterCommand and ResetCommand.
 */
using GalviZa.ViewModels;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public class LoginPage : ContentPage
    {
        public LoginPage()
        {
            // The view model takes this page so it can push the registration and reset pages.
            BindingContext = new LoginViewModel(this);
            Title = "Login";
            BackgroundColor = Color.White;

            var logo = new Image { Source = "coloured_logo_nt" };

            var emailEntry = new Entry
            {
                Placeholder = "Email Address",
                Keyboard = Keyboard.Email
            };
            // The path "Email" is resolved against the page's view model, which the entry inherits
            // as BindingContext once it is placed in Content. TwoWay also pushes Email back into
            // the box when the view model changes it.
            emailEntry.SetBinding(Entry.TextProperty, "Email", BindingMode.TwoWay);

            var passwordEntry = new Entry
            {
                Placeholder = "Password",
                IsPassword = true
            };
            passwordEntry.SetBinding(Entry.TextProperty, "Password", BindingMode.TwoWay);

            var loginButton = new Button
            {
                Text = "Login",
                BackgroundColor = Color.FromHex("0074cc"),
                TextColor = Color.White
            };
            // A bound command also drives the button's enabled state through its CanExecute, so
            // the view model decides when login can be tapped.
            loginButton.SetBinding(Button.CommandProperty, "LoginCommand");

            var registerButton = new Button
            {
                Text = "Register",
                BackgroundColor = Color.FromHex("0074cc"),
                TextColor = Color.White
            };
            registerButton.SetBinding(Button.CommandProperty, "RegisterCommand");

            var resetButton = new Button
            {
                Text = "Forgotten Password",
                BackgroundColor = Color.FromHex("0074cc"),
                TextColor = Color.White
            };
            resetButton.SetBinding(Button.CommandProperty, "ResetCommand");

            // Wrapping the stack in a ScrollView lets the column scroll when it is taller than the
            // screen, for example while the keyboard is up.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(20, 40, 20, 20),
                    Spacing = 15,
                    Children =
                    {
                        logo,
                        emailEntry,
                        passwordEntry,
                        loginButton,
                        registerButton,
                        resetButton
                    }
                }
            };
        }
    }
}
