using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace XModify
{
    /// <summary>
    /// Finds a document's default namespace and rewrites XPath so that plain names select in it.
    /// </summary>
    public static class XmlNSParse
    {
        private const string prefix = "ns";
        private static readonly Regex token = new Regex(@"'[^']*'|""[^""]*""|\d+(\.\d*)?|\.\d+|[\p{L}_][\w.\-]*(:[\p{L}_*][\w.\-]*)?");

        /// <summary>
        /// Registers the root's default namespace under a prefix; null when the document has none.
        /// </summary>
        public static XmlNS Parse(string xml, XmlNamespaceManager xmlNamespaceManager)
        {
            var reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore });
            reader.MoveToContent();
            string ns = reader.GetAttribute("xmlns");
            if (string.IsNullOrEmpty(ns))
            {
                return null;
            }
            xmlNamespaceManager.AddNamespace(prefix, ns);
            return new XmlNS { Prefix = prefix, NS = ns };
        }

        /// <summary>
        /// Puts the prefix before every plain element name; prefixed names, attributes, functions,
        /// node tests, axes, literals, numbers and the operators and/or/div/mod stay as they are.
        /// </summary>
        public static string NewXPath(string xPath, XmlNS xmlNS)
        {
            if (xmlNS == null)
            {
                return xPath;
            }
            return token.Replace(xPath, m =>
            {
                string name = m.Value;
                string before = xPath.Substring(0, m.Index).TrimEnd();
                string after = xPath.Substring(m.Index + name.Length).TrimStart();
                char last = before.Length > 0 ? before[before.Length - 1] : '/';
                bool keep = !(char.IsLetter(name[0]) || name[0] == '_') || name.Contains(':')
                    || last == '@' || last == '$' || after.StartsWith("(") || after.StartsWith("::")
                    || Regex.IsMatch(before, @"\b(attribute|namespace)\s*::$")
                    || (Regex.IsMatch(name, "^(and|or|div|mod)$") && (char.IsLetterOrDigit(last) || "_.)]'\"*".IndexOf(last) >= 0));
                return keep ? name : xmlNS.Prefix + ":" + name;
            });
        }
    }
}
