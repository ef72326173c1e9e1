/*
 * Starts and stops a packet capture on one network adapter. CaptureStart first runs the capture
 * tool with "-D" to list the adapters and reads their index from its output. If the adapter is
 * found, it deletes the old .pcap files in the log folder and starts the tool again with capture
 * arguments. CaptureStop kills whichever process was started last. Errors from either call go to
 * CrossModelHandler.TraceLog instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

#region
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
#endregion

namespace Selnevel.IJ.Common.Logger
{
  public class PacketLogger : IPacketLogger
  {
    readonly string exePath;                // TsharkのフルPath（起動Exe）
    readonly string adapterName;            // 取得対象NIC名
    readonly string logFileDirectoryPath;   // Log出力フォルダPath
    readonly string dafaultArgs;      // default引数
    /// <summary>
    /// Holds the most recently started process. Each Process.Start overwrites it, so after a failed
    /// adapter lookup it still refers to the listing process.
    /// </summary>
    Process process;

    public PacketLogger(string exePath, string adapterName, string defaultArgs, string logFileDirectoryPath)
    {
      this.exePath = exePath;
      this.adapterName = adapterName;
      this.logFileDirectoryPath = logFileDirectoryPath;
      dafaultArgs = defaultArgs;
    }

    /// <summary>
    /// TsharkCapture開始
    /// </summary>
    public void CaptureStart()
    {
      try
      {
        // If the executable is missing, nothing is started and nothing is logged.
        if (!File.Exists(exePath))
        {
          return;
        }

        // Standard output is redirected so the adapter listing can be read line by line. The same
        // startInfo is reused for the capture run, with only Arguments replaced.
        var startInfo = new ProcessStartInfo(exePath)
        {
          RedirectStandardOutput = true,
          StandardOutputEncoding = Encoding.UTF8,
          CreateNoWindow = true,
          UseShellExecute = false,
        };

        // The old capture files are deleted only after the adapter resolves to an index, so a
        // failed lookup leaves them in place.
        if (IsAdapterNameAvailable(startInfo, out var index)) // TsharkのNIC取得
        {
          DeleteCaptureFiles();
          TsharkCaptureStart(startInfo, index);
        }
      }
      catch (Exception e)
      {
        CrossModelHandler.TraceLog("CaptureStart Error:" + e.Message);
      }
    }

    /// <summary>
    /// TsharkCapture停止
    /// </summary>
    public void CaptureStop()
    {
      try
      {
        if (process?.HasExited == false)
        {
          process.Kill();
        }
      }
      catch (Exception e)
      {
        CrossModelHandler.TraceLog("CaptureStop Error:" + e.Message);
      }
    }

    /// <summary>
    /// Tsharkコマンドで取得できるNIC名との対応
    /// </summary>
    /// <param name="startInfo"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    bool IsAdapterNameAvailable(ProcessStartInfo startInfo, out int index)
    {
      // "-D" makes the tool print its numbered adapter list, read below through the redirected
      // output.
      startInfo.Arguments = "-D";
      process?.Dispose();
      process = Process.Start(startInfo);

      string stdline;
      do
      {
        // Lines are read until one contains adapterName as a case-sensitive substring, so the
        // first matching line wins. If output ends first, the method returns false with index -1.
        stdline = process?.StandardOutput.ReadLine();
        if (stdline == null)
        {
          index = -1;
          return false;
        }
      } while (!stdline.Contains(adapterName));

      // Takes the text before the first '.', so a line such as "3. <device> (Ethernet)" yields "3"
      // and index 3. A non-numeric prefix makes TryParse return false.
      var nicIndex = stdline?.Split('.')?.FirstOrDefault();
      return int.TryParse(nicIndex, out index);
    }

    /// <summary>
    /// TsharkCapture開始
    /// </summary>
    /// <param name="startInfo"></param>
    /// <param name="index"></param>
    void TsharkCaptureStart(ProcessStartInfo startInfo, int index)
    {
      startInfo.Arguments = CreateTsharkArgs(index);
      process?.Dispose();
      process = Process.Start(startInfo);
    }

    /// <summary>
    /// Tshark起動引数作成
    /// </summary>
    /// <param name="index">NIC_Index</param>
    /// <returns>Tshark起動引数</returns>
    string CreateTsharkArgs(int index)
    {
      //NIC対象
      string nicArg = string.Format("-i {0}", index);

      //保存ファイルパス
      string filePath = string.Format(@"-w ""{0}\{1}{2}.pcap""",
        logFileDirectoryPath, adapterName, DateTime.Now.ToString("_yyMMdd_HHmmss"));

      // With index 3, this produces the default arguments followed by -i 3 -w
      // "<logdir>\<adapter>_yyMMdd_HHmmss.pcap", using the start time for the suffix.
      return $"{dafaultArgs} {nicArg} {filePath}";
    }

    /// <summary>
    /// PacketLogのpcapファイルの削除
    /// </summary>
    void DeleteCaptureFiles()
    {
      // Only .pcap files at the top level of the folder are removed. A file that cannot be deleted
      // is skipped silently.
      var files = Directory.GetFiles(logFileDirectoryPath, "*.pcap");
      foreach (var file in files)
      {
        try
        {
          File.Delete(file);
        }
        catch (Exception)
        {
          // nop
        }
      }
    }
  }
}
