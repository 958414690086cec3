using System;
using System.IO;
using System.Xml;
using System.Collections;
using DRAVEVIO.DTM500.Library;
using System.Diagnostics;

namespace LLTHART
{
    public class ResponseCodesReader
    {
        #region Private Variables

        /// <summary>
        /// XML Document
        /// </summary>
        private XmlDocument _objXmlDocument;

        /// <summary>
        /// Hash Value
        /// </summary>
        private Hashtable _htResCodValDesc;

        /// <summary>
        /// Reader Hash Table
        /// </summary>
        private Hashtable _htResponseCodes;

        /// <summary>
        /// IAlways View Interface member
        /// </summary>
        private IAlwaysView _objAlwaysView;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of ResponseCodesReader class
        /// </summary>
        /// <param name="fileName">Name of the XML File</param>
        /// <param name="objectAlwaysView">IAlways view implementation from Always View class</param>
        public ResponseCodesReader(string fileName, IAlwaysView objectAlwaysView)
        {
            // With an empty file name nothing is loaded. _htResponseCodes stays null, and
            // GetDescription would then fail on lookup.
            if (string.IsNullOrEmpty(fileName))
                return;
            // The XML is read from the directory of the given file; the file name part is
            // replaced. Example: "C:\\App\\x.dll" gives "C:\\App\\ResponseCode.xml".
            string documentFilePath = fileName.Substring(0, fileName.LastIndexOf('\\') + 1) + "ResponseCode.xml";

            _objXmlDocument = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the file are not fetched.
            _objXmlDocument.XmlResolver = null;
            _objXmlDocument.Load(documentFilePath);
            _htResponseCodes = new Hashtable();
            _objAlwaysView = objectAlwaysView;
            LoadXml();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Parses the XML file containing all the response codes
        /// </summary>
        private void LoadXml()
        {
            try
            {
                XmlNodeList devReaderElems = _objXmlDocument.SelectNodes("//ResponseCode");

                if (devReaderElems != null)
                {
                    string strCommand;
                    foreach (XmlNode devElem in devReaderElems)
                    {
                        if (devElem == null)
                            continue;
                        if (devElem.Attributes == null) continue;
                        strCommand = devElem.Attributes["command"].Value;
                        // Each command gets its own table; a childless node's stays empty.
                        _htResCodValDesc = new Hashtable();
                        if (devElem.ChildNodes.Count > 0)
                        {
                            foreach (XmlNode resCodeElem in devElem.ChildNodes)
                            {
                                // Comments and text between the entries hold no code.
                                if (resCodeElem.NodeType != XmlNodeType.Element) continue;
                                // Duplicate values within one command, or a child without the
                                // "value" or "Description" attribute, throw. Either way, loading
                                // stops at that node.
                                _htResCodValDesc.Add(resCodeElem.Attributes["value"].Value,
                                                     resCodeElem.Attributes["Description"].Value);
                            }
                        }
                        // Keys are the command attribute string as written in the file. A
                        // duplicate command throws ArgumentException, which is not caught here.
                        _htResponseCodes.Add(strCommand, _htResCodValDesc);
                    }
                }
            }
            catch (XmlException ex)
            {
                DebugTrace.LogError("Robin :::::-->Record Manager InSide LoadXML-->", ex.Message);
                Trace.WriteLine("ResponseCodesReader-->" + ex.Message + ex.StackTrace);
                return;
            }
            catch (NullReferenceException ex)
            {
                DebugTrace.LogError("Robin :::::-->Record Manager InSide LoadXML-->", ex.Message);
                Trace.WriteLine("ResponseCodesReader-->" + ex.Message + ex.StackTrace);
                return;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Provides the description of the DTGRecord given to it 
        /// </summary>
        /// <param name="commandNumber">Command number of the given DTGRecord</param>
        /// <param name="responseCode">Response Code of the given DTGRecord</param>
        /// <returns>Response Code defined for the given command</returns>
        public string GetDescription(int commandNumber, int responseCode)
        {
            // Keys are looked up as strings formatted with the frame culture. Example: command 48
            // becomes "48", which must match the XML text exactly.
            Hashtable objHashTble = (Hashtable)_htResponseCodes[commandNumber.ToString(_objAlwaysView.CurrentFrameCulture)];

            if (objHashTble == null) return string.Empty;


            if (objHashTble.ContainsKey(responseCode.ToString(_objAlwaysView.CurrentFrameCulture)))
            {
                string str = objHashTble[responseCode.ToString(_objAlwaysView.CurrentFrameCulture)].ToString();
                // The stored description is a resource key. The localized text is returned, and an
                // unknown command or code gives an empty string.
                if (str != null)
                    return _objAlwaysView.LoadResString(str);
            }
            return string.Empty;
        }

        #endregion
    }
}
