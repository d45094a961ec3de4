namespace Network_Real_Time_Diagnosis
{
    partial class NetworkMonitoring
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkMonitoring));
            this.listBox_Results = new System.Windows.Forms.ListBox();
            this.Frequency = new System.Windows.Forms.Timer(this.components);
            this.but_PingStart = new System.Windows.Forms.Button();
            this.dataGridView_Address = new System.Windows.Forms.DataGridView();
            this.button_Monitor = new System.Windows.Forms.Button();
            this.comboBox_Cycle = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_Frequency = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_Number = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_NumUp = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_Address = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_Fre = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.but_TracertStart = new System.Windows.Forms.Button();
            this.but_PingNStart = new System.Windows.Forms.Button();
            this.timer_Start = new System.Windows.Forms.Timer(this.components);
            this.timer_Cycle = new System.Windows.Forms.Timer(this.components);
            this.textBox_Cycle = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label_Clear = new System.Windows.Forms.Label();
            this.checkBox_Result = new System.Windows.Forms.CheckBox();
            this.textBox_PingNum = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.notifyIcon_Cross = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIcon_Exclamatory = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIcon_Tray = new System.Windows.Forms.NotifyIcon(this.components);
            this.textBox_Port = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.but_TcPingStart = new System.Windows.Forms.Button();
            this.textBox_CMD = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.but_CMD = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Address)).BeginInit();
            this.SuspendLayout();
            // 
            // listBox_Results
            // 
            this.listBox_Results.FormattingEnabled = true;
            this.listBox_Results.ItemHeight = 12;
            this.listBox_Results.Location = new System.Drawing.Point(242, 117);
            this.listBox_Results.Name = "listBox_Results";
            this.listBox_Results.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox_Results.Size = new System.Drawing.Size(616, 448);
            this.listBox_Results.TabIndex = 17;
            this.listBox_Results.SelectedIndexChanged += new System.EventHandler(this.listBox_Results_SelectedIndexChanged);
            this.listBox_Results.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox_Results_KeyDown);
            // 
            // Frequency
            // 
            this.Frequency.Interval = 1000;
            this.Frequency.Tick += new System.EventHandler(this.Frequency_Tick);
            // 
            // but_PingStart
            // 
            this.but_PingStart.Location = new System.Drawing.Point(696, 47);
            this.but_PingStart.Name = "but_PingStart";
            this.but_PingStart.Size = new System.Drawing.Size(79, 29);
            this.but_PingStart.TabIndex = 11;
            this.but_PingStart.Text = "Ping -T";
            this.but_PingStart.UseVisualStyleBackColor = true;
            this.but_PingStart.Click += new System.EventHandler(this.but_Start_Click);
            // 
            // dataGridView_Address
            // 
            this.dataGridView_Address.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Address.Location = new System.Drawing.Point(12, 12);
            this.dataGridView_Address.Name = "dataGridView_Address";
            this.dataGridView_Address.RowTemplate.Height = 23;
            this.dataGridView_Address.Size = new System.Drawing.Size(223, 538);
            this.dataGridView_Address.TabIndex = 18;
            this.dataGridView_Address.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Address_CellClick);
            this.dataGridView_Address.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Address_CellEndEdit);
            this.dataGridView_Address.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView_Address_KeyDown);
            // 
            // button_Monitor
            // 
            this.button_Monitor.Location = new System.Drawing.Point(781, 12);
            this.button_Monitor.Name = "button_Monitor";
            this.button_Monitor.Size = new System.Drawing.Size(79, 29);
            this.button_Monitor.TabIndex = 6;
            this.button_Monitor.Text = "开始诊断";
            this.button_Monitor.UseVisualStyleBackColor = true;
            this.button_Monitor.Click += new System.EventHandler(this.button_Monitor_Click);
            // 
            // comboBox_Cycle
            // 
            this.comboBox_Cycle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Cycle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox_Cycle.FormattingEnabled = true;
            this.comboBox_Cycle.Items.AddRange(new object[] {
            "实时",
            "分钟",
            "小时",
            "天"});
            this.comboBox_Cycle.Location = new System.Drawing.Point(314, 12);
            this.comboBox_Cycle.Name = "comboBox_Cycle";
            this.comboBox_Cycle.Size = new System.Drawing.Size(52, 28);
            this.comboBox_Cycle.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(243, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 20);
            this.label1.TabIndex = 8;
            this.label1.Text = "周期：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(396, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 20);
            this.label2.TabIndex = 9;
            this.label2.Text = "频率：";
            // 
            // textBox_Frequency
            // 
            this.textBox_Frequency.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_Frequency.Location = new System.Drawing.Point(440, 13);
            this.textBox_Frequency.Name = "textBox_Frequency";
            this.textBox_Frequency.Size = new System.Drawing.Size(26, 26);
            this.textBox_Frequency.TabIndex = 2;
            this.textBox_Frequency.Text = "1";
            this.textBox_Frequency.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_Frequency.TextChanged += new System.EventHandler(this.textBox_Frequency_TextChanged);
            this.textBox_Frequency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Frequency_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(465, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 20);
            this.label3.TabIndex = 11;
            this.label3.Text = "秒/次";
            // 
            // textBox_Number
            // 
            this.textBox_Number.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_Number.Location = new System.Drawing.Point(582, 13);
            this.textBox_Number.Name = "textBox_Number";
            this.textBox_Number.Size = new System.Drawing.Size(26, 26);
            this.textBox_Number.TabIndex = 3;
            this.textBox_Number.Text = "10";
            this.textBox_Number.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_Number.TextChanged += new System.EventHandler(this.textBox_Number_TextChanged);
            this.textBox_Number.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Number_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(607, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 20);
            this.label4.TabIndex = 14;
            this.label4.Text = "次/";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(510, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 20);
            this.label5.TabIndex = 12;
            this.label5.Text = "阻塞上限：";
            // 
            // textBox_NumUp
            // 
            this.textBox_NumUp.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_NumUp.Location = new System.Drawing.Point(635, 13);
            this.textBox_NumUp.Name = "textBox_NumUp";
            this.textBox_NumUp.Size = new System.Drawing.Size(32, 26);
            this.textBox_NumUp.TabIndex = 4;
            this.textBox_NumUp.Text = "60";
            this.textBox_NumUp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_NumUp.TextChanged += new System.EventHandler(this.textBox_NumUp_TextChanged);
            this.textBox_NumUp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_NumUp_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(666, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 20);
            this.label6.TabIndex = 16;
            this.label6.Text = "次";
            // 
            // textBox_Address
            // 
            this.textBox_Address.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_Address.Location = new System.Drawing.Point(287, 48);
            this.textBox_Address.Name = "textBox_Address";
            this.textBox_Address.Size = new System.Drawing.Size(113, 26);
            this.textBox_Address.TabIndex = 7;
            this.textBox_Address.Text = "127.0.0.1";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(243, 51);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 20);
            this.label7.TabIndex = 17;
            this.label7.Text = "地址：";
            // 
            // textBox_Fre
            // 
            this.textBox_Fre.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_Fre.Location = new System.Drawing.Point(451, 48);
            this.textBox_Fre.Name = "textBox_Fre";
            this.textBox_Fre.Size = new System.Drawing.Size(26, 26);
            this.textBox_Fre.TabIndex = 8;
            this.textBox_Fre.Text = "1";
            this.textBox_Fre.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_Fre.TextChanged += new System.EventHandler(this.textBox_Fre_TextChanged);
            this.textBox_Fre.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Fre_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(476, 51);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(43, 20);
            this.label8.TabIndex = 21;
            this.label8.Text = "秒/次";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(406, 51);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(51, 20);
            this.label9.TabIndex = 19;
            this.label9.Text = "频率：";
            // 
            // but_TracertStart
            // 
            this.but_TracertStart.Location = new System.Drawing.Point(781, 47);
            this.but_TracertStart.Name = "but_TracertStart";
            this.but_TracertStart.Size = new System.Drawing.Size(79, 29);
            this.but_TracertStart.TabIndex = 12;
            this.but_TracertStart.Text = "Tracert -D";
            this.but_TracertStart.UseVisualStyleBackColor = true;
            this.but_TracertStart.Click += new System.EventHandler(this.but_TracertStart_Click);
            // 
            // but_PingNStart
            // 
            this.but_PingNStart.Location = new System.Drawing.Point(611, 47);
            this.but_PingNStart.Name = "but_PingNStart";
            this.but_PingNStart.Size = new System.Drawing.Size(79, 29);
            this.but_PingNStart.TabIndex = 10;
            this.but_PingNStart.Text = "Ping -N";
            this.but_PingNStart.UseVisualStyleBackColor = true;
            this.but_PingNStart.Click += new System.EventHandler(this.but_PingNStart_Click);
            // 
            // timer_Start
            // 
            this.timer_Start.Interval = 1000;
            this.timer_Start.Tick += new System.EventHandler(this.timer_Start_Tick);
            // 
            // timer_Cycle
            // 
            this.timer_Cycle.Interval = 1000;
            this.timer_Cycle.Tick += new System.EventHandler(this.timer_Cycle_Tick);
            // 
            // textBox_Cycle
            // 
            this.textBox_Cycle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_Cycle.Location = new System.Drawing.Point(287, 13);
            this.textBox_Cycle.Name = "textBox_Cycle";
            this.textBox_Cycle.Size = new System.Drawing.Size(26, 26);
            this.textBox_Cycle.TabIndex = 0;
            this.textBox_Cycle.Text = "1";
            this.textBox_Cycle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_Cycle.TextChanged += new System.EventHandler(this.textBox_Cycle_TextChanged);
            this.textBox_Cycle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Cycle_KeyPress);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(366, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 20);
            this.label10.TabIndex = 25;
            this.label10.Text = "/次";
            // 
            // label_Clear
            // 
            this.label_Clear.AutoSize = true;
            this.label_Clear.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Clear.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label_Clear.Location = new System.Drawing.Point(808, 119);
            this.label_Clear.Name = "label_Clear";
            this.label_Clear.Size = new System.Drawing.Size(47, 20);
            this.label_Clear.TabIndex = 26;
            this.label_Clear.Text = "清空×";
            this.label_Clear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_Clear.Visible = false;
            this.label_Clear.Click += new System.EventHandler(this.label_Clear_Click);
            // 
            // checkBox_Result
            // 
            this.checkBox_Result.AutoSize = true;
            this.checkBox_Result.Checked = true;
            this.checkBox_Result.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Result.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBox_Result.Location = new System.Drawing.Point(695, 14);
            this.checkBox_Result.Name = "checkBox_Result";
            this.checkBox_Result.Size = new System.Drawing.Size(84, 24);
            this.checkBox_Result.TabIndex = 5;
            this.checkBox_Result.Text = "诊断结果";
            this.checkBox_Result.UseVisualStyleBackColor = true;
            // 
            // textBox_PingNum
            // 
            this.textBox_PingNum.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_PingNum.Location = new System.Drawing.Point(577, 48);
            this.textBox_PingNum.Name = "textBox_PingNum";
            this.textBox_PingNum.Size = new System.Drawing.Size(30, 26);
            this.textBox_PingNum.TabIndex = 9;
            this.textBox_PingNum.Text = "30";
            this.textBox_PingNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_PingNum.TextChanged += new System.EventHandler(this.textBox_PingNum_TextChanged);
            this.textBox_PingNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_PingNum_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(522, 51);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(62, 20);
            this.label11.TabIndex = 28;
            this.label11.Text = "次数N：";
            // 
            // notifyIcon_Cross
            // 
            this.notifyIcon_Cross.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon_Cross.Icon")));
            this.notifyIcon_Cross.Text = "notifyIconCross";
            // 
            // notifyIcon_Exclamatory
            // 
            this.notifyIcon_Exclamatory.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon_Exclamatory.Icon")));
            this.notifyIcon_Exclamatory.Text = "notifyIconExclamatory";
            // 
            // notifyIcon_Tray
            // 
            this.notifyIcon_Tray.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon_Tray.Icon")));
            this.notifyIcon_Tray.Text = "NetworkMonitoring";
            this.notifyIcon_Tray.Click += new System.EventHandler(this.notifyIcon_Tray_Click);
            // 
            // textBox_Port
            // 
            this.textBox_Port.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_Port.Location = new System.Drawing.Point(743, 82);
            this.textBox_Port.Name = "textBox_Port";
            this.textBox_Port.Size = new System.Drawing.Size(32, 26);
            this.textBox_Port.TabIndex = 15;
            this.textBox_Port.Text = "80";
            this.textBox_Port.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_Port.TextChanged += new System.EventHandler(this.textBox_Port_TextChanged);
            this.textBox_Port.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Port_KeyPress);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label12.Location = new System.Drawing.Point(699, 85);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(51, 20);
            this.label12.TabIndex = 30;
            this.label12.Text = "端口：";
            // 
            // but_TcPingStart
            // 
            this.but_TcPingStart.Location = new System.Drawing.Point(781, 81);
            this.but_TcPingStart.Name = "but_TcPingStart";
            this.but_TcPingStart.Size = new System.Drawing.Size(79, 29);
            this.but_TcPingStart.TabIndex = 16;
            this.but_TcPingStart.Text = "TcPing -N";
            this.but_TcPingStart.UseVisualStyleBackColor = true;
            this.but_TcPingStart.Click += new System.EventHandler(this.but_TcPingStart_Click);
            // 
            // textBox_CMD
            // 
            this.textBox_CMD.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_CMD.Location = new System.Drawing.Point(287, 83);
            this.textBox_CMD.Name = "textBox_CMD";
            this.textBox_CMD.Size = new System.Drawing.Size(318, 26);
            this.textBox_CMD.TabIndex = 13;
            this.textBox_CMD.Text = "help";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label13.Location = new System.Drawing.Point(243, 86);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(57, 20);
            this.label13.TabIndex = 33;
            this.label13.Text = "CMD：";
            // 
            // but_CMD
            // 
            this.but_CMD.Location = new System.Drawing.Point(611, 82);
            this.but_CMD.Name = "but_CMD";
            this.but_CMD.Size = new System.Drawing.Size(79, 29);
            this.but_CMD.TabIndex = 14;
            this.but_CMD.Text = "执行cmd";
            this.but_CMD.UseVisualStyleBackColor = true;
            this.but_CMD.Click += new System.EventHandler(this.but_CMD_Click);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.GreenYellow;
            this.label14.Location = new System.Drawing.Point(12, 553);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(17, 12);
            this.label14.TabIndex = 34;
            this.label14.Text = "  ";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(33, 553);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(29, 12);
            this.label15.TabIndex = 35;
            this.label15.Text = "畅通";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(89, 553);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(29, 12);
            this.label16.TabIndex = 37;
            this.label16.Text = "一般";
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.LightSalmon;
            this.label17.Location = new System.Drawing.Point(68, 553);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(17, 12);
            this.label17.TabIndex = 36;
            this.label17.Text = "!";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.Red;
            this.label18.Location = new System.Drawing.Point(124, 553);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(17, 12);
            this.label18.TabIndex = 38;
            this.label18.Text = "!!";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(145, 553);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(29, 12);
            this.label19.TabIndex = 39;
            this.label19.Text = "阻塞";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(180, 553);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(57, 12);
            this.label20.TabIndex = 40;
            this.label20.Text = "↕:F11/F12";
            // 
            // NetworkMonitoring
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(870, 576);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.but_CMD);
            this.Controls.Add(this.textBox_CMD);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.but_TcPingStart);
            this.Controls.Add(this.textBox_Port);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.but_PingNStart);
            this.Controls.Add(this.textBox_PingNum);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.checkBox_Result);
            this.Controls.Add(this.label_Clear);
            this.Controls.Add(this.comboBox_Cycle);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textBox_Cycle);
            this.Controls.Add(this.but_TracertStart);
            this.Controls.Add(this.textBox_Fre);
            this.Controls.Add(this.textBox_NumUp);
            this.Controls.Add(this.textBox_Number);
            this.Controls.Add(this.textBox_Frequency);
            this.Controls.Add(this.button_Monitor);
            this.Controls.Add(this.but_PingStart);
            this.Controls.Add(this.textBox_Address);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView_Address);
            this.Controls.Add(this.listBox_Results);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NetworkMonitoring";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NetworkMonitoring";
            this.Load += new System.EventHandler(this.NetworkMonitoring_Load);
            this.SizeChanged += new System.EventHandler(this.NetworkMonitoring_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Address)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox listBox_Results;
        private System.Windows.Forms.Timer Frequency;
        private System.Windows.Forms.Button but_PingStart;
        private System.Windows.Forms.DataGridView dataGridView_Address;
        private System.Windows.Forms.Button button_Monitor;
        private System.Windows.Forms.ComboBox comboBox_Cycle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_Frequency;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_Number;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_NumUp;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_Address;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox_Fre;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button but_TracertStart;
        private System.Windows.Forms.Button but_PingNStart;
        private System.Windows.Forms.Timer timer_Start;
        private System.Windows.Forms.Timer timer_Cycle;
        private System.Windows.Forms.TextBox textBox_Cycle;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label_Clear;
        private System.Windows.Forms.CheckBox checkBox_Result;
        private System.Windows.Forms.TextBox textBox_PingNum;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NotifyIcon notifyIcon_Cross;
        private System.Windows.Forms.NotifyIcon notifyIcon_Exclamatory;
        private System.Windows.Forms.NotifyIcon notifyIcon_Tray;
        private System.Windows.Forms.TextBox textBox_Port;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button but_TcPingStart;
        private System.Windows.Forms.TextBox textBox_CMD;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button but_CMD;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
    }
}
