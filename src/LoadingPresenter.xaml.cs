/*
 * Shows a centered progress display while configuration loads, then swaps in a localized welcome
 * panel and finally reveals the transition presenter. Control passes through a chain of callbacks.
 * The progress fade-in storyboard starts a polling timer, and loading completion builds the hidden
 * presenter. The presenter's first layout starts a short display timer, whose fourth tick fades
 * the progress out and the panel in. The Run button fades the panel away, after which the
 * presenter is made interactive and revealed through a rendered image that is faded and then
 * discarded. The presenter in uc is created once in the constructor and used by every later step.
 */
namespace WordTransitionHelper
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.Windows.Resources;
    using System.Windows.Browser;
    using TransitionCommon;
    using Infusion.Silverlight.Controls;

    public partial class LoadingPresenter : UserControl
    {
        /// <summary>
        /// Polls ConfigManager every 20 ms, from the end of the progress fade-in until loading
        /// reports done.
        /// </summary>
        DispatcherTimer loadTimer = new DispatcherTimer();
        /// <summary>
        /// Paces the pause after the presenter's first layout; its interval and handler are set in
        /// LoadUI.
        /// </summary>
        DispatcherTimer displayTimer = new DispatcherTimer();
        /// <summary>
        /// Left false as initialized, so the constructor creates a FlipPresenter.
        /// </summary>
        bool IsAdminMode = false;
        TransitionPresenterBase uc;
        /// <summary>
        /// uc_LayoutUpdated fires on every layout pass; this flag lets it start the display timer
        /// only once.
        /// </summary>
        bool firstTime = true;
        int displayCounter = 0;

        public LoadingPresenter()
        {
            // Required to initialize variables
            InitializeComponent();

            loadTimer.Interval = new TimeSpan(0, 0, 0, 0, 20);
            loadTimer.Tick += new EventHandler(LoadTimer_Tick);
            this.LayoutUpdated += new EventHandler(LoadingPresenter_LayoutUpdated);

            this.buttonRun.Click += new RoutedEventHandler(Run_Click);

            this.stb_progressFadeOut.Completed += new EventHandler(this.stb_progressFadeOut_Completed);
            this.stb_progressFadeIn.Completed += new EventHandler(this.stb_progressFadeIn_Completed);
            this.stb_fadeLoadingPanel.Completed += new EventHandler(this.LoadingFadeDone);
            // Polling starts only in this storyboard's Completed handler, so progress is read once
            // the indicator is shown.
            this.stb_progressFadeIn.Begin();

            if (IsAdminMode)
                uc = new TestPresenter();
            else
                uc = new FlipPresenter();

        }

        void LoadingPresenter_LayoutUpdated(object sender, EventArgs e)
        {
            // For an 800-wide control and a 200-wide canvas the left edge lands at 400 - 100 =
            // 300; the top comes from the heights the same way.
            Canvas.SetLeft(this.progressCanvas, this.ActualWidth / 2 - this.progressCanvas.ActualWidth / 2);
            Canvas.SetTop(this.progressCanvas, this.ActualHeight / 2 - this.progressCanvas.ActualHeight / 2);
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // F0 rounds to a whole number, so 42.6 shows as 43%.
            this.progress.Value = ConfigManager.ProgressPercentage;
            this.percentageText.Text = ConfigManager.ProgressPercentage.ToString("F0") + "%";

            // The timer is stopped before LoadUI so the one-time setup runs on one tick only.
            if (ConfigManager.Loaded)
            {
                this.welcomeText.Text = LibraryStringManager.GetStringByName("WelcomeText");
                this.infoText.Text = LibraryStringManager.GetStringByName("InfoText");
                loadTimer.Stop();
                this.LoadUI();
            }
        }

        /// <summary>
        /// The presenter is added at opacity 0 and without hit testing, so it lays out unseen and
        /// takes no input until LoadingFadeDone.
        /// </summary>
        void LoadUI()
        {
            // Subscribed before the presenter joins the tree, so its first layout pass starts the
            // display timer.
            uc.LayoutUpdated += new EventHandler(this.uc_LayoutUpdated);

            uc.Opacity = 0;
            this.FontFamily = new FontFamily(ConfigManager.MetaData.FontFamily);
            uc.FontFamily = new FontFamily(ConfigManager.MetaData.FontFamily);

            uc.InitializeViews();

            uc.IsHitTestVisible = false;
            this.LayoutRoot.Children.Add(uc);

            btnClose.Content = LibraryStringManager.GetStringByName("btnCloseTxt");

            TextBlock closeTooltip = new TextBlock();
            closeTooltip.FontSource = FontManager.FontSource;
            closeTooltip.FontFamily = FontManager.FontFamily;
            closeTooltip.Text = LibraryStringManager.GetStringByName("btnCloseToolTip");
            btnCloseToolTip.Content = closeTooltip;


            btnReference.Content = LibraryStringManager.GetStringByName("btnReferneceTxt");

            btnReference.NavigateUri = new Uri(LibraryStringManager.GetStringByName("ReffLink"), UriKind.Absolute);

            TextBlock referneceTooltip = new TextBlock();
            referneceTooltip.FontSource = FontManager.FontSource;
            referneceTooltip.FontFamily = FontManager.FontFamily;
            referneceTooltip.Text = LibraryStringManager.GetStringByName("btnReferneceToolTip");
            btnReferneceToolTip.Content = referneceTooltip;

            tbCopyright.Text = LibraryStringManager.GetStringByName("tbCopyright");
            tbCopyright.FontSource = FontManager.FontSource;
            percentageText.FontSource = FontManager.FontSource;
            welcomeText.FontSource = FontManager.FontSource;
            infoText.FontSource = FontManager.FontSource;
            StartTB.FontSource = FontManager.FontSource;

            TextBlock installTooltip = new TextBlock();
            installTooltip.FontSource = FontManager.FontSource;
            installTooltip.FontFamily = FontManager.FontFamily;
            
            // When installed, the install button turns into an uninstall button; out of the
            // browser the close button is also hidden.
            if (Application.Current.InstallState == InstallState.Installed)
            {
                if (Application.Current.IsRunningOutOfBrowser)
                    btnClose.Visibility = Visibility.Collapsed;
                installTooltip.Text = LibraryStringManager.GetStringByName("UninstallTxt");
                btnInstall.Content = LibraryStringManager.GetStringByName("UninstallBtnTxt");
            }
            else
            {
                btnInstall.Content = LibraryStringManager.GetStringByName("btnInstallTxt");
                installTooltip.Text = LibraryStringManager.GetStringByName("btnInstallToolTip");
            }

            btnInstallToolTip.Content = installTooltip;

            this.topNavButtons.Visibility = System.Windows.Visibility.Visible;

            tbAppTitle.FontSource = FontManager.FontSource;

            // A title such as "A®B" is rebuilt as runs A, ®, B with the mark at 12 points; a title
            // without the mark splits into one part and is used as plain text.
            string appTitle = LibraryStringManager.GetStringByName("AppTitleTxt");
            string[] titleParts = appTitle.Split(new char[] { '®' });
            if (titleParts.Length > 1)
            {
                tbAppTitle.Inlines.Clear();
                for (int i = 0; i < titleParts.Length; i++)
                {
                    Run run1 = new Run();
                    run1.Text = titleParts[i];
                    tbAppTitle.Inlines.Add(run1);

                    if (i < titleParts.Length - 1)
                    {
                        Run superScriptRun = new Run();
                        superScriptRun.Text = "®";
                        superScriptRun.FontSize = 12;
                        tbAppTitle.Inlines.Add(superScriptRun);
                    }
                }
            }
            else
                tbAppTitle.Text = LibraryStringManager.GetStringByName("AppTitleTxt");

            this.StartRun.Text = LibraryStringManager.GetStringByName("StartBtn");

            // With the stop at the fourth tick, the progress fades out about 4 x 222 = 888 ms
            // after the presenter's first layout.
            this.displayTimer.Interval = new TimeSpan(0, 0, 0, 0, 222);
            this.displayTimer.Tick += new EventHandler(this.DisplayTimer_Tick);

        }

        void uc_LayoutUpdated(object sender, EventArgs e)
        {
            if (firstTime)
            {
                firstTime = false;
                this.displayTimer.Start();
            }
        }

        private void DisplayTimer_Tick(object sender, EventArgs e)
        {
            displayCounter++;
            if (displayCounter == 4)
            {
                displayTimer.Stop();
                this.stb_progressFadeOut.Begin();
            }
        }

        void ProgressFadeDone(object sender, EventArgs e)
        {
            this.stb_progressFadeOut.Begin();
        }

        void Run_Click(object sender, RoutedEventArgs e)
        {
            this.stb_fadeLoadingPanel.Begin();
        }

        /// <summary>
        /// The presenter is enabled and shows its default view, but stays at opacity 0; a rendered
        /// copy in transitionImage is faded instead and replaced in FadeInDone.
        /// </summary>
        void LoadingFadeDone(object sender, EventArgs e)
        {
            this.uc.IsHitTestVisible = true;
            this.tbAppTitle.Visibility = Visibility.Collapsed;
            this.loadingPanel.Visibility = Visibility.Collapsed;

            this.uc.LoadDefaultView();
            uc.RenderElement(uc, transitionImage, true);
            AnimationUtil.BlurFadeElement(transitionImage, false, 750, new EventHandler(this.FadeInDone));
        }


        void FadeInDone(Object sender, EventArgs e)
        {
            uc.Opacity = 1;
            transitionImage.Visibility = Visibility.Collapsed;
            // Clearing the source drops the rendered picture once the live presenter is visible.
            transitionImage.Source = null;
        }

        private void stb_progressFadeOut_Completed(object sender, EventArgs e)
        {
            this.progressCanvas.Visibility = Visibility.Collapsed;
            this.loadingPanel.Visibility = Visibility.Visible;
            // Opacity is set to 0 before BlurFadeElement so the animation starts from a
            // transparent panel.
            this.loadingPanel.Opacity = 0;
            AnimationUtil.BlurFadeElement(loadingPanel, false, 700, null);
        }

        private void stb_progressFadeIn_Completed(object sender, EventArgs e)
        {
            loadTimer.Start();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Calls a CloseWindow script function on the hosting page.
            HtmlPage.Window.Invoke("CloseWindow");                
        }

        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            // InvalidOperationException shows the IsInstalled string; any other exception shows
            // DetachError followed by its message on a new line.
            try
            {
                Application.Current.Install();                
            }
            catch (System.InvalidOperationException)
            {
                MessageBox.Show(LibraryStringManager.GetStringByName("IsInstalled"));                
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(LibraryStringManager.GetStringByName("DetachError") + Environment.NewLine + ex.Message);                
            }
        }
    }
}
