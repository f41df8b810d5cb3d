/*
 * Builds a profile-editing form in code on top of an inherited main layout and binds each input to
 * a UserProfileViewModel by property name. The page constructor trims the inherited layout, sets
 * the view model as binding context, creates a label-and-input pair for each field, and appends
 * the pairs to MainContent, while the update button goes to MainLayout. Text fields use two-way
 * bindings, so edits flow straight into the view model. The title picker goes through
 * TitleToListIndexConverter, which maps between the bound title string and a picker index using
 * the same list that filled the picker.
 */
using System.Collections.Generic;
using GalviZa.Helpers;
using GalviZa.ViewModels;
using Xamarin.Forms;

namespace GalviZa.Pages
{
    public class UserProfilePage: AbstractMainLayoutPage
    {
        /// <summary>
        /// Order matters here: the picker items are added in this order and the converter looks
        /// titles up in this same list instance, so picker index i and list index i name the same
        /// title. Editing the list after construction changes what the converter returns but not
        /// the picker's items.
        /// </summary>
        public List<string> TitlesList = new List<string>() {"Dr.", "Miss", "Mr" ,"Mrs."};

        public UserProfilePage() : base()
        {
            // The second RemoveAt runs after the first has shifted every child down by one, so
            // together these remove what were the first and third children of MainLayout. At least
            // three children must exist at this point, or an ArgumentOutOfRangeException is
            // thrown.
            MainLayout.Children.RemoveAt(0);
            MainLayout.Children.RemoveAt(1);

            // This is set before the bindings below. Every binding path is a property name on
            // UserProfileViewModel, so renaming a property there means changing the matching
            // string here. The view model starts loading the profile in its own constructor.
            BindingContext = new UserProfileViewModel();
            Title = "Update Profile";

            var labelContactDetails = new Label()
            {
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                Text = "Contact Details",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var labelTitle = new Label()
            {
                Text = "Title",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var pickerTitle = new Picker() {BackgroundColor = Color.FromHex("CCCCCC")};
            foreach (var title in TitlesList) pickerTitle.Items.Add(title);
            // SelectedIndex is bound rather than the item text, and the converter turns the view
            // model's Title string into its list position and back. For example, a Title of "Mr"
            // gives index 2, and picking index 3 writes "Mrs." back to Title.
            pickerTitle.SetBinding(Picker.SelectedIndexProperty, "Title", BindingMode.TwoWay, new TitleToListIndexConverter(TitlesList));

            var labelFName = new Label()
            {
                Text = "First Name",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entryFName = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            // The binding is two-way, so typed text is pushed into FirstName as it changes, with
            // no separate save step. Every entry below follows the same pattern with its own
            // property name.
            entryFName.SetBinding(Entry.TextProperty, "FirstName", BindingMode.TwoWay);
            var labelLName = new Label()
            {
                Text = "Last Name",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entryLName = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            entryLName.SetBinding(Entry.TextProperty, "LastName", BindingMode.TwoWay);
            var labelHNumber = new Label()
            {
                Text = "Home Telephone",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entryHNumber = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            entryHNumber.SetBinding(Entry.TextProperty, "HomeTelephone", BindingMode.TwoWay);

            var labelWNumber = new Label()
            {
                Text = "Work Telephone",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entryWNumber = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            entryWNumber.SetBinding(Entry.TextProperty, "WorkTelephone", BindingMode.TwoWay);

            var labelMNumber = new Label()
            {
                Text = "Mobile",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entryMNumber = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            entryMNumber.SetBinding(Entry.TextProperty, "Mobile", BindingMode.TwoWay);
            

            var labelAddress = new Label()
            {
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                Text = "Address Details",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var labelAddress1 = new Label()
            {
                Text = "Address 1",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entryAddress1 = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            entryAddress1.SetBinding(Entry.TextProperty, "Address1", BindingMode.TwoWay);

            var labelAddress2 = new Label()
            {
                Text = "Address 2",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entryAddress2 = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            entryAddress2.SetBinding(Entry.TextProperty, "Address2", BindingMode.TwoWay);
            var labelSuburb = new Label()
            {
                Text = "Suburb",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entrySuburb = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            entrySuburb.SetBinding(Entry.TextProperty, "Suburb", BindingMode.TwoWay);

            var labelCity = new Label()
            {
                Text = "City",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entryCity = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            entryCity.SetBinding(Entry.TextProperty, "City", BindingMode.TwoWay);

            var labelPostalCode = new Label()
            {
                Text = "Postal Code",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var entryPostalCode = new Entry() { BackgroundColor = Color.FromHex("CCCCCC"), TextColor = Color.White};
            entryPostalCode.SetBinding(Entry.TextProperty, "PostalCode", BindingMode.TwoWay);

            var updateButton = new Button()
            {
                Text = "Update",
                BackgroundColor = Color.FromHex("0074cc"),
                TextColor = Color.Black
            };
            // Tapping the button runs the view model's UpdateProfileCommand, which validates and
            // sends the form; the page itself does no saving.
            updateButton.SetBinding(Button.CommandProperty, "UpdateProfileCommand");

            // Each label is added directly before its input so the pair stays together, and the
            // order of these calls is the order of MainContent's children.
            MainContent.Children.Add(labelContactDetails);

            MainContent.Children.Add(labelTitle);
            MainContent.Children.Add(pickerTitle);

            MainContent.Children.Add(labelFName);
            MainContent.Children.Add(entryFName);

            MainContent.Children.Add(labelLName);
            MainContent.Children.Add(entryLName);

            MainContent.Children.Add(labelHNumber);

            MainContent.Children.Add(entryHNumber);

            MainContent.Children.Add(labelWNumber);

            MainContent.Children.Add(entryWNumber);

            MainContent.Children.Add(labelMNumber);

            MainContent.Children.Add(entryMNumber);

            MainContent.Children.Add(labelAddress);

            MainContent.Children.Add(labelAddress1);

            MainContent.Children.Add(entryAddress1);

            MainContent.Children.Add(labelAddress2);

            MainContent.Children.Add(entryAddress2);

            MainContent.Children.Add(labelSuburb);

            MainContent.Children.Add(entrySuburb);

            MainContent.Children.Add(labelCity);

            MainContent.Children.Add(entryCity);

            MainContent.Children.Add(labelPostalCode);

            MainContent.Children.Add(entryPostalCode);


            // Unlike the fields, the button goes into MainLayout rather than MainContent, after
            // whatever MainLayout still holds following the two removals above.
            MainLayout.Children.Add(updateButton);
        }
    }

    /// <summary>
    /// Converts between a title string held by the view model and a position in a title list, for
    /// binding a Picker's SelectedIndex.
    /// </summary>
    public class TitleToListIndexConverter : IValueConverter
    {
        public TitleToListIndexConverter(List<string> titlesList)
        {
            TitlesList = titlesList;
        }

        /// <summary>
        /// This is the same list instance that filled the page's picker, and lookups in both
        /// directions use it.
        /// </summary>
        public List<string> TitlesList { get; set; }
        /// <summary>
        /// Null is treated as an empty string. Any title not in the list, including a case
        /// difference such as "mr", gives -1 from IndexOf, which leaves the picker with no
        /// selection.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var title = string.Empty;
            if (value != null)
            {
                title = value.ToString();
            }
            return TitlesList.IndexOf(title);
        }

        /// <summary>
        /// The incoming value must be a boxed int that is a valid index. A value of -1, or an index
        /// past the end, throws ArgumentOutOfRangeException rather than returning null.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return TitlesList[(int)value];
        }
    }
}
