/*
 * Puts a caption and a switch on one row. The label takes the spare width, so the switch sits at
 * the right edge. IsToggled is the only bindable property, defaulting to false. The switch is
 * bound two-way to it with this view as source, so flipping the switch updates IsToggled and
 * anything bound to it. TextLabel exposes the label itself, and LabelText and LabelTextColor are
 * shortcuts onto it.
 */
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

        public LabeledSwitch()
        {
            TextLabel = new Label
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
                Children = { TextLabel, toggle }
            };
        }

        public bool IsToggled
        {
            get { return (bool)GetValue(IsToggledProperty); }
            set { SetValue(IsToggledProperty, value); }
        }

        public Label TextLabel { get; private set; }

        public string LabelText
        {
            get { return TextLabel.Text; }
            set { TextLabel.Text = value; }
        }

        public Color LabelTextColor
        {
            get { return TextLabel.TextColor; }
            set { TextLabel.TextColor = value; }
        }
    }
}
