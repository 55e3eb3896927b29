/*
 * Holds a namespace prefix and URI; XDocument reads only NS.
 */
namespace XModify
{
    public class XmlNS
    {
        public string Prefix { get; set; }
        public string NS { get; set; }
    }
}
