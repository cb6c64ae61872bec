/*
 * Provides a process-wide trace logger created on the first Instance() call. The constructor opens
 * the file at IxlarelAddIn.GetLogPath(), overwriting it, and adds a TextWriterTraceListener on it
 * with AutoFlush on. LogError and LogWarning always format a line with a timestamp, the calling
 * class and the calling method. LogInfo adds only the timestamp and writes only after
 * SetEnabled(true). Every log method swallows exceptions raised while formatting or writing.
 */
using NorlaRix;
using NorlaRix.license;
using NorlaRix.powerpoint;
using NorlaRix.progress;
using NorlaRix.registry;
using System;
using System.Diagnostics;

namespace RibbonUi
{
  internal sealed class TraceLog
  {
    private static TraceLog instance;
    private ActivationDialog.WriterState state;

    private TraceLog()
    {
      // A failure here is swallowed and the instance is still stored, so later Instance() calls
      // never retry opening the file.
      try
      {
        string logPath = IxlarelAddIn.GetLogPath();
        this.state.Writer = new System.IO.StreamWriter(logPath, false);
        IxlarelShape.AddTraceListener(RibbonController2.GetTraceListeners(761, 709), new TextWriterTraceListener(this.state.Writer), 87, 107);
        Trace.AutoFlush = true;
      }
      catch (Exception)
      {
      }
    }

    public void LogError(string message)
    {
      string messageInformation = null;
      try
      {
        messageInformation = ImageResources.FormatText(ModifyRegistry.DecodeString(1322397739, 2), this.GetTimestamp(), this.GetCallerInfo(), message, 277, 286);
        IxlarelPresentation.WriteTrace(messageInformation, 694, 694);
      }
      catch (Exception)
      {
      }
    }

    public void LogWarning(string message)
    {
      string messageInformation = null;
      try
      {
        messageInformation = ImageResources.FormatText(LicenseToggleRibbon.DecodeString(1381111346, 4), this.GetTimestamp(), this.GetCallerInfo(), message, 403, 408);
        IxlarelPresentation.WriteTrace(messageInformation, 531, 531);
      }
      catch (Exception)
      {
      }
    }

    public void LogInfo(string message)
    {
      // Only info messages obey the flag; errors and warnings bypass it.
      if (!this.state.Active)
        return;
      string messageInformation = null;
      try
      {
        messageInformation = IxlarelSlide.FormatText(LicenseToggleRibbon.DecodeString(1381111329, 5), this.GetTimestamp(), message, 237, 165);
        IxlarelPresentation.WriteTrace(messageInformation, 500, 500);
      }
      catch (Exception)
      {
      }
    }

    public void SetEnabled(bool enabled)
    {
      this.state.Active = enabled;
    }

    public static TraceLog Instance()
    {
      // The constructor, and so opening the log file, runs only on the first call; later calls get
      // the same object.
      if (TraceLog.instance == null)
        TraceLog.instance = new TraceLog();
      return TraceLog.instance;
    }

    private string GetTimestamp()
    {
      return DataValidator.GetCurrentTime(784, 828).ToString(RibbonHandler.DecodeString(1497726133, 3));
    }

    private string GetCallerInfo()
    {
      // Frame 0 is GetCallerInfo and frame 1 is LogError or LogWarning, so frame 2 is the code
      // that called the logger. A call from SlideCopier.CopySlideLayout yields
      // RibbonUi.SlideCopier, a separator, then CopySlideLayout.
      StackTrace stackTrace = new StackTrace();
      string callerInfo = LicenseToggleRibbon.DecodeString(1381110972, 3);
      callerInfo = ActivationDialog.Concatenate(callerInfo, ProgressDlg.GetFullName(ModifyRegistry.GetDeclaringType(IxlarelSlideCustomLayout.GetStackMethod(IxlarelSlide.CameraSettings.GetStackFrame(stackTrace, 2, 532, 627), 683, 697), 711, 700), 413, 401), 935, 931);
      callerInfo += RibbonHandler.DecodeString(1497726038, 3);
      callerInfo += stackTrace.GetFrame(2).GetMethod().Name;
      return callerInfo;
    }
  }
}
