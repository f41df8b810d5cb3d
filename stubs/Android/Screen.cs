// The console screen of the device stand-in. After each command it prints the page on display
// and numbers what a user sees or touches; commands: "N" taps item N, "N text" types into entry
// N or picks a picker item, "menu" and "back" press those keys, "go URL" navigates the web view
// on display, "quit" ends. Alerts print their buttons and read the answer from the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Android.App;
using Keycode = Android.Views.Keycode;
using KeyEvent = Android.Views.KeyEvent;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace DeviceStandIn
{
    public class Screen
    {
        readonly List<Action<string>> items = new List<Action<string>>();
        readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        public Screen(TextReader input, TextWriter output)
        {
            Input = input;
            Output = output;
            Current = this;
        }

        public static Screen Current { get; private set; }

        public TextReader Input { get; set; }
        public TextWriter Output { get; set; }

        /// <summary>
        /// Repeats each command read by Loop, for input that does not come from a terminal.
        /// </summary>
        public bool Echo { get; set; }

        public bool IsRunning
        {
            get { return Activity.Foreground != null; }
        }

        /// <summary>
        /// Starts the app as the device does: the activity whose [Activity] says MainLauncher.
        /// </summary>
        public void Launch(Assembly app)
        {
            Activity.FinishAll();
            Android.Runtime.ResourceIdManager.UpdateIdValues();
            var launcher = app.GetTypes().First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Activity.Start(launcher);
            Show();
        }

        public void Loop()
        {
            string line;
            while (IsRunning && (line = Input.ReadLine()) != null)
            {
                if (Echo)
                {
                    Print("> " + line);
                }
                if (!Do(line))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Runs one command and prints the page on display; false once the app has ended.
        /// </summary>
        public bool Do(string command)
        {
            var parts = command.Trim().Split(new[] { ' ' }, 2);
            var argument = parts.Length > 1 ? parts[1] : null;
            WebView webView;
            int number;
            if (parts[0] == "quit")
            {
                Activity.FinishAll();
            }
            else if (parts[0] == "menu" || parts[0] == "back")
            {
                var key = parts[0] == "menu" ? Keycode.Menu : Keycode.Back;
                Activity.Foreground.OnKeyUp(key, new KeyEvent(key));
            }
            else if (parts[0] == "go" && argument != null && (webView = Find<WebView>(DisplayedPage)) != null)
            {
                webView.Source = new UrlWebViewSource { Url = argument };
                // Unlike a real web view, nothing is loaded. The source is replaced and Navigated
                // is raised at once with a Success result, so handlers see the typed URL as the
                // page reached.
                webView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, webView.Source, argument, WebNavigationResult.Success));
            }
            else if (int.TryParse(parts[0], out number) && number >= 1 && number <= items.Count)
            {
                items[number - 1]?.Invoke(argument);
            }
            else
            {
                Print("? commands: N, N text, menu, back, go URL, quit");
            }

            if (!IsRunning)
            {
                Print("(the app has ended)");
                return false;
            }
            Show();
            return true;
        }

        public void Print(string text)
        {
            lock (this)
            {
                Output.WriteLine(text);
            }
        }

        /// <summary>
        /// Shows an alert and reads the answer: "1" or the accept text accepts, anything else
        /// cancels.
        /// </summary>
        public void Alert(AlertArguments arguments)
        {
            Print(string.Format("[Alert] {0}: {1}", arguments.Title, arguments.Message));
            Print(arguments.Accept == null
                ? string.Format("  1 = {0}", arguments.Cancel)
                : string.Format("  1 = {0}, 2 = {1}", arguments.Accept, arguments.Cancel));
            // Reading here blocks the caller of DisplayAlert until a line arrives, whereas on
            // Android the dialog stays open and the alert's Task completes on a tap. End of input
            // counts as cancel.
            var answer = (Input.ReadLine() ?? string.Empty).Trim();
            if (Echo)
            {
                Print("> " + answer);
            }
            arguments.SetResult(arguments.Accept != null
                && (answer == "1" || string.Equals(answer, arguments.Accept, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// The top modal page, else the main page; of a master-detail page its detail, or its
        /// master while presented; of a navigation page its current page.
        /// </summary>
        public Page DisplayedPage
        {
            get
            {
                var mainPage = Application.Current?.MainPage;
                if (mainPage == null)
                {
                    return null;
                }
                var modals = mainPage.Navigation.ModalStack;
                var page = modals.Count > 0 ? modals[modals.Count - 1] : mainPage;
                while (true)
                {
                    page.IsPlatformEnabled = true;
                    if (page is MasterDetailPage masterDetail)
                    {
                        page = masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail;
                    }
                    else if (page is NavigationPage navigation)
                    {
                        page = navigation.CurrentPage;
                    }
                    else
                    {
                        return page;
                    }
                }
            }
        }

        public string Show()
        {
            items.Clear();
            var text = new StringBuilder();
            var page = DisplayedPage;
            if (page != null)
            {
                text.AppendLine("== " + page.Title + " ==");
                Render(page, text);
            }
            Print(text.ToString().TrimEnd());
            return text.ToString();
        }

        void Add(StringBuilder text, string line, Action<string> action)
        {
            items.Add(action);
            text.AppendLine(string.Format("[{0}] {1}", items.Count, line));
        }

        void Render(Element element, StringBuilder text)
        {
            var visual = element as VisualElement;
            if (visual != null && !visual.IsVisible)
            {
                return;
            }
            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            Action<string> tapAction = null;
            if (tap != null)
            {
                tapAction = _ => tap.SendTapped((View)element);
            }

            if (element is Label label)
            {
                if (!string.IsNullOrEmpty(label.Text) || tap != null)
                {
                    Add(text, label.Text + (tap != null ? "  (tap)" : string.Empty), tapAction);
                }
                return;
            }
            if (tap != null)
            {
                Add(text, "(tap here)", tapAction);
            }

            switch (element)
            {
                case Entry entry:
                    var shown = entry.IsPassword ? new string('*', (entry.Text ?? string.Empty).Length) : entry.Text;
                    Add(text, string.Format("entry \"{0}\": {1}{2}", entry.Placeholder, shown, Native(entry)),
                        typed => entry.Text = typed ?? string.Empty);
                    return;
                case Switch toggle:
                    Add(text, "switch " + (toggle.IsToggled ? "on" : "off"), _ => toggle.IsToggled = !toggle.IsToggled);
                    return;
                case Picker picker:
                    var choices = picker.Items.Select((item, index) => index == picker.SelectedIndex ? "[" + item + "]" : item);
                    Add(text, "picker: " + string.Join(" | ", choices) + Native(picker),
                        picked => { if (picker.Items.Contains(picked)) picker.SelectedIndex = picker.Items.IndexOf(picked); });
                    return;
                case Button button:
                    Add(text, string.Format("button \"{0}\"{1}", button.Text, button.IsEnabled ? string.Empty : " (disabled)"),
                        _ => { if (button.IsEnabled) ((IButtonController)button).SendClicked(); });
                    return;
                case Image image:
                    Add(text, "image " + (image.Source as FileImageSource)?.File, null);
                    return;
                case WebView webView:
                    Add(text, "web view " + (webView.Source as UrlWebViewSource)?.Url, null);
                    return;
                case ListView list:
                    RenderList(list, text);
                    return;
            }
            foreach (var child in element.LogicalChildren)
            {
                Render(child, text);
            }
        }

        void RenderList(ListView list, StringBuilder text)
        {
            text.AppendLine("list" + Native(list) + ":");
            foreach (var item in (IEnumerable)list.ItemsSource ?? new object[0])
            {
                // Each show builds a fresh cell per item from the template and lists every item.
                // Android's list creates and recycles cells only for rows that scroll into view.
                var cell = (Cell)list.ItemTemplate.CreateContent();
                cell.BindingContext = item;
                var labels = new List<string>();
                if (cell is ViewCell viewCell)
                {
                    CollectLabels(viewCell.View, labels);
                }
                var row = item;
                // Choosing a row only sets SelectedItem. ItemSelected handlers therefore run, but
                // ItemTapped is never raised, unlike a tap on an Android list.
                Add(text, "row: " + string.Join(" | ", labels), _ => list.SelectedItem = row);
            }
        }

        static void CollectLabels(Element element, List<string> labels)
        {
            if (element is Label label)
            {
                labels.Add(label.Text);
            }
            foreach (var child in element.LogicalChildren)
            {
                CollectLabels(child, labels);
            }
        }

        /// <summary>
        /// Builds the renderer registered for the view, once, and describes what it set on the
        /// native control.
        /// </summary>
        string Native(VisualElement element)
        {
            var rendererType = Registrar.Registered.GetHandlerType(element.GetType());
            if (rendererType == null || !typeof(IVisualElementRenderer).IsAssignableFrom(rendererType))
            {
                return string.Empty;
            }
            var renderer = renderers.GetValue(element, key =>
            {
                var created = (IVisualElementRenderer)Activator.CreateInstance(rendererType);
                created.SetElement(key);
                return created;
            });
            var native = renderer.View;
            var parts = new List<string>();
            if (native?.BackgroundColor != null)
            {
                parts.Add("background " + native.BackgroundColor);
            }
            if ((native as Android.Widget.TextView)?.TextColor != null)
            {
                parts.Add("text " + ((Android.Widget.TextView)native).TextColor);
            }
            if (native is Android.Widget.ListView listView)
            {
                parts.Add("selection highlight alpha " + listView.Selector.Alpha);
            }
            return parts.Count == 0 ? string.Empty : "  (" + string.Join(", ", parts) + ")";
        }

        static T Find<T>(Element element) where T : Element
        {
            if (element is T found)
            {
                return found;
            }
            return element.LogicalChildren.Select(Find<T>).FirstOrDefault(child => child != null);
        }
    }
}
