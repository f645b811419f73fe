/*
 * Presents a backstage info page with three ribbon buttons, each opening a drop-down menu placed
 * just below it, plus a permissions submenu opened beside one of its items. ShowMenu positions
 * menus in MenuStackPanel coordinates. The permissions button toggles its menu, and the
 * animated-out event closes the menus. Localize sets fonts and texts for the info blocks, then
 * feeds a resource XML stream to the base class and applies ribbon metadata. The by-people menu
 * item is looked up by name on first use and stored in its field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.Controls.Ribbon;
using TransitionCommon;
using System.Windows.Resources;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageInfo : Office2010ControlBase
    {

        public Word2010BackstageInfo()
        {
            InitializeComponent();
            ButtonPermissions.ButtonClick += new Infusion.Silverlight.Controls.Ribbon.ButtonClickEventHandler(ButtonPermissions_ButtonClick);
            ButtonCheckForIssues.ButtonClick += new Infusion.Silverlight.Controls.Ribbon.ButtonClickEventHandler(ButtonCheckForIssues_ButtonClick);
            ButtonVersions.ButtonClick += new Infusion.Silverlight.Controls.Ribbon.ButtonClickEventHandler(ButtonVersions_ButtonClick);

            // Each of the three buttons gets a hard border and an inset menu with arrow, and its
            // menu drops the icon border.
            this.ButtonCheckForIssues.HasHardBorder = true;
            this.ButtonCheckForIssues.ButtonMenuStyle = Infusion.Silverlight.Controls.Ribbon.ButtonMenuStyle.MenuIsInsetWithArrow;
            this.MenuCheckForIssues.ShowIconBorder = false;

            this.ButtonVersions.HasHardBorder = true;
            this.ButtonVersions.ButtonMenuStyle = Infusion.Silverlight.Controls.Ribbon.ButtonMenuStyle.MenuIsInsetWithArrow;
            this.MenuVersions.ShowIconBorder = false;

            this.ButtonPermissions.HasHardBorder = true;
            this.ButtonPermissions.ButtonMenuStyle = Infusion.Silverlight.Controls.Ribbon.ButtonMenuStyle.MenuIsInsetWithArrow;
            this.MenuPermissions.ShowIconBorder = false;

            this.MenuRestrictPermissions.ShowIconBorderFill = false;

            this.Loaded += new RoutedEventHandler(Word2010BackstageInfo_Loaded);
            this.OnAnimatedOut += new EventHandler(Word2010BackstageInfo_OnAnimatedOut);

        }

        /// <summary>
        /// Collapsing the restrict submenu lets a later focus on the by-people item reopen it,
        /// since that handler only opens it when it is not visible.
        /// </summary>
        void Word2010BackstageInfo_OnAnimatedOut(object sender, EventArgs e)
        {
            this.MenuPermissions.Hide(false);
            this.MenuRestrictPermissions.Visibility = System.Windows.Visibility.Collapsed;

            // The item is found by name on first use and kept in the field; a FindItem result that
            // is not a MenuItem becomes null through the as cast.
            if (MenuRestrictPermissionsByPeople == null)
                MenuRestrictPermissionsByPeople = this.FindItem("MenuRestrictPermissionsByPeople") as MenuItem;
            MenuRestrictPermissionsByPeople.SubMenuOpen = false;
            this.MenuVersions.Hide(false);
            this.MenuCheckForIssues.Hide(false);
        }

        /// <summary>
        /// Makes the control visible once it has loaded.
        /// </summary>
        void Word2010BackstageInfo_Loaded(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Visible;
        }

        void ButtonVersions_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            this.ShowMenu(ButtonVersions, MenuVersions);
        }

        void ButtonCheckForIssues_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            this.ShowMenu(ButtonCheckForIssues, MenuCheckForIssues);
        }

        void ButtonPermissions_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            // Acts as a toggle: a collapsed menu is shown, otherwise it is hidden together with
            // its restrict submenu.
            if (this.MenuPermissions.Visibility == System.Windows.Visibility.Collapsed)
            {
                this.ShowMenu(ButtonPermissions, MenuPermissions);
            }
            else
            {

                this.MenuPermissions.Hide(false);
                this.MenuRestrictPermissions.Visibility = System.Windows.Visibility.Collapsed;

                if (MenuRestrictPermissionsByPeople == null)
                    MenuRestrictPermissionsByPeople = this.FindItem("MenuRestrictPermissionsByPeople") as MenuItem;
                MenuRestrictPermissionsByPeople.SubMenuOpen = false;
            }
        }

        private void ShowMenu(FrameworkElement ele, Menu menu)
        {

            // Origin of the button in MenuStackPanel coordinates; a button at Y 40 and 60 high
            // puts the menu at 40 + 60 + 5 = 105, at x 0.
            Point p = ele.TransformToVisual(MenuStackPanel).Transform(new Point());

            menu.Show(false, new Point(0, p.Y + ele.ActualHeight + 5));
        }

        public override void Localize(string lang)
        {

            // Each text block gets FontManager fonts before its localized string is assigned.
            FontManager.SetTextBlockFonts(this.InfoPrepareSharingTitle);
            this.InfoPrepareSharingTitle.Text = LibraryStringManager.GetStringByName("InfoPrepareSharingTitle");

            FontManager.SetTextBlockFonts(this.InfoPrepareSharingText);
            this.InfoPrepareSharingText.Text = LibraryStringManager.GetStringByName("InfoPrepareSharingText");

            FontManager.SetTextBlockFonts(this.InfoPrepareSharingText2);
            this.InfoPrepareSharingText2.Text = LibraryStringManager.GetStringByName("InfoPrepareSharingText2");

            FontManager.SetTextBlockFonts(this.InfoVersionsTitle);
            InfoVersionsTitle.Text = LibraryStringManager.GetStringByName("InfoVersionsTitle");

            FontManager.SetTextBlockFonts(this.InfoVersionsText);
            InfoVersionsText.Text = LibraryStringManager.GetStringByName("InfoVersionsText");

            FontManager.SetTextBlockFonts(this.InfoVersionsText2);
            InfoVersionsText2.Text = LibraryStringManager.GetStringByName("InfoVersionsText2");

            // The named XML is read from the resource ZIP and its stream passed to the base
            // Localize before ribbon metadata is applied.
            string xmlPath = ConfigManager.GetXMLURI("2010RibbonBackstageInfo");
            StreamResourceInfo sri = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlPath, UriKind.Relative));

            base.Localize(sri.Stream);

            this.ApplyRibbonMetaData();
        }

        void MenuRestrictPermissionsByPeople_GotFocus(object sender, RoutedEventArgs e)
        {
            if (MenuRestrictPermissionsByPeople == null)
                MenuRestrictPermissionsByPeople = this.FindItem("MenuRestrictPermissionsByPeople") as MenuItem;

            // Opens the submenu only when it is not already visible, placing it at the item's
            // right edge and 12 below its top.
            if (MenuRestrictPermissions.Visibility != System.Windows.Visibility.Visible)
            {
                MenuRestrictPermissionsByPeople.SubMenuOpen = true;

                Point p = MenuRestrictPermissionsByPeople.TransformToVisual(MenuStackPanel).Transform(new Point());

                MenuRestrictPermissions.Show(false, new Point(p.X + MenuRestrictPermissionsByPeople.ActualWidth, p.Y + 12));
            }
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ClickMe();
        }

        /// <summary>
        /// Each call adds another handler, so calling twice makes ClickMe run twice per click.
        /// </summary>
        public void SetClickEvent()
        {
            this.ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }
}
