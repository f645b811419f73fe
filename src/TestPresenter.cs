using TransitionCommon;

namespace WordTransitionHelper
{
    /// <summary>
    /// LoadingPresenter's admin-mode presenter; IsAdminMode is always false, so it is never built.
    /// </summary>
    public class TestPresenter : TransitionPresenterBase
    {
        public override void InitializeViews()
        {
        }
    }
}
