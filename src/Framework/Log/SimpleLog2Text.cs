/*
 * Writes log lines to a text file that is opened on the first write, with a banner of '=' and the
 * begin time, and closed by End with an end time. With PushTime 0 every line is flushed at once;
 * otherwise a Windows Forms timer ticking every PushTime milliseconds flushes only when lines were
 * written since the last flush. Lines below the configured Level are skipped, and the rest are
 * counted per level. End runs on application exit and from Dispose; a write after End opens the
 * file again in append mode with a note.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Log {
  /// <summary>
  /// 压入方式，  TimePush 若为0则立即写入，否则每隔 timePush 个单位现将日志保存在内存中，而在PushTime间隔后写入文件
  /// </summary>
  public class SimpleLog2Text:SimpleLogCount,ISimpleLog,IAsyncEngine, IDisposable {
    public SimpleLog2Text(string LogFileName, bool Append, uint PushTime, LogLevel level) :base(level){
      this.LogFileName = LogFileName;
      this.Append = Append;
      this.PushTime = PushTime;
      Application.ApplicationExit += ApplicationExit;
      BeginTime = DateTime.Now;
    }

    public string LogFileName { get; private set; }

    //日志文件
    private StreamWriter txt;
    //开始日志时刻
    private DateTime BeginTime;
    //在压入方式为间隔压入的方式下，保存文件压入的定时器
    private Timer timer;
    //是否为追加写日志文件
    private bool Append;
    //压入方式，为0则不间隔压入模式
    private uint PushTime;
    //是否有新的日志文件内容被写入文件流
    private bool newLog;
    /// <summary>
    /// In timer mode this only records the flag for Push; in immediate mode, setting true flushes
    /// and the field stays false.
    /// </summary>
    private bool NewLog {
      get {
        return newLog;
      }
      set {
        if (PushTime > 0) {
          newLog = value;
          return;
        }
        if (value == true && txt != null) {
          txt.Flush();
        }
      }
    }

    private void ApplicationExit(object sender, EventArgs e) {
      End();
    }
    
    //-------------------------------------------------------
    public override string ToString() {
      return LogFileName;
    }

    //-------------------------------------------------------
    private string BeginEndStr=new string('=',40);
    /// <summary>
    /// Returns true at once when the file is open, and false when the directory cannot be made
    /// ready, in which case the caller writes nothing.
    /// </summary>
    private bool makeReadyFile() {
      if (txt != null) {
        return true;
      }
      if (!ExIO.makeReadyDir(LogFileName)) {
        return false;
      }
      // A write after End adds to the closed log instead of truncating it.
      txt = new StreamWriter(LogFileName,Append || BeginTime == DateTime.MaxValue);
      txt.WriteLine(BeginEndStr);
      txt.WriteLine("Begin: " + BeginTime.ToString());
      if (BeginTime == DateTime.MaxValue) {
        txt.WriteLine("关闭" + LogFileName + "后还试图向其写以下内容：");
      }
      if (PushTime > 0) {
        timer = new Timer();
        timer.Interval = (int)PushTime;
        timer.Tick += Push;
        // Tick is raised through the Windows message loop, so timed flushes happen only while that
        // loop runs.
        timer.Start();
      }
      return true;
    }

    //-------------------------------------------------------
    internal void Push(object sender, EventArgs e) {
      // In immediate mode NewLog always reads false, so this returns without flushing.
      if (txt == null || NewLog == false) {
        return;
      }
      txt.Flush();
      NewLog = false;
    }

    //-------------------------------------------------------
    #region SimpleLog 成员
    public void Dispose() {
      End();
      Application.ApplicationExit -= ApplicationExit;
    }

    //-------------------------------------------------------
    public void WriteStr(string Str) {
      if (makeReadyFile()) {
        txt.WriteLine(Str);
        NewLog = true;
      }
    }

    //-------------------------------------------------------
    public void WriteInfo(string message) {
      if (Level < LogLevel.Info) {
        return;
      }
      // The count is raised before the file is opened, so a line that cannot be written is still
      // counted.
      Count[LogLevel.Info]++;
      if(makeReadyFile()){
        txt.WriteLine(GetInfoHead(LogLevel.Info)+ " " +message);
        NewLog = true;
      }
    }

    public void WriteWarn(string message) {
      if (Level < LogLevel.Warn) {
        return;
      }
      Count[LogLevel.Warn]++;
      if(makeReadyFile()){
        txt.WriteLine(GetInfoHead(LogLevel.Warn) + " " + message);
        NewLog = true;
      }
    }

    public void WriteError(string message) {
      if (Level < LogLevel.Error) {
        return;
      }

      Count[LogLevel.Error]++;
      if(makeReadyFile()){
        txt.WriteLine(GetInfoHead(LogLevel.Error) + " " + message);
        NewLog = true;
      }
    }

    public void WriteFatal(string source, Exception e) {
      if (Level < LogLevel.Fatal) {
        return;
      }
      Count[LogLevel.Fatal] += 1;
      if (makeReadyFile()) {
        // The line holds the head, an optional " Source: " part, " Message: ", and, on a new
        // indented line, the message of the first inner exception only.
        txt.WriteLine( GetInfoHead(LogLevel.Fatal)+
          (string.IsNullOrEmpty(source)?"" :(" Source: "+source)) + " Message: " +e.Message 
            + (e.InnerException == null ? null : ("\r\n     InnerException : " + e.InnerException.Message)));
        NewLog = true;
      }
    }

    //-------------------------------------------------------
    public void WriteFatal(Exception e) {
      WriteFatal(null,e);
    }

    //-------------------------------------------------------
    public void End() {
      // Does nothing when no file is open, so End called from both Dispose and ApplicationExit
      // closes the file once.
      if (txt == null) {
        return;
      }
      if (timer != null) {
        timer.Stop();
      }
      txt.WriteLine("End: " + DateTime.Now.ToString());
      txt.WriteLine(BeginEndStr);
      txt.WriteLine("");
      txt.Close();
      txt = null;
      NewLog = false;
      // Marks the log as ended; makeReadyFile then reopens the file in append mode and writes the
      // note.
      BeginTime = DateTime.MaxValue;
      timer = null;
    }

    Indexer<int, LogLevel> ISimpleLog.Count {
      get {
        return Count;
      }
    }

    #endregion
  }
}
