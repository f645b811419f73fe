/*
 * Backstage print page view, its texts read from the package's 2010RibbonBackstagePrint XML.
 */
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstagePrint : Office2010ControlBase
    {
        public Word2010BackstagePrint()
            : base("2010RibbonBackstagePrint")
        {
            InitializeComponent();
        }
    }
}
