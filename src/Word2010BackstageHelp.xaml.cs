/*
 * Backstage help page view, its texts read from the package's 2010RibbonBackstageHelp XML.
 */
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageHelp : Office2010ControlBase
    {
        public Word2010BackstageHelp()
            : base("2010RibbonBackstageHelp")
        {
            InitializeComponent();
        }
    }
}
