using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Resources;
using System.Xml.Linq;

namespace TransitionCommon
{
    /// <summary>
    /// What the resource package's MetaData.xml says.
    /// </summary>
    public class MetaData
    {
        public string FontFamily { get; set; }
    }

    /// <summary>
    /// Downloads the resource package, a zip beside the XAP, and loads the texts, the metadata and
    /// the font from it; the views read their XML from it.
    /// </summary>
    public static class ConfigManager
    {
        public static int ProgressPercentage { get; private set; }

        public static bool Loaded { get; private set; }

        public static StreamResourceInfo ResourceZIP { get; private set; }

        public static MetaData MetaData { get; private set; }

        /// <summary>
        /// Starts the download; packageUri is relative to the XAP.
        /// </summary>
        public static void Load(string packageUri)
        {
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (sender, e) => ProgressPercentage = e.ProgressPercentage;
            client.OpenReadCompleted += Client_OpenReadCompleted;
            client.OpenReadAsync(new Uri(packageUri, UriKind.Relative));
        }

        private static void Client_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            ResourceZIP = new StreamResourceInfo(e.Result, null);
            LibraryStringManager.Load(GetResource("XML/Strings.xml"));
            XElement meta = XDocument.Load(GetResource("XML/MetaData.xml")).Root;
            MetaData = new MetaData { FontFamily = (string)meta.Attribute("FontFamily") };
            FontManager.FontSource = new FontSource(GetResource((string)meta.Attribute("FontFile")));
            FontManager.FontFamily = new FontFamily(MetaData.FontFamily);
            Loaded = true;
        }

        /// <summary>
        /// The path in the package of a view's XML.
        /// </summary>
        public static string GetXMLURI(string key)
        {
            return "XML/" + key + ".xml";
        }

        public static Stream GetResource(string path)
        {
            return Application.GetResourceStream(ResourceZIP, new Uri(path, UriKind.Relative)).Stream;
        }
    }
}
