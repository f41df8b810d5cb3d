/*
 * Hosts the Xamarin.Forms app on Android. A splash activity starts first and hands over to
 * MainActivity, which sets up Forms and the toast plugin before it builds App. The order matters
 * because App's constructor may already show a toast. MainActivity also routes the hardware Menu
 * key to the root page's drawer. Custom renderers restyle every Entry and Picker and hide the
 * ListView selection highlight. The Resource class holds this package's resource ids and copies
 * some of them into the Forms and toast libraries' own Resource classes.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.OS;

using Xamarin.Forms;
using GalviZa.Services.Interfaces;
using GalviZa.ViewModels;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Entry), typeof(GalviZa.Droid.MyEntryRenderer))]
[assembly: ExportRenderer(typeof(Xamarin.Forms.Picker), typeof(GalviZa.Droid.MyPickerRenderer))]
[assembly: ExportRenderer(typeof(Xamarin.Forms.ListView), typeof(GalviZa.Droid.MyListViewRenderer))]

namespace GalviZa.Droid
{
    [Activity(Label = "GalviZa", Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // This must run before LoadApplication, because the App constructor can call the toast
            // service while it checks the stored login.
            Toasts.Forms.Plugin.Droid.ToastNotificatorImplementation.Init();

            LoadApplication(new App());
        }

        public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Menu)
            {
                // On the login page MainPage is not a RootPage, so the service is null and nothing
                // happens, but the key is still consumed.
                App.DisplayAndroidMenuService?.DisplayMenu();

                return true;
            }

            return base.OnKeyUp(keyCode, e);
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        /// <summary>
        /// Copies this package's ids into the Forms and toast plugin Resource classes, so lookups
        /// inside those libraries resolve to resources packaged with this app, such as the crouton
        /// layout and its image, title and desc views.
        /// </summary>
        public static void UpdateIdValues()
        {
            global::Xamarin.Forms.Platform.Resource.String.ApplicationName = String.ApplicationName;
            global::Xamarin.Forms.Platform.Resource.String.Hello = String.Hello;
            global::Toasts.Forms.Plugin.Droid.Resource.Drawable.error = Drawable.error;
            global::Toasts.Forms.Plugin.Droid.Resource.Drawable.info = Drawable.info;
            global::Toasts.Forms.Plugin.Droid.Resource.Drawable.success = Drawable.success;
            global::Toasts.Forms.Plugin.Droid.Resource.Drawable.warning = Drawable.warning;
            global::Toasts.Forms.Plugin.Droid.Resource.Id.desc = Id.desc;
            global::Toasts.Forms.Plugin.Droid.Resource.Id.image = Id.image;
            global::Toasts.Forms.Plugin.Droid.Resource.Id.title = Id.title;
            global::Toasts.Forms.Plugin.Droid.Resource.Layout.crouton = Layout.crouton;
            global::Toasts.Forms.Plugin.Droid.Resource.String.ApplicationName = String.ApplicationName;
            global::Toasts.Forms.Plugin.Droid.Resource.String.Hello = String.Hello;
        }

        public class Attribute
        {
            /// <summary>
            /// Every nested class has this static constructor, so first use of any of them asks the
            /// runtime's ResourceIdManager to update id values. The private constructors keep these
            /// classes as holders of constants only.
            /// </summary>
            static Attribute()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            private Attribute()
            {
            }
        }

        public class Drawable
        {

            // aapt resource value: 0x7f020000
            public const int coloured_logo_nt = 2130837504;

            // aapt resource value: 0x7f020001
            public const int coloured_logo_wt = 2130837505;

            // aapt resource value: 0x7f020002
            public const int error = 2130837506;

            // aapt resource value: 0x7f020003
            public const int hamburger = 2130837507;

            // aapt resource value: 0x7f020004
            public const int icon = 2130837508;

            // aapt resource value: 0x7f020005
            public const int info = 2130837509;

            // aapt resource value: 0x7f020006
            public const int splash = 2130837510;

            // aapt resource value: 0x7f020007
            public const int success = 2130837511;

            // aapt resource value: 0x7f020008
            public const int warning = 2130837512;

            // aapt resource value: 0x7f020009
            public const int white_logo_nt = 2130837513;

            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            private Drawable()
            {
            }
        }

        public class Id
        {

            // aapt resource value: 0x7f050002
            public const int desc = 2131099650;

            // aapt resource value: 0x7f050000
            public const int image = 2131099648;

            // aapt resource value: 0x7f050001
            public const int title = 2131099649;

            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            private Id()
            {
            }
        }

        public class Layout
        {

            // aapt resource value: 0x7f030000
            public const int crouton = 2130903040;

            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            private Layout()
            {
            }
        }

        public class String
        {

            // aapt resource value: 0x7f040001
            public const int ApplicationName = 2130968577;

            // aapt resource value: 0x7f040000
            public const int Hello = 2130968576;

            static String()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            private String()
            {
            }
        }

        public class Style
        {

            // aapt resource value: 0x7f060000
            public const int Theme_Splash = 2131034112;

            static Style()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            private Style()
            {
            }
        }
    }

    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// This holds the application context, not the splash activity, so keeping it static does
        /// not tie the field to an activity that is closed at once.
        /// </summary>
        public static Context AppContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AppContext = this.ApplicationContext;

            // NoHistory removes the splash activity from the back stack, so pressing back in
            // MainActivity does not return here.
            StartActivity(typeof(MainActivity));
        }
    }

    public class MyEntryRenderer : Xamarin.Forms.Platform.Android.EntryRenderer
    {
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            // Control can be null when OnElementChanged runs before a native view exists, so
            // styling is skipped in that case.
            if (this.Control != null)
            {
                this.Control.SetBackgroundColor(Android.Graphics.Color.ParseColor("#CCCCCC"));

                this.Control.SetTextColor(Android.Graphics.Color.White);
            }
        }
    }

    public class MyPickerRenderer : Xamarin.Forms.Platform.Android.PickerRenderer
    {
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);

            if (this.Control != null)
            {
                this.Control.SetBackgroundColor(Android.Graphics.Color.ParseColor("#CCCCCC"));

                this.Control.SetTextColor(Android.Graphics.Color.White);
            }
        }        
    }

    public class MyListViewRenderer : Xamarin.Forms.Platform.Android.ListViewRenderer
    {
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);

            if (this.Control != null)
            {
                // A zero alpha makes the row selector invisible, so tapped list rows show no
                // highlight.
                this.Control.Selector.SetAlpha(0);
            }
        }
    }
}
