/*
 * Checks group diagnosis. Group opens the form, sets the limit, count and frequency boxes and
 * appends addresses as grid rows. The tests then click the monitor button and wait on row colours,
 * counter cells and result lines. Green-yellow marks a clear address, while an unreachable one is
 * light salmon or red depending on the limit. One test shortens timer intervals so that periods
 * pass quickly. Another edits a running group and expects a message box followed by a restart.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace Network_Real_Time_Diagnosis.Tests
{
    /// <summary>Job 5: group diagnosis, its verdicts, its period and its restart after an edit.</summary>
    [TestFixture]
    public class DiagnosisTests : FormTest
    {
        /// <summary>
        /// Row -1 in Edit is the grid's new row, so the addresses fill rows 0, 1, 2 in argument
        /// order.
        /// </summary>
        void Group(string limit, string count, string frequency, params string[] addresses)
        {
            Open();
            Get<TextBox>("textBox_Number").Text = limit;
            Get<TextBox>("textBox_NumUp").Text = count;
            Get<TextBox>("textBox_Frequency").Text = frequency;
            foreach (string address in addresses)
            {
                Edit(0, -1, address);
            }
        }

        Color Colour(int row)
        {
            return Grid.Rows[row].DefaultCellStyle.BackColor;
        }

        [Test]
        public void EnabledAddressesArePingedAtTheGroupFrequencyAndColoured()
        {
            Group("2", "2", "2", "127.0.0.1", "no-such-host.invalid", "127.0.0.2");
            Edit(1, 2, 1);

            var watch = Stopwatch.StartNew();
            Click("button_Monitor");
            WaitFor(() => Colour(0) == Color.GreenYellow && Colour(1) == Color.Red, 15000, "both verdicts");
            // With frequency 2 and count 2, the second ping of an address cannot come before about
            // 2 s. The threshold of 1800 leaves slack for timer jitter.
            Assert.GreaterOrEqual(watch.ElapsedMilliseconds, 1800, "two pings of an address are 2 s apart");
            Assert.AreEqual("1", Convert.ToString(Grid[3, 0].Value));
            Assert.AreEqual("1", Convert.ToString(Grid[5, 1].Value));
            Assert.IsTrue(Lines.Any(x => x.EndsWith("\tno-such-host.invalid\t网络阻塞!!")));
            // The switched-off row keeps all three counters at zero.
            CollectionAssert.AreEqual(new[] { "0", "0", "0" }, new[] { Grid[3, 2].Value, Grid[4, 2].Value, Grid[5, 2].Value });
            Assert.IsFalse(Lines.Any(x => x.Contains("127.0.0.2")), "a switched-off address is not pinged");

            Click("button_Monitor");
            Assert.AreEqual("开始诊断", Get<Button>("button_Monitor").Text);
            // The stop click is expected to append a header echoing frequency 2 and limit and
            // count 2/2, then one counter line for each address that was pinged.
            CollectionAssert.IsSubsetOf(new[]
            {
                "\t\t周期[实时]  频率[2秒/次]  阻塞上限[2次/2次]",
                "地址：127.0.0.1\t[1]畅通 \t[0]一般 \t[0]堵塞",
                "地址：no-such-host.invalid\t[0]畅通 \t[0]一般 \t[1]堵塞"
            }, Lines);
        }

        [Test]
        public void GroupWithEveryAddressSwitchedOffStartsAndStopsWithNothingPinged()
        {
            Group("2", "2", "1", "127.0.0.1");
            // Switches off the only row, so the group has nothing to ping.
            Edit(1, 0, 1);

            Click("button_Monitor");
            Assert.AreEqual("停止诊断", Get<Button>("button_Monitor").Text);
            // This 1.5 s is longer than the 1 s frequency, so a ping of an enabled address would
            // have logged a line by now.
            Pump(1500);
            Click("button_Monitor");
            Assert.AreEqual("开始诊断", Get<Button>("button_Monitor").Text);
            Assert.IsFalse(Lines.Any(x => x.Contains("127.0.0.1")));
        }

        [Test]
        public void FailuresAboveOneAndBelowTheLimitAreGeneral()
        {
            // Limit 3, count 2: the unreachable host fails both pings. Two failures are more than
            // one but under 3, so the verdict is general (light salmon). In the first test the
            // limit of 2 is reached, giving red.
            Group("3", "2", "1", "127.0.0.1", "no-such-host.invalid");

            Click("button_Monitor");
            WaitFor(() => Colour(0) == Color.GreenYellow && Colour(1) == Color.LightSalmon, 10000, "both verdicts");

            Assert.AreEqual("1", Convert.ToString(Grid[4, 1].Value));
            Assert.IsTrue(Lines.Any(x => x.EndsWith("\tno-such-host.invalid\t网络一般!")));
            // The tray text ends with the general and blocked counts, and is polled because it
            // changes after the colour.
            WaitFor(() => Get<NotifyIcon>("notifyIcon_Tray").Text.EndsWith(" [!1] [!!0]"), 2000, "the tray text, set just after the colour");
        }

        [Test]
        public void PeriodicDiagnosisPausesAndResumes()
        {
            Group("2", "2", "1", "127.0.0.1");
            // Index 1 selects a period unit other than the real-time default, so the run pauses
            // between periods.
            Get<ComboBox>("comboBox_Cycle").SelectedIndex = 1;
            Get<Timer>("timer_Start").Interval = 20;//秒计时加速
            // Without both shortened intervals, the next period would start long after the 15 s
            // wait.
            Get<Timer>("timer_Cycle").Interval = 5;

            Click("button_Monitor");
            WaitFor(() => Lines.Any(x => x.EndsWith("\t继续诊断...")), 15000, "the next period");

            // FindIndex gives -1 for an absent line, which fails the order checks, so start, pause
            // and continue must all appear in that order.
            int pause = Lines.FindIndex(x => x.EndsWith("\t诊断暂停，等待下一周期继续..."));
            Assert.Greater(pause, Lines.FindIndex(x => x.EndsWith("\t开始诊断...")));
            Assert.Greater(Lines.FindIndex(x => x.EndsWith("\t继续诊断...")), pause);
        }

        [Test]
        public void EditingTheGroupWhileRunningOffersARestart()
        {
            Group("2", "2", "1", "127.0.0.1");
            Click("button_Monitor");

            // Editing row 0's note column while running is expected to raise one box, which the
            // driver answers Yes.
            Edit(2, 0, "已修改");

            WaitFor(() => Lines.Contains("2秒后开始诊断...") && Get<Button>("button_Monitor").Text == "停止诊断", 10000, "the restart");
            StringAssert.StartsWith("网络诊断数据已被修改", Messages.Single());
            Assert.IsTrue(Lines.Any(x => x.EndsWith("\t诊断数据已被修改...")));
        }
    }
}
