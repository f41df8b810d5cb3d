/*
 * Contract with one method, DisplayMenu, taking nothing and returning nothing.
 */
namespace GalviZa.Services.Interfaces
{
	public interface IDisplayAndroidMenuService
	{
		void DisplayMenu ();
	}
}
