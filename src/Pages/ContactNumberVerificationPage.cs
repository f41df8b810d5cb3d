/*
 * Builds the contact number trace page: binds a view model given this page, then sets the title
 * and the 5-credit header text.
 */
using GalviZa.ViewModels;

namespace GalviZa.Pages
{
    public class ContactNumberVerificationPage : AbstractContactNumberVerificationPage
    {
        public ContactNumberVerificationPage()
        {
            BindingContext = new ContactNumberVerificationViewModel(this);
            Title = "Contact Number to ID Number Trace";
            Header.HeaderLabel.Text = "5 Credits per Request Sent";
        }
    }
}
