using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Linq;

namespace TransitionCommon
{
    /// <summary>
    /// What a step does. Run acts on the element the step names: a view is shown, a ribbon tab is
    /// selected, a ribbon button is clicked, a menu item takes focus.
    /// </summary>
    public enum TransitionCommandType
    {
        Run
    }

    public class TransitionSequenceItem
    {
        public TransitionCommandType CommandType { get; set; }

        /// <summary>
        /// The name of a view, or of an element inside a view.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// The steps that show where one Word 2003 menu command lives in Word 2010.
    /// </summary>
    public class TransitionSequence : INotifyPropertyChanged
    {
        public TransitionSequence()
        {
            Items = new List<TransitionSequenceItem>();
        }

        /// <summary>
        /// The Word 2003 menu command, such as "Format > Font...".
        /// </summary>
        public string MenuItemText { get; set; }

        public List<TransitionSequenceItem> Items { get; private set; }

        /// <summary>
        /// Raised once each time a run of the steps ends.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        internal void RunEnded()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Items"));
        }

        /// <summary>
        /// Reads Sequences.xml: Sequence elements with a Name and a MenuItemText, each holding its
        /// steps in order as Item elements with a CommandType and a Name. Returns them by name.
        /// </summary>
        public static Dictionary<string, TransitionSequence> Read(Stream stream)
        {
            Dictionary<string, TransitionSequence> sequences = new Dictionary<string, TransitionSequence>();
            foreach (XElement s in XDocument.Load(stream).Root.Elements("Sequence"))
            {
                TransitionSequence seq = new TransitionSequence { MenuItemText = (string)s.Attribute("MenuItemText") };
                foreach (XElement item in s.Elements("Item"))
                {
                    seq.Items.Add(new TransitionSequenceItem
                    {
                        CommandType = (TransitionCommandType)Enum.Parse(typeof(TransitionCommandType), (string)item.Attribute("CommandType"), false),
                        Name = (string)item.Attribute("Name")
                    });
                }
                sequences.Add((string)s.Attribute("Name"), seq);
            }
            return sequences;
        }
    }
}
