using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace TransitionCommon
{
    /// <summary>
    /// The font of the resource package, which ConfigManager loads.
    /// </summary>
    public static class FontManager
    {
        public static FontSource FontSource { get; internal set; }

        public static FontFamily FontFamily { get; internal set; }

        public static void SetTextBlockFonts(TextBlock textBlock)
        {
            textBlock.FontSource = FontSource;
            textBlock.FontFamily = FontFamily;
        }
    }
}
