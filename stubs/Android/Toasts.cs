// Stand-in of the toast plugin's Android part: each toast is shown on the console screen.
using System;
using System.Threading.Tasks;
using DeviceStandIn;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;

namespace Toasts.Forms.Plugin.Droid
{
    public class ToastNotificatorImplementation : IToastNotificator
    {
        public static void Init()
        {
            DependencyService.Register<IToastNotificator, ToastNotificatorImplementation>();
        }

        /// <summary>
        /// The duration and context arguments are ignored in this stub, while the plugin's Android
        /// toast stays on screen for the given duration.
        /// </summary>
        public Task<bool> Notify(ToastNotificationType type, string title, string description, TimeSpan duration, object context = null)
        {
            Screen.Current.Print(string.Format("[{0}] {1}: {2}", type, title, description));
            return Task.FromResult(true);
        }
    }

    public class Resource
    {
        public class Drawable
        {
            public static int error;
            public static int info;
            public static int success;
            public static int warning;
        }

        public class Id
        {
            public static int desc;
            public static int image;
            public static int title;
        }

        public class Layout
        {
            public static int crouton;
        }

        public class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}
