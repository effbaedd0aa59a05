/*
 * Debugging helpers that read the call stack to name the running method or its caller, ask the
 * user whether a simulated method succeeded, and list running processes with their loaded modules.
 * The stack-based helpers skip every frame declared by this class, so their results name code
 * outside it, given as TypeName.MethodName without the namespace. Calls to members marked
 * Conditional DEBUG are removed from builds without DEBUG.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using TorsaRen.CtlExtend;

namespace TorsaRen.Extend
{
    public static class ExDbg
    {
        public static bool ImitateMethod(string methodName)
        {
            // Blocks on a modal Yes/No box, and only Yes yields true.
            return (MessageBox.Show("方法 <" + methodName + "> 执行成功否？", "模拟方法执行",
                MessageBoxButtons.YesNo) == DialogResult.Yes);
        }

        public static void ShowStr(string info)
        {
            ShowStrFm.Show("调试", info);
        }

        public static string GetCallerInfo()
        {
            var st = new StackTrace(true);
            for (int i = 0; i < st.FrameCount; i++)
            {
                MethodBase methodBase = st.GetFrame(i).GetMethod();
                Type type = methodBase.DeclaringType;
                // The first frame outside this class is the method that called GetCallerInfo, and
                // the next frame is that method's caller. When Form1.Save calls Repo.Write and
                // Repo.Write calls GetCallerInfo, the result is "Form1.Save". The result is empty
                // when no outer frame exists.
                if (type != typeof(ExDbg) && i + 1 < st.FrameCount)
                {
                    methodBase = st.GetFrame(i + 1).GetMethod();
                    type = methodBase.DeclaringType;
                    return type.Name + "." + methodBase.Name;
                }
            }
            return "";
        }

        public static string GetExecuteInfo()
        {
            var st = new StackTrace(true);
            for (int i = 0; i < st.FrameCount; i++)
            {
                MethodBase methodBase = st.GetFrame(i).GetMethod();
                Type type = methodBase.DeclaringType;
                // Returns the first frame outside this class, which is "Repo.Write" in the same
                // example.
                if (type != typeof(ExDbg))
                {
                    return type.Name + "." + methodBase.Name;
                }
            }
            return "";
        }

        /// <summary>
        /// Process entries carry Id and leave ParentId at 0. Module entries carry ParentId set to
        /// the owning process id and leave Id at 0.
        /// </summary>
        public class ProcessesInfo
        {
            public long Id { get; set; }
            public long ParentId { get; set; }
            public string Name { get; set; }
            public string FileName { get; set; }
        }

        public static bool IsAttached
        {
            get { return Debugger.IsAttached; }
        }

        public static bool Assert(bool condition, string message)
        {
            return true;
        }

        [Conditional("DEBUG")]
        public static void AssertStrMaxLength(string aValue, int aMaxLen, string aValueSource)
        {
        }

        [Conditional("DEBUG")]
        private static void SetVl(bool condition, ref bool aVl)
        {
            aVl = condition;
        }

        [Conditional("DEBUG")]
        public static void ShowExecutivePoint()
        {
        }

        [Conditional("DEBUG")]
        public static void ShowExecutivePoint(bool PopInfo)
        {
            var st = new StackTrace(true);
            for (int i = 0; i < st.FrameCount; i++)
            {
                MethodBase methodBase = st.GetFrame(i).GetMethod();
                Type type = methodBase.DeclaringType;
                // Only the innermost frame outside this class is reported: to the console, and
                // also in a message box when PopInfo is true.
                if (type != typeof(ExDbg))
                {
                    String PointInfo = "程序正在执行：" + type.Name + "." + methodBase.Name + " 方法";
                    Console.Out.WriteLine(PointInfo);
                    if (PopInfo)
                    {
                        ExUI.showInfo(PointInfo);
                    }
                    break;
                }
            }
        }

        public static IList<ProcessesInfo> GetProcessesInfo()
        {
            // The result is flat: each readable process is followed by its non-main modules, so
            // process 1200 with two extra modules adds three entries.
            var result = new List<ProcessesInfo>();
            var arr = Process.GetProcesses();
            foreach (Process ps in arr)
            {
                // Ids 0 and 4 are skipped; a process whose MainModule or Modules cannot be read
                // (access denied, other bitness) is skipped too, and the listing goes on.
                if (ps.Id != 0 && ps.Id != 4)
                {
                    try
                    {
                        // Each read of MainModule lists the modules again, so it is read once.
                        ProcessModule mainModule = ps.MainModule;
                        // The process entry is added before its modules are read, so if reading
                        // Modules fails, the process stays listed without module entries.
                        result.Add(new ProcessesInfo
                                   {
                                       Id = ps.Id,
                                       Name = mainModule.ModuleName,
                                       FileName = mainModule.FileName
                                   });
                        foreach (ProcessModule pm in ps.Modules)
                        {
                            // Modules and MainModule give separate ProcessModule objects, so the
                            // main module is known by its base address.
                            if (pm.BaseAddress != mainModule.BaseAddress)
                            {
                                result.Add(new ProcessesInfo
                                           {
                                               ParentId = ps.Id,
                                               Name = pm.ModuleName,
                                               FileName = pm.FileName
                                           });
                            }
                        }
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                    }
                }
            }
            return result;
        }
    }
}
