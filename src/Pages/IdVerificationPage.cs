/*
 * Builds the ID verification page, binding a view model that holds this page, then setting the
 * title and the 3-credit header text.
 */
using GalviZa.ViewModels;

namespace GalviZa.Pages
{
    public class IdVerificationPage : AbstractIdVerificationPage
    {
        public IdVerificationPage()
        {
            BindingContext = new IdVerificationViewModel(this);
            Title = "RSA ID Verification Report";
            Header.HeaderLabel.Text = "3 Credits per Request Sent";
        }
    }
}
