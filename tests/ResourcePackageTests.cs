/*
 * Checks the shipped XML resource package against the app's source and XAML views, reading it
 * through TransitionCommon's own readers rather than a separate parser. Paths start at the
 * solution folder, found by walking up from the test binary, and go on into src. The tests check
 * that each menu command's sequence has steps that name elements in the views. They also check
 * that every string key the code asks for is present, and that each view's text file names only
 * elements of that view. Two small inline documents pin down how TransitionSequence.Read keeps
 * order and rejects unknown step kinds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using TransitionCommon;
using Xunit;

namespace WordTransitionHelper.Tests
{
    /// <summary>
    /// The resource package as the app reads it, through TransitionCommon's own reading code.
    /// </summary>
    public class ResourcePackageTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        /// <summary>
        /// Static initializers run in textual order, so Root must be declared before Src, which is
        /// built from it.
        /// </summary>
        private static readonly string Root = FindRoot();
        private static readonly string Src = Path.Combine(Root, "src");

        private static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            // Moves up one parent folder at a time; if no folder holds the solution file,
            // GetDirectoryName ends at null and Path.Combine then throws.
            while (!File.Exists(Path.Combine(dir, "WordTransitionHelper.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        private static Stream Package(string key)
        {
            // For example, Package("Sequences") opens src/Resources/XML/Sequences.xml; the caller
            // owns and disposes the stream.
            return File.OpenRead(Path.Combine(Src, "Resources", "XML", key + ".xml"));
        }

        private static HashSet<string> NamesIn(string xamlFile)
        {
            // Gathers every x:Name in the file; elements without one yield null and are dropped.
            return new HashSet<string>(XDocument.Load(Path.Combine(Src, xamlFile)).Descendants()
                .Select(e => (string)e.Attribute(Xaml + "Name")).Where(n => n != null));
        }

        [Fact]
        public void EachMenuCommandHasASequenceWhoseStepsTheViewsHold()
        {
            Dictionary<string, TransitionSequence> sequences = TransitionSequence.Read(Package("Sequences"));
            // A step names a view that FlipPresenter registers, or an element inside a view.
            HashSet<string> names = new HashSet<string>(XDocument.Load(Path.Combine(Src, "FlipPresenter.xaml")).Descendants()
                .Where(e => e.Name.NamespaceName == "clr-namespace:WordTransitionHelper").Select(e => (string)e.Attribute(Xaml + "Name")));
            // Names inside the Word2010 views count as well, so a step may point at an element
            // within a view.
            foreach (string view in Directory.GetFiles(Src, "Word2010*.xaml"))
                names.UnionWith(NamesIn(Path.GetFileName(view)));

            List<XElement> commands = XDocument.Load(Package("2003Menu")).Descendants("Command").ToList();
            Assert.NotEmpty(commands);
            foreach (XElement command in commands)
            {
                // The dictionary indexer throws if a command's Sequence attribute names no
                // sequence, which fails the test.
                TransitionSequence seq = sequences[(string)command.Attribute("Sequence")];
                Assert.False(string.IsNullOrEmpty(seq.MenuItemText));
                Assert.Contains("/b", (string)command.Attribute("Path"));
                Assert.All(seq.Items, step => Assert.Contains(step.Name, names));
            }
        }

        [Fact]
        public void EveryStringTheCodeAsksForIsShipped()
        {
            string code = string.Concat(Directory.GetFiles(Src, "*.cs").Concat(Directory.GetFiles(Path.Combine(Root, "TransitionCommon"), "*.cs")).Select(File.ReadAllText));
            // The regex only sees calls with a literal string argument, so the two path keys are
            // appended by hand and duplicates are removed.
            List<string> keys = Regex.Matches(code, "GetStringByName\\(\"([^\"]+)\"\\)").Select(m => m.Groups[1].Value)
                .Concat(new[] { "2003PathText", "2010PathText" }).Distinct().ToList();
            // This shows that the regex really matched calls, so an empty key list cannot pass the
            // next checks unnoticed.
            Assert.Contains("InfoVersionsText2", keys);

            // The strings must be loaded before GetStringByName can return them.
            LibraryStringManager.Load(Package("Strings"));
            Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(LibraryStringManager.GetStringByName(key))));
            Assert.Contains("®", LibraryStringManager.GetStringByName("AppTitleTxt"));
            Assert.True(Uri.IsWellFormedUriString(LibraryStringManager.GetStringByName("ReffLink"), UriKind.Absolute));
        }

        [Fact]
        public void EachViewTextNamesAnElementOfItsView()
        {
            foreach (string codeBehind in Directory.GetFiles(Src, "*.xaml.cs"))
            {
                // The first quoted literal such as "2010RibbonX" picks the package, here
                // 2010RibbonX.xml; code-behind files without one are skipped.
                Match key = Regex.Match(File.ReadAllText(codeBehind), "\"(20\\d\\dRibbon\\w*)\"");
                if (!key.Success)
                    continue;
                // For "View.xaml.cs" this yields "View.xaml", the view that the code-behind
                // belongs to.
                HashSet<string> names = NamesIn(Path.GetFileNameWithoutExtension(codeBehind));
                Assert.All(LibraryStringManager.Read(Package(key.Groups[1].Value)).Keys, name => Assert.Contains(name, names));
            }
        }

        [Fact]
        public void ReadKeepsEachSequenceWithItsStepsInOrder()
        {
            // An unescaped '>' is legal inside an XML attribute value, so the menu text is kept as
            // written.
            const string xml = "<Sequences><Sequence Name='A' MenuItemText='Format > Font...'>"
                + "<Item CommandType='Run' Name='Home' /><Item CommandType='Run' Name='Font' /></Sequence>"
                + "<Sequence Name='B' MenuItemText='View' /></Sequences>";
            Dictionary<string, TransitionSequence> sequences = TransitionSequence.Read(new MemoryStream(Encoding.UTF8.GetBytes(xml)));

            Assert.Equal("Format > Font...", sequences["A"].MenuItemText);
            Assert.Equal(new[] { "Home", "Font" }, sequences["A"].Items.Select(i => i.Name));
            Assert.All(sequences["A"].Items, i => Assert.Equal(TransitionCommandType.Run, i.CommandType));
            // A sequence with no Item children still reads, and it has an empty Items list.
            Assert.Empty(sequences["B"].Items);
        }

        [Fact]
        public void ReadRefusesAStepOfAnUnknownKind()
        {
            const string xml = "<Sequences><Sequence Name='A'><Item CommandType='Jump' Name='Home' /></Sequence></Sequences>";
            Assert.Throws<ArgumentException>(() => TransitionSequence.Read(new MemoryStream(Encoding.UTF8.GetBytes(xml))));
        }
    }
}
