/*
 * Tests the startup path: the update check, the settings file data.ryx and the two IP location
 * lookups. The update tests run WebStandIn on port 18090 with Folder/host as its files. The
 * program's HTTP is sent through WebStandIn either by setting WebRequest.DefaultWebProxy for a
 * form in this process, or by setting http_proxy for a separate mono process. A proxy on loopback
 * port 9 makes requests fail. The restart test drives a real second process and its message box
 * with xdotool from bash. It ends by killing that process's whole process group.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;

namespace Network_Real_Time_Diagnosis.Tests
{
    /// <summary>Jobs 1, 2, 3 and 14: start, update check, settings in data.ryx, IP locations.</summary>
    [TestFixture]
    public class StartTests : FormTest
    {
        [Test]
        public void StartFindsNoNewerVersionOpensTheWindowAndWritesTheDefaults()
        {
            Open();

            // Expects the title to carry the assembly version, and no box at all on a start that
            // finds nothing newer.
            Assert.AreEqual("网络实时诊断 v" + Version + " [All By Privetix Chan]", Form.Text);
            CollectionAssert.IsEmpty(Messages);
            // Only data.ryx appears, so startup writes the settings file and nothing else in the
            // folder.
            CollectionAssert.AreEquivalent(new[] { "data.ryx" }, Directory.GetFiles(Folder).Select(Path.GetFileName));
            // The trailing empty string makes the expected text end with a line break after the
            // last key. The limit key holds two values separated by a tab.
            StringAssert.Contains(string.Join(Environment.NewLine, "周期数=1", "周期单位=实时", "组频率=1", "阻塞上限=10\t60",
                "显示诊断结果=True", "地址=127.0.0.1", "频率=1", "次数=30", "CMD=help", "端口=80", "地址组=", ""), DataFile);
            CollectionAssert.IsEmpty(Addresses);
        }

        [Test]
        public void UpdateCheckWithoutTheHostWarnsAndStarts()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Set before Open because the update check is expected to run during Open. It is
            // restored in finally so that later tests get the usual proxy.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");//无人应答
            try
            {
                Open();
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }

            // Exactly one box, the network warning, and yet the window opens and writes its
            // settings.
            CollectionAssert.AreEqual(new[] { "本地网络可能受限，请先检查您的网络！" }, Messages);
            Assert.IsTrue(Form.Visible);
            Assert.IsTrue(File.Exists(Path.Combine(Folder, "data.ryx")));
        }

        [Test]
        public void NewerVersionIsDownloadedAndTheProgramRestarts()
        {
            string app = Path.Combine(Folder, "app");
            Directory.CreateDirectory(app);
            // Start redirects standard output for mono, so the request lines WebStandIn prints are
            // collected below.
            Process host = ServeVersion9999();
            byte[] program = File.ReadAllBytes(Path.Combine(Bin, "网络实时诊断.exe"));
            File.WriteAllBytes(Path.Combine(app, "网络实时诊断.exe"), program);
            // The served program is 16 bytes longer than the local one, so file sizes tell the new
            // copy from the old one.
            File.WriteAllBytes(Path.Combine(Served, "网络实时诊断.exe"), program.Concat(new byte[16]).ToArray());
            File.WriteAllText(Path.Combine(Served, "更新说明.txt"), "9.9.9.9");

            var requests = new List<string>();
            host.OutputDataReceived += (s, e) => { lock (requests) requests.Add(e.Data); };
            host.BeginOutputReadLine();
            // setsid starts the program in a new session whose process group id is this process's
            // id, so the group kill in finally also ends the restarted copy.
            Process program1 = Start("setsid", "mono 网络实时诊断.exe", app, "http://127.0.0.1:18090");
            try
            {
                // An empty key only looks for the box without pressing anything.
                WaitFor(() => UpdateMessageShown(""), 30000, "the downloads and the message");
                // Expects the previous program renamed to .old, the new one in place and the notes
                // file copied as served.
                Assert.AreEqual(program.Length, new FileInfo(Path.Combine(app, "网络实时诊断.old")).Length);
                Assert.AreEqual(program.Length + 16, new FileInfo(Path.Combine(app, "网络实时诊断.exe")).Length);
                Assert.AreEqual("9.9.9.9", File.ReadAllText(Path.Combine(app, "更新说明.txt")));

                //点击[确定]后经 cmd.exe 重新启动：新进程再次读取版本文件
                WaitFor(() =>
                {
                    // Presses Return on the box at each poll. The restart shows up when WebStandIn
                    // logs a second request for UpData.txt.
                    UpdateMessageShown("Return");
                    // The lock is needed because output lines arrive on another thread.
                    lock (requests) return requests.Count(x => x != null && x.EndsWith("/UpData.txt")) >= 2;
                }, 30000, "the restarted program");
            }
            finally
            {
                // A negative pid makes kill signal the whole process group.
                Start("bash", "-c 'kill -KILL -- -" + program1.Id + "'", Folder, null).WaitForExit();//setsid 之后的整个进程组
                host.Kill();
            }
        }

        [Test]
        public void FailedDownloadOfTheNewerVersionKeepsTheProgram()
        {
            File.Copy(Path.Combine(Bin, "网络实时诊断.exe"), Path.Combine(Folder, "网络实时诊断.exe"));
            Process host = ServeVersion9999();//只有版本文件，没有新程序
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Routes this process's web requests, and so the form's, to WebStandIn.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:18090");
            try
            {
                // The mono process needs time to start listening, so the test polls for the port
                // before Open.
                WaitFor(() => UpdateHostListens(), 10000, "the update host");
                Open();
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                host.Kill();
            }

            Assert.IsTrue(Form.Visible);
            // Only the original exe and data.ryx remain: no .old file and no replaced program
            // after the failed download.
            CollectionAssert.AreEquivalent(new[] { "data.ryx", "网络实时诊断.exe" }, Directory.GetFiles(Folder).Select(Path.GetFileName));
        }

        /// <summary>The folder of the program's files on the test's update host.</summary>
        string Served
        {
            // WebStandIn serves a URL path from the same path below Folder/host, so this folder
            // answers u/UpData/NetworkRealTimeDiagnosis/.
            get { return Path.Combine(Folder, "host", "u", "UpData", "NetworkRealTimeDiagnosis"); }
        }

        /// <summary>Serves the test's folder as the update host on port 18090, with an update file naming 9.9.9.9.</summary>
        Process ServeVersion9999()
        {
            Directory.CreateDirectory(Served);
            File.WriteAllBytes(Path.Combine(Served, "UpData.txt"), Encoding.GetEncoding("GB2312").GetBytes("版本号=9.9.9.9 文件名=网络实时诊断.exe"));
            // The arguments are the served root and the port, the same port the tests pass as
            // proxy.
            return Start("mono", Path.Combine(Bin, "WebStandIn.exe") + " " + Path.Combine(Folder, "host") + " 18090", Folder, null);
        }

        static bool UpdateHostListens()
        {
            try
            {
                // A plain connect with no request line, which WebStandIn closes without answering.
                new System.Net.Sockets.TcpClient("127.0.0.1", 18090).Close();
                return true;
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }

        /// <summary>Whether the updating program shows its 温馨提示 box; presses the key given (if any) on it.</summary>
        bool UpdateMessageShown(string key)
        {
            // The script scans all windows for one named exactly 温馨提示 and exits 0 if it finds one.
            // $0 is the key passed after the script, '' when none, and then nothing is pressed.
            Process xdotool = Start("bash", "-c 'found=1; for w in $(xdotool search --name . 2> /dev/null); do if [ \"$(xdotool getwindowname $w 2> /dev/null)\" = 温馨提示 ]; then found=0; [ -n \"$0\" ] && xdotool key --window $w $0; fi; done; exit $found' " + (key == "" ? "''" : key), Folder, null);
            xdotool.WaitForExit();
            return xdotool.ExitCode == 0;
        }

        static Process Start(string file, string arguments, string folder, string proxy)
        {
            // Output is redirected only for mono, i.e. WebStandIn, whose lines the restart test
            // reads.
            var info = new ProcessStartInfo(file, arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = file == "mono" };
            if (proxy != null)
            {
                // The child's web requests go to this proxy, and WebStandIn answers such
                // absolute-URL requests.
                info.EnvironmentVariables["http_proxy"] = proxy;
            }
            return Process.Start(info);
        }

        [Test]
        public void SettingsAndAddressGroupAreReadBackAtTheNextStart()
        {
            Open();
            Edit(0, -1, "127.0.0.1");
            Edit(2, 0, "本机");
            Edit(0, -1, "127.0.0.2");
            Edit(1, 1, 1);
            Get<TextBox>("textBox_Cycle").Text = "2";
            Get<ComboBox>("comboBox_Cycle").SelectedIndex = 2;
            Get<TextBox>("textBox_Frequency").Text = "3";
            Get<TextBox>("textBox_Number").Text = "4";
            Get<TextBox>("textBox_NumUp").Text = "9";
            Get<CheckBox>("checkBox_Result").Checked = false;
            Get<TextBox>("textBox_Address").Text = "127.0.0.9";
            Get<TextBox>("textBox_Fre").Text = "2";
            Get<TextBox>("textBox_PingNum").Text = "5";
            Get<TextBox>("textBox_CMD").Text = "echo saved";
            Get<TextBox>("textBox_Port").Text = "8080";
            // click false only moves the current cell, without raising the click handler. The
            // text-box values above are expected to be saved by this edit, before Close.
            Edit(2, 1, "备用", false);//写入全部设置
            Form.Close();
            Form.Dispose();

            // A second Open in the same folder reads data.ryx back.
            Open();

            Assert.AreEqual("2", Get<TextBox>("textBox_Cycle").Text);
            // SelectedIndex 2 set earlier reads back as the hour unit.
            Assert.AreEqual("小时", Get<ComboBox>("comboBox_Cycle").Text);
            Assert.AreEqual("3", Get<TextBox>("textBox_Frequency").Text);
            Assert.AreEqual("4", Get<TextBox>("textBox_Number").Text);
            Assert.AreEqual("9", Get<TextBox>("textBox_NumUp").Text);
            Assert.IsFalse(Get<CheckBox>("checkBox_Result").Checked);
            Assert.AreEqual("127.0.0.9", Get<TextBox>("textBox_Address").Text);
            Assert.AreEqual("2", Get<TextBox>("textBox_Fre").Text);
            Assert.AreEqual("5", Get<TextBox>("textBox_PingNum").Text);
            Assert.AreEqual("echo saved", Get<TextBox>("textBox_CMD").Text);
            Assert.AreEqual("8080", Get<TextBox>("textBox_Port").Text);
            CollectionAssert.AreEqual(new[] { "127.0.0.1", "127.0.0.2" }, Addresses);
            // Row 0 keeps state 0, and row 1 keeps the 1 set by Edit(1, 1, 1).
            CollectionAssert.AreEqual(new[] { 0, 1 }, new[] { Convert.ToInt32(Grid[1, 0].Value), Convert.ToInt32(Grid[1, 1].Value) });
            CollectionAssert.AreEqual(new[] { "本机", "备用" }, new[] { Grid[2, 0].Value, Grid[2, 1].Value });
        }

        [Test]
        public void IpLocationsComeFromTheServicesOrTheirFailureResult()
        {
            // The ip-api lookup joins country, region and city with slashes, while pconline joins
            // region and city.
            Assert.AreEqual("中国/福建/福州", NetworkMonitoring.GetIpAddressIPApi("1.0.1.1"));
            Assert.AreEqual("福建福州", NetworkMonitoring.GetIpAddressPconline("1.0.1.1"));
            // An address in no known range gets the service's failure answer, and both methods
            // turn that into an empty string.
            Assert.AreEqual("", NetworkMonitoring.GetIpAddressIPApi("10.1.1.1"));
            Assert.AreEqual("", NetworkMonitoring.GetIpAddressPconline("10.1.1.1"));

            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");//无人应答
            try
            {
                // With the proxy unreachable, the ip-api method returns a timeout text while the
                // pconline one returns an empty string.
                Assert.AreEqual("归属地查询超时", NetworkMonitoring.GetIpAddressIPApi("1.0.1.1"));
                Assert.AreEqual("", NetworkMonitoring.GetIpAddressPconline("1.0.1.1"));
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }
    }
}
