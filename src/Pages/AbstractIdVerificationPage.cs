/*
 * Verification page base that adds a white, numeric ID-number entry with a grey label, two-way
 * bound to IdNumber on the binding context.
 */
using GalviZa.Views;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public abstract class AbstractIdVerificationPage : AbstractVerificationPage
    {
        protected AbstractIdVerificationPage()
        {
            var idNumberEntry = new LabeledEntry
            {
                BackgroundColor = Color.White,
                LabelText = "ID Number",
                LabelTextColor = Color.FromHex("555555"),
                Placeholder = "eg. 5402301234567",
                Keyboard= Keyboard.Numeric,
            };
            idNumberEntry.SetBinding(LabeledEntry.TextProperty, new Binding("IdNumber", BindingMode.TwoWay));

            // The base constructor adds the switch and button first, so inserting at index 0 keeps
            // the entry on top.
            MainContent.Children.Insert(0, idNumberEntry); // Insert at 0
        }
    }
}
