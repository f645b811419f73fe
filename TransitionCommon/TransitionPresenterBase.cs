using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.Controls.Ribbon;

namespace TransitionCommon
{
    /// <summary>
    /// The guide's frame: it holds the registered views and the sequences, and plays a sequence's
    /// steps on the views one after another.
    /// </summary>
    public abstract class TransitionPresenterBase : UserControl
    {
        protected readonly List<TransitionViewMetaData> Views = new List<TransitionViewMetaData>();

        private readonly List<Storyboard> animations = new List<Storyboard>();
        private readonly DispatcherTimer stepTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(900) };
        private Dictionary<string, TransitionSequence> sequences;
        private TransitionSequence running;
        private int nextStep;

        protected TransitionPresenterBase()
        {
            stepTimer.Tick += StepTimer_Tick;
        }

        /// <summary>
        /// Loads the sequences and localizes the views.
        /// </summary>
        public abstract void InitializeViews();

        protected void LoadXML(Stream stream)
        {
            sequences = TransitionSequence.Read(stream);
        }

        protected TransitionSequence GetSequence(string name)
        {
            return sequences[name];
        }

        /// <summary>
        /// Plays seq's steps, one a tick; the sequence raises PropertyChanged after the last.
        /// </summary>
        protected void RunSequence(TransitionSequence seq)
        {
            SequenceCleanup();
            running = seq;
            nextStep = 0;
            stepTimer.Start();
        }

        /// <summary>
        /// A view is shown, and a backstage page raises OnAnimatedIn; a ribbon tab is selected, a
        /// ribbon button clicked, a menu item focused. Each element but a view is pointed out.
        /// </summary>
        private void StepTimer_Tick(object sender, EventArgs e)
        {
            FrameworkElement element = GetElement(running.Items[nextStep++].Name);
            if (Views.Any(v => v.GetControl() == element))
            {
                ActivateView(element);
                if (element is Office2010ControlBase)
                    ((Office2010ControlBase)element).AnimateIn();
            }
            else
            {
                if (element is RibbonTab)
                {
                    RibbonTabControl tabs = (RibbonTabControl)element.Parent;
                    tabs.SelectedTabIndex = tabs.Tabs.IndexOf((RibbonTab)element);
                }
                else if (element is RibbonButton)
                    ((RibbonButton)element).PerformClick(null);
                else if (element is MenuItem)
                    ((MenuItem)element).Focus();
                animations.Add(AnimationUtil.PointOut(element));
            }

            if (nextStep == running.Items.Count)
            {
                TransitionSequence done = running;
                SequenceCleanup();
                done.RunEnded();
            }
        }

        /// <summary>
        /// The registered view of that name, else the element of that name inside a view.
        /// </summary>
        protected FrameworkElement GetElement(string name)
        {
            TransitionViewMetaData view = Views.FirstOrDefault(v => v.GetControl().Name == name);
            if (view != null)
                return view.GetControl();
            return Views.Select(v => v.GetControl().FindName(name) as FrameworkElement).FirstOrDefault(found => found != null);
        }

        protected void ClearAnimations()
        {
            foreach (Storyboard sb in animations)
                sb.Stop();
            animations.Clear();
        }

        /// <summary>
        /// Stops the running sequence; a stopped run raises nothing.
        /// </summary>
        protected void SequenceCleanup()
        {
            stepTimer.Stop();
            running = null;
        }

        /// <summary>
        /// Hides each shown child window, which raises its OnAnimatedOut.
        /// </summary>
        protected void HideAllChildWindows()
        {
            foreach (TransitionViewMetaData v in Views.Where(w => w.IsChildWindow && w.GetControl().Opacity > 0))
            {
                Deactivate(v.GetControl());
                ((Office2010ControlBase)v.GetControl()).AnimateOut();
            }
        }

        protected void ActivateView(FrameworkElement element)
        {
            element.Opacity = 1;
            element.IsHitTestVisible = true;
        }

        private static void Deactivate(FrameworkElement element)
        {
            element.Opacity = 0;
            element.IsHitTestVisible = false;
        }

        /// <summary>
        /// Puts each view at its place and shows only the default one.
        /// </summary>
        public void LoadDefaultView()
        {
            foreach (TransitionViewMetaData v in Views)
            {
                Canvas.SetLeft(v.GetControl(), v.Position.X);
                Canvas.SetTop(v.GetControl(), v.Position.Y);
                if (v.IsDefault)
                    ActivateView(v.GetControl());
                else
                    Deactivate(v.GetControl());
            }
        }

        /// <summary>
        /// Shows a snapshot of element in image; asOpaque renders it as it will look once made
        /// opaque, whatever its opacity now.
        /// </summary>
        public void RenderElement(FrameworkElement element, Image image, bool asOpaque)
        {
            double opacity = element.Opacity;
            if (asOpaque)
                element.Opacity = 1;
            image.Source = new WriteableBitmap(element, null);
            element.Opacity = opacity;
        }
    }
}
