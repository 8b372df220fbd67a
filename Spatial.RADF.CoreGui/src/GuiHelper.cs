/*
 * Singleton that shows open and save file dialogs and remembers the folder they start in. The
 * constructor takes a home folder from RADF_HOME or, if that is unset, derives one from the
 * current directory. It then writes the value back to the environment. Each confirmed dialog
 * replaces the remembered folder with the chosen file's directory.
 */
using System;
using Microsoft.Win32;
using System.IO;

namespace Spatial.RADF.CoreGui
{
    public sealed class GuiHelper
    {
        private static readonly GuiHelper guiHelper = new GuiHelper();

        /// <summary>
        /// Start directory for the next dialog. It begins as the home path with "\Data.doc"
        /// appended.
        /// </summary>
        private string dataFolder;

        private GuiHelper()
        {
            String home = Environment.GetEnvironmentVariable("RADF_HOME");
            if (String.IsNullOrEmpty(home))
            {
                home = Directory.GetCurrentDirectory();
                // Example: "C:\x\RADF\bin\Debug" has "\RADF\" at index 4, and keeping 4+5
                // characters gives "C:\x\RADF". The "\bin\" check that follows then finds nothing.
                int idx = home.IndexOf(@"\RADF\");
                if (idx > 0)
                {
                    home = home.Substring(0, idx + 5);
                }
                // Without a RADF segment, "C:\app\bin\Debug" is cut to "C:\app".
                idx = home.IndexOf(@"\bin\");
                if (idx > 0)
                {
                    home = home.Substring(0, idx);
                }
                // Storing the value lets later lookups in this process see the same home.
                Environment.SetEnvironmentVariable("RADF_HOME", home);
            }
            dataFolder = home + @"\Data.doc";
        }

        public static GuiHelper Instance
        {
            get
            {
                return guiHelper;
            }
        }

        public bool ShowOpenFileDialog(string title, string filter, out string fileName)
        {
            FileDialog dialog = new OpenFileDialog();

            dialog.Filter = filter;
            dialog.Title = title;
            dialog.InitialDirectory = dataFolder;

            bool? res = dialog.ShowDialog();
            // fileName is assigned even when the user cancels.
            fileName = dialog.FileName;

            if (res.Value)
            {
                dataFolder = Path.GetDirectoryName(dialog.FileName);
            }

            return res == true;
        }

        public bool ShowSaveFileDialog(string title, ref string fileName)
        {
            return false; // not implemented
        }

        /// <summary>
        /// filterIndex receives the dialog's 1-based FilterIndex.
        /// </summary>
        public bool ShowSaveFileDialog(string title, string filter, ref string fileName, ref int filterIndex)
        {
            FileDialog dialog = new SaveFileDialog();

            dialog.Filter = filter;
            dialog.Title = title;
            dialog.InitialDirectory = dataFolder;

            // A preset file name moves the remembered folder to its directory before the dialog
            // opens, so the change stays even if the user cancels.
            if (!string.IsNullOrEmpty(fileName))
            {
                dialog.FileName = fileName;
                String newPath = Path.GetDirectoryName(fileName);
                dataFolder = newPath;
                dialog.InitialDirectory = newPath;
            }

            bool? res = dialog.ShowDialog();
            fileName = dialog.FileName;
            filterIndex = dialog.FilterIndex;

            if (res.Value)
                dataFolder = Path.GetDirectoryName(dialog.FileName);

            return res == true;
        }

        /// <summary>
        /// Convenience overload that throws away the selected filter index.
        /// </summary>
        public bool ShowSaveFileDialog(string title, string filter, ref string fileName)
        {
            int filterIndex = 0;
            return this.ShowSaveFileDialog(title, filter, ref fileName, ref filterIndex);
        }
    }
}
