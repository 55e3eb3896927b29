/*
 * Checks that Parse registers only the root element's default namespace and that NewXPath prefixes
 * plain element names while leaving everything else alone.
 */
using System.Xml;
using Xunit;

namespace XModify.Tests
{
    public class XmlNSParseTests
    {
        [Fact]
        public void ParseRegistersDefaultNamespaceOrGivesNull()
        {
            var manager = new XmlNamespaceManager(new NameTable());
            // The root is itself prefixed; only its xmlns attribute counts, not xmlns:a.
            var xmlNS = XmlNSParse.Parse("<a:Root xmlns:a=\"urn:a\" xmlns=\"urn:d\"><Item /></a:Root>", manager);
            Assert.Equal("urn:d", xmlNS.NS);
            Assert.Equal("urn:d", manager.LookupNamespace(xmlNS.Prefix));
            // Null because the default namespace sits on a child, not the root.
            Assert.Null(XmlNSParse.Parse("<Root xmlns:a=\"urn:a\"><Item xmlns=\"urn:d\" /></Root>", manager));
        }

        /// <summary>
        /// Cases cover axes, functions, literals, numbers, variables, operator words, and and/or
        /// used as element names after a slash.
        /// </summary>
        [Theory]
        [InlineData("/Project/ItemGroup/Compile[@Include='a.cs']", "/p:Project/p:ItemGroup/p:Compile[@Include='a.cs']")]
        [InlineData("//a:Item/text()", "//a:Item/text()")]
        [InlineData("child::Item[contains(., \"Item b\")]/attribute::Name", "child::p:Item[contains(., \"Item b\")]/attribute::Name")]
        [InlineData("Item[1.5 and position() mod 2 = 0 or Size div 2 > $max]", "p:Item[1.5 and position() mod 2 = 0 or p:Size div 2 > $max]")]
        [InlineData("/and/or", "/p:and/p:or")]
        public void NewXPathPrefixesPlainElementNames(string xPath, string expected)
        {
            Assert.Equal(expected, XmlNSParse.NewXPath(xPath, new XmlNS { Prefix = "p", NS = "urn:p" }));
            Assert.Equal(xPath, XmlNSParse.NewXPath(xPath, null));
        }
    }
}
