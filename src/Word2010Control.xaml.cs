using TransitionCommon;

namespace WordTransitionHelper
{
    /// <summary>
    /// The Word 2010 ribbon, with the tabs and buttons that the sequences step through.
    /// </summary>
    public partial class Word2010Control : Office2010ControlBase
    {
        public Word2010Control()
            : base("2010Ribbon")
        {
            InitializeComponent();
        }
    }
}
