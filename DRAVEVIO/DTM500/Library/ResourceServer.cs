/*
 * Reads the resource file into a table shared by all instances the first time one is constructed,
 * and answers text requests by id from that table; GetStringFromFile ignores its namespace and
 * asks GetString.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// Texts of the DTM from its resource file (one "ID=Text" line each, English). Icons and
    /// images the DTM does not ship are blank placeholders.
    /// </summary>
    public class ResourceServer : IResourceServer
    {
        private const string ResourceFile = "DRAVEVIO DTM LLT HART Resources.txt";
        private static Dictionary<string, string> _objTexts;
        private CultureInfo _objCulture = CultureInfo.InvariantCulture;

        public ResourceServer()
        {
            // Only the first instance fills the table; since the table is created before the file
            // is read, a read that throws still leaves it set and later instances do not read
            // again.
            if (_objTexts != null)
                return;
            _objTexts = new Dictionary<string, string>();
            string file = Path.Combine(Dlg.Folder, ResourceFile);
            foreach (string line in File.ReadAllLines(file))
            {
                int separator = line.IndexOf('=');
                // Splits at the first '=' and skips lines with none or with an empty id, so
                // "T1=a=b" gives T1 the text "a=b"; a repeated id keeps its last line.
                if (separator > 0)
                    _objTexts[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", "\n");
            }
        }

        public void SetCulture(string cultureName)
        {
            _objCulture = new CultureInfo(cultureName);
        }

        public void SetCulture(int lcid)
        {
            _objCulture = new CultureInfo(lcid);
        }

        public object GetIconFromFile(string resourceId, string resourceNameSpace)
        {
            using (Bitmap blank = new Bitmap(16, 16))
                return Icon.FromHandle(blank.GetHicon());
        }

        public object GetImageFromFile(string resourceId, string resourceNameSpace)
        {
            return new Bitmap(16, 16);
        }

        public string GetStringFromFile(string resourceId, string resourceNameSpace)
        {
            return GetString(resourceId);
        }

        /// <summary>
        /// An id the file does not hold comes back as itself.
        /// </summary>
        public string GetString(string resourceId)
        {
            string text;
            // The null check keeps TryGetValue from throwing, so a null id gives null.
            return resourceId != null && _objTexts.TryGetValue(resourceId, out text) ? text : resourceId;
        }
    }
}
