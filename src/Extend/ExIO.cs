/*
 * Static helpers for files and file dialogs: recursive file listing, making sure a file's folder
 * exists, splitting and rebuilding file names, whole-file text writing, lazy line reading, and
 * Save/Open dialogs that return the chosen path. WriteStrToFile relies on makeReadyDir, and the
 * name helpers rely on GetFormatDir's trailing-separator rule to cut and join paths.
 */
using System.IO;
using System.Windows.Forms;
using System.Web;
using System.Collections.Generic;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static class ExIO
    {
        /// <summary>
        /// 列出某个文件夹下所有的文件
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="fileinfo"></param>
        public static void ListFiles(DirectoryInfo directory, IList<FileInfo> fileinfo)
        {
            // Null arguments do nothing. Files are appended to the caller's list depth-first, each
            // subfolder's files landing where the folder appears. Errors from GetFileSystemInfos,
            // such as denied access, propagate.
            if (directory == null || fileinfo == null) return;
            System.IO.FileSystemInfo[] infos = directory.GetFileSystemInfos();
            foreach (System.IO.FileSystemInfo info in infos)
            {
                if (info is System.IO.FileInfo)
                {
                    fileinfo.Add(info as System.IO.FileInfo);
                }
                else if (info is System.IO.DirectoryInfo)
                {
                    ListFiles(info as System.IO.DirectoryInfo, fileinfo);
                }
            }
        }

        /// <summary>
        /// Filter strings are description|pattern pairs as file dialogs expect; the dialogs below
        /// start on the first pair.
        /// </summary>
        public const string cExcelFileFilter = "xls files(*.xls)|*.xls|All files(*.*)|*.*";

        public const string cHtmlFileFilter = "html files(*.htm)|*.htm|All files(*.*)|*.*";
        /// <summary>
        /// 确认这个文件所属的路径存在，不存在就创建。
        /// 返回文件是否存在
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool makeReadyDir(string FileName)
        {
            // Reports whether the folder is ready: true if it already existed or was created,
            // false if creation threw. The file itself is never checked.
            FileInfo info = new FileInfo(FileName);
            if (System.IO.Directory.Exists(info.DirectoryName)) return true;
            try
            {
                System.IO.Directory.CreateDirectory(info.DirectoryName);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static string GetFormatDir(string directoryName)
        {
            // Throws on an empty string. The platform's separator is added only when missing:
            // "C:\a" becomes "C:\a\" on Windows, "/a" becomes "/a/" elsewhere.
            if (directoryName[directoryName.Length - 1] == Path.DirectorySeparatorChar) return directoryName;
            else return directoryName + Path.DirectorySeparatorChar;
        }
        public static string GetNameFromFileName(string aFileName)
        {
            FileInfo info = new FileInfo(aFileName);
            string path = GetFormatDir(info.DirectoryName);
            // Example: for C:\dir\report.xls the folder part C:\dir\ has length 7 and the full
            // name length 17, so Substring(7, 17 - 7 - 4) gives report. Relative names are
            // resolved to a full path first.
            return info.FullName.Substring(path.Length, info.FullName.Length - path.Length - info.Extension.Length);
        }
        public static string GetExtFromFileName(string aFileName)
        {
            FileInfo info = new FileInfo(aFileName);
            // The extension includes the dot, as in .xls; a name without one gives an empty
            // string.
            return info.Extension;
        }
        public static string ChangeNameToFileName(string aFileName, string aName)
        {
            FileInfo info = new FileInfo(aFileName);
            // Example: C:\dir\report.xls with aName summary gives C:\dir\summary.xls.
            return GetFormatDir(info.DirectoryName) + aName + info.Extension;
        }
        #region 文本文件的读取和写入
        public static bool WriteStrToFile(string fileName, string value)
        {
            try
            {
                if (!makeReadyDir(fileName)) return false;
                // Passing false for append truncates an existing file, and WriteLine adds a
                // trailing newline. Any exception, including a folder that cannot be created,
                // becomes false.
                using (StreamWriter iWrite = new StreamWriter(fileName, false))
                {
                    iWrite.WriteLine(value);
                }
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Lazy: the file opens on the first MoveNext, so a missing file throws there. The reader
        /// closes when enumeration ends or the enumerator is disposed.
        /// </summary>
        public static IEnumerable<string> EachTextFileLine(string fileName)
        {
            using (StreamReader iReadStream = new StreamReader(fileName))
            {
                while(!iReadStream.EndOfStream)
                {
                    yield return iReadStream.ReadLine();
                }
            }
        }

        #endregion 文本文件的读取和写入

        public static bool FileExist(string fileName)
        {
            System.IO.FileInfo info = new System.IO.FileInfo(fileName);
            // Returns false for a directory of that name as well as for a missing file.
            return info.Exists;
        }

        /// <summary>
        /// Returns the chosen path, or null on cancel. OverwritePrompt asks before an existing file
        /// is accepted, and RestoreDirectory puts the current directory back afterwards.
        /// </summary>
        public static string GetSaveFileName(string Filter, string defaultFileName, string InitialDirectory)
        {
            System.Windows.Forms.SaveFileDialog iSaveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            iSaveFileDialog1.Filter = Filter;
            iSaveFileDialog1.FilterIndex = 1;
            iSaveFileDialog1.RestoreDirectory = true;
            iSaveFileDialog1.OverwritePrompt = true;
            if (!string.IsNullOrEmpty(defaultFileName)) iSaveFileDialog1.FileName = defaultFileName;
            if (!string.IsNullOrEmpty(InitialDirectory)) iSaveFileDialog1.InitialDirectory = InitialDirectory;
            if (iSaveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return iSaveFileDialog1.FileName;
            }
            return null;
        }
        /// <summary>
        /// Same contract as GetSaveFileName, without the overwrite prompt.
        /// </summary>
        public static string GetOpenFileName(string Filter, string defaultFileName, string InitialDirectory)
        {
            System.Windows.Forms.OpenFileDialog iOpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            iOpenFileDialog1.Filter = Filter;
            iOpenFileDialog1.FilterIndex = 1;
            iOpenFileDialog1.RestoreDirectory = true;
            if (!string.IsNullOrEmpty(defaultFileName)) iOpenFileDialog1.FileName = defaultFileName;
            if (!string.IsNullOrEmpty(InitialDirectory)) iOpenFileDialog1.InitialDirectory = InitialDirectory;
            if (iOpenFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return iOpenFileDialog1.FileName;
            }
            return null;
        }
    }
}
