/*
 * Turns native lists of extensions and type names into a Windows file dialog filter and a default
 * extension. Groups are separated by |, extensions within a group by &, and extension group i
 * belongs to type name i.
 */
using System;

namespace Spatial.RADF.WPF
{
    public class RadfFileFilterBuilder
    {
        private string m_strFilter;
        private string m_strDefExt;

        /// <summary>
        /// Leaves both the filter and the default extension null.
        /// </summary>
        public RadfFileFilterBuilder()
        {
        }
        public RadfFileFilterBuilder(string strFileExtension, string strFileTypeName)
        {
            make_file_filter(strFileExtension, strFileTypeName, ref m_strDefExt, ref m_strFilter);
        }

        public string GetFilter() { return m_strFilter; }
        public string GetDefExt() { return m_strDefExt; }


        /// <summary>
        /// Example: extensions prt&amp;asm|txt with names Part|Text give the default *.prt and the
        /// filter Part (*.prt, *.asm)|*.prt;*.asm|Text (*.txt)|*.txt. Both inputs must be non-null,
        /// since Length is read first. When both are empty the outputs stay null, and when the
        /// group counts differ both are empty strings.
        /// </summary>
        private void make_file_filter(string strFileExtension, string strFileTypeName, ref string strDefExt, ref string strFilter)
        {
            if (strFileExtension.Length == 0 && strFileTypeName.Length == 0)
            {
            }
            else
            {
                strDefExt = "";
                strFilter = "";
                string[] _strFileExtensions = strFileExtension.Split(new char[] { '|' });
                string[] _strFileTypeNames = strFileTypeName.Split(new char[] { '|' });

                if (_strFileExtensions.Length == _strFileTypeNames.Length)
                {
                    {
                        // The default extension comes from the first extension of the first group
                        // only, and keeps the *. prefix.
                        string[] _strFileExtension = _strFileExtensions[0].Split(new char[] { '&' });
                        strDefExt += @"*." + _strFileExtension[0];
                    }

                    int iNumLines = _strFileExtensions.Length;
                    for (int i = 0; i < iNumLines; i++)
                    {
                        string strLine = _strFileTypeNames[i];
                        strLine += " (";
                        string[] _strFileExtension = _strFileExtensions[i].Split(new char[] { '&' });
                        int iNumExtensions = _strFileExtension.Length;
                        for (int j = 0; j < iNumExtensions; j++)
                        {


                            strLine += @"*." + _strFileExtension[j];
                            if (j != iNumExtensions - 1)
                            {
                                strLine += ", ";
                            }
                        }
                        // Each entry is a display label, then |, then the pattern list joined with
                        // semicolons, as the dialog filter syntax expects.
                        strLine += ")|";

                        for (int j = 0; j < iNumExtensions; j++)
                        {
                            strLine += @"*." + _strFileExtension[j];
                            if (j != iNumExtensions - 1)
                            {
                                strLine += ";";
                            }
                        }


                        strFilter += strLine;
                        if (i != iNumLines - 1)
                        {
                            strFilter += "|";
                        }
                    }
                }
            }
        }
    }

}
