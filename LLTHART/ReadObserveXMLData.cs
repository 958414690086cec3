/*
 * Loads an XML file once and flattens it into a name-to-text lookup. Each child of the top-level
 * element becomes one entry, keyed by its tag name, with its inner text as the value. Comment
 * nodes are skipped. Callers then read values by name through GetValue.
 */
using System.Collections.Generic;
using System.Xml;

namespace LLTHART
{
    class ReadObserveXMLData
    {
        readonly XmlDocument _objDataReader;
        private Dictionary<string,string> _objCollection;
        internal ReadObserveXMLData(string sFileName)
        {
            
            _objDataReader = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs the file
            // references.
            _objDataReader.XmlResolver = null;
            _objDataReader.Load(sFileName);
            ParseXml();
        }


        public void ParseXml()
        {
            // The dictionary is rebuilt on every call, so calling ParseXml again replaces the
            // entries instead of adding to them.
            _objCollection = new Dictionary<string, string>();
            
            foreach (XmlNode objXmlFirstLevelNode in _objDataReader.ChildNodes)
            {
                
                if (objXmlFirstLevelNode.NodeType == XmlNodeType.Element)
                {
                    
                    foreach (XmlNode objXmlSecondLevelNode in objXmlFirstLevelNode.ChildNodes)
                    {
                        if (objXmlSecondLevelNode.NodeType != XmlNodeType.Comment)
                            _objCollection.Add(objXmlSecondLevelNode.Name, objXmlSecondLevelNode.InnerText);
                    }
                    
                }
            }
        }


        internal string GetValue(string sKey)
        {
            try
            {
                return _objCollection[sKey];
            }
            catch (KeyNotFoundException)
            {
                // A missing key gives an empty string, just like a key whose element has no text.
                return string.Empty;
            }
        }
       

    }
}
