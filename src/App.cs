using System.Windows;
using TransitionCommon;

namespace WordTransitionHelper
{
    public class App : Application
    {
        public App()
        {
            this.Startup += new StartupEventHandler(App_Startup);
        }

        /// <summary>
        /// Shows the loading screen and starts the resource package's download, whose progress it
        /// follows.
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new LoadingPresenter();
            ConfigManager.Load("Resources.zip");
        }
    }
}
