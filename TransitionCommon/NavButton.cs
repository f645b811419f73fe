using System.Windows.Controls;
using System.Windows.Documents;

namespace TransitionCommon
{
    /// <summary>
    /// A top button: a text content is shown in the font that FontSource holds.
    /// </summary>
    public class NavButton : Button
    {
        public FontSource FontSource { get; set; }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            string text = newContent as string;
            if (text != null)
                Content = new TextBlock { Text = text, FontSource = FontSource };
        }
    }

    /// <summary>
    /// A top link.
    /// </summary>
    public class NavHyperlink : HyperlinkButton
    {
    }
}
