/*
 * Page for requesting a super trace report, bound to its own view model and showing a
 * fifteen-credit cost per request.
 */
namespace GalviZa.Parts
{
	using Pages;
	using ViewModels;
    
	public class SuperTracePage : AbstractIdVerificationPage
	{
		public SuperTracePage()
		{
		    BindingContext = new SuperTraceViewModel(this);

	        Title = "Super Trace Report";
            Header.HeaderLabel.Text = "15 Credits per Request Sent";
		}
	}
}
