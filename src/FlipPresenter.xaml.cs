/*
 * Shows a ribbon control and a menu control in the same spot and swaps between them with a 3D flip
 * of image snapshots, while ribbon and menu items run transition sequences loaded from XML. The
 * constructor registers every view and wires its events. InitializeViews then loads the sequences
 * and localizes all text. A click on an interactive item records the sequence name in runName and
 * updates the command text, then either runs the sequence at once or flips first. FlipIt sets the
 * direction, frontSideEle, backSideEle and runSequenceOnFinish, which the flip-done handlers read
 * to finish the swap and run the stored sequence.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Graphics;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.IO;
using TransitionCommon;
using System.ComponentModel;
using System.Windows.Browser;
using Infusion.Silverlight.Controls;


namespace WordTransitionHelper
{
    public partial class FlipPresenter : TransitionPresenterBase
    {
        /// <summary>
        /// Name of the sequence chosen by the last interactive click; FrontSideFlipDone looks it up
        /// again after a flip, so it must be set before any flip that ends with the ribbon in
        /// front.
        /// </summary>
        private string runName = "";

        /// <summary>
        /// Resource keys for the breadcrumb text; FlipIt picks one or the other depending on which
        /// way the flip goes.
        /// </summary>
        private const string PathText2003 = "2003PathText";
        private const string PathText2010 = "2010PathText";
        private const string BackText = "Back";

        /// <summary>
        /// Set by FlipIt: true when the ribbon is the side turning in, so FrontSideFlipDone runs
        /// the runName sequence instead of clicking the menu.
        /// </summary>
        private bool runSequenceOnFinish = false;

        /// <summary>
        /// The live controls of the current flip; FlipIt assigns them and the done handlers and
        /// ViewInteractiveItem_MouseOff read them, so they are null until the first flip.
        /// </summary>
        private FrameworkElement backSideEle;
        private FrameworkElement frontSideEle;

        /// <summary>
        /// Snapshots that are rotated in place of the live controls; they stay collapsed except
        /// while a flip is running.
        /// </summary>
        private Image frontSide = new Image();
        private Image backSide = new Image();

        public FlipPresenter()
            : base()
        {           
            InitializeComponent();

            // Added after InitializeComponent, so they come later in LayoutRoot's children and
            // draw above the controls they copy.
            frontSide.Visibility = Visibility.Collapsed;
            backSide.Visibility = Visibility.Collapsed;

            LayoutRoot.Children.Add(frontSide);
            LayoutRoot.Children.Add(backSide);

            RibbonCtrl2010.RibbonCtrl2010.SetMode(true);

            // Each view is registered with its control and a placement point; the same Views list
            // is later used for event wiring, localization and element lookup.
            Views.Add(new TransitionViewMetaData(false, false, false, RibbonCtrl2010, new Point(14, 134)));
            Views.Add(new TransitionViewMetaData(true, false, false, MenuCtrl, new Point(14, 134)));
            Views.Add(new TransitionViewMetaData(false, true, false, Word2010BackstageCtrl, new Point(0, 50)));
            // Every backstage control shares this handler pair, so showing any of them clears the
            // ribbon's tab selection and hiding it selects tab 0 again.
            Word2010BackstageCtrl.OnAnimatedIn += BackstageCtrl_OnAnimatedIn;
            Word2010BackstageCtrl.OnAnimatedOut += BackstageCtrl_OnAnimatedOut;
            Views.Add(new TransitionViewMetaData(false, true, false, Word2010BackstageInfoCtrl, new Point(150, 60)));
            Word2010BackstageInfoCtrl.OnAnimatedIn += BackstageCtrl_OnAnimatedIn;
            Word2010BackstageInfoCtrl.OnAnimatedOut += BackstageCtrl_OnAnimatedOut;
            Views.Add(new TransitionViewMetaData(false, true, false, Word2010BackstageShareCtrl, new Point(150, 60)));
            Word2010BackstageShareCtrl.OnAnimatedIn += BackstageCtrl_OnAnimatedIn;
            Word2010BackstageShareCtrl.OnAnimatedOut += BackstageCtrl_OnAnimatedOut;
            Views.Add(new TransitionViewMetaData(false, true, false, Word2010BackstageOptionsCtrl, new Point(160, 60)));
            Word2010BackstageOptionsCtrl.OnAnimatedIn += BackstageCtrl_OnAnimatedIn;
            Word2010BackstageOptionsCtrl.OnAnimatedOut += BackstageCtrl_OnAnimatedOut;
            Views.Add(new TransitionViewMetaData(false, true, false, Word2010BackstageShareEMailCtrl, new Point(455, 55)));
            Word2010BackstageShareEMailCtrl.OnAnimatedIn += BackstageCtrl_OnAnimatedIn;
            Word2010BackstageShareEMailCtrl.OnAnimatedOut += BackstageCtrl_OnAnimatedOut;
            Views.Add(new TransitionViewMetaData(false, true, false, Word2010BackstageHelpCtrl, new Point(140, 60)));
            Word2010BackstageHelpCtrl.OnAnimatedIn += BackstageCtrl_OnAnimatedIn;
            Word2010BackstageHelpCtrl.OnAnimatedOut += BackstageCtrl_OnAnimatedOut;
            Views.Add(new TransitionViewMetaData(false, true, false, Word2010BackstagePrintCtrl, new Point(145, 80)));
            Word2010BackstagePrintCtrl.OnAnimatedIn += BackstageCtrl_OnAnimatedIn;
            Word2010BackstagePrintCtrl.OnAnimatedOut += BackstageCtrl_OnAnimatedOut;
            Views.Add(new TransitionViewMetaData(false, true, false, Word2010BackstageNewCtrl, new Point(150, 60)));
            Word2010BackstageNewCtrl.OnAnimatedIn += BackstageCtrl_OnAnimatedIn;
            Word2010BackstageNewCtrl.OnAnimatedOut += BackstageCtrl_OnAnimatedOut;
            Views.Add(new TransitionViewMetaData(false, true, false, Word2010BackstageRecentCtrl, new Point(150, 60)));
            Word2010BackstageRecentCtrl.OnAnimatedIn += BackstageCtrl_OnAnimatedIn;
            Word2010BackstageRecentCtrl.OnAnimatedOut += BackstageCtrl_OnAnimatedOut;            

            // A control may implement both interfaces and then gets both sets of handlers:
            // interactive items drive sequences and the hover path text, and passive clicks flip
            // between the two sides.
            foreach (TransitionViewMetaData v in Views)
            {
                if (v.GetControl() is ITransitionViewInteractive)
                {
                    ITransitionViewInteractive tvi = v.GetControl() as ITransitionViewInteractive;
                    tvi.Click += new ClickEventHandler(ViewInteractiveItem_Click);
                    tvi.MouseOver += new ToolTipHandler(ViewInteractiveItem_MouseOver);
                    tvi.MouseOff += new ToolTipHandler(ViewInteractiveItem_MouseOff);
                }
                if (v.GetControl() is ITransitionViewPassive)
                {
                    ITransitionViewPassive tvp = v.GetControl() as ITransitionViewPassive;
                    tvp.Click += new ClickEventHandler(ViewPassive_Click);
                }
            }

            // A mouse-up on the presenter is treated like a passive click, which flips back to the
            // menu when the ribbon is fully shown.
            this.MouseLeftButtonUp += new MouseButtonEventHandler(FlipPresenter_MouseLeftButtonUp);

        }

        // Need this to imitate leaving the Home tab in Word 2010 ribbon
        void BackstageCtrl_OnAnimatedIn(object sender, EventArgs e)
        {
            RibbonCtrl2010.RibbonCtrl2010.RibbonCtrl.SelectedTabIndex = -1;
        }

        // Need this to imitate selecting Home tab in Word 2010 ribbon
        void BackstageCtrl_OnAnimatedOut(object sender, EventArgs e)
        {
            RibbonCtrl2010.RibbonCtrl2010.RibbonCtrl.SelectedTabIndex = 0;
        }

         private void FlipPresenter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // FlipIt sets both live controls to opacity 0 while a flip runs, so clicks during the
            // animation start no second flip; only the settled ribbon at exactly 1 passes.
            if (RibbonCtrl2010.Opacity == 1)
            {
                ViewPassive_Click("", String.Empty);
            }
        }

        // Implement Abstract Functions

        public override void InitializeViews()
        {
            // The sequences must be loaded here before any click, since GetSequence reads what
            // LoadXML fills in.
            StreamResourceInfo sri = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(@"XML/Sequences.xml", UriKind.Relative));

            base.LoadXML(sri.Stream);

            foreach (TransitionViewMetaData v in Views)
            {
                // Every registered control must implement ITransitionView, as the cast result is
                // used with no null check.
                ITransitionView tv = v.GetControl() as ITransitionView;
                tv.Localize("");
            }

            BreadCrumbTitle.Text = LibraryStringManager.GetStringByName(FlipPresenter.PathText2010);

            btnClose.FontSource = FontManager.FontSource;
            btnClose.Content = LibraryStringManager.GetStringByName("btnCloseTxt");
            TextBlock closeToolTip = new TextBlock();
            closeToolTip.FontSource = FontManager.FontSource;
            closeToolTip.FontFamily = FontManager.FontFamily;
            closeToolTip.Text = LibraryStringManager.GetStringByName("btnCloseToolTip");
            btnCloseToolTip.Content = closeToolTip;
            btnReference.Content = LibraryStringManager.GetStringByName("btnReferneceTxt");
            TextBlock referenceToolTip = new TextBlock();
            referenceToolTip.FontSource = FontManager.FontSource;
            referenceToolTip.FontFamily = FontManager.FontFamily;
            referenceToolTip.Text = LibraryStringManager.GetStringByName("btnReferneceToolTip");
            btnReferneceToolTip.Content = referenceToolTip;
            btnReference.NavigateUri = new Uri(LibraryStringManager.GetStringByName("ReffLink"), UriKind.Absolute);

            TryAnother.Text = LibraryStringManager.GetStringByName("TryAnother");
            TryAnother.FontSource = FontManager.FontSource;

            tb2010CmdTitle.Text = LibraryStringManager.GetStringByName("tb2010CmdTitle");
            tb2010CmdTitle.FontSource = FontManager.FontSource;
            tb2003CmdTitle.Text = LibraryStringManager.GetStringByName("tb2003CmdTitle");
            tb2003CmdTitle.FontSource = FontManager.FontSource;
            tb2003Cmd.FontSource = FontManager.FontSource;
            tb2010Cmd.FontSource = FontManager.FontSource;
            tbAppTitle.FontSource = FontManager.FontSource;
            BreadCrumbTitle.FontSource = FontManager.FontSource;
            PathText.FontSource = FontManager.FontSource;

            string appTitle = LibraryStringManager.GetStringByName("AppTitleTxt");
            // Each registered mark in the title is drawn as its own 9pt run; for "A®B" the split
            // gives "A" and "B", so the inlines become "A", a small "®", then "B". A title with no
            // mark yields one piece and is set as plain text.
            string[] appSplit = appTitle.Split('®');
            if (appSplit.Count() > 1)
            {                
                tbAppTitle.Inlines.Clear();
                for (int i = 0; i < appSplit.Count(); i++)
                {
                    Run r = new Run();
                    r.Text = appSplit[i];
                    tbAppTitle.Inlines.Add(r);
                    if (i < appSplit.Count() - 1)
                    {
                        Run r1 = new Run();
                        r1.Text = "®";
                        r1.FontSize = 9;
                        tbAppTitle.Inlines.Add(r1);
                    }
                }
            }
            else
                tbAppTitle.Text = LibraryStringManager.GetStringByName("AppTitleTxt");


            TextBlock installToolTip = new TextBlock();
            installToolTip.FontSource = FontManager.FontSource;
            installToolTip.FontFamily = FontManager.FontFamily;
            // An installed app offers to uninstall, and when running out of the browser the close
            // button, which calls into the host page, is hidden.
            if (Application.Current.InstallState == InstallState.Installed)
            {
                installToolTip.Text = LibraryStringManager.GetStringByName("UninstallTxt");
                this.btnInstall.Content = LibraryStringManager.GetStringByName("UninstallBtnTxt");
                if (Application.Current.IsRunningOutOfBrowser)
                    btnClose.Visibility = Visibility.Collapsed;

            }
            else
            {
                this.btnInstall.Content = LibraryStringManager.GetStringByName("btnInstallTxt");
                installToolTip.Text = LibraryStringManager.GetStringByName("btnInstallToolTip");
            }
            this.btnInstallToolTip.Content = installToolTip;

            // Starts with the first ribbon tab selected, matching what BackstageCtrl_OnAnimatedOut
            // restores.
            RibbonCtrl2010.RibbonCtrl2010.RibbonCtrl.SelectedTabIndex = 0;

 
        }

        /// <summary>
        /// Both arguments are ignored. The path text and the "choose another" overlay are reset and
        /// running animations and the sequence are cleaned up before the flip, so nothing from the
        /// old side keeps playing over the snapshots.
        /// </summary>
        private void ViewPassive_Click(string senderName, string pathText)
        {
            PathText.Text = String.Empty;
            vis_chooseanothercommand.IsHitTestVisible = false;            
            this.stb_showVis.Stop();            
            ClearAnimations();
            SequenceCleanup();
            HideAllChildWindows();

            FlipIt(PlaneProjection.RotationYProperty);
   
        }

        private void ViewInteractiveItem_Click(string senderName, string pathText)
        {
            // This will change the UI before it changes the sequence. by design.

            tb2010Cmd.Inlines.Clear();
            // Both command boxes are rebuilt on every click, so text from the previous command
            // never carries over.
            tb2003Cmd.Inlines.Clear();

            // With no pathText, the hover path built by ViewInteractiveItem_MouseOver is copied as
            // new Run objects, since an inline can belong to only one text block; the copies take
            // the text only, so bold is lost.
            if (String.IsNullOrEmpty(pathText))
            {
                foreach (Run r in PathText.Inlines)
                {
                    Run r2 = new Run();
                    r2.Text = r.Text;
                    tb2010Cmd.Inlines.Add(r2);
                }
            }
            else
            {
                Run r2 = new Run();
                r2.Text = pathText;
                tb2010Cmd.Inlines.Add(r2);
            }

            runName = senderName;
            // seq_PropertyChanged shows the overlay for choosing another command once this
            // sequence reports a change.
            TransitionSequence seq = this.GetSequence(runName);
            seq.PropertyChanged += new PropertyChangedEventHandler(seq_PropertyChanged);            

            // Setting Text replaces the hover runs in PathText with the sequence's menu text,
            // which the other command box also shows.
            PathText.Text = seq.MenuItemText;

            Run r1 = new Run();
            r1.Text = seq.MenuItemText;
            tb2003Cmd.Inlines.Add(r1);

            // This handles the case of the end of the sequence, will flip to the ribbon
            // occurs with sequences that call for no action in the word app UI

            if (seq.Items.Count == 0)
            {
                // An empty sequence gets a single Run item named Home, which also makes sure
                // Items[0] exists for the check below.
                TransitionSequenceItem homeItem = new TransitionSequenceItem();
                homeItem.CommandType = TransitionCommandType.Run;
                homeItem.Name = "Home";
                seq.Items.Add(homeItem);                
            }

            // This handles the case where the ribbon needs to be shown.
            if (GetElement(seq.Items[0].Name) is ITransitionViewInteractive)            
            {
                // If the first item belongs to an interactive view it runs now; otherwise the
                // presenter flips, and FrontSideFlipDone runs the sequence by runName when the
                // flip brings the ribbon to the front.
                RunSequence(seq);
            }
            else
            {
                HideAllChildWindows();
                FlipIt(PlaneProjection.RotationYProperty);

            }
        }

        private void ViewInteractiveItem_MouseOver(string toolTip)
        {
            PathText.Inlines.Clear();

            // Each "/b" marker toggles bold. For "Click /bFile/b now" the first marker at 6 gives
            // a plain "Click ", the second at 12 gives a bold "File", then the loop ends and the
            // tail " now" at 14 is added plain. An unpaired marker, as in "a/bb", adds "a", drops
            // the marker and leaves "b" as plain tail.
            int startIndex = 0; //startindex of bold
            int endIndex = 0; //endindex of bold or length of toolTip at the end.
            while (toolTip.IndexOf("/b", startIndex) != -1)
            {
                if (toolTip.IndexOf("/b", startIndex) != -1)
                {
                    startIndex = toolTip.IndexOf("/b", startIndex);
                    if (endIndex != startIndex)
                    {
                        Run run = new Run();
                        run.Text = toolTip.Substring(endIndex, startIndex - endIndex);
                        PathText.Inlines.Add(run);
                    }
                    endIndex = startIndex + 2;
                    startIndex = toolTip.IndexOf("/b", endIndex);
                    if (startIndex != -1)
                    {
                        Run run = new Run();
                        run.Text = toolTip.Substring(endIndex, startIndex - endIndex);
                        run.FontWeight = FontWeights.Bold;
                        PathText.Inlines.Add(run);
                        startIndex = startIndex + 2;
                        endIndex = startIndex;
                    }
                    else
                    {
                        startIndex = endIndex;
                    }
                }
            }

            if (startIndex != toolTip.Length)
            {
                Run run1 = new Run();
                run1.Text = toolTip.Substring(startIndex);
                PathText.Inlines.Add(run1);
            }
        }

        /// <summary>
        /// When the menu is the back side, the ribbon was the last side turned in, and the path
        /// text stays so the chosen command remains readable.
        /// </summary>
        private void ViewInteractiveItem_MouseOff(string toolTip)
        {
            if (this.backSideEle != MenuCtrl)
                PathText.Inlines.Clear();
        }

        /// <summary>
        /// Any property change on a subscribed sequence makes the overlay clickable and starts its
        /// showing storyboard; ViewPassive_Click undoes both.
        /// </summary>
        void seq_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            vis_chooseanothercommand.IsHitTestVisible = true;
            this.stb_showVis.Begin();

        }

        /// <summary>
        /// The direction comes from the ribbon's opacity. With the ribbon hidden at 0, the ribbon
        /// turns in from -180 to 0 and fades in while the menu image turns from 0 to 180 and fades
        /// out; otherwise the roles and signs swap. prop is the projection property being animated.
        /// </summary>
        private void FlipIt(Object prop)
        {
            double leftSide = 0;
            double rightSide = 0;

            bool showIt = false;
            bool hideIt = false;


            if (RibbonCtrl2010.Opacity == 0)
            {
                frontSideEle = RibbonCtrl2010;
                backSideEle = MenuCtrl;

                leftSide = -180;
                rightSide = 180;

                this.runSequenceOnFinish = true;
                showIt = true;

                BreadCrumbTitle.Text = LibraryStringManager.GetStringByName(FlipPresenter.PathText2003);

            }
            else  
            {
                frontSideEle = MenuCtrl;
                backSideEle = RibbonCtrl2010;

                leftSide = 180;
                rightSide = -180;

                this.runSequenceOnFinish = false;
                hideIt = true;

                BreadCrumbTitle.Text = LibraryStringManager.GetStringByName(FlipPresenter.PathText2010);
            }

            

            // Each snapshot is placed at its live control's canvas position so the rotating images
            // cover the real controls exactly.
            Canvas.SetLeft(frontSide, Canvas.GetLeft(frontSideEle));
            Canvas.SetTop(frontSide, Canvas.GetTop(frontSideEle));
            Canvas.SetLeft(backSide, Canvas.GetLeft(backSideEle));
            Canvas.SetTop(backSide, Canvas.GetTop(backSideEle));

            backSide.Visibility = Visibility.Visible;
            frontSide.Visibility = Visibility.Visible;
            

            // The flag is showIt for the front and hideIt for the back, so it is true for the
            // ribbon's snapshot in both directions and false for the menu's.
            RenderElement(frontSideEle, frontSide, showIt);
            RenderElement(backSideEle, backSide, hideIt);

            // The live controls are made invisible and inert for the whole animation;
            // FrontSideFlipDone brings back only the front control's opacity.
            backSideEle.IsHitTestVisible = false;
            frontSideEle.IsHitTestVisible = false;

            frontSide.Opacity = 0;
            backSide.Opacity = 1;
            frontSideEle.Opacity = 0;
            backSideEle.Opacity = 0;
            
            // front side turns in and fades in, back side turns away and fades out
            AnimationUtil.FlipElement(frontSide, prop, leftSide, 0, 0, 1, new EventHandler(FrontSideFlipDone));
            AnimationUtil.FlipElement(backSide, prop, 0, rightSide, 1, 0, new EventHandler(BackSideFlipDone));
            


        }

        /// <summary>
        /// Runs when the incoming snapshot finishes: the live control is revealed and activated
        /// before its image is collapsed, then either the stored sequence runs or the menu is
        /// clicked, following runSequenceOnFinish from FlipIt.
        /// </summary>
        private void FrontSideFlipDone(object sender, EventArgs e)
        {
            frontSideEle.Opacity = 1;
            ActivateView(frontSideEle);
            frontSide.Visibility = Visibility.Collapsed;

            if (runSequenceOnFinish)
            {
                TransitionSequence seq = this.GetSequence(runName);
                this.RunSequence(seq);

            }
            else
            {
                MenuCtrl.ClickMe();

            }

        }


        private void BackSideFlipDone(object sender, EventArgs e)
        {
            // The outgoing control was already at 0 from FlipIt; collapsing its image keeps it
            // from sitting over the new side.
            backSideEle.Opacity = 0;

            backSide.Visibility = Visibility.Collapsed; // collapse this so it doesn't block the view.

            
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {           
            // Calls a script function named CloseWindow in the hosting page with no arguments.
            HtmlPage.Window.Invoke("CloseWindow", new object[0]);
        }

        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Out of the browser, an InvalidOperationException is thrown so it ends in the
                // same "IsInstalled" message as an Install failure of that type.
                if (Application.Current.IsRunningOutOfBrowser)
                {
                    // Don't force a crash by trying to install the app again
                    // if it is already running in client mode. We'll display a friendly message instead.
                    throw new InvalidOperationException(LibraryStringManager.GetStringByName("IsInstalled"));
                }

                Application.Current.Install();
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show(LibraryStringManager.GetStringByName("IsInstalled"));
            }
            catch (Exception exp)
            {
                // Any other install failure shows the "NoDetach" text followed by the exception
                // message on a new line.
                MessageBox.Show(LibraryStringManager.GetStringByName("NoDetach") + Environment.NewLine + exp.Message);
            }
        }

        private void buttonBack_Click(object sender, RoutedEventArgs e)
        {
            // Goes back by clicking the ribbon control's own ClickMe.
            RibbonCtrl2010.ClickMe();
        }


       
    }

}
