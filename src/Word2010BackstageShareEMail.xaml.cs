/*
 * Backstage share-by-e-mail page view, its texts read from the package's
 * 2010RibbonBackstageShareEMail XML.
 */
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageShareEMail : Office2010ControlBase
    {
        public Word2010BackstageShareEMail()
            : base("2010RibbonBackstageShareEMail")
        {
            InitializeComponent();
        }
    }
}
