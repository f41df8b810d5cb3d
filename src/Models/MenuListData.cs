/*
 * Builds the side menu's entries, in display order, when it is constructed. Separator rows carry
 * only a title and colour and have no TargetType, so RootPage's navigation ignores them. The
 * settings' post-paid flag is read once, at construction. Post-paid users get a Statement entry,
 * giving 12 rows. Other users get Transaction History and Purchase Credits, giving 13 rows. The
 * menu must be rebuilt to reflect a change in that flag.
 */
using System.Collections.Generic;
using GalviZa.Pages;
using Xamarin.Forms;

namespace GalviZa.Models
{
    public class MenuListData : List<MenuEntry>
    {
        public MenuListData()
        {
            // Every entry with a TargetType is created through Activator.CreateInstance in
            // RootPage, so each target page needs a public parameterless constructor.
            var menuEntry = new MenuEntry
                {
                    Title = "Search History",
                    Icon = string.Empty,
                    TargetType = typeof(SearchHistoryPage),
                    Color = Color.White
                };

            Add(menuEntry);

            // Separator entry: with no TargetType, selecting it does nothing beyond clearing the
            // selection.
            menuEntry = new MenuEntry
            {
                Title = "-----------------------------------------------",
                Color = Color.FromHex("EC1C24")
            };

            Add(menuEntry);

            menuEntry = new MenuEntry
                {
                    Title = "RSA ID Verification Report",
                    Icon = string.Empty,
                    TargetType = typeof(IdVerificationPage),
                    Color = Color.White
                };

            Add(menuEntry);

            menuEntry = new MenuEntry
            {
                Title = "-----------------------------------------------",
                Color = Color.FromHex("EC1C24")
            };

            Add(menuEntry);

            menuEntry = new MenuEntry
                {
                    Title = "Contact to ID Number Trace",
                    Icon = string.Empty,
                    TargetType = typeof(ContactNumberVerificationPage),
                    Color = Color.White
                };

            Add(menuEntry);

            menuEntry = new MenuEntry
                {
                    Title = "Tiny Trace Report",
                    Icon = string.Empty,
                    TargetType = typeof(TinyTracePage),
                    Color = Color.White
                };

            Add(menuEntry);

            menuEntry = new MenuEntry
                {
                    Title = "Consumer Trace Report",
                    Icon = string.Empty,
                    TargetType = typeof(ConsumerTracePage),
                    Color = Color.White
                };

            Add(menuEntry);

            menuEntry = new MenuEntry
                {
                    Title = "Super Trace Report",
                    Icon = string.Empty,
                    TargetType = typeof(Parts.SuperTracePage),
                    Color = Color.White
                };

            Add(menuEntry);

            menuEntry = new MenuEntry
            {
                Title = "-----------------------------------------------",
                Color = Color.FromHex("EC1C24")
            };

            Add(menuEntry);

            menuEntry = new MenuEntry
                {
                    Title = "Profile",
                    Icon = string.Empty,
                    TargetType = typeof(UserProfilePage),
                    Color = Color.White
                };

            Add(menuEntry);

            if (Settings.IsPostPaid)
            {
                menuEntry = new MenuEntry
                {
                    Title = "Statement",
                    Icon = string.Empty,
                    TargetType = typeof(StatementPage),
                    Color = Color.White
                };

                Add(menuEntry);
            }
            else
            {
                menuEntry = new MenuEntry
                {
                    Title = "Transaction History",
                    Icon = string.Empty,
                    TargetType = typeof(TransactionHistoryPage),
                    Color = Color.White
                };

                Add(menuEntry);

                menuEntry = new MenuEntry
                    {
                        Title = "Purchase Credits",
                        Icon = string.Empty,
                        TargetType = typeof(PurchaseCreditsPage),
                        Color = Color.White
                    };

                Add(menuEntry);
            }

            // RootPage matches this entry by its exact title "Logout" and never opens LoginPage
            // through TargetType. A null TargetType would make the entry do nothing, so it must
            // stay set.
            menuEntry = new MenuEntry
                {
                    Title = "Logout",
                    Icon = string.Empty,
                    TargetType = typeof(LoginPage),
                    Color = Color.White
                };

            Add(menuEntry);
        }
    }

    /// <summary>
    /// MenuViewCell binds to these properties by their string names, so renaming one silently
    /// breaks its binding.
    /// </summary>
    public class MenuEntry
    {
        public string Title { get; set; }
        public string Icon { get; set; }
        public System.Type TargetType { get; set; }
        public Color Color { get; set; }        
    }
}
