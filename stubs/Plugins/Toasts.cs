// Stand-in for the Toasts.Forms.Plugin abstractions, written from the app's calls alone.
// The device stand-in (stubs/Android) registers the implementation that shows the toasts.
using System;
using System.Threading.Tasks;

namespace Toasts.Forms.Plugin.Abstractions
{
    public enum ToastNotificationType
    {
        Info,
        Success,
        Warning,
        Error
    }

    public interface IToastNotificator
    {
        Task<bool> Notify(ToastNotificationType type, string title, string description, TimeSpan duration, object context = null);
    }
}
