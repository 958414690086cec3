using System.IO;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The framework's dialogs and installation folder. GetInstance holds one instance for the
    /// process; it can be set to another IDlg.
    /// </summary>
    public class Dlg : IDlg
    {
        private IAppletItemManager _objAppletItemManager;

        static Dlg()
        {
            GetInstance = new Dlg();
        }

        public static IDlg GetInstance { get; set; }

        public IAppletItemManager AppletItemMngRef
        {
            set { _objAppletItemManager = value; }
        }

        /// <summary>
        /// The folder of the library, ending in a backslash as the DTM's paths are written.
        /// </summary>
        public string GetInstallationRoot
        {
            get { return Folder + "\\"; }
        }

        /// <summary>
        /// The folder the library was loaded from, also when it runs from a shadow copy.
        /// </summary>
        internal static string Folder
        {
            get { return Path.GetDirectoryName(new System.Uri(typeof(Dlg).Assembly.CodeBase).LocalPath); }
        }

        public DialogResult DTGMessageBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, int options, string caption, string helpFile, int helpId)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        public void CleanUp()
        {
            _objAppletItemManager = null;
        }
    }
}
