/*
 * Formats trace records as comma-separated lines and writes them to the console and, if a log file
 * exists, appends them to it. The Trace*Log methods accept remoting call or return messages, or a
 * caller's name and path. They extract the module, class, method and arguments and pass them to
 * OutputLog. OutputLogText builds each line with a date, time, milliseconds since the last
 * LogHandler was created, thread id, and quoted argument, return and message fields. Lines that
 * hit an IOException are buffered and flushed ahead of the next successful file write.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;

#region
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
#endregion

namespace Selnevel.IJ.Common.Logger
{
  public class LogHandler : ILogHandler
  {
    /// <summary>
    /// Static, so it is shared by all instances, and each new LogHandler resets the elapsed-time
    /// origin for every instance.
    /// </summary>
    static DateTime initTime;
    readonly string logOutputPath;
    readonly List<string> tmpLogList = new List<string>();
    readonly object syncObject = new object();

    public LogHandler(string outPath, int? level = null)
    {
      initTime = DateTime.Now;
      // The path is kept only if the file already exists. Otherwise logOutputPath stays null and
      // output goes to the console only.
      if (File.Exists(outPath))
      {
        logOutputPath = outPath;
      }
    }

    public void TraceErrorLog(object methodReturn)
    {
      if (methodReturn == null)
      {
        throw new ArgumentNullException(nameof(methodReturn));
      }

      if (!(methodReturn is IMethodReturnMessage message))
      {
        return;
      }

      ParseMethodMessage(message, out var definedModuleName, out var definedClassName, out var methodName);
      // The exception message goes in the free-message column, and the return column is left
      // empty. A message with no exception yields an empty quoted field.
      OutputLog(definedModuleName, definedClassName, methodName, "", "", message.Exception?.Message.ToString(CultureInfo.InvariantCulture), "");
    }

    public void TraceLog(
      string message,
      [CallerMemberName] string callerName = null,
      [CallerFilePath] string callerFilePath = null)
    {
      // callerName and callerFilePath are filled in at the call site. For
      // ...\EvleBex.WPF\Views\Main.cs, the module is "EvleBex.WPF" and the class is "Main".
      var definedModuleName = GetMethodDefinedModuleFileName(callerFilePath);
      var definedClassName = ConvertClassNameToFilePath(callerFilePath);
      var methodName = callerName;
      OutputLog(definedModuleName, definedClassName, methodName, "", "", "", message);
    }

    public void TraceMethodEndLog(object methodReturn)
    {
      if (methodReturn == null)
      {
        throw new ArgumentNullException(nameof(methodReturn));
      }

      if (!(methodReturn is IMethodReturnMessage message))
      {
        return;
      }

      // Out arguments fill the output column and the return value's ToString fills the return
      // column. A null return becomes an empty quoted field.
      ParseMethodMessage(message, out var definedModuleName, out var definedClassName, out var methodName, out var outputArgs);
      OutputLog(definedModuleName, definedClassName, methodName, "", outputArgs, message.ReturnValue?.ToString());
    }

    public void TraceMethodStartLog(object methodCall)
    {
      if (methodCall == null)
      {
        throw new ArgumentNullException(nameof(methodCall));
      }

      if (!(methodCall is IMethodCallMessage message))
      {
        return;
      }

      ParseMethodMessage(message, out var definedModuleName, out var definedClassName, out var methodName, out var inputArgs);
      OutputLog(definedModuleName, definedClassName, methodName, inputArgs, "", "");
    }

    internal static void ParseMethodMessage(IMethodCallMessage methodCall, out string definedModuleName, out string definedClassName, out string methodName, out string inputArgs)
    {
      definedModuleName = Path.GetFileNameWithoutExtension(methodCall.MethodBase?.Module.Name ?? "");
      definedClassName = methodCall.MethodBase?.DeclaringType.Name ?? "";
      methodName = methodCall.MethodName ?? "";
      inputArgs = "";
      if (methodCall.InArgs == null)
      {
        return;
      }

      // Each argument is wrapped in parentheses, so arguments 1 and "x" give "(1)(x)". A null
      // argument appears as "()".
      foreach (var arg in methodCall.InArgs)
      {
        inputArgs += "(" + arg + ")";
      }
    }

    internal static void ParseMethodMessage(IMethodReturnMessage methodReturn, out string definedModuleName, out string definedClassName, out string methodName)
    {
      definedModuleName = Path.GetFileNameWithoutExtension(methodReturn.MethodBase?.Module.Name ?? "");
      definedClassName = methodReturn.MethodBase?.DeclaringType.Name ?? "";
      methodName = methodReturn.MethodName ?? "";
    }

    internal static void ParseMethodMessage(IMethodReturnMessage methodReturn, out string definedModuleName, out string definedClassName, out string methodName, out string outputArgs)
    {
      definedModuleName = Path.GetFileNameWithoutExtension(methodReturn.MethodBase?.Module.Name ?? "");
      definedClassName = methodReturn.MethodBase?.DeclaringType.Name ?? "";
      methodName = methodReturn.MethodName ?? "";
      outputArgs = "";
      if (methodReturn.OutArgs == null)
      {
        return;
      }

      foreach (var arg in methodReturn.OutArgs)
      {
        outputArgs += "(" + arg + ")";
      }
    }

    internal string ConvertClassNameToFilePath(string filePath)
    {
      // Extensions are stripped repeatedly: "Main.cs" becomes "Main", and "A.B.cs" becomes "A.B"
      // and then "A". A null path returns null.
      var extension = Path.GetExtension(filePath);
      if (extension != string.Empty && extension != null)
      {
        filePath = ConvertClassNameToFilePath(Path.GetFileNameWithoutExtension(filePath));
      }

      return filePath;
    }

    internal string GetMethodDefinedModuleFileName(string filePath)
    {
      if (filePath == null)
      {
        return null;
      }

      var fileName = Path.GetFileName(filePath);
      if (string.IsNullOrWhiteSpace(fileName))
      {
        return null;
      }

      // Returns the first path segment, working upward from the file, that contains one of the
      // project markers below. For ...\EvleBex.WPF\Views\Main.cs, "Main.cs" and "Views" fail and
      // "EvleBex.WPF" matches.
      if (fileName.Contains(EvleBex) || fileName.Contains(SetupCore) || fileName.Contains(SetupUtility)
        || fileName.Contains(SetupNet) || fileName.Contains(SetupUseCase) || fileName.Contains(SetupModel))
      {
        return fileName;
      }

      // Climbing past the root gives a null directory or an empty name, so an unmatched path ends
      // as null.
      filePath = Path.GetDirectoryName(filePath);
      return GetMethodDefinedModuleFileName(filePath);
    }

    static string EvleBex { get; } = "EvleBex.WPF";
    static string SetupCore { get; } = "Setup.Core";
    static string SetupNet { get; } = "Setup.Net";
    static string SetupUseCase { get; } = "Setup.UseCase";
    static string SetupUtility { get; } = "Setup.Utility";
    static string SetupModel { get; } = "Setup.Model";

    internal static string OutputLogText(string definedModuleName, string definedClassName, string methodName, string inputArgs, string outputArgs, string returnMessage
      , string freeMessage)
    {
      var endTime = DateTime.Now;
      var sessionTime = endTime - initTime;
      // Date and time parts are not zero-padded, giving y/M/d and H:m:s with invariant digits.
      var date = endTime.Year.ToString(CultureInfo.InvariantCulture) + "/"
        + endTime.Month.ToString(CultureInfo.InvariantCulture) + "/"
        + endTime.Day.ToString(CultureInfo.InvariantCulture);
      var time = endTime.Hour.ToString(CultureInfo.InvariantCulture) + ":"
        + endTime.Minute.ToString(CultureInfo.InvariantCulture) + ":"
        + endTime.Second.ToString(CultureInfo.InvariantCulture);
      // Milliseconds since initTime are truncated to an int.
      var elapseTime = ((int)sessionTime.TotalMilliseconds).ToString(CultureInfo.InvariantCulture);
      var threadId = Thread.CurrentThread.ManagedThreadId;
      // Double quotes inside a field become '_' so each quoted field stays one CSV value.
      // inputArgs and outputArgs must be non-null, because Replace is called on them directly.
      var methodInputArgs = "\"" + inputArgs.Replace("\"", "_") + "\"";
      var methodOutputArgs = "\"" + outputArgs.Replace("\"", "_") + "\"";
      // A null return or free message yields "" because of the null-conditional.
      var returnValue = "\"" + returnMessage?.Replace("\"", "_") + "\"";
      var otherValue = "\"" + freeMessage?.Replace("\"", "_") + "\"";
      return date + "," + time + ',' + elapseTime + ',' + threadId + ','
        + definedModuleName + "," + definedClassName + "," + methodName + ','
        + methodInputArgs + ',' + methodOutputArgs + ',' + returnValue + ',' + otherValue;
    }

    void OutputLog(string definedModuleName, string definedClassName, string methodName, string inputArgs, string outputArgs, string returnMessage, string freeMessage = "")
    {
      var logSentence = OutputLogText(definedModuleName, definedClassName, methodName, inputArgs, outputArgs, returnMessage, freeMessage);
      // The lock keeps the console and file output of one line together and guards tmpLogList
      // against concurrent writers.
      lock (syncObject)
      {
        Console.WriteLine(logSentence);
        if (logOutputPath != null)
        {
          try
          {
            WriteLogFile(logSentence);
          }
          catch (IOException)
          {
            // Only IOException is buffered; the line is retried on the next write. Other
            // exceptions propagate to the Trace*Log caller.
            tmpLogList.Add(logSentence);
          }
        }
      }
    }

    void WriteLogFile(string logSentence)
    {
      // The file is opened in append mode on each call, using Shift_JIS encoding.
      Encoding encoding = Encoding.GetEncoding("Shift_JIS"); // 文字コード
      using (var sw = new StreamWriter(logOutputPath, true, encoding))
      {
        // Buffered lines are written before the current one so the file keeps the order in which
        // lines were logged.
        if (tmpLogList.Count > 0)
        {
          foreach (var tmpLogSentence in tmpLogList)
          {
            sw.WriteLine(tmpLogSentence);
          }

          tmpLogList.Clear();
        }

        sw.WriteLine(logSentence);
        sw.Close();
      }
    }
  }
}
