using System;

namespace TorsaRen.Framework.Log
{
    /// <summary>
    /// Wrapper that makes a text log usable from several threads: each write, each timed Push and
    /// the shutdown go to one inner SimpleLog2Text while holding the same lock. The inner log is
    /// built with a push time of 0, and this class calls its Push from its own timer instead. It
    /// also hooks process exit, so the log is ended even without a Dispose.
    /// </summary>
    public class SimpleLog2ThreadSafeText : ISimpleLog, IDisposable
    {
        SimpleLog2Text Log;
        uint PushTime;
        object LockObj;
        System.Timers.Timer timer;
        public bool IgnoreInfo { get; set; }
        public SimpleLog2ThreadSafeText(string LogFileName, bool Append, uint PushTime, LogLevel level)
        {
            //进程关闭事件
            System.AppDomain.CurrentDomain.ProcessExit += new System.EventHandler(ProcessExit);

            // The level is held only by the inner log; the Level property reads it from there.
            Log = new SimpleLog2Text(LogFileName, Append, 0, level);
            LockObj = new object();
            this.PushTime = PushTime;
            timer = new System.Timers.Timer();
            // PushTime is in milliseconds; 0 writes at once through the inner log, so no timer is
            // started (Timer.Interval must be positive).
            if (PushTime > 0)
            {
                timer.Interval = PushTime;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(Push);
                timer.Start();
            }


        }
        void ProcessExit(object sender, EventArgs e)
        {
            // Takes the lock so End cannot run while a write or timed Push is in progress.
            lock (LockObj)
            {
                Log.End();
            }
        }

        public override string ToString()
        {
            return Log.LogFileName;
        }
        internal void Push(object sender, EventArgs e)
        {

            // Timer events come in on thread-pool threads, so the lock keeps them from overlapping
            // a write.
            lock (LockObj)
            {
                Log.Push(sender, e);
            }
        }


        public void Dispose()
        {
            End();            
            // A new delegate on the same method and target compares equal, so this removes the
            // handler added in the constructor.
            System.AppDomain.CurrentDomain.ProcessExit -= new System.EventHandler(ProcessExit);
            timer.Dispose();
        }
        #region IAsyncEngine 成员

        #region ISimpleLog 成员

        public LogLevel Level
        {
            get { return Log.Level; }
        }

        public void WriteStr(string Str)
        {
            lock (LockObj)
            {
                Log.WriteStr(Str);
            }
        }

        public void WriteInfo(string message)
        {
            // IgnoreInfo is checked before taking the lock, so info messages are skipped without
            // waiting.
            if (IgnoreInfo)
            {
                return;
            }
            lock (LockObj)
            {
                Log.WriteInfo(message);
            }
        }
        public void WriteWarn(string message)
        {   lock (LockObj)
            {
                Log.WriteWarn(message);
            }
        }
        public void WriteError(string message)
        {
            lock (LockObj)
            {
                Log.WriteError(message);
            }
        }
        public void WriteFatal(string source, Exception e)
        {
            lock (LockObj)
            {
                Log.WriteFatal(source,e);
            }
        }
        public void WriteFatal(Exception e)
        {
            WriteFatal(null, e);
        }

        public Indexer<int, LogLevel> Count
        {
            get { return ((ISimpleLog)Log).Count; }
        }
        #endregion
        public void Start()
        {
        }

        public void End()
        {
            lock (LockObj)
            {
                // The timer is stopped before the inner log ends, so no further Push reaches it
                // afterwards.
                timer.Stop();
                Log.End();
            }
        }


        #endregion
    }
}
