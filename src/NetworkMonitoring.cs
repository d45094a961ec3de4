/*
 * Runs a network-diagnosis window around a grid of addresses and a results list. When monitoring
 * starts, each enabled address gets its own thread-pool timer that calls PingIP; PingIP keeps a
 * sliding record of results under a lock and, once a window is full, marks the row as clear, fair
 * or blocked, bumps that row's counter, logs the verdict and updates the tray icon. Separate
 * one-shot tools run a timed ping loop through PingFast, or run ping, tracert, tcping or a typed
 * command through one shared hidden cmd.exe in CmdFast, streaming its output into the list.
 * Settings and the address list are saved to data.ryx by WriteIn and parsed back by ReadOut. The
 * constructor builds the grid columns before Load calls ReadOut. Saving stays off until ReadOut
 * has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace Network_Real_Time_Diagnosis
{
    public partial class NetworkMonitoring : Form
    {
        /// <summary>
        /// Set to 1 at the end of ReadOut, which lets clicks and edits call WriteIn. Row removals
        /// set it to 0 while they run, so an edit handler firing at that moment does not save a
        /// half-changed grid.
        /// </summary>
        int WriteOnOff = 0;//禁止写入开关
        /// <summary>
        /// When 1, the next WriteIn writes one empty address line in place of the grid rows and
        /// then resets this to 0. ReadOut sets it when the file is missing or cannot be parsed.
        /// </summary>
        int WriteDefault = 0;//读取默认数据开关

        /// <summary>
        /// Address of the row last clicked. CellEndEdit compares the edited address with it, and a
        /// different value resets that row's state cell to 0 (enabled).
        /// </summary>
        string ChangeText = "";//存放修改后的数据
        string VersionNumber = "";//当前版本号
        /// <summary>
        /// 1 only while a tracert started from its button is running. CmdFast appends a location to
        /// hop lines only in that case, and clears it again when the command ends.
        /// </summary>
        int Tr = 0;//CMD监控转换归属地开关
        /// <summary>
        /// Start time as text, printed in the summary that the stop branch writes.
        /// </summary>
        string MonitorTime = "";//开始监控时间记录

        /// <summary>
        /// Statistics for the Ping -T loop. [0] counts pings sent, [1] replies received, [2] the
        /// lowest round trip (seeded with 999999 so the first reply replaces it), [3] the highest,
        /// and [4] the sum of round trips used for the average.
        /// </summary>
        double[] PFR = new double[6];

        /// <summary>
        /// 组参数。
        /// </summary>
        private List<DispatcherTimer> _timers;

        /// <summary>
        /// 间隔时间。
        /// </summary>
        private int _interval;

        /// <summary>
        /// 地址总数。
        /// </summary>
        private BindingList<IPAddress> _ipAddrs;

        /// <summary>
        /// 监控总次数。
        /// </summary>
        private readonly List<PingResult> _pingResults;

        /// <summary>
        /// 周期时间
        /// </summary>
        int TimeUp;
        /// <summary>
        /// Seconds spent in the pause phase of a timed cycle. timer_Cycle_Tick compares it with
        /// TimeUp.
        /// </summary>
        int TimeUpi;
        /// <summary>
        /// Seconds spent in the active phase. timer_Start_Tick compares it with twice the window
        /// size.
        /// </summary>
        int TimeUpj;

        /// <summary>
        /// Staging table for address rows: IpAddr, an integer OnState and Remarks.
        /// ReadOutToDataGridView fills it from text and then copies it into the grid.
        /// </summary>
        DataTable DataTableAll = new DataTable();//数据集

        /// <summary>
        /// A single Process shared by CmdFast and all stop buttons. Only one command runs at a time
        /// because EnabledFalse disables the other tools. The stop handlers kill its process tree
        /// by its Id.
        /// </summary>
        Process proCMD = new Process();

        /// <summary>
        /// 初始化全局变量。
        /// </summary>
        public NetworkMonitoring()
        {
            // Must come first so that Init can add columns to a grid that already exists.
            InitializeComponent();
            _pingResults = new List<PingResult>();
            // Init reads textBox_Frequency before ReadOut runs, so _interval starts from the
            // designer default of 1, giving 1000 ms.
            Init();
        }

        /// <summary>
        /// 窗体加载。
        /// </summary>
        private void NetworkMonitoring_Load(object sender, EventArgs e)
        {
            // Removes the executable left over from a previous self-update. File.Move throws when
            // its target exists, so the rename further down could not succeed while this file is
            // still present.
            try
            {
                File.Delete("网络实时诊断.old");
            }
            catch { }

            // Fixes the size and then centres the window a little above the middle. On a 1920×1080
            // screen, x = (1920−886)/2 = 517 and y = (1080−614−100)/2 = 183.
            this.Width = 886;
            this.Height = 614;

            //窗体启动坐标
            int leftsX = SystemInformation.PrimaryMonitorSize.Width;//屏幕宽
            int rightsY = SystemInformation.PrimaryMonitorSize.Height;//屏幕高
            this.Location = new System.Drawing.Point((leftsX - this.Width) / 2, (rightsY - this.Height - 100) / 2);

            //UpData
            VersionNumber = System.Windows.Forms.Application.ProductVersion.ToString();//窗体版本号
            try
            {
                WebClient MyWebClient = new WebClient();
                // Any failure from here on, in download or parsing, lands in the outer catch and
                // shows the network warning.
                byte[] MyDataBuffer = MyWebClient.DownloadData("http://www.update-host.example/u/UpData/NetworkRealTimeDiagnosis/UpData.txt");//在线下载版本文件
                string Version = Encoding.GetEncoding("GB2312").GetString(MyDataBuffer);//将文件转成字符串

                string CurrentVersion = Version.Substring((Version.LastIndexOf("版本号=") + 4));//切割版本号
                CurrentVersion = CurrentVersion.Substring(0, CurrentVersion.IndexOf("文件名")).Replace(" ", "");//切割版本号
                // The file name runs from after its key to the end of the text. Spaces are removed
                // and the result is appended to the update folder address.
                string UpDateFilename = Version.Substring((Version.LastIndexOf("文件名=") + 4));//切割文件名
                UpDateFilename = UpDateFilename.Replace(" ", "");
                UpDateFilename = "http://www.update-host.example/u/UpData/NetworkRealTimeDiagnosis/" + UpDateFilename;//访问更新地址

                // Version compares field by field as numbers, so 1.2.10 counts as newer than
                // 1.2.9, which plain string comparison would get wrong.
                Version version1 = new Version(CurrentVersion);
                Version version2 = new Version(VersionNumber);

                if (version1 > version2)
                {
                    try
                    {
                        // The order matters. The current executable is moved aside so the download
                        // can take its name. If anything throws, the catch below puts it back. The
                        // .old copy is deleted on the next start.
                        File.Move("网络实时诊断.exe", "网络实时诊断.old");//旧文件重命名
                        WebClient Client = new WebClient();
                        Client.DownloadFile(UpDateFilename, "网络实时诊断.new");//下载新文件
                        File.Move("网络实时诊断.new", "网络实时诊断.exe");//新文件重命名

                        // Fetching and opening the release notes is best effort. Its failures are
                        // swallowed so they cannot reach the catch that undoes the update.
                        try
                        {
                            File.Delete("更新说明.txt");
                            Client.DownloadFile("http://www.update-host.example/u/UpData/NetworkRealTimeDiagnosis/更新说明.txt", "更新说明.txt");//下载更新说明
                            try
                            {
                                Process proUPD = new Process();
                                // The text file is opened by shell execution, so the program
                                // associated with .txt shows it.
                                proUPD.StartInfo.FileName = Application.StartupPath + "\\更新说明.txt";
                                proUPD.StartInfo.Verb = "Open";
                                proUPD.StartInfo.CreateNoWindow = true;
                                proUPD.Start();
                            }
                            catch { }
                        }
                        catch { }
                        MessageBox.Show("已完成更新，点击[确定]后重新启动。", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // DelayRun starts a hidden cmd.exe that waits briefly and then launches
                        // the new executable, so it starts after this instance exits.
                        DelayRun("网络实时诊断.exe", 1);//ping 127.0.0.1 -n 1
                        Application.Exit();
                    }
                    catch
                    {
                        // Only if the executable name is now empty, for example because the
                        // download failed after the rename, is the old file moved back.
                        if (!File.Exists("网络实时诊断.exe"))//更新失败：还原旧文件
                        {
                            File.Move("网络实时诊断.old", "网络实时诊断.exe");
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("本地网络可能受限，请先检查您的网络！", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            this.Text = "网络实时诊断 v" + VersionNumber + " [All By Privetix Chan]";
            notifyIcon_Tray.Text = "网络实时诊断 v" + VersionNumber;

            // Columns 3–5 hold the clear, fair and blocked counters, which only the monitor
            // writes.
            dataGridView_Address.Columns[3].ReadOnly = true;
            dataGridView_Address.Columns[4].ReadOnly = true;
            dataGridView_Address.Columns[5].ReadOnly = true;

            // Loads the saved settings and addresses into the controls and grid. It needs the
            // columns Init created.
            ReadOut();

        }

        //DOS命令延迟
        public static void DelayRun(string path, int time)
        {
            // cmd /C runs a ping to the loopback address as a delay, with its output discarded.
            // The & makes cmd run the given path after the ping finishes, whatever its result.
            // With time = 1, a single echo is sent.
            ProcessStartInfo Info = new ProcessStartInfo("cmd.exe", "/C ping 127.0.0.1 -n " + time + " -w 1000 > Nul & " + path);
            Info.WindowStyle = ProcessWindowStyle.Hidden;
            Info.CreateNoWindow = true;
            System.Diagnostics.Process.Start(Info);
            Application.Exit();
        }

        /// <summary>
        /// 初始数据表。
        /// </summary>
        private void Init()
        {
            // Turning off automatic columns keeps the grid to the six defined here.
            // DataPropertyName links each column to a member of the bound IPAddress items. Here
            // that is the program's own type with IpAddr and OnState, not the System.Net class.
            dataGridView_Address.AutoGenerateColumns = false;//自动增加的列出现在最后一列方法
            dataGridView_Address.Columns.AddRange(new DataGridViewColumn[]
            { new DataGridViewTextBoxColumn            { DataPropertyName = "IpAddr",HeaderText = "诊断地址" },
                new DataGridViewComboBoxColumn { CellTemplate = new IpStatusCell(), DataPropertyName = "OnState",HeaderText = "状态",DataSource = IpStatus.GetIpStatuses(),ValueMember = "OnState",DisplayMember = "StatusName" },
                new DataGridViewTextBoxColumn{ DataPropertyName = "Remarks",HeaderText = "备注" },
                new DataGridViewTextBoxColumn{ DataPropertyName = "StatusUnblocked",HeaderText = "畅通" },
                new DataGridViewTextBoxColumn{ DataPropertyName = "GeneralState",HeaderText = "一般" },
                new DataGridViewTextBoxColumn{ DataPropertyName = "StatusBlockage",HeaderText = "堵塞" }
            });
            // Mirrors the first three grid columns so that saved rows can be staged here before
            // they enter the grid.
            DataTableAll.Columns.Add("IpAddr", typeof(string));
            DataTableAll.Columns.Add("OnState", typeof(int));
            DataTableAll.Columns.Add("Remarks", typeof(string));

            _interval = Convert.ToInt32(textBox_Frequency.Text) * 1000;
            _ipAddrs = new BindingList<IPAddress>();
            // Bound here, but ReadOutToDataGridView later unbinds the grid and adds rows directly.
            // After loading, the grid's rows and _ipAddrs are separate.
            dataGridView_Address.DataSource = _ipAddrs;

            dataGridView_Address.RowHeadersVisible = false;//行首标竖线
            // The six widths add up to 560 px, wider than the 223 px grid set in the designer, so
            // the grid scrolls sideways.
            dataGridView_Address.Columns[0].Width = 160;//定义单元格宽度
            dataGridView_Address.Columns[1].Width = 60;//定义单元格宽度
            dataGridView_Address.Columns[2].Width = 220;//定义单元格宽度
            dataGridView_Address.Columns[3].Width = 40;//定义单元格宽度
            dataGridView_Address.Columns[4].Width = 40;//定义单元格宽度
            dataGridView_Address.Columns[5].Width = 40;//定义单元格宽度
            dataGridView_Address.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题字体居中
            dataGridView_Address.AllowUserToResizeColumns = false;//禁止调整列宽
            dataGridView_Address.AllowUserToResizeRows = false;//禁止调整行高
            dataGridView_Address.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;//标题栏禁止调整高度
            dataGridView_Address.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;//首标竖线固定宽度
        }

        /// <summary>
        /// Runs on a thread-pool timer thread, once per interval for each monitored address. Each
        /// call sends one echo, and any exception counts as a failure. The finally block always
        /// records the outcome and may reach a verdict, so every attempt counts toward the window.
        /// </summary>
        public bool PingIP(string ipAddr)
        {
            bool isCompleted = false;

            DateTime startTime = DateTime.Now;
            try
            {

                using (Ping ping = new Ping())
                {
                    PingReply pingReply = ping.Send(ipAddr);

                    if (pingReply.Status == IPStatus.Success)
                    {
                        isCompleted = true;
                    }
                }
            }
            catch
            {
                isCompleted = false;
            }
            finally
            {
                // Records the time the attempt started. The window below is ordered by this time.
                var pingResult = new PingResult() { IpAddr = ipAddr, ExecutionTime = startTime, IsSuccessful = isCompleted };
                // Several timers call this at once, so the shared list is only touched inside the
                // lock. Invoke waits for the UI thread, so the lock is held until each UI update
                // has run.
                lock (_pingResults)
                {
                    try
                    {
                        _pingResults.Add(pingResult);
                        // Takes the newest entries for this address. The count comes from
                        // textBox_NumUp (default 60), not a fixed ten.
                        var lastTenRequests = _pingResults.Where(x => x.IpAddr == ipAddr).OrderByDescending(x => x.ExecutionTime).Take(Convert.ToInt16(textBox_NumUp.Text)).ToList();
                        int FailureNumber = lastTenRequests.Where(x => x.IsSuccessful == false).Count();
                        int SuccessNumber = lastTenRequests.Where(x => x.IsSuccessful == true).Count();

                        // A verdict is given only once the window is full and monitoring is
                        // running, judged by the button caption. At 1 s per ping and a window of
                        // 60, the first verdict comes after about 60 pings. Removing the judged
                        // entries means the next window starts from empty.
                        if (FailureNumber + SuccessNumber >= Convert.ToInt16(textBox_NumUp.Text) && button_Monitor.Text == "停止诊断")
                        {
                            // With the defaults (limit 10 of 60): 10 or more failures means
                            // blocked, 2–9 means fair, and 0 or 1 means clear.
                            if ((lastTenRequests.Where(x => x.IsSuccessful == false).Count()) >= Convert.ToInt16(textBox_Number.Text)) //网络阻塞
                            {
                                lastTenRequests.ForEach(x => _pingResults.Remove(x));//清理为零

                                Invoke(new MethodInvoker(() =>
                                {
                                    for (int i = 0; i < dataGridView_Address.Rows.Count; i++)
                                    {
                                        // Rows are matched by the text of their address cell.
                                        // Every row showing this address gets the colour, the
                                        // tooltip with the time, and one more count in the
                                        // matching column.
                                        if (Convert.ToString(dataGridView_Address.Rows[i].Cells[0].Value) == ipAddr)
                                        {
                                            dataGridView_Address.Rows[i].DefaultCellStyle.BackColor = Color.Red;
                                            dataGridView_Address[0, i].ToolTipText = DateTime.Now + " 网络阻塞";
                                            dataGridView_Address[5, i].Value = Convert.ToInt16(dataGridView_Address[5, i].Value) + 1;//桌面统计
                                            if (checkBox_Result.Checked == true)
                                            {
                                                listBox_Results.Items.Add(DateTime.Now + "\t" + ipAddr + "\t网络阻塞!!");
                                                // Clearing and then setting the selection to the
                                                // last item scrolls to the newest line. It also
                                                // fires SelectedIndexChanged, which limits the list
                                                // to 6000 lines and shows the clear label. This
                                                // pattern recurs after every append.
                                                listBox_Results.SelectedIndex = -1;
                                                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                                            }
                                        }
                                    }
                                }));
                            }
                            else if (lastTenRequests.Where(x => x.IsSuccessful == false).Count() < Convert.ToInt16(textBox_Number.Text) && lastTenRequests.Where(x => x.IsSuccessful == false).Count() > 1) //网络一般
                            {
                                lastTenRequests.ForEach(x => _pingResults.Remove(x));

                                Invoke(new MethodInvoker(() =>
                                {
                                    for (int i = 0; i < dataGridView_Address.Rows.Count; i++)
                                    {
                                        if (Convert.ToString(dataGridView_Address.Rows[i].Cells[0].Value) == ipAddr)
                                        {
                                            dataGridView_Address.Rows[i].DefaultCellStyle.BackColor = Color.LightSalmon;
                                            dataGridView_Address[0, i].ToolTipText = DateTime.Now + " 网络一般";
                                            dataGridView_Address[4, i].Value = Convert.ToInt16(dataGridView_Address[4, i].Value) + 1;//桌面统计
                                            if (checkBox_Result.Checked == true)
                                            {
                                                listBox_Results.Items.Add(DateTime.Now + "\t" + ipAddr + "\t网络一般!");
                                                listBox_Results.SelectedIndex = -1;
                                                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                                            }
                                        }
                                    }
                                }));
                            }
                            else if (lastTenRequests.Where(x => x.IsSuccessful == false).Count() <= 1) //网络畅通
                            {
                                lastTenRequests.ForEach(x => _pingResults.Remove(x));

                                Invoke(new MethodInvoker(() =>
                                {
                                    for (int i = 0; i < dataGridView_Address.Rows.Count; i++)
                                    {
                                        if (Convert.ToString(dataGridView_Address.Rows[i].Cells[0].Value) == ipAddr)
                                        {
                                            dataGridView_Address.Rows[i].DefaultCellStyle.BackColor = Color.GreenYellow;
                                            dataGridView_Address[0, i].ToolTipText = DateTime.Now + " 网络畅通";
                                            dataGridView_Address[3, i].Value = Convert.ToInt16(dataGridView_Address[3, i].Value) + 1;//桌面统计
                                            if (checkBox_Result.Checked == true)
                                            {
                                                listBox_Results.Items.Add(DateTime.Now + "\t" + ipAddr + "\t网络畅通");
                                                listBox_Results.SelectedIndex = -1;
                                                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                                            }
                                        }
                                    }
                                }));
                            }

                            // After any verdict, the rows are counted by colour to set the tray
                            // text and icon. The loop stops before the last row, which is the
                            // grid's new-entry row.
                            Invoke(new MethodInvoker(() =>
                            {
                                dataGridView_Address.Invalidate();//Mono 改变行颜色后不自行重绘

                                int ExclamatoryColor = 0;//接收器是否报警
                                int CrossColor = 0;
                                for (int i = 0; i < dataGridView_Address.Rows.Count - 1; i++)
                                {
                                    if (dataGridView_Address.Rows[i].DefaultCellStyle.BackColor == Color.LightSalmon)
                                    {
                                        ExclamatoryColor++;
                                    }
                                    if (dataGridView_Address.Rows[i].DefaultCellStyle.BackColor == Color.Red)
                                    {
                                        CrossColor++;
                                    }
                                    // Each pass overwrites the tray text, so what remains after
                                    // the last row holds the totals, for example "[!2] [!!1]". The
                                    // cross icon is assigned after the exclamation icon, so any
                                    // blocked row wins.
                                    if (ExclamatoryColor != 0 || CrossColor != 0)//托盘提示
                                    {
                                        notifyIcon_Tray.Text = "网络实时诊断 v" + VersionNumber + " [!" + ExclamatoryColor + "] [!!" + CrossColor + "]";
                                        if (ExclamatoryColor != 0)
                                        {
                                            notifyIcon_Tray.Icon = notifyIcon_Exclamatory.Icon;
                                        }
                                        if (CrossColor != 0)
                                        {
                                            notifyIcon_Tray.Icon = notifyIcon_Cross.Icon;
                                        }

                                    }
                                    else
                                    {
                                        notifyIcon_Tray.Text = "网络实时诊断 v" + VersionNumber;
                                        notifyIcon_Tray.Icon = this.Icon;
                                    }
                                }
                            }));

                        }
                    }
                    catch { }

                }
            }
            return isCompleted;
        }

        /// <summary>
        /// 处理数据表读取的数据。
        /// </summary>
        /// <returns>返回设备地址。</returns>
        private BindingList<IPAddress> GetIpAddrs()
        {
            // Collects the addresses of rows that have a non-empty address and state "0", joined
            // by commas. The grid's last, new-entry row is skipped.
            string AddrLine = "";//定义字符串
            for (int i = 0; i < dataGridView_Address.Rows.Count - 1; i++)
            {
                if (Convert.ToString(dataGridView_Address.Rows[i].Cells[0].Value) != "")
                {
                    if (Convert.ToString(dataGridView_Address.Rows[i].Cells[1].Value) == "0")
                    {
                        AddrLine = (AddrLine + dataGridView_Address.Rows[i].Cells[0].Value.ToString()) + ",";
                    }
                }
            }

            AddrLine = AddrLine.Substring(0, Math.Max(AddrLine.Length - 1, 0));//全部关闭时为空
            if (!string.IsNullOrWhiteSpace(AddrLine))
            {
                var ipaddrs = AddrLine.Split(',');
                if (ipaddrs.Length > 0)
                {
                    return new BindingList<IPAddress>(ipaddrs.Select(x => new IPAddress() { IpAddr = x }).ToList());
                }
            }
            // null means no enabled address. The start branch turns it into an empty list.
            return null;
        }

        /// <summary>
        /// 启动诊断。
        /// </summary>
        private void button_Monitor_Click(object sender, EventArgs e)
        {
            // Saves the current settings and grid before starting or stopping. This is skipped
            // until ReadOut has finished.
            if (WriteOnOff == 1)
            {
                WriteIn();//参数写入文件
            }

            // Does nothing unless the first row holds an address.
            if (dataGridView_Address.Rows.Count != 0)
            {
                if (Convert.ToString(dataGridView_Address.Rows[0].Cells[0].Value) != "")
                {

                    if (button_Monitor.Text == "开始诊断")
                    {
                        // The monitoring settings are locked while a run is active. The stop
                        // branch unlocks them.
                        textBox_Cycle.Enabled = false;
                        comboBox_Cycle.Enabled = false;
                        textBox_Frequency.Enabled = false;
                        textBox_Number.Enabled = false;//诊断控件禁止编辑
                        textBox_NumUp.Enabled = false;

                        MonitorTime = Convert.ToString(DateTime.Now);
                        // Re-read on every start, so a changed frequency takes effect on the next
                        // run.
                        _interval = Convert.ToInt32(textBox_Frequency.Text) * 1000;//组频率

                        // Every row's three counters, including the new-entry row's, are set to
                        // "0". The new-entry row's are then blanked again and the current cell
                        // moved there.
                        foreach (DataGridViewRow dgvr in this.dataGridView_Address.Rows)//在新开始前清除以前数据
                        {
                            dgvr.Cells[3].Value = "0";
                            dgvr.Cells[4].Value = "0";
                            dgvr.Cells[5].Value = "0";
                        }

                        dataGridView_Address[3, dataGridView_Address.Rows.Count - 1].Value = "";//防止最后增值归零时闪现行首三角
                        dataGridView_Address[4, dataGridView_Address.Rows.Count - 1].Value = "";//防止最后增值归零时闪现行首三角
                        dataGridView_Address[5, dataGridView_Address.Rows.Count - 1].Value = "";//防止最后增值归零时闪现行首三角
                        dataGridView_Address.CurrentCell = dataGridView_Address[0, dataGridView_Address.Rows.Count - 1];//防止最后增值归零时闪现行首三角

                        // The list is taken from the grid at this moment. Later edits do not reach
                        // the running timers until monitoring is restarted, which CellEndEdit
                        // does.
                        _ipAddrs = GetIpAddrs() ?? new BindingList<IPAddress>();//组方法，无开启地址时为空组
                        TimeUpi = 0;//周期清零
                        TimeUpj = 0;

                        listBox_Results.Items.Add("");
                        listBox_Results.Items.Add(DateTime.Now + "\t开始诊断...");
                        listBox_Results.SelectedIndex = -1;
                        listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;

                        // Real-time mode, or a minute cycle no longer than two windows, runs
                        // without pausing. Example: 1 minute with a window of 60 gives 60 ≤ 120,
                        // so it runs continuously. 3 minutes gives 180 > 120, so TimeUp = 180 and
                        // cycling starts.
                        if (comboBox_Cycle.SelectedIndex == 0 || ((Convert.ToInt16(textBox_Cycle.Text) * 60) <= (Convert.ToInt16(textBox_NumUp.Text) * 2) && comboBox_Cycle.SelectedIndex == 1))
                        {
                            TimeUp = 0;//实时诊断情况下周期为0
                        }
                        else
                        {
                            if (comboBox_Cycle.SelectedIndex == 1)
                            {
                                TimeUp = Convert.ToInt16(textBox_Cycle.Text) * 60;//以分钟赋值给周期诊断
                            }
                            else if (comboBox_Cycle.SelectedIndex == 2)
                            {
                                TimeUp = Convert.ToInt16(textBox_Cycle.Text) * 60 * 60;//以小时赋值给周期诊断
                            }
                            else if (comboBox_Cycle.SelectedIndex == 3)
                            {
                                TimeUp = Convert.ToInt16(textBox_Cycle.Text) * 60 * 60 * 24;//以天赋值给周期诊断
                            }

                            // Starts the active-phase counter. Without cycling it stays off and
                            // the ping timers run until stopped.
                            timer_Start.Enabled = true;//开启周期诊断
                        }



                        // One System.Threading.Timer per address, with a due time of 0 so the
                        // first ping goes out at once, then every _interval ms on the thread pool.
                        // The list is kept so that stopping or pausing can dispose every timer.
                        _timers =
                          (from ip in _ipAddrs
                           where ip.OnState == 0
                           select new DispatcherTimer()
                           {
                               IpAddr = ip.IpAddr,
                               Timer = new System.Threading.Timer(
                              new TimerCallback((f) => PingIP(ip.IpAddr)), null, 0, this._interval)
                           }).ToList();

                        // This caption is the running flag that PingIP, CellEndEdit and the next
                        // click all compare against.
                        button_Monitor.Text = "停止诊断";
                    }
                    else if (button_Monitor.Text == "停止诊断")
                    {
                        // Disposing the timers stops new pings. Clearing the results means the
                        // next run starts with empty windows.
                        if (_timers != null)
                        {
                            _timers.ForEach(x => x.Timer.Dispose());
                            _timers.Clear();
                        }
                        _pingResults.Clear();

                        timer_Start.Enabled = false;//停止周期诊断
                        timer_Cycle.Enabled = false;

                        listBox_Results.Items.Add(DateTime.Now + "\t" + "停止诊断。");
                        listBox_Results.SelectedIndex = -1;
                        listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;

                        listBox_Results.Items.Add("");
                        // Writes the summary: the time span, the settings used, and for each
                        // enabled row its clear, fair and blocked counts.
                        listBox_Results.Items.Add("诊断结果统计：" + "\t" + "时间[" + MonitorTime + " - " + DateTime.Now + "]");
                        string ComboboxSelectText = "";//周期选择的下拉菜单字符串
                        if (comboBox_Cycle.Text == "实时")//准备是否附加数值号
                        {
                            ComboboxSelectText = "实时]";
                        }
                        else
                        {
                            ComboboxSelectText = textBox_Cycle.Text + comboBox_Cycle.Text + "/次]";//如：1分钟/次或1小时/次
                        }
                        listBox_Results.Items.Add("\t\t周期[" + ComboboxSelectText + "  频率[" + textBox_Frequency.Text + "秒/次]  阻塞上限[" + textBox_Number.Text + "次/" + textBox_NumUp.Text + "次]");
                        listBox_Results.Items.Add("");
                        for (int i = 0; i < dataGridView_Address.Rows.Count - 1; i++)
                        {
                            if (Convert.ToString(dataGridView_Address.Rows[i].Cells[1].Value) == "0")
                            {
                                listBox_Results.Items.Add("地址：" + Convert.ToString(dataGridView_Address.Rows[i].Cells[0].Value) + "\t" + "[" + dataGridView_Address.Rows[i].Cells[3].Value.ToString() + "]畅通" + " \t" + "[" + dataGridView_Address.Rows[i].Cells[4].Value.ToString() + "]一般" + " \t" + "[" + dataGridView_Address.Rows[i].Cells[5].Value.ToString() + "]堵塞");
                            }
                        }
                        listBox_Results.Items.Add("");
                        listBox_Results.SelectedIndex = -1;
                        listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;


                        textBox_Cycle.Enabled = true;
                        comboBox_Cycle.Enabled = true;
                        textBox_Frequency.Enabled = true;
                        textBox_Number.Enabled = true;//诊断控件禁止编辑
                        textBox_NumUp.Enabled = true;

                        button_Monitor.Text = "开始诊断";
                    }
                }
            }
        }
        /// <summary>
        /// Ticks once a second during the active phase. The check comes before the increment, so
        /// with a window of 60 the switch happens on tick 121. The caller's timer flags must be set
        /// before MonitorOn_Off runs, because it reads them.
        /// </summary>
        private void timer_Start_Tick(object sender, EventArgs e) //开始诊断
        {

            if (TimeUpj >= Convert.ToInt16(textBox_NumUp.Text) * 2)//判断周期
            {
                TimeUpj = 0;//周期计数清零
                timer_Start.Enabled = false;//停止开始诊断
                timer_Cycle.Enabled = true;//启动停止诊断

                MonitorOn_Off();
            }
            else
            {
                TimeUpj++;
            }
        }

        /// <summary>
        /// Ticks once a second during the pause phase. After TimeUp seconds it turns the active
        /// phase back on and lets MonitorOn_Off restart the pings.
        /// </summary>
        private void timer_Cycle_Tick(object sender, EventArgs e) //停止诊断
        {
            if (TimeUpi >= TimeUp)//判断周期
            {
                TimeUpi = 0;//周期计数清零
                timer_Start.Enabled = true;//开启开始诊断
                timer_Cycle.Enabled = false;//停止停止诊断

                MonitorOn_Off();
            }
            else
            {
                TimeUpi++;
            }
        }

        /// <summary>
        /// Chooses resume or pause purely from timer_Start.Enabled, which both tick handlers set
        /// just before calling this.
        /// </summary>
        private void MonitorOn_Off()//开始加载/停止诊断数据
        {
            if (timer_Start.Enabled == true)//开启条件下运行的诊断
            {
                listBox_Results.Items.Add(DateTime.Now + "\t" + "继续诊断...");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;

                // Builds fresh timers from the address list taken at start, in the same way as the
                // start branch.
                _timers =
                    (from ip in _ipAddrs
                     where ip.OnState == 0
                     select new DispatcherTimer()
                     {
                         IpAddr = ip.IpAddr,
                         Timer = new System.Threading.Timer(
                     new TimerCallback((f) => PingIP(ip.IpAddr)), null, 0, this._interval)
                     }).ToList();
            }
            else if (timer_Start.Enabled == false)
            {
                listBox_Results.Items.Add(DateTime.Now + "\t" + "诊断暂停，等待下一周期继续...");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;

                if (_timers != null)//停止条件下运行的诊断
                {
                    _timers.ForEach(x => x.Timer.Dispose());
                    _timers.Clear();
                }
                // Drops partial windows, so each active phase judges only its own pings.
                _pingResults.Clear();
            }
        }
        /// <summary>
        /// PING
        /// </summary>
        /// <param name="IPs"></param>
        private void PingFast(string IPs)
        {
            // Runs on a Task for each ping of the Ping -T loop. It sends one echo, builds a
            // multi-line description of a reply, and updates the statistics on the UI thread
            // through Invoke, so PFR is changed only by the UI thread.
            string result;
            Ping ps = new Ping();
            PingReply reply = ps.Send(IPs);
            ps.Dispose();
            if (reply.Status == IPStatus.Success)
            {
                var sb = new StringBuilder();
                sb.AppendLine($"地址:{reply.Address.ToString()}  ");
                sb.AppendLine($"响应速度:{reply.RoundtripTime}ms  ");
                sb.AppendLine($"字节大小:{reply.Buffer.Length}  ");
                sb.AppendLine($"TTL:{reply.Options.Ttl}  ");
                result = sb.ToString();

                Invoke(new MethodInvoker(() =>
                {
                    PFR[1]++;

                    // Round-trip times are converted to Int16 and fold into the minimum, maximum
                    // and running sum.
                    if (PFR[2] > Convert.ToInt16(reply.RoundtripTime))
                    {
                        PFR[2] = Convert.ToInt16(reply.RoundtripTime);
                    }

                    if (PFR[3] < Convert.ToInt16(reply.RoundtripTime))
                    {
                        PFR[3] = Convert.ToInt16(reply.RoundtripTime);
                    }

                    PFR[4] = PFR[4] + Convert.ToInt16(reply.RoundtripTime);
                }));
            }
            else if (reply.Status == IPStatus.TimedOut)
            {
                result = "地址:" + IPs + "\t请求超时！";
            }
            else
            {
                result = "地址:" + IPs + "\t请求失败！";
            }

            // Output is added only while the loop is still running. Replies that arrive after the
            // stop click are dropped.
            if (but_PingStart.Text == "Ping ■")
            {
                Invoke(new MethodInvoker(() =>
                {
                    listBox_Results.Items.Add(result);
                    listBox_Results.SelectedIndex = -1;
                    listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                }));
            }
        }


        /// <summary>
        /// Toggles the Ping -T loop. The button caption tells which branch runs.
        /// </summary>
        private void but_Start_Click(object sender, EventArgs e)
        {
            if (WriteOnOff == 1)
            {
                WriteIn();//参数写入文件
            }

            if (but_PingStart.Text == "Ping -T")
            {
                // Disables every tool and then re-enables just this button, so it can serve as the
                // stop button.
                EnabledFalse();
                but_PingStart.Enabled = true;

                listBox_Results.Items.Add("");
                listBox_Results.Items.Add(System.DateTime.Now + "\t" + "ping -t " + textBox_Address.Text + "\t" + "开始...");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;


                // The textbox is in seconds. A value of 2 gives a 2000 ms tick.
                Frequency.Interval = Convert.ToInt16(textBox_Fre.Text) * 1000;

                // The first ping is sent at once and counted as sent number 1. Later pings come
                // from Frequency_Tick.
                Task.Run(() => PingFast(textBox_Address.Text));
                PFR[0] = 1;
                PFR[1] = 0;//成功
                PFR[2] = 999999;//最小值
                PFR[3] = 0;//最大值
                PFR[4] = 0;//平均值
                Frequency.Enabled = true;

                but_PingStart.Text = "Ping ■";
            }
            else if (but_PingStart.Text == "Ping ■")
            {
                if (Frequency.Enabled == true)
                {
                    Frequency.Enabled = false;

                    listBox_Results.Items.Add("");
                    listBox_Results.Items.Add(textBox_Address.Text + " 的 Ping 统计信息：");
                    // Loss is (sent − received) / sent × 100, rounded. With 10 sent and 8 received
                    // that is 20%. The average divides the round-trip sum by the number sent, so
                    // 400 ms over 10 sent shows 40 ms.
                    listBox_Results.Items.Add("    数据包: 已发送 = " + PFR[0] + "，已接收 = " + PFR[1] + "，丢失 = " + (PFR[0] - PFR[1]) + " (" + Math.Round((PFR[0] - PFR[1]) / PFR[0] * 100) + "% 丢失)，");
                    listBox_Results.Items.Add("往返行程的估计时间(以毫秒为单位)：");
                    listBox_Results.Items.Add("    最短 = " + PFR[2] + "ms，最长 = " + PFR[3] + "ms，平均 = " + Math.Round(PFR[4] / PFR[0]) + "ms");
                    listBox_Results.Items.Add("");
                    listBox_Results.Items.Add(System.DateTime.Now + "\t" + "ping -t " + textBox_Address.Text + "\t" + "手动终止。");
                    listBox_Results.SelectedIndex = -1;
                    listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                }

                // Resets every tool's caption and enabled state, which also stops the loop from
                // printing further replies.
                EnabledTrue();
            }
        }

        /// <summary>
        /// Each tick sends one ping in the background and counts it as sent straight away, before
        /// any reply.
        /// </summary>
        private void Frequency_Tick(object sender, EventArgs e)
        {
            Task.Run(() => PingFast(textBox_Address.Text));

            PFR[0]++;
        }

        private void but_PingNStart_Click(object sender, EventArgs e)
        {
            if (WriteOnOff == 1)
            {
                WriteIn();//参数写入文件
            }

            if (but_PingNStart.Text == "Ping -N")
            {
                EnabledFalse();
                but_PingNStart.Enabled = true;

                listBox_Results.Items.Add("");
                listBox_Results.Items.Add(System.DateTime.Now + "\t" + "ping -n " + textBox_PingNum.Text + " -i " + textBox_Fre.Text + " " + textBox_Address.Text + "\t" + "开始...");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                new Task(() =>
                {
                    // Runs in the background through CmdFast, with the count and address stripped
                    // of shell metacharacters by CmdArg.
                    CmdFast("ping -n " + CmdArg(textBox_PingNum.Text) + " " + CmdArg(textBox_Address.Text));

                }).Start();

                but_PingNStart.Text = "Ping ■";
            }
            else if (but_PingNStart.Text == "Ping ■")
            {
                // taskkill /T also ends the ping started under cmd.exe. Waiting for taskkill to
                // exit makes sure the kill has happened before the handle is closed.
                Process.Start(new ProcessStartInfo("taskkill.exe", "/F /T /PID " + proCMD.Id) { CreateNoWindow = true, UseShellExecute = false }).WaitForExit();//结束 CMD 及其仍在运行的命令
                proCMD.Close();

                listBox_Results.Items.Add(System.DateTime.Now + "\t" + "ping -n " + textBox_PingNum.Text + " " + textBox_Address.Text + "\t" + "手动终止。");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;

                EnabledTrue();
            }
        }

        private void but_TracertStart_Click(object sender, EventArgs e)
        {
            if (WriteOnOff == 1)
            {
                WriteIn();//参数写入文件
            }

            if (but_TracertStart.Text == "Tracert -D")
            {
                // Turns on the location lookup for hop lines in CmdFast.
                Tr = 1;

                EnabledFalse();
                but_TracertStart.Enabled = true;

                listBox_Results.Items.Add("");
                listBox_Results.Items.Add(System.DateTime.Now + "\t" + "tracert -d " + textBox_Address.Text + "\t" + "开始...");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                new Task(() =>
                {
                    // tracert -d prints hops as numeric addresses, which the address pattern in
                    // CmdFast relies on.
                    CmdFast("tracert -d " + CmdArg(textBox_Address.Text));//最大追踪跃点30次

                }).Start();

                but_TracertStart.Text = "Tracert ■";
            }
            else if (but_TracertStart.Text == "Tracert ■")
            {
                Tr = 0;
                Process.Start(new ProcessStartInfo("taskkill.exe", "/F /T /PID " + proCMD.Id) { CreateNoWindow = true, UseShellExecute = false }).WaitForExit();//结束 CMD 及其仍在运行的命令
                proCMD.Close();

                listBox_Results.Items.Add(System.DateTime.Now + "\t" + "tracert -d " + textBox_Address.Text + "\t" + "手动终止。");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;

                EnabledTrue();
            }
        }

        /// <summary>
        /// 去除命令行特殊字符
        /// </summary>
        private static string CmdArg(string value)
        {
            // Removes & | < > ^ " % ( ), so "a&b" becomes "ab". A null value becomes an empty
            // string.
            return value == null ? "" : Regex.Replace(value, "[&|<>^\"%()]", "");
        }

        /// <summary>
        /// CMD
        /// </summary>
        /// <param name="CmdLine"></param>
        private void CmdFast(string CmdLine)
        {
            // Sets up the shared proCMD again on each call as an interactive cmd.exe with all
            // three streams redirected. The caller has to be off the UI thread, because the reads
            // below block until output arrives.
            proCMD.StartInfo.FileName = "cmd.exe";
            proCMD.StartInfo.RedirectStandardError = true;//重定向标准错误输出
            proCMD.StartInfo.RedirectStandardInput = true;//接受来自调用程序的输入信息
            proCMD.StartInfo.RedirectStandardOutput = true;//由调用程序获取输出信息
            proCMD.StartInfo.CreateNoWindow = true;//不显示程序窗口
            proCMD.StartInfo.UseShellExecute = false;//是否指定操作系统外壳进程启动程序
            proCMD.Start();//启动程序

            proCMD.StandardInput.WriteLine(CmdLine);
            // Skips the lines cmd prints before the command's own output. They are read one by one
            // because stdout can only be consumed in order.
            string temp = proCMD.StandardOutput.ReadLine();//除去DOS前四行无用的说明 
            temp = proCMD.StandardOutput.ReadLine();
            temp = proCMD.StandardOutput.ReadLine();
            temp = proCMD.StandardOutput.ReadLine();
            // cmd reads its input one line at a time, so "exit" is taken only after the command
            // has finished. The echoed line containing "exit" then marks the end of the output.
            proCMD.StandardInput.WriteLine("exit");
            string output = proCMD.StandardOutput.ReadLine();
            while (output.Contains("exit") != true)//判断它启动的CMD窗体中是否读完
            {
                // Each line is handed to the UI thread. It is only shown while the address box is
                // disabled, that is while a tool is running, so lines left over after a manual
                // stop are not added.
                Invoke(new MethodInvoker(() =>
                {
                    if (textBox_Address.Enabled == false)
                    {
                        // Translates English phrases from tcping and its help text into Chinese.
                        // The order matters where phrases overlap: "failed." is replaced before "
                        // fail", so the longer form is not split.
                        output = output.Replace("Probing", "探测").Replace("No response - time=", "无响应-时间 = ").Replace("Port is open - time=", "端口响应-时间 = ").Replace("Ping statistics for ", "统计Ping ").Replace("probes sent.", "个数据包已发送").Replace("successful,", "成功, ").Replace("failed.", "失败. ").Replace(" fail", " 失败").Replace("/tcp", "");
                        output = output.Replace("Approximate trip times in milli-seconds (successful connections only):", "往返程的预计时间(毫秒)(仅限成功连接):").Replace("Approximate trip times in milli-seconds:", "往返程的预计时间(毫秒)(仅限成功连接):").Replace("Minimum ", "最小值 ").Replace("Maximum ", "最大值 ").Replace("Average ", "平均值 ").Replace("Was unable to connect, cannot provide trip statistics.", "无法连接，无法提供往返程的统计信息.");
                        output = output.Replace("Could not find host", "找不到主机").Replace("Pinging continuously", "持续Ping").Replace("Press control-c to stop", "按 Ctrl+C 停止").Replace("Check the last flag before server-address.", "检查服务器地址前的最后一个标志").Replace("Did you specify a flag and forget its argument", "你指定了一个标志并忘记了它的参数吗");
                        output = output.Replace("ping continuously until stopped via control-c", "连续ping直到 Ctrl+C 停止");
                        output = output.Replace("for instance, send 5 pings", "例如，发送5个ping").Replace("for instance, ping every 5 seconds", "例如，每5秒ping一次").Replace("for instance, wait 0.5 seconds for a response", "例如，等待0.5秒响应");
                        output = output.Replace("include date and time on each line", "在每行包含日期和时间").Replace("enable beeps (1 for on-down, 2 for on-up,", "启用beeps(1表示on-down, 2表示on-up，").Replace("3 for on-change, 4 for always)", "3代表变化，4代表总是)");
                        output = output.Replace("for instance, relookup the hostname every 5 pings", "例如，每5次ping就重新查找主机名");
                        output = output.Replace("automatically exit on a successful ping", "ping成功后自动退出");
                        output = output.Replace("print version and exit", "打印版本并退出");
                        output = output.Replace("include jitter, using default rolling average", "包含抖动，使用默认滚动平均").Replace("include jitter, with a rolling average size of (for instance) 5", "包含抖动，滚动平均大小为(例如)5");
                        output = output.Replace("mirror output to a filename specified after '--tee'", "将输出镜像到'——tee'后面指定的文件名").Replace("Append to the --tee filename rather than overwriting it", "附加到——tee文件名，而不是覆盖它");
                        output = output.Replace("prefer ipv4", "首选ipv4").Replace("prefer ipv6", "首选ipv6").Replace("only show an output line on changed state", "只显示更改状态下的输出行");
                        output = output.Replace("treat the \"server - address\" as a filename instead, loop through file line by line", "将\"server - address\"作为文件名，逐行遍历文件");
                        output = output.Replace("Specify source address _X_.  Source must be a valid IP for the client computer", "指定源地址_X_。 源必须是客户端计算机的有效IP").Replace("Alternate method to specify port", "指定端口的替代方法").Replace("Print domain name on each line if available", "如果可用，在每行上打印域名");
                        output = output.Replace("Use ANSI color sequences (cygwin)", "使用ansi颜色序列(cygwin)").Replace("Use Windows color sequences", "使用窗口颜色序列");
                        output = output.Replace("HTTP Options", "HTTP选项").Replace("HTTP mode (use url without", "HTTP模式(使用url而不使用").Replace("include target URL on each line", "每行包含目标URL").Replace("use POST rather than GET (may avoid caching)", "使用post而不是GET(可能会避免缓存)").Replace("use HEAD rather than GET", "使用head而不是GET").Replace("specify a proxy server", "指定代理服务器").Replace("specify a proxy port", "指定代理端口").Replace("specify 'Proxy-Authorization: Basic' header in format username:password", "指定'Proxy-Authorization: Basic'头，格式为username:password");
                        output = output.Replace("Debug Options", "调试选项").Replace("force tcping to send at least one byte", "强制tcp至少发送一个字节").Replace("include a header with original args and date.  Implied if using --tee", "包含一个带有原始参数和日期的头文件。 如果使用——tee，则暗示").Replace("use a 'blocking' socket to connect.  This prevents -w from working and uses the", "使用“blocking”套接字连接。 这将阻止-w工作，并使用").Replace("default timeout (as long as 20 seconds in my case).  However it candetect an actively refused connection vs a timeout.", "默认超时(在我的情况下，只要20秒)。 然而，它可以检测主动拒绝连接vs超时").Replace("If you don't pass server-port, it defaults to 80.", "如果不通过服务器端口，默认值为80。");
                        output = output.Replace("tcping.exe by Sam Porter ", "TcPing by Sam & Privetix").Replace("Please see", "请参阅").Replace("for updates", "更新");
                        // tcping is stored under the name ping.dll, so its usage lines are
                        // rewritten to say tcping.
                        output = output.Replace("Usage: ping.dll", "用法：tcping").Replace("Usage (full): ping.dll", "用法（全部）：tcping");
                        if (Tr == 1)//是否切换归属地
                        {
                            // Lines with a colon or the word 路由 are left alone, which leaves the
                            // numbered hop lines.
                            if (output.Contains(":") == false && output.Contains("路由") == false)
                            {
                                string tab = "\t";//固定占格
                                Match match = Regex.Match(output, @"\d{1,3}.\d{1,3}.\d{1,3}.\d{1,3}");
                                if (match.Value.Length >= 15 || output.Contains("毫秒"))//归属地占格修正
                                {
                                    tab = "";
                                }
                                // Any match containing "192." is labelled as local network without
                                // a lookup.
                                if (match.Value.Contains("192."))//显示局域网
                                {
                                    output = output + tab + "本地局域网";
                                }
                                else if (match.Value != "")
                                {
                                    output = output + tab + GetIpAddressIPApi(match.Value);
                                }
                            }
                        }

                        listBox_Results.Items.Add(output);
                        listBox_Results.SelectedIndex = -1;
                        listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                    }

                }));
                output = proCMD.StandardOutput.ReadLine();
            }

            Invoke(new MethodInvoker(() =>
            {
                // Log lines show tcping instead of the stored file name ping.dll.
                CmdLine = CmdLine.Replace("ping.dll", "tcping");
                listBox_Results.Items.Add(System.DateTime.Now + "\t" + CmdLine + "\t" + "执行完毕。");

                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;


                // Returns every tool to its idle state and turns off the tracert location lookup
                // once the command ends on its own.
                EnabledTrue();

                Tr = 0;

            }));

            proCMD.StandardInput.AutoFlush = true;
            // The exit command has already been sent, so this returns once cmd closes. The handle
            // is released afterwards.
            proCMD.WaitForExit();//等待程序执行完退出进程
            proCMD.Close();
        }

        private void listBox_Results_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox_Results.Items.Count > 1)
            {
                // The 448 px list shows about 37 lines of 12 px. From 38 lines on, a vertical
                // scroll bar appears, so the clear label moves 18 px left to stay clear of it.
                if (listBox_Results.Items.Count >= 38)
                {
                    label_Clear.Left = 792;
                }
                else
                {
                    label_Clear.Left = 810;
                }
                label_Clear.Visible = true;
            }

            // Runs on each selection change, which every append triggers, so the list never keeps
            // more than 6000 lines. The oldest lines go first.
            while (listBox_Results.Items.Count > 6000)//最多保留6000行
            {
                this.listBox_Results.Items.RemoveAt(0);//删除最初始一行
            }
        }

        private void listBox_Results_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies all selected lines, each ending in CRLF. The list allows extended
            // multi-selection.
            if ((e.Control == true) && (e.KeyCode == Keys.C))
            {
                if (listBox_Results.SelectedIndex >= 0)//listbox控制不能为空复制，否则异常
                {
                    String str = "";
                    for (int i = 0; i < listBox_Results.SelectedItems.Count; i++)
                    {
                        str += listBox_Results.SelectedItems[i].ToString() + "\r\n";
                    }
                    Clipboard.SetDataObject(str);//复制进剪切板
                }
            }
        }

        #region 文件操作

        /// <summary>
        /// Rewrites data.ryx in the working folder. Each line is key=value; the blocking limit
        /// holds "limit TAB window". After the 地址组= marker comes one "address TAB state TAB
        /// remarks" line per grid row, leaving out the new-entry row.
        /// </summary>
        private void WriteIn()//写入文件
        {
            if (!File.Exists(Environment.CurrentDirectory + "\\data.ryx"))
            {
                StreamWriter sw = new StreamWriter(Environment.CurrentDirectory + "\\data.ryx", false, Encoding.UTF8);
                sw.WriteLine("这是一个配置文件！——Privetix Chan");
                sw.Flush();
                sw.Close();
            }
            // Opened with append set to false, so the file is replaced each time.
            StreamWriter Out = new StreamWriter(Environment.CurrentDirectory + "\\data.ryx", false, Encoding.UTF8);
            Out.WriteLine("周期数=" + textBox_Cycle.Text);//周期选择数值
            Out.WriteLine("周期单位=" + comboBox_Cycle.Text);//周期选择
            Out.WriteLine("组频率=" + textBox_Frequency.Text);//组频率
            Out.WriteLine("阻塞上限=" + textBox_Number.Text + "\t" + textBox_NumUp.Text);//阻塞上限
            Out.WriteLine("显示诊断结果=" + checkBox_Result.Checked.ToString());//接收器开关
            Out.WriteLine("地址=" + textBox_Address.Text);//单Ping T地址
            Out.WriteLine("频率=" + textBox_Fre.Text);//单Ping 频率
            Out.WriteLine("次数=" + textBox_PingNum.Text);
            Out.WriteLine("CMD=" + textBox_CMD.Text);
            Out.WriteLine("端口=" + textBox_Port.Text);
            Out.WriteLine("地址组=");//预留行开始数据基准行
            if (WriteDefault == 0)
            {
                for (int ipge = 0; ipge < dataGridView_Address.Rows.Count - 1; ipge++)
                {
                    Out.WriteLine(Convert.ToString(dataGridView_Address.Rows[ipge].Cells[0].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[ipge].Cells[1].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[ipge].Cells[2].Value));
                }
            }
            else if (WriteDefault == 1)
            {
                // Writes an empty address line. ReadOutToDataGridView skips it because it has no
                // address or state.
                Out.WriteLine("\t\t");
                WriteDefault = 0;
            }
            Out.Flush();
            Out.Close();
        }

        private void ReadOut()//读取文件
        {
            if (File.Exists(Environment.CurrentDirectory + "\\data.ryx"))
            {
                try
                {
                    // ReadTxTContent ends every line, including the last, with
                    // Environment.NewLine. Each value below is taken from after its key up to the
                    // next line break.
                    string Number = ReadTxTContent(Environment.CurrentDirectory + "\\data.ryx");
                    string file = Number;//对象必须为文本值的类型
                    // LastIndexOf plus the key length points just past the equals sign. Using the
                    // last match matters for "频率=": it also appears inside "组频率=", and the
                    // standalone line is written later in the file.
                    file = Number.Substring((Number.LastIndexOf("周期数=") + 4));
                    textBox_Cycle.Text = file.Substring(0, file.IndexOf(Environment.NewLine));
                    file = Number.Substring((Number.LastIndexOf("周期单位=") + 5));
                    file = file.Substring(0, file.IndexOf(Environment.NewLine));
                    // Selects the saved unit by its text. The selection becomes −1 if no item
                    // matches.
                    comboBox_Cycle.SelectedIndex = comboBox_Cycle.FindString(file);
                    file = Number.Substring((Number.LastIndexOf("组频率=") + 4));
                    textBox_Frequency.Text = file.Substring(0, file.IndexOf(Environment.NewLine));
                    file = Number.Substring((Number.LastIndexOf("阻塞上限=") + 5));
                    file = file.Substring(0, file.IndexOf(Environment.NewLine));
                    // The blocking limit is saved as "limit TAB window". A line without a tab
                    // makes line[1] throw, which sends ReadOut to its catch branch.
                    string[] line = file.Split(new string[] { "\t" }, StringSplitOptions.None);//阻塞上限字符分离
                    textBox_Number.Text = line[0];
                    textBox_NumUp.Text = line[1];
                    file = Number.Substring((Number.LastIndexOf("显示诊断结果=") + 7));
                    checkBox_Result.Checked = Convert.ToBoolean(file.Substring(0, file.IndexOf(Environment.NewLine)));
                    file = Number.Substring((Number.LastIndexOf("地址=") + 3));
                    textBox_Address.Text = file.Substring(0, file.IndexOf(Environment.NewLine));
                    file = Number.Substring((Number.LastIndexOf("频率=") + 3));
                    textBox_Fre.Text = file.Substring(0, file.IndexOf(Environment.NewLine));
                    file = Number.Substring((Number.LastIndexOf("次数=") + 3));
                    textBox_PingNum.Text = file.Substring(0, file.IndexOf(Environment.NewLine));
                    file = Number.Substring((Number.LastIndexOf("CMD=") + 4));
                    textBox_CMD.Text = file.Substring(0, file.IndexOf(Environment.NewLine));
                    file = Number.Substring((Number.LastIndexOf("端口=") + 3));
                    textBox_Port.Text = file.Substring(0, file.IndexOf(Environment.NewLine));
                    // The address lines start after "地址组=" (4 characters) and the line break that
                    // follows it.
                    file = Number.Substring((Number.LastIndexOf("地址组=" + Environment.NewLine) + 4 + Environment.NewLine.Length));
                    ReadOutToDataGridView(file);
                    // From 22 rows on, the address column is 16 px narrower.
                    if (dataGridView_Address.Rows.Count >= 22)
                    {
                        dataGridView_Address.Columns[0].Width = 144;
                    }
                    else
                    {
                        dataGridView_Address.Columns[0].Width = 160;
                    }

                }
                catch
                {
                    // Any parse failure lands here: a missing key, a bad boolean, a missing tab,
                    // or a null from ReadTxTContent. The file is rewritten from the current
                    // controls with an empty address list and read again. That rewritten file
                    // parses, which ends the recursion.
                    comboBox_Cycle.SelectedIndex = 0;
                    WriteDefault = 1;//写入默认
                    WriteIn();
                    ReadOut();
                }
            }
            else
            {
                comboBox_Cycle.SelectedIndex = 0;
                WriteDefault = 1;//写入默认
                WriteIn();
                ReadOut();
            }
            // Saving on later clicks and edits becomes possible only from here on.
            WriteOnOff = 1;
        }

        private void ReadOutToDataGridView(string dgv_all)//ReadOut数据加载进dataGridView
        {
            // Counts '\n' characters, so a last line without a line break is not loaded.
            int rows = dgv_all.Split('\n').Length - 1;
            string[] file = dgv_all.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            DataTableAll.Rows.Clear();
            for (int a = 0; a < rows; a++)
            {
                string[] line = file[a].Split(new string[] { "\t" }, StringSplitOptions.None);//rn分离字符分离出"\t"包含的项，定义本次操作通过"\t"转行
                DataRow dr1 = DataTableAll.NewRow();

                // Rows missing an address or a state are skipped. Each line needs at least two
                // tabs, or line[1] or line[2] throws.
                if (line[0].ToString() != "" & line[1].ToString() != "")
                {
                    dr1["IpAddr"] = line[0].ToString();
                    // The column is typed as int, so DataTable converts the text, such as "0" to
                    // 0.
                    dr1["OnState"] = line[1];
                    dr1["Remarks"] = line[2];

                    DataTableAll.Rows.Add(dr1);
                }
            }
            dataGridView_Address.DataSource = null;//最后加载：逐行填入，Mono 的绑定表格无法新增行
            dataGridView_Address.Rows.Clear();
            foreach (DataRow dr in DataTableAll.Rows)
            {
                dataGridView_Address.Rows.Add(dr["IpAddr"], dr["OnState"], dr["Remarks"]);
            }
        }

        /// <summary>
        /// 读取txt文件内容
        /// </summary>
        /// <param name="File_Dir"></param>
        /// <returns></returns>
        private String ReadTxTContent(string File_Dir)
        {
            // Reads the file line by line and joins the lines with Environment.NewLine, so ReadOut
            // sees one line-ending style whatever the file contains. Returns null if the file
            // cannot be read.
            try
            {
                string strNumberLine = string.Empty;
                using (StreamReader sr = new StreamReader(File_Dir))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        strNumberLine = strNumberLine + line + Environment.NewLine;
                    }
                }
                return strNumberLine;
            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
                return null;
            }
        }


        private void dataGridView_Address_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only while no tool is running. It copies the clicked row's address into the
            // single-address box and remembers it for the change check in CellEndEdit.
            if (textBox_Address.Enabled == true)
            {
                if (Convert.ToString(dataGridView_Address.Rows[dataGridView_Address.CurrentRow.Index].Cells[0].Value) != "")
                {
                    textBox_Address.Text = Convert.ToString(dataGridView_Address.Rows[dataGridView_Address.CurrentRow.Index].Cells[0].Value);
                    ChangeText = Convert.ToString(dataGridView_Address.Rows[dataGridView_Address.CurrentRow.Index].Cells[0].Value);//备份使用中一直保持备份
                }

            }

        }

        private void dataGridView_Address_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the current row unless its address is empty, then adjusts the column
            // width and saves.
            if (e.KeyCode == Keys.Delete)//keyPress为字符键，keyDownFn、Ctrl、Alt、Shift等功能键；
            {
                if (Convert.ToString(dataGridView_Address.Rows[dataGridView_Address.CurrentRow.Index].Cells[0].Value) != "")
                {
                    WriteOnOff = 0;
                    dataGridView_Address.Rows.RemoveAt(dataGridView_Address.CurrentRow.Index);
                    WriteOnOff = 1;
                    if (dataGridView_Address.Rows.Count >= 22)
                    {
                        dataGridView_Address.Columns[0].Width = 144;
                    }
                    else
                    {
                        dataGridView_Address.Columns[0].Width = 160;
                    }
                    WriteIn();
                }
            }
            if (e.KeyCode == Keys.F11)//上移
            {
                int RowUpdate = dataGridView_Address.CurrentRow.Index;//返回选中的Row
                // Allowed for every row except the first and the new-entry row.
                if (RowUpdate > 0 && RowUpdate < dataGridView_Address.Rows.Count - 1)
                {
                    WriteOnOff = 0;
                    string UpdateStrRow = "";//先创建字符，存储上移的行数值
                    string UpdateStrLine = Convert.ToString(dataGridView_Address.Rows[RowUpdate].Cells[0].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[RowUpdate].Cells[1].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[RowUpdate].Cells[2].Value);
                    dataGridView_Address.Rows.RemoveAt(RowUpdate);//删除指定上移行
                    // After the removal, rows 0..R−2 are written first, then the moved row, then
                    // the rest starting at the row that was directly above it. Example: A,B,C with
                    // C selected (R = 2) becomes A,C,B.
                    for (int upface = 0; upface < RowUpdate - 1; upface++)//逐行读取上方及自身以上部分至字符
                    {
                        UpdateStrRow = UpdateStrRow + Convert.ToString(dataGridView_Address.Rows[upface].Cells[0].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[upface].Cells[1].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[upface].Cells[2].Value) + "\r\n";
                    }
                    UpdateStrRow = UpdateStrRow + UpdateStrLine + "\r\n";//上移行置于上方
                    for (int downface = RowUpdate - 1; downface < dataGridView_Address.Rows.Count - 1; downface++)
                    {
                        UpdateStrRow = UpdateStrRow + Convert.ToString(dataGridView_Address.Rows[downface].Cells[0].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[downface].Cells[1].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[downface].Cells[2].Value) + "\r\n";
                    }
                    // Reloading rebuilds the rows from their first three cells, so counters and
                    // row colours are not carried over.
                    ReadOutToDataGridView(UpdateStrRow);
                    dataGridView_Address.CurrentCell = dataGridView_Address[0, RowUpdate - 1];
                    WriteOnOff = 1;
                    WriteIn();
                }
            }
            if (e.KeyCode == Keys.F12)//下移
            {
                int RowUpdate = dataGridView_Address.CurrentRow.Index;//返回选中的Row
                // Allowed for every row except the last real row and the new-entry row.
                if (RowUpdate < dataGridView_Address.Rows.Count - 2)
                {
                    WriteOnOff = 0;
                    string UpdateStrRow = "";//先创建字符，存储下移的行数值
                    string UpdateStrLine = Convert.ToString(dataGridView_Address.Rows[RowUpdate].Cells[0].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[RowUpdate].Cells[1].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[RowUpdate].Cells[2].Value);
                    dataGridView_Address.Rows.RemoveAt(RowUpdate);//删除指定下移行
                    // After the removal, rows 0..R are written (the row that was below is now at
                    // R), then the moved row, then the rest. Example: A,B,C with A selected (R =
                    // 0) becomes B,A,C.
                    for (int upface = 0; upface < RowUpdate + 1; upface++)//逐行读取上方及自身以上部分至字符
                    {
                        UpdateStrRow = UpdateStrRow + Convert.ToString(dataGridView_Address.Rows[upface].Cells[0].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[upface].Cells[1].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[upface].Cells[2].Value) + "\r\n";
                    }
                    UpdateStrRow = UpdateStrRow + UpdateStrLine + "\r\n";//下移行置于下方
                    for (int downface = RowUpdate + 1; downface < dataGridView_Address.Rows.Count - 1; downface++)
                    {
                        UpdateStrRow = UpdateStrRow + Convert.ToString(dataGridView_Address.Rows[downface].Cells[0].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[downface].Cells[1].Value) + "\t" + Convert.ToString(dataGridView_Address.Rows[downface].Cells[2].Value) + "\r\n";
                    }
                    ReadOutToDataGridView(UpdateStrRow);
                    dataGridView_Address.CurrentCell = dataGridView_Address[0, RowUpdate + 1];
                    WriteOnOff = 1;
                    WriteIn();
                }
            }
        }

        private void dataGridView_Address_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == dataGridView_Address.NewRowIndex)//Mono 在此事件之后才把新行变为普通行，之前读不到新行的值
            {
                // Queuing the same handler again through BeginInvoke makes it run once the
                // new-entry row has turned into a normal row.
                BeginInvoke(new DataGridViewCellEventHandler(dataGridView_Address_CellEndEdit), sender, e);
                return;
            }
            string CellText = "";
            CellText = Convert.ToString(dataGridView_Address.Rows[e.RowIndex].Cells[0].Value);
            // An address that differs from the last clicked one, including a freshly typed one,
            // has its state reset to 0 (enabled).
            if (ChangeText != CellText)
            {
                dataGridView_Address.Rows[e.RowIndex].Cells[1].Value = 0;

            }
            dataGridView_Address.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.White;

            // Compares every address with every other one. If a value appears more than once, the
            // row being edited is the one removed, with saving turned off during the removal.
            foreach (DataGridViewRow dr1 in dataGridView_Address.Rows)
            {
                if (dr1.Cells[0].Value != null)
                {
                    int r = 0;
                    foreach (DataGridViewRow dr2 in dataGridView_Address.Rows)
                    {
                        if (dr2.Cells[0].Value != null)
                        {
                            if (dr1.Cells[0].Value.ToString().Equals(dr2.Cells[0].Value.ToString()))
                            {
                                r++;
                            }
                        }
                    }
                    if (r > 1)
                    {
                        MessageBox.Show("地址[" + dr1.Cells[0].Value + "]已存在！", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        WriteOnOff = 0;
                        dataGridView_Address.Rows.RemoveAt(e.RowIndex);
                        WriteOnOff = 1;
                    }
                }
            }
            if (dataGridView_Address.Rows.Count >= 22)
            {
                dataGridView_Address.Columns[0].Width = 144;
            }
            else
            {
                dataGridView_Address.Columns[0].Width = 160;
            }
            if (WriteOnOff == 1)
            {
                WriteIn();
            }
            // Editing a non-empty row while monitoring is running stops the run, because the click
            // toggles it off. Yes then waits 2 s on a background task and clicks again on the UI
            // thread, so monitoring restarts with the edited grid.
            if (button_Monitor.Text == "停止诊断" & Convert.ToString(dataGridView_Address.Rows[e.RowIndex].Cells[0].Value) != "")//数据修改判断
            {
                listBox_Results.Items.Add(DateTime.Now + "\t" + "诊断数据已被修改...");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                button_Monitor.PerformClick();
                DialogResult result = MessageBox.Show("网络诊断数据已被修改，点击[确定]重新加载数据进行诊断，点击[取消]停止诊断。", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (result == DialogResult.Yes)
                {
                    new Task(() =>
                    {
                        Invoke(new MethodInvoker(() =>
                        {
                            listBox_Results.Items.Add("");
                            listBox_Results.Items.Add("2秒后开始诊断...");
                            listBox_Results.SelectedIndex = -1;
                            listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                        }));
                        Thread.Sleep(2000);
                        Invoke(new MethodInvoker(() => button_Monitor.PerformClick()));
                    }).Start();
                }
            }
        }

        #endregion

        #region 控制件字符过滤

        /// <summary>
        /// Lets only digits and backspace through. Text pasted into the box does not pass through
        /// this filter.
        /// </summary>
        private void textBox_Cycle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                {
                    e.Handled = true;
                }
            }
        }

        private void textBox_Cycle_TextChanged(object sender, EventArgs e)
        {
            // Strips leading zeros, so "005" becomes "5" and "0" alone becomes empty. The same
            // pair of handlers guards each numeric box below.
            textBox_Cycle.Text = textBox_Cycle.Text.TrimStart(new char[] { '0' });
        }

        private void textBox_Frequency_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                {
                    e.Handled = true;
                }
            }
        }

        private void textBox_Frequency_TextChanged(object sender, EventArgs e)
        {
            textBox_Frequency.Text = textBox_Frequency.Text.TrimStart(new char[] { '0' });
        }

        private void textBox_Number_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                {
                    e.Handled = true;
                }
            }
        }

        private void textBox_Number_TextChanged(object sender, EventArgs e)
        {
            textBox_Number.Text = textBox_Number.Text.TrimStart(new char[] { '0' });
        }

        private void textBox_NumUp_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// This value is the size of the verdict window in PingIP and also sets the threshold
        /// between continuous and cyclic monitoring.
        /// </summary>
        private void textBox_NumUp_TextChanged(object sender, EventArgs e)
        {
            textBox_NumUp.Text = textBox_NumUp.Text.TrimStart(new char[] { '0' });
        }

        private void textBox_Fre_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                {
                    e.Handled = true;
                }
            }
        }

        private void textBox_Fre_TextChanged(object sender, EventArgs e)
        {
            textBox_Fre.Text = textBox_Fre.Text.TrimStart(new char[] { '0' });
        }

        private void textBox_Port_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                {
                    e.Handled = true;
                }
            }
        }

        private void textBox_Port_TextChanged(object sender, EventArgs e)
        {
            // Port values lose their leading zeros the same way, so "080" is stored and passed to
            // tcping as "80".
            textBox_Port.Text = textBox_Port.Text.TrimStart(new char[] { '0' });
        }

        private void textBox_PingNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                {
                    e.Handled = true;
                }
            }
        }

        private void textBox_PingNum_TextChanged(object sender, EventArgs e)
        {
            textBox_PingNum.Text = textBox_PingNum.Text.TrimStart(new char[] { '0' });
        }
        #endregion

        private void label_Clear_Click(object sender, EventArgs e)//Result数据点击清空
        {
            // Empties the results and hides the label. It shows again when the next append leaves
            // more than one line.
            listBox_Results.Items.Clear();
            label_Clear.Visible = false;
        }

        private void NetworkMonitoring_SizeChanged(object sender, EventArgs e)//最小化触发事件
        {
            // Minimising hides the window and puts the tray icon up in its place.
            if (WindowState == FormWindowState.Minimized)
            {
                this.Hide();
                notifyIcon_Tray.Icon = this.Icon;
                notifyIcon_Tray.Visible = true;
            }
        }

        private void notifyIcon_Tray_Click(object sender, EventArgs e)//点击托盘触发事件
        {
            // Restores the window and removes the tray icon, which is shown only while the window
            // is hidden.
            if (WindowState == FormWindowState.Minimized)
            {
                this.SizeChanged -= NetworkMonitoring_SizeChanged;//Mono 还原途中仍报告最小化，此时不应再次隐藏
                this.Show();
                WindowState = FormWindowState.Normal;
                this.SizeChanged += NetworkMonitoring_SizeChanged;
                notifyIcon_Tray.Icon = this.Icon;
                notifyIcon_Tray.Visible = false;
            }
        }

        private void but_CMD_Click(object sender, EventArgs e)
        {
            if (WriteOnOff == 1)
            {
                WriteIn();//参数写入文件
            }

            if (but_CMD.Text == "执行cmd")
            {
                EnabledFalse();
                but_CMD.Enabled = true;

                listBox_Results.Items.Add("");
                listBox_Results.Items.Add(System.DateTime.Now + "\t" + textBox_CMD.Text + "\t" + "开始...");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                // The typed command goes to cmd unchanged, without CmdArg. The first "tcping", in
                // any case, is located and every copy with that same casing is replaced with the
                // stored file name. Example: "TCPing -n 4 host 443" becomes "ping.dll -n 4 host
                // 443".
                string tbcmd = textBox_CMD.Text;
                if (tbcmd.ToLower().Contains("tcping") == true)//重写执行代码，还原被编译tcping，转换成被编译ping
                {
                    int nb = tbcmd.ToLower().IndexOf("tcping");
                    tbcmd = tbcmd.Replace(tbcmd.Substring(nb, 6), "ping.dll");
                }
                new Task(() =>
                {
                    CmdFast(tbcmd);

                }).Start();

                but_CMD.Text = "CMD ■";
            }
            else if (but_CMD.Text == "CMD ■")
            {
                // Kills cmd and anything it started, in the same way as the other stop buttons.
                Process.Start(new ProcessStartInfo("taskkill.exe", "/F /T /PID " + proCMD.Id) { CreateNoWindow = true, UseShellExecute = false }).WaitForExit();//结束 CMD 及其仍在运行的命令
                proCMD.Close();

                listBox_Results.Items.Add(System.DateTime.Now + "\t" + textBox_CMD.Text + "\t" + "手动终止。");
                listBox_Results.SelectedIndex = -1;
                listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;

                EnabledTrue();
            }
        }

        private void but_TcPingStart_Click(object sender, EventArgs e)
        {
            // The tool needs ping.dll in the working folder. Without it, the user is offered a
            // download instead.
            if (File.Exists(Environment.CurrentDirectory + "\\ping.dll"))
            {
                if (WriteOnOff == 1)
                {
                    WriteIn();//参数写入文件
                }

                if (but_TcPingStart.Text == "TcPing -N")
                {
                    EnabledFalse();
                    but_TcPingStart.Enabled = true;

                    listBox_Results.Items.Add("");
                    listBox_Results.Items.Add(System.DateTime.Now + "\t" + "tcping -n " + textBox_PingNum.Text + " -i " + textBox_Fre.Text + " " + textBox_Address.Text + " " + textBox_Port.Text + "\t" + "开始...");
                    listBox_Results.SelectedIndex = -1;
                    listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                    new Task(() =>
                    {
                        // Runs the stored tcping with the count, address and port, each stripped
                        // by CmdArg.
                        CmdFast("ping.dll -n " + CmdArg(textBox_PingNum.Text) + " " + CmdArg(textBox_Address.Text) + " " + CmdArg(textBox_Port.Text));

                    }).Start();

                    but_TcPingStart.Text = "TcPing ■";
                }
                else if (but_TcPingStart.Text == "TcPing ■")
                {
                    Process.Start(new ProcessStartInfo("taskkill.exe", "/F /T /PID " + proCMD.Id) { CreateNoWindow = true, UseShellExecute = false }).WaitForExit();//结束 CMD 及其仍在运行的命令
                    proCMD.Close();

                    listBox_Results.Items.Add(System.DateTime.Now + "\t" + "tcping -n " + textBox_PingNum.Text + " " + textBox_Address.Text + " " + textBox_Port.Text + "\t" + "手动终止。");
                    listBox_Results.SelectedIndex = -1;
                    listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;

                    EnabledTrue();
                }
            }
            else
            {
                DialogResult result = MessageBox.Show("根目录下[ping.dll]文件缺失，无法使用此功能，点击[确定]下载此文件并等待提示完成，点击[取消]自行下载。", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);//创建DialogResult实例，提示是否进行此操作
                if (result == DialogResult.Yes)//判断选择指令
                {
                    listBox_Results.Items.Add("");
                    listBox_Results.Items.Add(DateTime.Now + "\t" + "正在尝试下载[ping.dll]文件，请等待提示完成后再使用[TcPing -N]功能。");
                    listBox_Results.Items.Add("");
                    listBox_Results.SelectedIndex = -1;
                    listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;

                    WebClient myWebClient1 = new WebClient();
                    new Task(() =>
                    {
                        // Saves the downloaded tcping under the name ping.dll, which the button
                        // checks for and CmdFast runs. The follow-up prompt runs on the UI thread
                        // and can start the tool by clicking this button again.
                        myWebClient1.DownloadFile("http://www.update-host.example/u/UpData/MissingFile/tcping.exe", "ping.dll");
                        Invoke(new MethodInvoker(() =>
                        {
                            listBox_Results.Items.Add(DateTime.Now + "\t" + "[ping.dll]文件已下载完成。");
                            listBox_Results.Items.Add("如果[TcPing -N]功能仍然无法使用，请自行下载[ping.dll]文件并保存到根目录下。");
                            listBox_Results.Items.Add("");
                            listBox_Results.SelectedIndex = -1;
                            listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                            DialogResult result1 = MessageBox.Show("[ping.dll]文件已下载完成，点击[确定]立即执行[TcPing -N]功能，点击[取消]稍后执行。", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);//创建DialogResult实例，提示是否进行此操作
                            if (result1 == DialogResult.Yes)//判断选择指令
                            {
                                but_TcPingStart.PerformClick();
                            }
                        }));

                    }).Start();
                }
                else
                {
                    listBox_Results.Items.Add("");
                    listBox_Results.Items.Add(DateTime.Now + "\t" + "[TcPing -N]功能暂时无法使用，请自行下载[ping.dll]文件并保存到根目录下。");
                    listBox_Results.Items.Add("官网：http://www.tcping-home.example/projects/tcping.php");
                    listBox_Results.Items.Add("");
                    listBox_Results.SelectedIndex = -1;
                    listBox_Results.SelectedIndex = listBox_Results.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// The captions are the state every tool's click handler checks, so resetting them returns
        /// all tools to idle.
        /// </summary>
        private void EnabledTrue()//启用
        {
            textBox_Address.Enabled = true;
            textBox_Fre.Enabled = true;
            textBox_PingNum.Enabled = true;
            textBox_CMD.Enabled = true;
            textBox_Port.Enabled = true;

            but_PingNStart.Enabled = true;
            but_PingStart.Enabled = true;
            but_TracertStart.Enabled = true;
            but_CMD.Enabled = true;
            but_TcPingStart.Enabled = true;

            but_PingNStart.Text = "Ping -N";
            but_PingStart.Text = "Ping -T";
            but_TracertStart.Text = "Tracert -D";
            but_CMD.Text = "执行cmd";
            but_TcPingStart.Text = "TcPing -N";
        }

        /// <summary>
        /// Disables every tool. The caller re-enables its own button to act as its stop button.
        /// </summary>
        private void EnabledFalse()//禁用
        {
            textBox_Address.Enabled = false;
            textBox_Fre.Enabled = false;
            textBox_PingNum.Enabled = false;
            textBox_CMD.Enabled = false;
            textBox_Port.Enabled = false;

            but_PingNStart.Enabled = false;
            but_PingStart.Enabled = false;
            but_TracertStart.Enabled = false;
            but_CMD.Enabled = false;
            but_TcPingStart.Enabled = false;
        }

        /// <summary>
        /// 获取IP归属地
        /// </summary>
        /// <param name="ip">ip</param>
        public static string GetIpAddressIPApi(string ip)
        {
            // Asks a web geolocation service for a JSON record in Chinese and builds
            // "country/region/city" from it. Any error, including a timeout, gives a fixed
            // message.
            string url = "http://ip-api.com/json/" + ip + "?lang=zh-CN";
            string ipAddress = "";
            WebRequest request = null;
            WebResponse response = null;
            try
            {
                request = WebRequest.Create(url);
                request.Credentials = CredentialCache.DefaultCredentials;
                response = request.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                string tem = sr.ReadToEnd();
                // Splits the response by commas and looks at every piece except the last. For each
                // match it keeps the text after the first colon, without quotes. Example:
                // "country":"中国","regionName":"广东","city":"深圳" gives 中国/广东/深圳.
                int count = tem.Split(',').Length - 1;//计数地区总数
                string[] file = tem.Split(new string[] { "," }, StringSplitOptions.None);//以,为符号拆开
                for (int i = 0; i < count; i++)//循环读取
                {
                    // Matching country together with its closing quote keeps countryCode from
                    // matching.
                    if (file[i].Contains("country\""))
                    {
                        ipAddress = ipAddress + file[i].Split(new string[] { ":" }, StringSplitOptions.None)[1].Replace("\"", "") + "/";
                    }
                    if (file[i].Contains("regionName"))
                    {
                        ipAddress = ipAddress + file[i].Split(new string[] { ":" }, StringSplitOptions.None)[1].Replace("\"", "") + "/";
                    }
                    if (file[i].Contains("city"))
                    {
                        ipAddress += file[i].Split(new string[] { ":" }, StringSplitOptions.None)[1].Replace("\"", "");
                    }
                }
            }
            catch (Exception)
            {
                ipAddress = "归属地查询超时";
            }
            finally
            {
                if (response != null)
                    response.Close();
                if (request != null)
                    request.Abort();
            }
            return ipAddress;
        }

        /// <summary>
        /// Uses the same split-and-match parsing against a second lookup service. It concatenates
        /// every addr value, decodes with the system default encoding, and returns an empty string
        /// on any error.
        /// </summary>
        public static string GetIpAddressPconline(string ip)
        {
            //下载网页获取区域信息
            //查询特征码：http://whois.pconline.com.cn/ip.jsp?ip=8.8.8.8

            string url = "http://whois.pconline.com.cn/ipJson.jsp?ip=" + ip + "&json=true";
            string ipAddress = "";
            WebRequest request = null;
            WebResponse response = null;
            try
            {
                request = WebRequest.Create(url);
                request.Credentials = CredentialCache.DefaultCredentials;
                response = request.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.Default);
                string tem = sr.ReadToEnd();
                int count = tem.Split(',').Length - 1;//计数地区总数
                string[] file = tem.Split(new string[] { "," }, StringSplitOptions.None);//以,为符号拆开
                for (int i = 0; i < count; i++)//循环读取
                {
                    if (file[i].Contains("addr"))
                    {
                        ipAddress += file[i].Split(new string[] { ":" }, StringSplitOptions.None)[1].Replace("\"", "");
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (response != null)
                    response.Close();
                if (request != null)
                    request.Abort();
            }
            return ipAddress;
        }
    }



}
