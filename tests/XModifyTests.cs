/*
 * Runs full XModify passes over a temporary folder holding a project file in default namespace
 * urn:p, a Function.js helper and a Scripts folder, then inspects the saved file and the log. The
 * constructor makes that folder the process-wide working directory so relative paths resolve
 * there, and Dispose switches back before deleting it.
 */
using System;
using System.IO;
using Xunit;

namespace XModify.Tests
{
    // Runs XModify.Start as Program does, in a temporary working folder.
    public class XModifyTests : IDisposable
    {
        private readonly string previous = Directory.GetCurrentDirectory();
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;
        private const string Document = "<Project xmlns=\"urn:p\"><ItemGroup><!-- sources --><Compile Include=\"a.cs\" /></ItemGroup></Project>";

        public XModifyTests()
        {
            Directory.SetCurrentDirectory(folder);
            Directory.CreateDirectory("Scripts");
            // Scripts below call first; it yields null when a selection returns null.
            File.WriteAllText("Function.js", "function first(nodes) { return nodes == null ? null : nodes[0]; }");
            File.WriteAllText("Project.xml", Document);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ScriptAddsElementInDocumentNamespaceOnce()
        {
            // Plain names in these XPath strings must still match elements in urn:p, and
            // CheckDuplicate keeps the append from repeating.
            File.WriteAllText("Scripts/add.js", @"
                xdocument.Load('Project.xml');
                var group = first(xdocument.Select('/Project/ItemGroup'));
                if (xdocument.NodeSelect(group, ""Compile[@Include='a.cs']"") == null) throw 'not found';
                var item = xdocument.CreateElement('Compile');
                var include = xdocument.CreateXmlAttribute('Include');
                include.Value = 'b.cs';
                item.Attributes.Append(include);
                if (xdocument.CheckDuplicate(group, item)) group.AppendChild(item);
                xdocument.Save();");

            new XModify().Start();
            // The second run must find b.cs already present, so Assert.Single checks that repeated
            // runs add one element.
            new XModify().Start();

            var saved = System.Xml.Linq.XDocument.Load("Project.xml");
            Assert.Single(saved.Descendants(System.Xml.Linq.XName.Get("Compile", "urn:p")), e => (string)e.Attribute("Include") == "b.cs");
        }

        [Fact]
        public void FailingScriptWritesNothingAndIsLogged()
        {
            File.WriteAllText("Scripts/a.js", "xdocument.Load('Project.xml'); xdocument.Select('/Project')[0].RemoveAll(); xdocument.Save();");
            // A fresh GUID in the message ties the log entry to this run.
            string error = Guid.NewGuid().ToString();
            File.WriteAllText("Scripts/b.js", "throw new Error('" + error + "');");

            new XModify().Start();

            // The file must keep its exact text even though a.js empties the root and calls Save.
            Assert.Equal(Document, File.ReadAllText("Project.xml"));
            // FileShare.ReadWrite lets this read open the log while another handle may still have
            // it open for writing.
            using var log = new StreamReader(new FileStream(Path.Combine(AppContext.BaseDirectory, "XModify.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            Assert.Contains("script run error:" + Environment.NewLine + "Jint.Runtime.JavaScriptException: " + error, log.ReadToEnd());
        }
    }
}
