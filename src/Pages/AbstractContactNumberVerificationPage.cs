/*
 * Verification page base that adds a numeric contact-number entry, two-way bound to ContactNumber
 * on the binding context.
 */
using GalviZa.Views;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public abstract class AbstractContactNumberVerificationPage : AbstractVerificationPage
    {
        protected AbstractContactNumberVerificationPage()
        {
            var contactNumberEntry = new LabeledEntry
            {
                LabelText = "Contact Number",
                Placeholder = "eg. 0891234567",
                Keyboard = Keyboard.Numeric,
            };
            contactNumberEntry.SetBinding(LabeledEntry.TextProperty, new Binding("ContactNumber", BindingMode.TwoWay));

            // The base constructors have already added the terms switch and button, so index 0
            // puts this entry above them.
            MainContent.Children.Insert(0, contactNumberEntry); // Insert at 0
        }
    }
}
