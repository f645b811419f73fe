/*
 * Backstage new-document page view, texts read from the package's 2010RibbonBackstageNew XML.
 */
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageNew : Office2010ControlBase
    {
        public Word2010BackstageNew()
            : base("2010RibbonBackstageNew")
        {
            InitializeComponent();
        }
    }
}
