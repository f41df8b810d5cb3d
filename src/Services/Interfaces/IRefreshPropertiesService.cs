/*
 * Contract with one method, RefreshProperties, taking no arguments and returning nothing.
 */
namespace GalviZa.Services.Interfaces
{
	public interface IRefreshPropertiesService
	{
		void RefreshProperties ();
	}
}
