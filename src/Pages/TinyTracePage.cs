/*
 * Configures the inherited id-verification page with a TinyTraceViewModel, its own title and the
 * header credit text.
 */
using GalviZa.ViewModels;

namespace GalviZa.Pages
{
    public class TinyTracePage : AbstractIdVerificationPage
    {
        public TinyTracePage()
        {
            BindingContext = new TinyTraceViewModel(this);

            Title = "Tiny Trace Report";

            Header.HeaderLabel.Text = "5 Credits per Request Sent";
        }
    }
}
