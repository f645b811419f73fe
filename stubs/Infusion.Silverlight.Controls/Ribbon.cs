// Stand-in for the third-party Infusion.Silverlight.Controls library: only the members this app
// calls, written from its callers (see README).
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Infusion.Silverlight.Controls.Ribbon
{
    public enum ButtonMenuStyle
    {
        None,
        MenuIsInsetWithArrow
    }

    public delegate void ButtonClickEventHandler(object sender, MouseButtonEventArgs e);

    /// <summary>
    /// The row of tab names over the selected tab; SelectedTabIndex -1 selects none.
    /// </summary>
    public class RibbonTabControl : StackPanel
    {
        private readonly StackPanel tabRow = new StackPanel { Orientation = Orientation.Horizontal };
        private int selectedTabIndex = -1;
        private bool isExpanded = true;

        public RibbonTabControl()
        {
            Children.Add(tabRow);
        }

        public List<RibbonTab> Tabs
        {
            get { return Children.OfType<RibbonTab>().ToList(); }
        }

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set { selectedTabIndex = value; Refresh(); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; Refresh(); }
        }

        private void Refresh()
        {
            tabRow.Children.Clear();
            List<RibbonTab> tabs = Tabs;
            for (int i = 0; i < tabs.Count; i++)
            {
                bool selected = i == selectedTabIndex;
                tabRow.Children.Add(new TextBlock { Text = tabs[i].Text, Margin = new Thickness(8, 2, 8, 2), FontWeight = selected ? FontWeights.Bold : FontWeights.Normal });
                tabs[i].Visibility = selected && isExpanded ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// One tab: its buttons side by side.
    /// </summary>
    public class RibbonTab : StackPanel
    {
        public RibbonTab()
        {
            Orientation = Orientation.Horizontal;
        }

        public string Text { get; set; }
    }

    /// <summary>
    /// A labelled button; a click on it raises ButtonClick.
    /// </summary>
    public class RibbonButton : UserControl
    {
        private readonly Border border = new Border { Padding = new Thickness(6, 3, 6, 3) };
        private readonly TextBlock label = new TextBlock();
        private readonly TextBlock arrow = new TextBlock { Text = " \u25BE", Visibility = Visibility.Collapsed };
        private bool hasHardBorder;
        private ButtonMenuStyle buttonMenuStyle;

        public RibbonButton()
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(label);
            row.Children.Add(arrow);
            border.Child = row;
            Content = border;
            MouseLeftButtonUp += (sender, e) => PerformClick(e);
        }

        public event ButtonClickEventHandler ButtonClick;

        public string Text
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public bool HasHardBorder
        {
            get { return hasHardBorder; }
            set
            {
                hasHardBorder = value;
                border.BorderBrush = value ? new SolidColorBrush(Colors.Gray) : null;
                border.BorderThickness = new Thickness(value ? 1 : 0);
            }
        }

        /// <summary>
        /// MenuIsInsetWithArrow shows an arrow beside the label: the button opens a menu.
        /// </summary>
        public ButtonMenuStyle ButtonMenuStyle
        {
            get { return buttonMenuStyle; }
            set
            {
                buttonMenuStyle = value;
                arrow.Visibility = value == ButtonMenuStyle.MenuIsInsetWithArrow ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Raises ButtonClick as a click does; e is null when no mouse clicked.
        /// </summary>
        public void PerformClick(MouseButtonEventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(this, e);
        }
    }
}
