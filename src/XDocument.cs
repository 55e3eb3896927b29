/*
 * Wraps one XmlDocument for scripts. Load must run before any other member, because it creates the
 * document, the namespace manager and the namespace info that Select, NodeSelect and CreateElement
 * depend on. Each XPath string is passed with the stored namespace info to XmlNSParse.NewXPath,
 * and its result is what gets evaluated against the shared manager. Save only sets a flag, and
 * SaveToFile writes back to the file name given to Load.
 */
using System.Xml;

namespace XModify
{
    public class XDocument
    {
        private XmlDocument xmlDocument = null;
        private XmlNS xmlNS = null;
        private string xmlFileName;
        private XmlNamespaceManager xmlNamespaceManager= null;

        public bool SaveChanges { get; set; }
        /// <summary>  
        /// 加载XML文件  
        /// </summary>  
        /// <param name="xmlFileName">要加载的XML文件名</param>  
        public void Load(string xmlFileName)
        {
            xmlDocument = new XmlDocument();
            xmlDocument.Load(xmlFileName); 
            xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            // Built from the whole document's markup and the same manager that later queries
            // reuse, so both must come from this one load.
            xmlNS = XmlNSParse.Parse(xmlDocument.OuterXml,xmlNamespaceManager);
            this.xmlFileName = xmlFileName;
        }
        /// <summary>  
        /// 根据XPath返回节点数组，没有匹配时返回null  
        /// </summary>  
        /// <param name="xPath">XPath表达式</param>  
        public XmlNode[] Select(string xPath)
        {
            xPath = XmlNSParse.NewXPath(xPath,xmlNS);
            XmlNodeList nodeList = xmlDocument.SelectNodes(xPath, xmlNamespaceManager);
            // Returns null rather than an empty array when nothing matches, so scripts must check
            // for null before reading items.
            if (nodeList != null && nodeList.Count > 0)
            {
                var items = new XmlNode[nodeList.Count];
                for (int i = 0; i < nodeList.Count; i++)
                {
                    items[i]=nodeList[i];
                }
                return items;
            }
            else return null;
        }

        /// <summary>
        /// Same as Select, but the path is evaluated with xmlNode as the context node, so relative
        /// paths start there instead of at the document.
        /// </summary>
        public XmlNode[] NodeSelect(XmlNode xmlNode ,string xPath)
        {
            xPath = XmlNSParse.NewXPath(xPath, xmlNS);
            XmlNodeList nodeList = xmlNode.SelectNodes(xPath, xmlNamespaceManager);
            if (nodeList != null && nodeList.Count > 0)
            {
                var items = new XmlNode[nodeList.Count];
                for (int i = 0; i < nodeList.Count; i++)
                {
                    items[i] = nodeList[i];
                }
                return items;
            }
            else return null;
        }
        
        public XmlAttribute FindAttribute(XmlAttributeCollection xmlAttributeCollection, string name)
        {
           // The name indexer yields null when no attribute has that name; the index overload
           // below is not guarded against an out-of-range index.
           return xmlAttributeCollection[name];
        }
        public XmlAttribute FindAttribute(XmlAttributeCollection xmlAttributeCollection, int index)
        {
            return xmlAttributeCollection[index];
        }
        /// <summary>
        /// True means no duplicate. It returns false as soon as any existing child's OuterXml
        /// equals child's, and true when there is no match, including when element has no children.
        /// Matching is exact text, so a difference in attribute order or whitespace counts as
        /// different.
        /// </summary>
        public bool CheckDuplicate(XmlElement element, XmlElement child)
        {
            if (element.ChildNodes.Count > 0)
            {
                foreach (XmlNode m in element.ChildNodes)
                {
                    if (m.OuterXml == child.OuterXml)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        public XmlElement CreateElement(string name)
        {
            XmlElement element;
            // With no namespace info from Load, the element is created without a namespace.
            if (xmlNS==null)
            {
                element = xmlDocument.CreateElement(name);
            }
            else 
            {
                // Puts the new element in the namespace held in xmlNS.NS.
                element  = xmlDocument.CreateElement(name, xmlNS.NS);
            }
            return element;
        }
        public XmlCDataSection CreateCDataSection(string value)
        {
            return xmlDocument.CreateCDataSection(value);
        }
   
        public XmlAttribute CreateXmlAttribute(string name)
        {
            // Always created without a namespace, whatever xmlNS holds.
            return xmlDocument.CreateAttribute(name);
        }
        public void Save()
        {
            SaveChanges = true;
        }

        /// <summary>
        /// Overwrites the file passed to Load.
        /// </summary>
        internal void SaveToFile()
        {
            xmlDocument.Save(xmlFileName);
        }
    }
}
