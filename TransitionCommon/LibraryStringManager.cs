using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TransitionCommon
{
    /// <summary>
    /// The app's texts by name, from the resource package's Strings.xml.
    /// </summary>
    public static class LibraryStringManager
    {
        private static Dictionary<string, string> strings = new Dictionary<string, string>();

        public static void Load(Stream stream)
        {
            strings = Read(stream);
        }

        /// <summary>
        /// Reads a texts file: under its root, one element a text, its Name attribute the key.
        /// The views' own XML files take the same form.
        /// </summary>
        public static Dictionary<string, string> Read(Stream stream)
        {
            return XDocument.Load(stream).Root.Elements().ToDictionary(e => (string)e.Attribute("Name"), e => e.Value);
        }

        public static string GetStringByName(string name)
        {
            return strings[name];
        }
    }
}
