// Stand-in of Xamarin.Forms' Android platform (Forms.Init, FormsApplicationActivity, the
// renderer base classes and the platform's Resource ids). No renderer is rebuilt: a renderer
// only gets the native control that its OnElementChanged styles, and the console screen
// (Screen.cs) shows the page.
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DeviceStandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        static readonly object alertSubscriber = new object();

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new ConsolePlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });

            MessagingCenter.Unsubscribe<Page, AlertArguments>(alertSubscriber, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(alertSubscriber, Page.AlertSignalName,
                (page, arguments) => Screen.Current.Alert(arguments));
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                return new ResourceDictionary();
            }
        }

        class ConsoleTicker : Ticker
        {
            /// <summary>
            /// Both timer hooks are empty, so nothing ever signals the ticker and Forms animations
            /// make no progress. On Android, a frame callback drives them.
            /// </summary>
            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }

        class ConsolePlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired
            {
                get { return false; }
            }

            public OSAppTheme RequestedTheme
            {
                get { return OSAppTheme.Light; }
            }

            public string RuntimePlatform
            {
                get { return Device.Android; }
            }

            public void BeginInvokeOnMainThread(Action action)
            {
                // The action runs at once on the calling thread, whereas Xamarin.Forms on Android
                // posts it to the main looper to run later.
                action();
            }

            public Ticker CreateTicker()
            {
                return new ConsoleTicker();
            }

            public Assembly[] GetAssemblies()
            {
                return AppDomain.CurrentDomain.GetAssemblies();
            }

            public string GetHash(string input)
            {
                return GetMD5Hash(input);
            }

            public string GetMD5Hash(string input)
            {
                return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                // Every named font size is 14 here, while the Android platform gives each
                // NamedSize its own device-scaled value.
                return 14;
            }

            public Color GetNamedColor(string name)
            {
                return Color.Default;
            }

            public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                throw new NotSupportedException("The device stand-in has no network streams");
            }

            public IIsolatedStorageFile GetUserStoreForApplication()
            {
                throw new NotSupportedException("The device stand-in has no isolated storage");
            }

            public void OpenUriAction(Uri uri)
            {
                Screen.Current.Print("Opening " + uri);
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                // The callback runs on a thread-pool thread, not on the main thread where
                // Xamarin.Forms on Android invokes it.
                timer = new Timer(_ =>
                {
                    if (!callback())
                    {
                        timer.Dispose();
                    }
                }, null, interval, interval);
            }

            public void QuitApplication()
            {
                global::Android.App.Activity.FinishAll();
            }

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                return new SizeRequest(new Size(100, 20));
            }
        }
    }
}

namespace Xamarin.Forms.Platform
{
    public class Resource
    {
        public class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application)
        {
            Application.SetCurrentApplication(application);
        }

        /// <summary>
        /// The press goes to the main page first; when nothing handles it the app ends.
        /// </summary>
        public override void OnBackPressed()
        {
            if (Application.Current.MainPage.SendBackButtonPressed())
            {
                return;
            }
            base.OnBackPressed();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; private set; }
        public TElement NewElement { get; private set; }
    }

    public interface IVisualElementRenderer
    {
        global::Android.Views.View View { get; }

        void SetElement(VisualElement element);
    }

    public abstract class ViewRenderer<TView, TNativeView> : IVisualElementRenderer
        where TView : View
        where TNativeView : global::Android.Views.View, new()
    {
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        global::Android.Views.View IVisualElementRenderer.View
        {
            get { return Control; }
        }

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            // Here the base class makes the native control with its parameterless constructor. In
            // Xamarin.Forms, each renderer supplies its control through SetNativeControl, and
            // Android views are built with a Context.
            if (Control == null && e.NewElement != null)
            {
                Control = new TNativeView();
            }
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, global::Android.Widget.EditText>
    {
    }

    public class PickerRenderer : ViewRenderer<Picker, global::Android.Widget.EditText>
    {
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
    }
}
