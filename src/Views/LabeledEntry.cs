/*
 * Combines a caption and an input into one field that pages bind through a single Text property.
 * The inner entry's text is bound two-way to this view's TextProperty, so typing updates Text and
 * setting Text updates the entry. LabelText, LabelTextColor, Placeholder and Keyboard pass
 * straight through to the inner label or entry and are plain properties that cannot take bindings.
 */
using Xamarin.Forms;

namespace GalviZa.Views
{
    /// <summary>
    /// A label above an entry; Text is kept two-way with the entry's text.
    /// </summary>
    public class LabeledEntry : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(LabeledEntry), null, BindingMode.TwoWay);

        private readonly Label _Label;
        private readonly Entry _Entry;

        public LabeledEntry()
        {
            _Label = new Label { FontSize = 14, TextColor = Color.Black };

            _Entry = new Entry();
            // Setting the source to this view makes the inner binding ignore the BindingContext
            // inherited from the page. A page can therefore bind Text against its own view model
            // while the entry still talks only to this control.
            _Entry.SetBinding(Entry.TextProperty, new Binding("Text", BindingMode.TwoWay, source: this));

            Content = new StackLayout
            {
                Spacing = 5,
                Children = { _Label, _Entry }
            };
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string LabelText
        {
            get { return _Label.Text; }
            set { _Label.Text = value; }
        }

        public Color LabelTextColor
        {
            get { return _Label.TextColor; }
            set { _Label.TextColor = value; }
        }

        public string Placeholder
        {
            get { return _Entry.Placeholder; }
            set { _Entry.Placeholder = value; }
        }

        public Keyboard Keyboard
        {
            get { return _Entry.Keyboard; }
            set { _Entry.Keyboard = value; }
        }
    }
}
