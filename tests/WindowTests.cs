/*
 * Drives the main window through the FormTest helpers and checks what the user sees and what gets
 * saved. Each test calls Open first, then edits grid cells, sends keys or raises control events.
 * It then checks the grid, the Addresses and Messages lists, the data file, the clipboard or the
 * tray icon.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace Network_Real_Time_Diagnosis.Tests
{
    /// <summary>Jobs 4, 11, 12 and 13: the address group, the results list, the tray and the number boxes.</summary>
    [TestFixture]
    public class WindowTests : FormTest
    {
        [Test]
        public void AddressGroupIsEditedMovedAndSaved()
        {
            Open();
            Edit(0, -1, "127.0.0.1");
            Edit(0, -1, "127.0.0.2");
            // The second row's column 1 is set to 1 so the next edit can show that changing the
            // address resets it to 0.
            Edit(1, 1, 1);
            Assert.AreEqual(1, Convert.ToInt32(Grid[1, 1].Value));
            Edit(0, 1, "127.0.0.3");
            Assert.AreEqual(0, Convert.ToInt32(Grid[1, 1].Value), "a retyped address is switched on again");

            // Adding an address that is already listed is refused with a message, and the list
            // keeps its two entries.
            Edit(0, -1, "127.0.0.1");
            CollectionAssert.AreEqual(new[] { "地址[127.0.0.1]已存在！" }, Messages);
            CollectionAssert.AreEqual(new[] { "127.0.0.1", "127.0.0.3" }, Addresses);

            Grid.CurrentCell = Grid[0, 1];
            // F11 moves the current row up and F12 moves it back down.
            Keys(Grid, "key", "F11");
            CollectionAssert.AreEqual(new[] { "127.0.0.3", "127.0.0.1" }, Addresses);
            Keys(Grid, "key", "F12");
            CollectionAssert.AreEqual(new[] { "127.0.0.1", "127.0.0.3" }, Addresses);
            Grid.CurrentCell = Grid[0, 0];
            Keys(Grid, "key", "Delete");
            CollectionAssert.AreEqual(new[] { "127.0.0.3" }, Addresses);
            // Each saved row is the address, a tab, the column 1 value, a tab, then the remark,
            // which is empty here.
            StringAssert.EndsWith("地址组=" + Environment.NewLine + "127.0.0.3\t0\t" + Environment.NewLine, DataFile);

            ClickCell(2, 0);
            Assert.AreEqual("127.0.0.3", Get<TextBox>("textBox_Address").Text);

            Edit(2, -1, "待填地址");//先填备注的新行
            StringAssert.EndsWith("地址组=" + Environment.NewLine + "127.0.0.3\t0\t" + Environment.NewLine + "\t0\t待填地址" + Environment.NewLine, DataFile);
        }

        [Test]
        public void ResultsListIsCappedCopiedAndCleared()
        {
            Open();
            var list = Get<ListBox>("listBox_Results");
            // 6005 lines go in, but the list keeps at most 6000 and the newest line stays last.
            list.Items.AddRange(Enumerable.Range(0, 6005).Select(x => (object)("line " + x)).ToArray());
            list.SelectedIndex = list.Items.Count - 1;
            Assert.That(list.Items.Count, Is.InRange(5990, 6000));
            Assert.AreEqual("line 6004", list.Items[list.Items.Count - 1]);

            list.ClearSelected();
            list.SetSelected(1, true);
            list.SetSelected(2, true);
            Keys(list, "key", "ctrl+c");
            // Every selected line, the last included, is followed by CRLF.
            Assert.AreEqual(list.Items[1] + "\r\n" + list.Items[2] + "\r\n", Clipboard.GetText());

            // Clearing also hides the clear label itself.
            Call(Get<Label>("label_Clear"), "OnClick", EventArgs.Empty);
            Assert.AreEqual(0, list.Items.Count);
            Assert.IsFalse(Get<Label>("label_Clear").Visible);
        }

        [Test]
        public void MinimisingHidesToTheTrayAndTheTrayRestores()
        {
            Open();
            var tray = Get<NotifyIcon>("notifyIcon_Tray");

            // The window hides asynchronously, so WaitFor polls for up to 5000 ms.
            Form.WindowState = FormWindowState.Minimized;
            WaitFor(() => !Form.Visible, 5000, "the window to hide");
            Assert.IsTrue(tray.Visible);

            Call(tray, "OnClick", EventArgs.Empty);
            WaitFor(() => Form.Visible && Form.WindowState == FormWindowState.Normal, 5000, "the window to come back");
            Assert.IsFalse(tray.Visible);
        }

        [Test]
        public void NumberBoxesTakeDigitsOnlyWithoutLeadingZeros()
        {
            Open();
            var box = Get<TextBox>("textBox_Frequency");
            box.Text = "";

            // Both letters are rejected as non-digits and both zeros are rejected while the box is
            // empty, so only 7 is kept.
            Keys(box, "type", "a0x07");

            Assert.AreEqual("7", box.Text);
        }
    }
}
