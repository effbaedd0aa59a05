using System;

namespace TorsaRen.Framework.Log
{
    /// <summary>
    /// Console log: each write is dropped, neither counted nor printed, unless the configured Level
    /// is at or above the message's level. Accepted messages increment the per-level counter in
    /// Count and print one header-prefixed line.
    /// </summary>
    public class SimpleLog2Console : SimpleLogCount,ISimpleLog
    {

       
        public SimpleLog2Console(LogLevel level) : base(level) { }


        public void WriteStr(string Str)
        {
            Console.WriteLine(Str);
        }
        public void WriteInfo(string message)
        {
            if (Level < LogLevel.Info) return;
            ++Count[LogLevel.Info];
            Console.WriteLine(GetInfoHead(LogLevel.Info) + " " + message);
        }
        public void WriteWarn(string message)
        {
            if (Level < LogLevel.Warn) return;

            ++Count[LogLevel.Warn];
            Console.WriteLine(GetInfoHead(LogLevel.Warn) + " " + message);
        }
        public void WriteError(string message)
        {
            if (Level < LogLevel.Error) return;
            ++Count[LogLevel.Error];
            Console.WriteLine(GetInfoHead(LogLevel.Error) + " " + message);
        }
        public void WriteFatal(string source, Exception e)
        {
            if (Level < LogLevel.Fatal) return;
            
            ++Count[LogLevel.Fatal];
         
            // The source prefix is left out when source is null or empty; an inner exception's
            // message goes on a second indented line, and a null piece adds nothing.
            Console.WriteLine(GetInfoHead(LogLevel.Fatal)+" "+
                              (String.IsNullOrEmpty(source)?"":" Source: "+source)+" Message: " +e.Message+
                             (e.InnerException==null?null:"\r\n     InnerException : " + e.InnerException.Message));
        }
        public void WriteFatal(Exception e)
        {
            WriteFatal(null, e);
        }

        /// <summary>
        /// Lines go straight to the console, so nothing is buffered and End has nothing to flush.
        /// </summary>
        public  void End()
        {

        }

        Indexer<int, LogLevel> ISimpleLog.Count
        {
            get {return  Count; }
        }
    }
}
