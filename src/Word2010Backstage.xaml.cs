/*
 * Backstage page view whose texts come from the package's 2010RibbonBackstage XML.
 */
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010Backstage : Office2010ControlBase
    {
        public Word2010Backstage()
            : base("2010RibbonBackstage")
        {
            InitializeComponent();
        }
    }
}
