/*
 * Static helpers around the running executable: paths of files named after it, its file name, a
 * test of whether it runs as a desktop app by comparing directories, opening a CHM help file
 * beside it, and starting a process from a URL string.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace TorsaRen.Extend {
  public class ExApp {
    //-------------------------------------------------------
    public static string GetWinFormAppAssistFileName(string SubFolder, string Extension) {
      // Builds StartupPath\[SubFolder\]name[ext], where name is what ExIO.GetNameFromFileName
      // gives for the executable path; an extension without a dot gets one, so "ini" becomes
      // ".ini", while ".ini" or "a.b" are used as given.
      return Application.StartupPath + "\\" +
        (ExString.IsNullOrEmpty(SubFolder) ? "" : SubFolder + "\\") +
          ExIO.GetNameFromFileName(Application.ExecutablePath) +
          (ExString.IsNullOrEmpty(Extension) ?
            "" : (Extension.IndexOf(".") >= 0 ? Extension : ("." + Extension)));
    }

    //-------------------------------------------------------
    public static string GetAssistFileName(string SubFolder, string Extension) {
      // Same layout as above, but based on the application domain's base directory instead of
      // StartupPath.
      string dir=AppDomain.CurrentDomain.BaseDirectory;
      string name=ExIO.GetNameFromFileName(Application.ExecutablePath);
      return dir + "\\" +
        (ExString.IsNullOrEmpty(SubFolder) ? "" : SubFolder + "\\") +
            name +
              (ExString.IsNullOrEmpty(Extension) ?
                "" : (Extension.IndexOf(".") >= 0 ? Extension : ("." + Extension)));
    }

    //-------------------------------------------------------
    public static string GetFullName() {
      FileInfo info=new FileInfo(Application.ExecutablePath);
      string tmp=ExIO.GetFormatDir((info).DirectoryName);
      // Drops as many leading characters as the formatted directory string has, leaving the part
      // of the full path after it.
      return info.FullName.Substring(tmp.Length);
    }

    //-------------------------------------------------------
    public static string GetEnvironmentCurrentDirectory() {
      return Environment.CurrentDirectory;
    }
    //-------------------------------------------------------
    public static string GetAppDomainCurrentDomainBaseDirectory() {
      return AppDomain.CurrentDomain.BaseDirectory;
    }

    //-------------------------------------------------------
    public static bool IsWinFormApp() {
      // True only when the current directory and the base directory are equal after
      // ExIO.GetFormatDir, so a process started from another working directory reports false.
      return ExIO.GetFormatDir(GetEnvironmentCurrentDirectory()) ==
        ExIO.GetFormatDir(GetAppDomainCurrentDomainBaseDirectory());
    }

    //-------------------------------------------------------
    public static void ShowChmHelp() {
      ShowChmHelp("");
    }

    //-------------------------------------------------------
    public static void ShowChmHelp(string indexName) {
      string chmFileName=Application.StartupPath + "\\" + ExIO.GetNameFromFileName(Application.ExecutablePath) + ".chm";
      ShowChmHelp(chmFileName,indexName);
    }

    //-------------------------------------------------------
    public static void ShowChmHelp(string chmFileName,string indexName) {
      Help.ShowHelp(null, chmFileName,HelpNavigator.KeywordIndex,indexName);
    }

    public static void OpenURL(string URL) {
      Process.Start(URL);
    }
  }
}
