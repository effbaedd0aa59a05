/*
 * Wraps a Stopwatch and adds a way to show the elapsed time to the user as formatted milliseconds.
 */
using System.Windows.Forms;
using System.Diagnostics;

using TorsaRen.Extend;


namespace TorsaRen.Extend
{
    // 摘要:
    //     有效地测量已用时间。
    public class ExStopwatch
    {
        private Stopwatch Stopwatch;

        public ExStopwatch()
        {
            Stopwatch = new Stopwatch();
        }



        // 摘要:
        //     停止时间间隔测量，并将运行时间重置为零。
        public void Reset()
        {
            Stopwatch.Reset();
        }

        // 摘要:
        //     启动或继续运行测量时间。
        public void Start()
        {
            Stopwatch.Start();
        }
        // 摘要:
        //     停止时间间隔测量。
        public void Stop()
        {
            Stopwatch.Stop();
        }

        public void Search()
        {
            Search("程序运行");
        }

        /// <summary>
        /// Pauses a running watch while the message is shown and restarts it afterwards, so the
        /// time spent showing it is not counted. A stopped watch stays stopped.
        /// </summary>
        public void Search(string Info)
        {
            bool r = Stopwatch.IsRunning;
            if (r)
            {
                Stopwatch.Stop();
            }
            ExUI.showInfo(Info + "耗时：" + GetFlowMillisecondsStr());
            if (r)
            {
                Stopwatch.Start();
            }
        }

        public long FlowMillisecond
        {
            get
            {
                return Stopwatch.ElapsedMilliseconds;
            }
        }

        public string GetFlowMillisecondsStr()
        {
            // N0 adds group separators and no decimals; for example, 12345 ms shows as 12,345 in a
            // culture that uses commas.
            return Stopwatch.ElapsedMilliseconds.ToString("N0") + "毫秒";
        }

        private void test()
        {
        }
    }
}
