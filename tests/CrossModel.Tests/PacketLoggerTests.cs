using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Selnevel.IJ.Common.Logger;
using Selnevel.IJ.Common.Utility;
using Xunit;

namespace CrossModel.Tests
{
    public class PacketLoggerTests
    {
        [Fact]
        public void CaptureOnLoopbackWritesAPcap()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string logDir = Directory.CreateDirectory(Path.Combine(root, "cap")).FullName;
            CrossModelHandler.InitializePacketLogger(new PacketLogger("/usr/bin/tshark", "lo", string.Empty, logDir));

            CrossModelHandler.StartPacketCapture();
            // The capture file name is built with a Windows separator, so on Linux it lands beside logDir as "cap\lo_*.pcap".
            string[] pcaps = new string[0];
            for (int i = 0; i < 300 && pcaps.Length == 0; i++)
            {
                Thread.Sleep(100);
                pcaps = Directory.GetFiles(root, "*.pcap", SearchOption.AllDirectories);
            }

            using (var udp = new UdpClient())
            {
                udp.Send(new byte[] { 1 }, 1, "127.0.0.1", 9);
                Thread.Sleep(500);
                CrossModelHandler.StopPacketCapture();
                // The capture child notices its parent is gone at the next packet.
                udp.Send(new byte[] { 1 }, 1, "127.0.0.1", 9);
            }

            Assert.Contains(pcaps, f => f.Contains("lo_"));
            Directory.Delete(root, true);
        }
    }
}
