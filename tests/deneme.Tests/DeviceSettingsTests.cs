using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace deneme.Tests
{
    public class DeviceSettingsTests
    {
        /// <summary>Adds the device as the user does (settings tab, new row, save), polls every 200 ms and waits until it answered.</summary>
        static Form1 Start(string ip, int port, string model)
        {
            var form = TestProgram.StartFresh();
            var tabs = form.Get<TabControl>("tabControl1");
            tabs.SelectedTab = form.Get<TabPage>("tabPage3");
            form.Call("dataGridView2_MouseClick", form, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            FormAccess.Click(form, "button2_Click");
            var row = form.Get<DataGridView>("dataGridView2").Rows[0];
            // The row gets the name Depo, the IP, the port, the polling interval and, in cell 5,
            // the model matching the stub the caller started.
            row.Cells[0].Value = "Depo"; row.Cells[1].Value = ip; row.Cells[2].Value = port.ToString();
            row.Cells[3].Value = "Dakikada Bir"; row.Cells[5].Value = model;
            // Saving asks for confirmation, which is answered OK so the row is stored.
            using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button1_Click");
            tabs.SelectedIndex = 0;
            var timer1 = form.Get<Timer>("timer1");
            // Polling every 200 ms keeps the waits short; the row counts as answered once cell 5
            // of the device grid reads 1, with 15 s allowed.
            timer1.Interval = 200;
            timer1.Enabled = true;
            Assert.True(TestProgram.Pump(() => Cell(form, 5) == "1", 15000));
            form.Call("dataGridView1_SelectedIndexChanged", form, EventArgs.Empty);
            return form;
        }

        static string Cell(Form1 form, int i) => Convert.ToString(form.Get<DataGridView>("dataGridView1").Rows[0].Cells[i].Value);
        static string Text(Form1 form, string control) => form.Get<Control>(control).Text;
        static void Type(Form1 form, string control, string text) => form.Get<Control>(control).Text = text;
        static string Stored(Form1 form) { var r = TestProgram.Query(form, "Select DeviceIp, DevicePort From TempHumDevice").Rows[0]; return r[0] + ":" + r[1]; }

        /// <summary>
        /// Checking checkBox1 turns on edit mode, and its confirmation dialog is answered OK.
        /// </summary>
        static void Edit(Form1 form) { using (TestProgram.AnswerDialogs(DialogResult.OK)) form.Get<CheckBox>("checkBox1").Checked = true; }

        /// <summary>Edit mode on, runs the handler answering OK, and waits for the device's answer in label56.</summary>
        static void Send(Form1 form, Action handler, string answer = "İşlem Onaylandı")
        {
            Edit(form);
            var label56 = form.Get<Label>("label56");
            // label56 is hidden first, so that it becoming visible again marks a fresh reply
            // rather than the previous one.
            label56.Visible = false;
            using (TestProgram.AnswerDialogs(DialogResult.OK)) handler();
            Assert.True(TestProgram.Pump(() => label56.Visible));
            Assert.Equal(answer, label56.Text);
            // Every send switches edit mode off again, so a test calls Edit before typing the next
            // values.
            Assert.False(form.Get<CheckBox>("checkBox1").Checked);
        }

        /// <summary>
        /// A two-click event stands in for the double clicks that send values from some boxes.
        /// </summary>
        static MouseEventArgs Mouse => new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0);

        [Fact]
        public void Wa7MainPageSendsLimitsAndSwitchesAnOutput()
        {
            using (var wa7 = new Stub("wa7", "--temp 23,5 --hum 45 --temp-limits 10,0/30,0 --hum-limits 30/70"))
            using (var form = Start("127.0.0.1", wa7.Port, "WA-7"))
            {
                // The first poll fills textBox1 with the stub's lower temperature limit, 10,0.
                Assert.True(TestProgram.Pump(() => Text(form, "textBox1") == "10,0"));
                Edit(form);
                Type(form, "textBox1", "12,5"); Type(form, "textBox2", "28,0"); Type(form, "textBox4", "35"); Type(form, "textBox3", "65");
                Send(form, () => FormAccess.Click(form, "button6_Click"));
                // The stub logs limits as low..high, so the typed 12,5 and 28,0 arrive as SET
                // temp-limits 12,5..28,0.
                Assert.True(wa7.Count("SET temp-limits 12,5..28,0") > 0);
                Assert.True(wa7.Count("SET hum-limits 35..65") > 0);
                // The next poll reads the new limits back into the boxes.
                Assert.True(TestProgram.Pump(() => Text(form, "textBox1") == "12,5" && Text(form, "textBox3") == "65"));
                Send(form, () => FormAccess.Click(form, "button10_Click"));
                Assert.True(wa7.Count("SET output 1 on") > 0);
                form.Close();
            }
        }
        [Fact]
        public void Wa7SettingsPageChangesIpAndPortAndTheRowFollowsAndMailChecksItsOwnBox()
        {
            using (var wa7 = new Stub("wa7"))
            using (var form = Start("127.0.0.1", wa7.Port, "WA-7"))
            {
                TestProgram.Query(form, "Update TempHumDevice set DeviceIp='localhost'");   // so that 127.0.0.1 is a new IP
                form.Get<DataGridView>("dataGridView1").Rows[0].Cells[1].Value = "localhost";
                FormAccess.Click(form, "button7_Click");
                int port = Stub.FreePort();
                Edit(form);
                Type(form, "textBox18", "127.0.0.1"); Type(form, "textBox17", port.ToString());
                Send(form, () => FormAccess.Click(form, "label33_Click"));
                Assert.True(wa7.Count("SET ip-port 127.0.0.1 " + port) > 0);
                // The stored device row, and the grid's IP and port cells 1 and 9, follow the new
                // address.
                Assert.Equal("127.0.0.1:" + port, Stored(form));
                Assert.Equal(new[] { "127.0.0.1", port.ToString() }, new[] { Cell(form, 1), Cell(form, 9) });
                int polls = wa7.Count("REQ poll");
                Assert.True(TestProgram.Pump(() => wa7.Count("REQ poll") > polls));   // polled on the new port
                Edit(form);
                Type(form, "textBox25", "yanlış"); Type(form, "textBox22", "servis@firma.com");
                // The wrong text in textBox25 does not stop the address in textBox22 from being
                // sent; each label sends only its own box.
                Send(form, () => FormAccess.Click(form, "label37_Click"));
                Assert.True(wa7.Count("SET mail-h servis@firma.com") > 0);
                Send(form, () => FormAccess.Click(form, "label39_Click"));
                Assert.Equal(1, wa7.Count("CMD GS=þ0þeþ" + form.Get<string>("AutorizedValue") + "þþ0"));   // two separator pairs before the 0
                var pos = Cursor.Position;
                form.Set("mouse_poz", new System.Drawing.Point(pos.X, pos.Y + 1));   // moved along one axis: not idle
                // The first tick sees the cursor away from mouse_poz and leaves Mainpage set; the
                // second, with the cursor unmoved since, clears it.
                FormAccess.Click(form, "timer2_Tick");
                Assert.True(form.Get<bool>("Mainpage"));
                FormAccess.Click(form, "timer2_Tick");
                Assert.False(form.Get<bool>("Mainpage"));
                form.Close();
            }
        }

        [Fact]
        public void Wa7RecordsAreListedCopiedToThePcAndErased()
        {
            using (var wa7 = new Stub("wa7", "--temp 35,0 --temp-limits 10,0/30,0"))
            using (var form = Start("127.0.0.1", wa7.Port, "WA-7"))
            {
                // button8 opens the records page, and button16 asks the device for its list.
                FormAccess.Click(form, "button8_Click");
                var records = form.Get<DataGridView>("dataGridView3");
                FormAccess.Click(form, "button16_Click");
                Assert.True(TestProgram.Pump(() => records.Rows.Count > 0));
                Assert.True(wa7.Count("SET listed") > 0);
                int shown = records.Rows.Count;
                // button18 copies every listed record into TempHumEvent, after which the device is
                // told to erase them; the erase is awaited separately.
                using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button18_Click");
                Assert.Equal(shown, TestProgram.Query(form, "Select * From TempHumEvent").Rows.Count);
                Assert.True(TestProgram.Pump(() => wa7.Count("SET records erased") > 0));
                form.Close();
            }
        }

        [Fact]
        public void Wa7RefusesABadPortAndSendsNothing()
        {
            using (var wa7 = new Stub("wa7"))
            using (var form = Start("127.0.0.1", wa7.Port, "WA-7"))
            {
                FormAccess.Click(form, "button7_Click");
                Edit(form);
                // 123 has three digits, which the form refuses with a dialog before sending.
                Type(form, "textBox18", "127.0.0.2"); Type(form, "textBox17", "123");
                using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "label33_Click");
                Assert.Contains("Port Numarası + Hane Olmalıdır !", TestProgram.Dialogs.Last());
                // One second is waited so that a late send would still show in the stub's log.
                TestProgram.Pump(() => false, 1000);
                Assert.False(wa7.Count("CMD") > 0);
                form.Close();
            }
        }

        [Fact]
        public void Th03PanelSendsPortLimitsAndSavesZoneNames()
        {
            using (var th03 = new Stub("th03", "--ch1 21,0/40 --ch2 -5,0/40 --ch3 none"))
            using (var form = Start("127.0.0.1", th03.Port, "TH-03 Serisi"))
            {
                // textBox48 shows the port the TH-03 reports, here the stub's own port.
                Assert.True(TestProgram.Pump(() => Text(form, "textBox48") == th03.Port.ToString()));
                int port = Stub.FreePort();
                Edit(form);
                Type(form, "textBox48", port.ToString());
                Send(form, () => FormAccess.Click(form, "label91_Click"));
                Assert.True(th03.Count("SET port " + port) > 0);
                // As with the WA-7, the stored row and grid cell 9 follow the new port.
                Assert.Equal("127.0.0.1:" + port, Stored(form));
                Assert.Equal(port.ToString(), Cell(form, 9));
                Edit(form);
                Type(form, "textBox47", "35/65%Rh");
                // Humidity limits are typed as low/high%Rh and sent with a double click, arriving
                // as ch1-hum-limits 35..65.
                Send(form, () => form.Call("textBox47_MouseDoubleClick", form, Mouse));
                Assert.True(th03.Count("SET ch1-hum-limits 35..65") > 0);
                Assert.True(TestProgram.Pump(() => Text(form, "textBox47") == "35/65%Rh"));   // polled on the new port
                Edit(form);
                Type(form, "textBox34", "-10,5/5,0ºC");
                // Channel 2 temperature limits are sent by pressing Enter; the negative value
                // arrives as -10,5.
                Send(form, () => form.Call("textBox34_KeyUp", form, new KeyEventArgs(Keys.Enter)));
                Assert.True(th03.Count("SET ch2-temp-limits -10,5..5,0") > 0);
                Edit(form);
                Type(form, "textBox32", "Soğuk Oda");
                // The zone name is saved to the database as TempHumZoneName1 by a double click,
                // with its dialog answered OK.
                using (TestProgram.AnswerDialogs(DialogResult.OK)) form.Call("textBox32_MouseDoubleClick", form, Mouse);
                Assert.Equal("Soğuk Oda", TestProgram.Query(form, "Select TempHumZoneName1 From TempHumDevice").Rows[0][0]);
                form.Close();
            }
        }

        [Fact]
        public void Th03RefusesAShortPasswordAndKeepsARejectedPort()
        {
            using (var th03 = new Stub("th03"))
            using (var form = Start("127.0.0.1", th03.Port, "TH-03 Serisi"))
            {
                Edit(form);
                // A two-digit master password is refused with a dialog, and nothing is sent.
                Type(form, "textBox45", "12");
                using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "label85_Click");
                Assert.Contains("4 Haneli Master Şifre Giriniz !", TestProgram.Dialogs.Last());
                Type(form, "textBox48", "0000");
                // The stub rejects port 0000, so label56 reads Hatalı İşlem; the single CMD the
                // stub logged is this port request.
                Send(form, () => FormAccess.Click(form, "label91_Click"), "Hatalı İşlem");
                Assert.Equal(1, th03.Count("CMD"));
                // A rejected port leaves the stored address unchanged and TH03portChanged false.
                Assert.Equal("127.0.0.1:" + th03.Port, Stored(form));
                Assert.False(form.Get<bool>("TH03portChanged"));
                form.Close();
            }
        }

        [Fact]
        public void Th02PasswordGoesWithTheNextFrameAndAShortOneIsRefused()
        {
            using (var th02 = new Stub("th02", "--interval 0,3"))
            using (var form = Start("127.0.0.1", th02.Port, "TH-02 Serisi"))
            {
                // groupBox19 is the panel shown for a TH-02 device.
                Assert.True(form.Get<GroupBox>("groupBox19").Visible);
                Edit(form);
                // Clicking a group box picks what button6 sends: groupBox23 the password,
                // groupBox22 the IP and port, and groupBox20 the limits.
                form.Call("groupBox23_MouseClick", form, Mouse);
                Type(form, "textBox71", "12");
                using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button6_Click");
                Assert.Contains("4 Haneli Şifre Giriniz !", TestProgram.Dialogs.Last());
                // A refused entry leaves cell 13 of the device row empty.
                Assert.Equal("", Cell(form, 13));
                Type(form, "textBox71", "4321");
                using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button6_Click");
                // The accepted password is not sent at once but goes with the next frame, so the
                // stub's log is awaited, and only one command is logged.
                Assert.True(TestProgram.Pump(() => th02.Count("SET password 4321") > 0));
                Assert.Equal(1, th02.Count("CMD"));
                Edit(form);
                form.Call("groupBox22_MouseClick", form, Mouse);
                Type(form, "textBox76", "127.0.0.1"); Type(form, "textBox77", "80a0");
                using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button6_Click");
                Assert.Contains("4 Haneli Port Numarası Giriniz !", TestProgram.Dialogs.Last());
                form.Call("groupBox20_MouseClick", form, Mouse);
                // A humidity range of 40 to 100 fails the form's check with Yanlış Nem Değeri, and
                // cell 13 stays empty.
                Type(form, "textBox67", "10,0"); Type(form, "textBox66", "30,0"); Type(form, "textBox65", "40"); Type(form, "textBox64", "100");
                using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button6_Click");
                Assert.Contains("Yanlış Nem Değeri !", TestProgram.Dialogs.Last());
                Assert.Equal("", Cell(form, 13));
                form.Close();
            }
        }

        [Fact]
        public void ManualsAreShippedUnderTheNamesButton9Opens()
        {
            // The manuals sit in Kullanım Kılavuzları beside Form1's assembly, and each must begin
            // with the %PDF header.
            string dir = Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "Kullanım Kılavuzları");
            foreach (var file in new[] { "WA-7.pdf", "th-02eth.pdf", "th-03eth.pdf" })
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(dir, file)));
        }
    }
}
