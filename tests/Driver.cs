/*
 * Tests reach private fields and methods of NetworkMonitoring by reflection on their names, so
 * renaming a control field breaks them. SetUp makes a temp folder and starts a 100 ms WinForms
 * timer. While messages are pumped, that timer records the text of every open MessageBoxForm and
 * closes it with Answer. Open sets the working directory to the folder before building the form.
 * All waiting polls with Application.DoEvents, because the form and the timer share the test
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Network_Real_Time_Diagnosis.Tests
{
    /// <summary>
    /// Drives the real form in the test process: each test gets a fresh working folder and form, reaches the
    /// form's controls by name, pumps its messages, answers its message boxes and types through xdotool.
    /// </summary>
    public abstract class FormTest
    {
        /// <summary>
        /// The test output folder, from which the tests take the program, WebStandIn.exe and
        /// host/u/UpData/MissingFile/tcping.exe.
        /// </summary>
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The program assembly's version, used to build the expected window title.
        /// </summary>
        public static readonly string Version = typeof(NetworkMonitoring).Assembly.GetName().Version.ToString();

        protected NetworkMonitoring Form;
        protected string Folder;
        protected List<string> Messages = new List<string>();
        /// <summary>
        /// The result given to every answered box. A test may change it before a box appears.
        /// </summary>
        protected DialogResult Answer = DialogResult.Yes;
        Timer answering;

        [SetUp]
        public void StartAnswering()
        {
            Folder = Path.Combine(Path.GetTempPath(), "nrtd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // A WinForms timer ticks only inside a message loop on this thread, which includes a
            // modal box's own loop, so boxes get answered even while the form is blocked showing
            // one.
            answering = new Timer { Interval = 100 };
            answering.Tick += (s, e) =>
            {
                // ToList copies the open forms first, because setting DialogResult closes a box
                // and can change Application.OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                {
                    // Reads the box text from a private field by reflection, so this works only
                    // where the box class has a field of that name.
                    Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.DialogResult = Answer;
                }
            };
            answering.Start();
        }

        [TearDown]
        public void CloseForm()
        {
            if (Form != null)
            {
                // Stops a running diagnosis through its own button before closing, as a user
                // would.
                if (Get<Button>("button_Monitor").Text == "停止诊断")
                {
                    Get<Button>("button_Monitor").PerformClick();
                }
                Form.Close();
                Form.Dispose();
                Form = null;
            }
            answering.Dispose();
        }

        /// <summary>Starts the program's window in the test's folder, as Main does.</summary>
        protected void Open()
        {
            // Set before construction, because the tests expect data.ryx and ping.dll to appear in
            // Folder.
            Environment.CurrentDirectory = Folder;
            Form = new NetworkMonitoring();
            Form.Show();
            // Gives the form's startup work and first paint 300 ms to run.
            Pump(300);
        }

        protected T Get<T>(string name)
        {
            // A misspelt name makes GetField return null, and the call on it then throws.
            return (T)typeof(NetworkMonitoring).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        protected static object Call(object target, string method, params object[] args)
        {
            // Without DeclaredOnly, protected methods inherited from a base class are found too,
            // e.g. DataGridView.OnCellClick.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        protected DataGridView Grid
        {
            get { return Get<DataGridView>("dataGridView_Address"); }
        }

        protected List<string> Lines
        {
            // Builds a fresh snapshot on each call, converted with ToString so tests compare plain
            // strings.
            get { return Get<ListBox>("listBox_Results").Items.Cast<object>().Select(x => x.ToString()).ToList(); }
        }

        protected List<string> Addresses
        {
            // Skips the trailing new row that the grid keeps while adding is allowed.
            get { return Grid.Rows.Cast<DataGridViewRow>().Where(x => !x.IsNewRow).Select(x => Convert.ToString(x.Cells[0].Value)).ToList(); }
        }

        protected string DataFile
        {
            get { return File.ReadAllText(Path.Combine(Folder, "data.ryx")); }
        }

        protected static void Pump(int milliseconds)
        {
            // A condition that never holds turns Until into a plain timed message pump.
            Until(() => false, milliseconds);
        }

        /// <summary>
        /// Checks the condition before each pump, so a condition that already holds returns true at
        /// once. It returns false only once more than the given time has passed.
        /// </summary>
        protected static bool Until(Func<bool> condition, int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                // Sets the poll granularity, so a wait may overrun its limit by about 20 ms plus
                // the pumping time.
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        protected static void WaitFor(Func<bool> condition, int milliseconds, string what)
        {
            Assert.IsTrue(Until(condition, milliseconds), "timed out waiting for " + what);
        }

        /// <summary>Clicks a cell of the address group, as the grid raises it for a mouse click.</summary>
        protected void ClickCell(int column, int row)
        {
            Grid.CurrentCell = Grid[column, row];
            // Calls the protected handler so that CellClick subscribers run without a real mouse
            // event.
            Call(Grid, "OnCellClick", new DataGridViewCellEventArgs(column, row));
            Pump(100);
        }

        /// <summary>Edits a cell of the address group: click, edit, commit (new row: row = -1; 状态: 0 or 1).</summary>
        protected void Edit(int column, int row, object value, bool click = true)
        {
            int index = row < 0 ? Grid.NewRowIndex : row;
            if (click)
            {
                ClickCell(column, index);
            }
            else
            {
                Grid.CurrentCell = Grid[column, index];
            }
            // true selects the cell's existing text. The value then goes through the editing
            // control, so EndEdit commits it the way typing would.
            Grid.BeginEdit(true);
            var combo = Grid.EditingControl as ComboBox;
            if (combo != null)
            {
                // Combo cells are set by real key presses: 1 sends Down, anything else Up, each
                // moving the selection one step from the current item.
                Keys(combo, "key", (int)value == 1 ? "Down" : "Up");
            }
            else
            {
                Grid.EditingControl.Text = (string)value;
            }
            Grid.EndEdit();
            Pump(300);
        }

        /// <summary>Sends real X key events to a control with xdotool ("key F11", "type a007").</summary>
        protected static void Keys(Control control, string command, string keys)
        {
            control.Focus();
            Pump(100);
            // The control's handle is passed as the target window, so focus alone does not decide
            // where the keys land.
            var xdotool = Process.Start("xdotool", command + " --window " + control.Handle + " " + keys);
            // Waits up to 10 s for xdotool and does not report a timeout.
            Until(() => xdotool.HasExited, 10000);
            Pump(300);
        }

        protected void Click(string button)
        {
            // PerformClick raises Click synchronously, so the handler has finished before the pump
            // starts.
            Get<Button>(button).PerformClick();
            Pump(100);
        }
    }
}
