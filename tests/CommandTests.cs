/*
 * Drives the form's command buttons and checks the lines they add to the results list. Each test
 * opens a fresh form, fills text boxes, clicks a button, then polls until a line ends with the
 * command and the completion text before matching the translated output lines. The TcPing and CMD
 * tests bind a loopback listener on a free port so that probes find an open port. The TcPing test
 * then stops the listener so that its second round of probes fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NUnit.Framework;

namespace Network_Real_Time_Diagnosis.Tests
{
    /// <summary>Jobs 6 to 10: Ping -T, and Ping -N, Tracert -D, TcPing -N and 执行cmd through cmd.exe.</summary>
    [TestFixture]
    public class CommandTests : FormTest
    {
        /// <summary>
        /// Matched by suffix, so whatever a line holds before the tab-separated command does not
        /// matter.
        /// </summary>
        bool Done(string command)
        {
            return Lines.Any(x => x.EndsWith("\t" + command + "\t执行完毕。"));
        }

        [Test]
        public void PingTRepliesUntilStoppedThenStatistics()
        {
            Open();
            Click("but_PingStart");
            // Waits for two replies before stopping, so the later assert that received is at least
            // 2 has something to count.
            WaitFor(() => Lines.Count(x => x.StartsWith("地址:127.0.0.1")) >= 2, 10000, "two replies");

            // A second click on the same button stops the continuous ping. The statistics, the
            // restored button text and the enabled address box are expected right after this
            // click.
            Click("but_PingStart");

            Assert.IsTrue(Lines.Contains("127.0.0.1 的 Ping 统计信息："));
            Match counts = Regex.Match(Lines.Single(x => x.Contains("数据包: 已发送")), "已发送 = (\\d+)，已接收 = (\\d+)");
            int sent = int.Parse(counts.Groups[1].Value), received = int.Parse(counts.Groups[2].Value);
            Assert.GreaterOrEqual(received, 2);
            // One probe may still be in flight at the stop, so sent may exceed received by at most
            // one, e.g. sent 3, received 2.
            Assert.That(sent - received, Is.InRange(0, 1));
            Assert.AreEqual("Ping -T", Get<Button>("but_PingStart").Text);
            Assert.IsTrue(Get<TextBox>("textBox_Address").Enabled);
        }

        [Test]
        public void PingNStreamsWindowsPingFromCmd()
        {
            Open();
            // This count becomes the -n argument in the command text that Done waits for.
            Get<TextBox>("textBox_PingNum").Text = "2";

            Click("but_PingNStart");
            WaitFor(() => Done("ping -n 2 127.0.0.1"), 15000, "ping to end");

            Assert.AreEqual(2, Lines.Count(x => x.StartsWith("来自 127.0.0.1 的回复: 字节=32 ")));
            Assert.AreEqual("Ping -N", Get<Button>("but_PingNStart").Text);
            Assert.IsTrue(Get<Button>("but_TracertStart").Enabled);
        }

        [Test]
        public void TracertShowsEachHopWithItsLocation()
        {
            Open();

            Click("but_TracertStart");
            WaitFor(() => Done("tracert -d 127.0.0.1"), 30000, "tracert to end");

            // A hop line is recognised by its time unit and by ending with the address followed by
            // its location text.
            Assert.IsTrue(Lines.Any(x => x.Contains("毫秒") && x.EndsWith("127.0.0.1 本机/环回地址/本机")));
        }

        [Test]
        public void TcPingFetchesPingDllThenProbesOpenAndClosedPorts()
        {
            // Port 0 makes the system pick a free port. Connects to a listening socket complete
            // without Accept being called.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            string command = "tcping -n 2 127.0.0.1 " + port;
            Open();
            Get<TextBox>("textBox_PingNum").Text = "2";
            Get<TextBox>("textBox_Port").Text = port;

            Click("but_TcPingStart");
            // The long wait covers the first run, which first has to fetch ping.dll.
            WaitFor(() => Done(command), 30000, "the first tcping");
            // Closing the port here means every probe of the second run gets no response.
            listener.Stop();

            // The box for the absent ping.dll was answered Yes by the driver's timer. After that,
            // ping.dll is expected to equal the host's tcping.exe byte for byte.
            StringAssert.StartsWith("根目录下[ping.dll]文件缺失", Messages[0]);
            FileAssert.AreEqual(Path.Combine(Bin, "host/u/UpData/MissingFile/tcping.exe"), Path.Combine(Folder, "ping.dll"));
            Assert.AreEqual(2, Lines.Count(x => x.StartsWith("探测 127.0.0.1:" + port + " - 端口响应-时间 = ")));
            Assert.IsTrue(Lines.Contains("统计Ping 127.0.0.1:" + port));
            // Trim allows for the indent of the statistics lines.
            Assert.IsTrue(Lines.Any(x => x.Trim().StartsWith("2 成功,  0 失败. ")));

            Click("but_TcPingStart");
            // Both runs share one command text, so the end of the second run shows as a second
            // matching line rather than as Done.
            WaitFor(() => Lines.Count(x => x.EndsWith("\t" + command + "\t执行完毕。")) == 2, 30000, "the second tcping");

            Assert.AreEqual(2, Lines.Count(x => x.StartsWith("探测 127.0.0.1:" + port + " - 无响应-时间 = ")));
            Assert.IsTrue(Lines.Any(x => x.Trim().StartsWith("0 成功,  2 失败. ")));
            // When every probe fails, the run is expected to end with the line saying no trip
            // statistics can be given.
            Assert.IsTrue(Lines.Contains("无法连接，无法提供往返程的统计信息."));
        }

        [Test]
        public void CmdRunsTheCommandLineWithTcpingAsPingDll()
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            // Puts ping.dll in place before the form opens, as the TcPing test's download would.
            File.Copy(Path.Combine(Bin, "host/u/UpData/MissingFile/tcping.exe"), Path.Combine(Folder, "ping.dll"));
            Open();

            // The & joins two commands in one cmd.exe line, and the output of both must reach the
            // list.
            Get<TextBox>("textBox_CMD").Text = "echo hello & echo world";
            Click("but_CMD");
            WaitFor(() => Done("echo hello & echo world"), 10000, "echo to end");
            CollectionAssert.IsSubsetOf(new[] { "hello", "world" }, Lines);

            // tcping typed into the command box is expected to run ping.dll and yield the same
            // translated probe lines.
            Get<TextBox>("textBox_CMD").Text = "tcping -n 1 127.0.0.1 " + port;
            Click("but_CMD");
            WaitFor(() => Done("tcping -n 1 127.0.0.1 " + port), 20000, "tcping to end");
            listener.Stop();
            Assert.IsTrue(Lines.Any(x => x.StartsWith("探测 127.0.0.1:" + port + " - 端口响应-时间 = ")));
        }
    }
}
