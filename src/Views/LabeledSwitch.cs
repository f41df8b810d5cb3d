using Xamarin.Forms;

namespace GalviZa.Views
{
    /// <summary>
    /// A label beside a switch; IsToggled is kept two-way with the switch.
    /// </summary>
    public class LabeledSwitch : ContentView
    {
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create("IsToggled", typeof(bool), typeof(LabeledSwitch), false, BindingMode.TwoWay);

        private readonly Label _Label;

        public LabeledSwitch()
        {
            _Label = new Label
            {
                FontSize = 14,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };

            var toggle = new Switch();
            toggle.SetBinding(Switch.IsToggledProperty, new Binding("IsToggled", BindingMode.TwoWay, source: this));

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { _Label, toggle }
            };
        }

        public bool IsToggled
        {
            get { return (bool)GetValue(IsToggledProperty); }
            set { SetValue(IsToggledProperty, value); }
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
    }
}
