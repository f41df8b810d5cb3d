// Stand-in of the Android API members the app touches; nothing here is Android itself.
// Activities run on the console screen (Screen.cs): StartActivity creates the activity and calls
// OnCreate, and the last started activity that is not finished is the one in the foreground.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        static bool updated;

        /// <summary>
        /// Calls the app's Resource.UpdateIdValues once, as the Android runtime does at start.
        /// </summary>
        public static void UpdateIdValues()
        {
            if (updated)
            {
                return;
            }
            updated = true;
            var assembly = System.Reflection.Assembly.GetEntryAssembly();
            foreach (var type in assembly == null ? Type.EmptyTypes : assembly.GetTypes())
            {
                if (type.Name == "Resource" && type.GetMethod("UpdateIdValues") != null)
                {
                    type.GetMethod("UpdateIdValues").Invoke(null, null);
                }
            }
        }
    }
}

namespace Android.Views
{
    public enum Keycode
    {
        Back = 4,
        Menu = 82
    }

    public class KeyEvent
    {
        public KeyEvent(Keycode keyCode)
        {
            KeyCode = keyCode;
        }

        public Keycode KeyCode { get; private set; }
    }

    public class View
    {
        public Graphics.Color? BackgroundColor { get; private set; }

        public void SetBackgroundColor(Graphics.Color color)
        {
            BackgroundColor = color;
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color White
        {
            get { return new Color(255, 255, 255); }
        }

        /// <summary>
        /// Parses #RRGGBB or #AARRGGBB, as Android's Color.parseColor does.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString.TrimStart('#');
            if (hex.Length != 6 && hex.Length != 8)
            {
                throw new ArgumentException("Unknown color");
            }
            var value = Convert.ToUInt32(hex, 16);
            var alpha = hex.Length == 8 ? (byte)(value >> 24) : (byte)255;
            return new Color((byte)(value >> 16), (byte)(value >> 8), (byte)value, alpha);
        }

        public override string ToString()
        {
            return A == 255 ? string.Format("#{0:X2}{1:X2}{2:X2}", R, G, B) : string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public int Alpha { get; private set; } = 255;

        public void SetAlpha(int alpha)
        {
            Alpha = alpha;
        }
    }
}

namespace Android.Widget
{
    public class TextView : Views.View
    {
        public Graphics.Color? TextColor { get; private set; }

        public void SetTextColor(Graphics.Color color)
        {
            TextColor = color;
        }
    }

    public class EditText : TextView
    {
    }

    public class ListView : Views.View
    {
        public Graphics.Drawables.Drawable Selector { get; } = new Graphics.Drawables.Drawable();
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.OS;
    using Android.Views;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        static readonly List<Activity> stack = new List<Activity>();
        static readonly Context applicationContext = new Context();

        /// <summary>
        /// The activity on screen: the last one started and not finished; null once all are.
        /// </summary>
        public static Activity Foreground
        {
            get { return stack.Count == 0 ? null : stack[stack.Count - 1]; }
        }

        public Context ApplicationContext
        {
            get { return applicationContext; }
        }

        /// <summary>
        /// Starts an activity as the device does; an activity marked NoHistory leaves the stack
        /// when it starts another.
        /// </summary>
        public static void Start(Type activityType)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            stack.Add(activity);
            activity.OnCreate(null);
        }

        public void StartActivity(Type type)
        {
            var attribute = (ActivityAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ActivityAttribute));
            if (attribute != null && attribute.NoHistory)
            {
                Finish();
            }
            Start(type);
        }

        /// <summary>
        /// Ends every activity, as a fresh start of the device.
        /// </summary>
        public static void FinishAll()
        {
            stack.Clear();
        }

        public void Finish()
        {
            stack.Remove(this);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                OnBackPressed();
                return true;
            }
            return false;
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }
    }
}
