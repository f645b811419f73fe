using System.Windows;

namespace TransitionCommon
{
    /// <summary>
    /// senderName: the sequence to run, for an interactive view; pathText: the command's Word 2010
    /// path, or empty.
    /// </summary>
    public delegate void ClickEventHandler(string senderName, string pathText);

    public delegate void ToolTipHandler(string toolTip);

    /// <summary>
    /// A view the presenter registers; Localize sets its texts.
    /// </summary>
    public interface ITransitionView
    {
        void Localize(string lang);
    }

    /// <summary>
    /// A view the user picks commands in: MouseOver carries the command's Word 2010 path, with
    /// "/b" around its bold parts.
    /// </summary>
    public interface ITransitionViewInteractive
    {
        event ClickEventHandler Click;
        event ToolTipHandler MouseOver;
        event ToolTipHandler MouseOff;
    }

    /// <summary>
    /// A view that only shows; a click on it raises Click.
    /// </summary>
    public interface ITransitionViewPassive
    {
        event ClickEventHandler Click;
    }

    /// <summary>
    /// A registered view: whether LoadDefaultView shows it, whether it is a child window that
    /// HideAllChildWindows hides, and where it sits on the presenter's canvas. The third flag is
    /// set on no view.
    /// </summary>
    public class TransitionViewMetaData
    {
        private readonly FrameworkElement control;

        public TransitionViewMetaData(bool isDefault, bool isChildWindow, bool isModal, FrameworkElement control, Point position)
        {
            IsDefault = isDefault;
            IsChildWindow = isChildWindow;
            this.control = control;
            Position = position;
        }

        public bool IsDefault { get; private set; }

        public bool IsChildWindow { get; private set; }

        public Point Position { get; private set; }

        public FrameworkElement GetControl()
        {
            return control;
        }
    }
}
