/*
 * Backstage share page view, its texts read from the package's 2010RibbonBackstageShare XML.
 */
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageShare : Office2010ControlBase
    {
        public Word2010BackstageShare()
            : base("2010RibbonBackstageShare")
        {
            InitializeComponent();
        }
    }
}
