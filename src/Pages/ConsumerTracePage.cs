/*
 * Page for requesting a consumer trace report, bound to its own view model and showing a
 * nine-credit cost per request.
 */
using GalviZa.ViewModels;

namespace GalviZa.Pages
{
    public class ConsumerTracePage : AbstractIdVerificationPage
    {
        public ConsumerTracePage()
        {
            BindingContext = new ConsumerTraceViewModel(this);

            Title = "Consumer Trace Report";
            Header.HeaderLabel.Text = "9 Credits per Request Sent";
        }
    }
}
