/*
 * Builds the Word 2003 menu bar from the package's 2003Menu XML: each root child becomes a title
 * with a collapsed column of command texts beneath it. A title click closes every drop-down
 * through ClickMe, then opens its own only if it had been closed. A command forwards pointer entry
 * and exit with its raw Path, and a click with its Sequence name and that Path stripped of "/b".
 * Localize reads through ConfigManager.ResourceZIP, so the package must have loaded first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using TransitionCommon;

namespace WordTransitionHelper
{
    /// <summary>
    /// The Word 2003 menu bar, built from its XML in the resource package. Pointing at a command
    /// raises MouseOver with the command's Word 2010 path, clicking it raises Click with its
    /// sequence's name.
    /// </summary>
    public class Word2003Control : UserControl, ITransitionView, ITransitionViewInteractive
    {
        private readonly StackPanel menuBar = new StackPanel { Orientation = Orientation.Horizontal, Background = new SolidColorBrush(Colors.White) };
        /// <summary>
        /// Every drop-down built, kept so ClickMe can collapse them all at once.
        /// </summary>
        private readonly List<StackPanel> dropDowns = new List<StackPanel>();

        public Word2003Control()
        {
            Content = menuBar;
        }

        public event ClickEventHandler Click;

        public event ToolTipHandler MouseOver;

        public event ToolTipHandler MouseOff;

        public void Localize(string lang)
        {
            // Each menu element gives its title in a Text attribute; each child command gives its
            // text as its value, plus Sequence and Path attributes.
            foreach (XElement menu in XDocument.Load(ConfigManager.GetResource(ConfigManager.GetXMLURI("2003Menu"))).Root.Elements())
            {
                StackPanel dropDown = new StackPanel { Visibility = Visibility.Collapsed };
                foreach (XElement command in menu.Elements())
                    dropDown.Children.Add(CreateCommand(command.Value, (string)command.Attribute("Sequence"), (string)command.Attribute("Path")));

                TextBlock title = CreateText((string)menu.Attribute("Text"));
                title.MouseLeftButtonUp += (sender, e) =>
                {
                    // Read before ClickMe collapses everything: a closed menu reopens, an open one
                    // stays shut, so a second click on a title closes it.
                    bool open = dropDown.Visibility == Visibility.Collapsed;
                    ClickMe();
                    if (open)
                        dropDown.Visibility = Visibility.Visible;
                };

                StackPanel column = new StackPanel();
                column.Children.Add(title);
                column.Children.Add(dropDown);
                menuBar.Children.Add(column);
                dropDowns.Add(dropDown);
            }
        }

        private TextBlock CreateCommand(string text, string sequence, string path)
        {
            TextBlock command = CreateText(text);
            command.MouseEnter += (sender, e) => MouseOver(path);
            command.MouseLeave += (sender, e) => MouseOff(path);
            command.MouseLeftButtonUp += (sender, e) =>
            {
                ClickMe();
                // The path loses every "/b" marker, so "/bHome/b > Font" arrives as "Home > Font".
                Click(sequence, path.Replace("/b", String.Empty));
            };
            return command;
        }

        private static TextBlock CreateText(string text)
        {
            TextBlock block = new TextBlock { Text = text, Margin = new Thickness(8, 3, 8, 3) };
            FontManager.SetTextBlockFonts(block);
            return block;
        }

        /// <summary>
        /// Closes the open menu.
        /// </summary>
        public void ClickMe()
        {
            foreach (StackPanel dropDown in dropDowns)
                dropDown.Visibility = Visibility.Collapsed;
        }
    }
}
