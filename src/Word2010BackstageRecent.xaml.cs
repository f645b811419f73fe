/*
 * Backstage recent page view, its texts read from the package's 2010RibbonBackstageRecent XML.
 */
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageRecent : Office2010ControlBase
    {
        public Word2010BackstageRecent()
            : base("2010RibbonBackstageRecent")
        {
            InitializeComponent();
        }
    }
}
