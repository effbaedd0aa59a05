/*
 * Asks an export of a native library for the parent process id of the current process and returns
 * that parent's process name.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace TorsaRen.Develop
{
    public static class GetProcessParent
    {
        [DllImport("LiveUpdate.WelmeNia.dll", EntryPoint = "GetProcessParent")]
        private static extern int GetProcessParentFun(int processId);

        private static string GetProcessParentName()
        {
            int id = Process.GetCurrentProcess().Id;

            Process p = Process.GetProcessById(GetProcessParentFun(id));

            return p == null ? null : p.ProcessName;
        }
    }
}
