using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;

namespace TransitionCommon
{
    /// <summary>
    /// A Word 2010 view: passive, and with its texts in its own XML in the resource package, each
    /// set on the element of the same name.
    /// </summary>
    public class Office2010ControlBase : UserControl, ITransitionView, ITransitionViewPassive
    {
        private readonly string xmlKey;
        private Dictionary<string, string> metaData = new Dictionary<string, string>();

        public Office2010ControlBase()
        {
        }

        /// <param name="xmlKey">The key of the view's XML, for ConfigManager.GetXMLURI.</param>
        public Office2010ControlBase(string xmlKey)
        {
            this.xmlKey = xmlKey;
        }

        public event ClickEventHandler Click;

        public event EventHandler OnAnimatedIn;

        public event EventHandler OnAnimatedOut;

        public virtual void Localize(string lang)
        {
            Localize(ConfigManager.GetResource(ConfigManager.GetXMLURI(xmlKey)));
            ApplyRibbonMetaData();
        }

        public void Localize(Stream stream)
        {
            metaData = LibraryStringManager.Read(stream);
        }

        /// <summary>
        /// Sets each text that Localize read on the Text of the element of its name: a TextBlock,
        /// which also takes the package's font, or a ribbon tab, ribbon button or menu item.
        /// </summary>
        public void ApplyRibbonMetaData()
        {
            foreach (KeyValuePair<string, string> text in metaData)
            {
                object item = FindItem(text.Key);
                if (item is TextBlock)
                    FontManager.SetTextBlockFonts((TextBlock)item);
                item.GetType().GetProperty("Text").SetValue(item, text.Value, null);
            }
        }

        public object FindItem(string name)
        {
            return FindName(name);
        }

        public void ClickMe()
        {
            if (Click != null)
                Click(Name, String.Empty);
        }

        internal void AnimateIn()
        {
            if (OnAnimatedIn != null)
                OnAnimatedIn(this, EventArgs.Empty);
        }

        internal void AnimateOut()
        {
            if (OnAnimatedOut != null)
                OnAnimatedOut(this, EventArgs.Empty);
        }
    }
}
