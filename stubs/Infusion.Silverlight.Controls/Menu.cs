// Stand-in for the third-party Infusion.Silverlight.Controls library: only the members this app
// calls, written from its callers (see README).
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infusion.Silverlight.Controls.Menu
{
    /// <summary>
    /// A drop-down menu: its items stacked on a white panel, shown at a point of the Canvas it
    /// lies in.
    /// </summary>
    public class Menu : StackPanel
    {
        private bool showIconBorder = true;
        private bool showIconBorderFill = true;

        public Menu()
        {
            Background = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// The line between the items' icon column and their texts.
        /// </summary>
        public bool ShowIconBorder
        {
            get { return showIconBorder; }
            set
            {
                showIconBorder = value;
                foreach (MenuItem item in Children.OfType<MenuItem>())
                    item.IconColumn.BorderThickness = new Thickness(0, 0, value ? 1 : 0, 0);
            }
        }

        /// <summary>
        /// The shading of the items' icon column.
        /// </summary>
        public bool ShowIconBorderFill
        {
            get { return showIconBorderFill; }
            set
            {
                showIconBorderFill = value;
                foreach (MenuItem item in Children.OfType<MenuItem>())
                    item.IconColumn.Background = value ? new SolidColorBrush(Colors.LightGray) : null;
            }
        }

        /// <summary>
        /// Shows the menu with its top left corner at position. This stand-in shows and hides it
        /// at once, animate or not.
        /// </summary>
        public void Show(bool animate, Point position)
        {
            Canvas.SetLeft(this, position.X);
            Canvas.SetTop(this, position.Y);
            Visibility = Visibility.Visible;
        }

        public void Hide(bool animate)
        {
            Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// A menu command: an icon column and its text, in bold while its submenu is open.
    /// </summary>
    public class MenuItem : ContentControl
    {
        internal readonly Border IconColumn = new Border { Width = 24, BorderBrush = new SolidColorBrush(Colors.Gray), BorderThickness = new Thickness(0, 0, 1, 0), Background = new SolidColorBrush(Colors.LightGray) };
        private readonly TextBlock label = new TextBlock { Margin = new Thickness(6, 3, 12, 3) };
        private bool subMenuOpen;

        public MenuItem()
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(IconColumn);
            row.Children.Add(label);
            Content = row;
        }

        public string Text
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public bool SubMenuOpen
        {
            get { return subMenuOpen; }
            set
            {
                subMenuOpen = value;
                label.FontWeight = value ? FontWeights.Bold : FontWeights.Normal;
            }
        }
    }
}
