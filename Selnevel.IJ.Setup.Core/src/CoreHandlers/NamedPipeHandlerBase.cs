/*
 * Common part of the named pipe server and client. One message is a 4-byte little-endian length
 * followed by that many bytes: an Int32 entry count, then for each entry the key, the value's type
 * name and the value as invariant-culture text (each a length-prefixed UTF-8 string as written by
 * BinaryWriter). A null value is sent with an empty type name. On reading, values of primitive,
 * enum, decimal, DateTime and string types get their type back; other values arrive as strings.
 */
namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Pipes;
    using System.Text;
    using System.Threading.Tasks;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;

    /// <summary>
    /// 名前付きパイプの共通処理
    /// </summary>
    public abstract class NamedPipeHandlerBase : INamedPipeHandler
    {
        /// <summary>
        /// Keeps Dispose from running twice.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// パイプ
        /// </summary>
        protected PipeStream Stream { get; set; }

        /// <summary>
        /// 接続待ちのタスク
        /// </summary>
        protected Task ConnectTask { get; set; }

        /// <summary>
        /// 接続を待つ
        /// </summary>
        /// <param name="timeout">待ち時間(ms)</param>
        /// <returns>接続できた:true</returns>
        public bool WaitForConnection(int timeout)
        {
            // ConnectTask is set by the derived class. Without it no connection was started.
            if (this.ConnectTask == null)
            {
                return false;
            }

            try
            {
                // Wait returns false on time-out without stopping the task. True also needs the
                // stream to be connected, and a timeout of -1 waits with no limit.
                return this.ConnectTask.Wait(timeout) && this.Stream?.IsConnected == true;
            }
            catch (AggregateException e)
            {
                // A faulted connect task makes Wait throw; only the inner message is logged.
                CrossModelHandler.TraceLog("WaitForConnection: " + e.InnerException?.Message);
                return false;
            }
        }

        /// <summary>
        /// 1メッセージ読み込む
        /// </summary>
        /// <returns>受信データ (失敗時はnull)</returns>
        public IReadOnlyDictionary<string, object> ReadFromStream()
        {
            if (this.Stream?.IsConnected != true)
            {
                return null;
            }

            try
            {
                // Both ends use BitConverter in the machine's byte order, so the length prefix
                // matches between server and client on the same machine.
                var lengthBytes = ReadExactly(this.Stream, 4);
                if (lengthBytes == null)
                {
                    return null;
                }

                // A negative prefix makes ReadExactly return null. A prefix of 37 reads exactly 37
                // bytes, however many pipe reads that takes.
                var payload = ReadExactly(this.Stream, BitConverter.ToInt32(lengthBytes, 0));
                if (payload == null)
                {
                    return null;
                }

                var dictionary = new Dictionary<string, object>();
                // BinaryReader.ReadString reads the same length-prefixed UTF-8 strings that
                // BinaryWriter.Write(string) produces on the sending side.
                using (var reader = new BinaryReader(new MemoryStream(payload), Encoding.UTF8))
                {
                    var count = reader.ReadInt32();
                    for (var i = 0; i < count; i++)
                    {
                        var key = reader.ReadString();
                        var typeName = reader.ReadString();
                        var text = reader.ReadString();
                        dictionary[key] = ToValue(typeName, text);
                    }
                }

                return dictionary;
            }
            catch (Exception e) when (e is IOException || e is EndOfStreamException || e is ObjectDisposedException || e is ArgumentException)
            {
                // Among others, this covers Enum.Parse given a name the enum lacks, which throws
                // ArgumentException; the whole message is then dropped.
                CrossModelHandler.TraceLog("ReadFromStream: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// 1メッセージ送信する
        /// </summary>
        /// <param name="sendDataDictionary">送信データ</param>
        /// <returns>成功:true</returns>
        public bool SendDataToStream(IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            if (this.Stream?.IsConnected != true || sendDataDictionary == null)
            {
                return false;
            }

            try
            {
                byte[] payload;
                using (var memory = new MemoryStream())
                {
                    using (var writer = new BinaryWriter(memory, Encoding.UTF8))
                    {
                        // The count first, then key, type name and text for each entry, in the
                        // order ReadFromStream expects.
                        writer.Write(sendDataDictionary.Count);
                        foreach (var pair in sendDataDictionary)
                        {
                            writer.Write(pair.Key);
                            // FullName without an assembly, so on reading, Type.GetType finds only
                            // types in the core library or the reading assembly; any other type
                            // arrives as a string.
                            writer.Write(pair.Value?.GetType().FullName ?? string.Empty);
                            // The invariant culture keeps, for example, 1.5 as "1.5" on any system
                            // locale.
                            writer.Write(Convert.ToString(pair.Value, CultureInfo.InvariantCulture) ?? string.Empty);
                        }
                    }

                    // MemoryStream.ToArray still works after the writer has closed the stream.
                    payload = memory.ToArray();
                }

                // The length and the payload are two writes; the flush pushes both out together.
                this.Stream.Write(BitConverter.GetBytes(payload.Length), 0, 4);
                this.Stream.Write(payload, 0, payload.Length);
                this.Stream.Flush();
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                CrossModelHandler.TraceLog("SendDataToStream: " + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// パイプを閉じる
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// パイプを閉じる
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Setting the stream to null makes later reads return null and later sends return
                // false.
                this.Stream?.Dispose();
                this.Stream = null;
            }

            this.isDisposed = true;
        }

        private static byte[] ReadExactly(Stream stream, int length)
        {
            if (length < 0)
            {
                return null;
            }

            var buffer = new byte[length];
            var offset = 0;
            while (offset < length)
            {
                // Read may return fewer bytes than asked, hence the loop. A result of 0 means the
                // pipe ended mid-message.
                var read = stream.Read(buffer, offset, length - offset);
                if (read == 0)
                {
                    return null;
                }

                offset += read;
            }

            return buffer;
        }

        private static object ToValue(string typeName, string text)
        {
            // An empty type name is how the sender writes a null value.
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            var type = Type.GetType(typeName);
            if (type == null || type == typeof(string))
            {
                return text;
            }

            if (type.IsEnum)
            {
                // The text is the enum name that Convert.ToString produced on the sending side.
                return Enum.Parse(type, text);
            }

            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                // Example: "System.Int32" with text "42" gives the int 42.
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }

            // Non-convertible types such as Guid are left as text.
            return text;
        }
    }
}
