/*
 * Backstage options page view, its texts read from the package's 2010RibbonBackstageOptions XML.
 */
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageOptions : Office2010ControlBase
    {
        public Word2010BackstageOptions()
            : base("2010RibbonBackstageOptions")
        {
            InitializeComponent();
        }
    }
}
