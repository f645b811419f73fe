// Stand-in for the third-party Infusion.Silverlight.Controls library: only the members this app
// calls, written from its callers (see README).
using System.Windows.Controls;
using Infusion.Silverlight.Controls.Ribbon;

namespace Infusion.Silverlight.Controls
{
    /// <summary>
    /// The ribbon: its content is the tab control that SelectedTabIndex drives.
    /// </summary>
    public class RibbonBar : UserControl
    {
        public RibbonTabControl RibbonCtrl
        {
            get { return (RibbonTabControl)Content; }
        }

        /// <summary>
        /// Expanded shows the selected tab's buttons under the row of tabs; otherwise only the row
        /// shows, as in a minimized ribbon.
        /// </summary>
        public void SetMode(bool expanded)
        {
            RibbonCtrl.IsExpanded = expanded;
        }
    }
}
