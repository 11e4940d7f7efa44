using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace deneme.Tests
{
    /// <summary>A device stand-in (stubs/Devices) run as a child process on a free 4-digit port of 127.0.0.1 (or of the "--ip" in args).</summary>
    sealed class Stub : IDisposable
    {
        readonly Process p;
        /// <summary>
        /// Filled on the output reader thread and read by Count on the test thread, so both sides
        /// lock on the list.
        /// </summary>
        readonly List<string> lines = new List<string>();
        /// <summary>
        /// Picked by FreePort before the constructor body runs, so the command line below can
        /// already use it.
        /// </summary>
        public readonly int Port = FreePort();

        public Stub(string kind, string args = "")
        {
            string where = kind == "th02" ? "--connect 127.0.0.1:" + Port : "--port " + Port;
            // Runs Devices.exe from the test assembly's folder under mono. Standard input is
            // redirected so that Type can write to the stub, and the extra args are appended
            // verbatim.
            p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(typeof(Stub).Assembly.Location), "Devices.exe") + "\" " + kind + " " + where + " " + args)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 });
            // e.Data is null once the stream ends, and that final event is ignored.
            p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            p.BeginOutputReadLine();
            // Waits for the stub's LISTEN line so the first poll finds the port open; th02 has no
            // listener to wait for.
            if (kind != "th02") Assert.True(TestProgram.Pump(() => Count("LISTEN") > 0));
        }

        /// <summary>
        /// Matches by prefix, so "SET" also counts lines such as "SET clock" and "SET armed".
        /// </summary>
        public int Count(string start) { lock (lines) return lines.Count(l => l.StartsWith(start)); }
        /// <summary>
        /// Sends one command line and blocks until one more SET line appears, so the stub has
        /// applied the command before the test reads the form. A command that gets no SET reply
        /// fails the assertion.
        /// </summary>
        public void Type(string line) { int n = Count("SET"); p.StandardInput.WriteLine(line); Assert.True(TestProgram.Pump(() => Count("SET") > n)); }
        /// <summary>
        /// Kills the stub only if it is still alive, then waits up to two seconds; a call after the
        /// process has exited only waits.
        /// </summary>
        public void Dispose() { if (!p.HasExited) p.Kill(); p.WaitForExit(2000); }

        internal static int FreePort()
        {
            // Draws from 5100 to 9998, because the upper bound of Next is exclusive, until a
            // loopback listener can bind. The listener is stopped in finally whether the bind
            // worked or not.
            for (var r = new Random(); ;)
            {
                var l = new TcpListener(IPAddress.Loopback, r.Next(5100, 9999));
                try { l.Start(); return ((IPEndPoint)l.LocalEndpoint).Port; } catch (SocketException) { } finally { l.Stop(); }
            }
        }
    }

    public class DeviceTests
    {
        /// <summary>Adds the devices as the user does (settings tab, new row, save), then shows the device list and polls every 200 ms.</summary>
        static Form1 Start(params (string name, string ip, int port, string model)[] devices)
        {
            var form = TestProgram.StartFresh();
            var tabs = form.Get<TabControl>("tabControl1");
            foreach (var d in devices)
            {
                tabs.SelectedTab = form.Get<TabPage>("tabPage3");
                // A left click on the settings grid followed by button2 adds a blank row, which is
                // then taken as the grid's last row and filled.
                form.Call("dataGridView2_MouseClick", form, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                FormAccess.Click(form, "button2_Click");
                var grid = form.Get<DataGridView>("dataGridView2");
                var row = grid.Rows[grid.Rows.Count - 1];
                row.Cells[0].Value = d.name; row.Cells[1].Value = d.ip; row.Cells[2].Value = d.port.ToString();
                // Cell 3 takes the record interval and cell 5 the model. These are the same
                // strings as DataRecord and DeviceType in the inserts of ReportTests.
                row.Cells[3].Value = "Dakikada Bir"; row.Cells[5].Value = d.model;
                // button1 saves the row and raises a dialog; answering it with OK keeps the save
                // from blocking the test.
                using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button1_Click");
            }
            tabs.SelectedIndex = 0;
            form.Set("GeneralAlarm", "Veritabanına Kaydet");
            var timer1 = form.Get<Timer>("timer1");
            // 200 ms instead of a user interval keeps each Pump wait short. The timer is enabled
            // only after the rows exist, so the first tick polls them.
            timer1.Interval = 200;
            timer1.Enabled = true;
            return form;
        }

        /// <summary>
        /// Looks dataGridView1 up again on every call, so it sees rows that were added after the
        /// form loaded.
        /// </summary>
        static DataGridViewRow Row(Form1 form, int i) => form.Get<DataGridView>("dataGridView1").Rows[i];
        static string Text(Form1 form, string control) => form.Get<Control>(control).Text;
        /// <summary>
        /// Rows come back in RecNo order, so index 0 is the earliest logged event of that name.
        /// </summary>
        static DataRowCollection Events(Form1 form, string name) =>
            TestProgram.Query(form, "Select * From TempHumEvent where EventName='" + name + "' order by RecNo").Rows;

        /// <summary>Waits for the next reply to be handled: cell 3 is cleared and filled again by the poll.</summary>
        static void NextReply(Form1 form, int row)
        {
            // Clearing the cell first makes the wait detect a new reply instead of the previous
            // text.
            Row(form, row).Cells[3].Value = "";
            Assert.True(TestProgram.Pump(() => (string)Row(form, row).Cells[3].Value != ""));
        }

        [Fact]
        public void Wa7IsOnlineWithItsReplyAndPanelThenOfflineAfterTheFourthFailedPoll()
        {
            // Not in a using block, because it is killed partway through the test to make the
            // polls fail.
            var wa7 = new Stub("wa7", "--temp 23,5 --hum 45");
            using (var form = Start(("Depo", "127.0.0.1", wa7.Port, "WA-7")))
            {
                var row = Row(form, 0);
                // Cell 5 reading "1" marks the device as online.
                Assert.True(TestProgram.Pump(() => (string)row.Cells[5].Value == "1"));
                Assert.Equal(77, ((string)row.Cells[3].Value).Split('þ').Length);   // the configuration reply, decoded as UTF-8
                Assert.True(form.Get<GroupBox>("groupBox2").Visible);
                Assert.Equal("23,5", Text(form, "label6"));
                Assert.Equal("45", Text(form, "label2"));
                form.Call("WriteDataResultWA7", "10.0.0.9", "Depo\rArayüz Yok !\rAlarm\r", "Kapı");   // a short text page from another device is skipped
                wa7.Dispose();
                // Cell 4 counts failed polls. With the stub gone, the count must reach 3 while the
                // row still reads online.
                Assert.True(TestProgram.Pump(() => (int)row.Cells[4].Value == 3));    // three failures: still online
                Assert.Equal("1", row.Cells[5].Value);
                // The fourth failure takes the row offline, writes HATA into cell 3 and resets the
                // counter to 0.
                Assert.True(TestProgram.Pump(() => (string)row.Cells[5].Value == "0"));
                Assert.Equal("HATA", row.Cells[3].Value);
                Assert.Equal(0, row.Cells[4].Value);
                form.Close();
            }
        }

        [Fact]
        public void ReadingOutsideTheLimitsTurnsTheRowOrangeRedAndLogsTheAlarmAndItsEnd()
        {
            // The limits are low/high in the stub's comma-decimal format, so the allowed range is
            // 10,0 to 30,0.
            using (var wa7 = new Stub("wa7", "--temp 23,5 --hum 45 --temp-limits 10,0/30,0"))
            using (var form = Start(("Depo", "127.0.0.1", wa7.Port, "WA-7")))
            {
                var row = Row(form, 0);
                Assert.True(TestProgram.Pump(() => (string)row.Cells[5].Value == "1"));
                // 35,5 is above the 30,0 bound, so the row turns OrangeRed and one alarm row is
                // logged, with an up arrow in EventTemp.
                wa7.Type("temp 35,5");
                Assert.True(TestProgram.Pump(() => row.DefaultCellStyle.BackColor == Color.OrangeRed));
                Assert.True(TestProgram.Pump(() => Events(form, "Isı alarm").Count == 1));
                Assert.Equal("35,5⇧ ºC", Events(form, "Isı alarm")[0]["EventTemp"]);
                // 20,0 is back inside the range. The row returns to White and an end-of-alarm row
                // is logged, while the alarm itself is still logged only once.
                wa7.Type("temp 20,0");
                Assert.True(TestProgram.Pump(() => row.DefaultCellStyle.BackColor == Color.White));
                Assert.True(TestProgram.Pump(() => Events(form, "Isı alarm düzelmesi").Count == 1));
                Assert.Single(Events(form, "Isı alarm"));
                form.Close();
            }
        }

        [Fact]
        public void Th03PanelShowsTheSelectedDeviceWithSignedReadingsAndItsAlarm()
        {
            // Stub a has ch1 in range, ch2 at -5,0 (below its 0,0 lower limit) and no sensor on
            // ch3; stub b reports ch1 only.
            using (var a = new Stub("th03", "--ip 127.0.0.2 --ch1 21,0/40 --ch2 -5,0/40 --ch2-temp-limits 0,0/10,0 --ch3 none"))
            using (var b = new Stub("th03", "--ip 127.0.0.3 --ch1 25,5/50"))
            using (var form = Start(("Soğuk Oda", "127.0.0.2", a.Port, "TH-03 Serisi"), ("Depo", "127.0.0.3", b.Port, "TH-03 Serisi")))
            {
                // Selecting row 0 keeps the panel on device a, even though b's reply is handled
                // later.
                form.Get<DataGridView>("dataGridView1").CurrentCell = Row(form, 0).Cells[0];
                Assert.True(TestProgram.Pump(() => (string)Row(form, 1).Cells[5].Value == "1"));
                NextReply(form, 1);   // B polled last
                Assert.True(form.Get<GroupBox>("groupBox11").Visible);
                Assert.Equal("21,0", Text(form, "label78"));
                // A reading below its limit carries a down arrow, the counterpart of the up arrow
                // logged for a high reading.
                Assert.Equal("-5,0⇩", Text(form, "label58"));
                Assert.Equal("Sensör Yok !", Text(form, "label59"));
                // Each row takes its own colour: only the device with an out-of-range channel
                // turns OrangeRed.
                Assert.Equal(Color.OrangeRed, Row(form, 0).DefaultCellStyle.BackColor);
                Assert.Equal(Color.White, Row(form, 1).DefaultCellStyle.BackColor);
                form.Close();
            }
        }

        [Fact]
        public void Th03MemoryIsStoredOnceItsClockIsSetAndItsPeriodicRecordHoldsItsChannels()
        {
            // A negative offset puts the stub's clock behind the PC, which, with AutoSetClock on,
            // is expected to make the program send a clock command.
            using (var th03 = new Stub("th03", "--ch1 21,0/40 --ch2 -5,0/60 --ch3 none --clock-offset -600"))
            using (var form = Start(("Soğuk Oda", "127.0.0.1", th03.Port, "TH-03 Serisi")))
            {
                // The settings are changed directly in the table after start-up. The later polls
                // are expected to use them, including the zone names that appear in EventChannel.
                TestProgram.Query(form, "Update TempHumDevice set AutoSetClock='True', TempHumZoneName1='Raf', TempHumZoneName2='Kapı'");
                // Exactly one R5 command carrying today's date in dd.MM.yyyy form; the stub logs
                // control characters escaped, as \x02 and \r.
                Assert.True(TestProgram.Pump(() => th03.Count("CMD \\x02R5\\r" + DateTime.Now.ToString("dd.MM.yyyy")) == 1));
                Assert.True(TestProgram.Pump(() => th03.Count("SET clock") == 2));   // accepted (the first is the start-up offset)
                // Taken once here so the later check can show the memory is not stored a second
                // time.
                int stored = Events(form, "Cihaz Hafızası").Count;
                Assert.Equal(8, stored);                                              // four records, two channels with a sensor
                var list = form.Get<DataGridView>("dataGridView4");
                Assert.Equal(4, list.Rows.Count);
                // Minutes is set to -1 and timer6 is fired by hand to force a periodic record. The
                // test expects one record per channel that has a sensor, so two here.
                form.Set("Minutes", -1);
                FormAccess.Click(form, "timer6_Tick");
                Assert.True(TestProgram.Pump(() => Events(form, "Periyodik Kontrol").Count == 2));
                var rec = Events(form, "Periyodik Kontrol");
                // Channel 1's record holds its reading, both limit pairs and its zone name.
                Assert.Equal(new object[] { "21,0 ºC", "40 %Rh", "10,0 / 30,0 ºC", "30 / 70 %Rh", "Raf" },
                    new[] { "EventTemp", "EventHum", "EventTempMem", "EventHumMem", "EventChannel" }.Select(c => rec[0][c]));
                Assert.Equal(new object[] { "-5,0 ºC", "Kapı" }, new object[] { rec[1]["EventTemp"], rec[1]["EventChannel"] });
                // After one more full poll, the memory list, the stored rows and the periodic
                // records must all be unchanged.
                NextReply(form, 0);
                Assert.Equal(4, list.Rows.Count);                                    // each record is reported once
                Assert.Equal(stored, Events(form, "Cihaz Hafızası").Count);
                Assert.Equal(2, Events(form, "Periyodik Kontrol").Count);             // once per minute
                // A stub clock ahead of the PC is expected to trigger a second R5 command.
                th03.Type("clock-offset 600");                                        // now ahead of the PC
                Assert.True(TestProgram.Pump(() => th03.Count("CMD \\x02R5\\r") == 2));
                form.Close();
            }
        }

        [Fact]
        public void Wa7PeriodicRecordIsWrittenOnceAMinute()
        {
            using (var wa7 = new Stub("wa7", "--temp 23,5 --hum 45"))
            using (var form = Start(("Depo", "127.0.0.1", wa7.Port, "WA-7")))
            {
                Assert.True(TestProgram.Pump(() => (string)Row(form, 0).Cells[5].Value == "1"));
                // This is the same forced tick as in the TH-03 test. A WA-7 gives one record, and
                // the next reply must not add another within the same minute.
                form.Set("Minutes", -1);
                FormAccess.Click(form, "timer6_Tick");
                Assert.True(TestProgram.Pump(() => Events(form, "Periyodik Kontrol").Count == 1));
                Assert.Equal("23,5 ºC", Events(form, "Periyodik Kontrol")[0]["EventTemp"]);
                NextReply(form, 0);
                Assert.Single(Events(form, "Periyodik Kontrol"));
                form.Close();
            }
        }

        [Fact]
        public void CommandIsSentOnTheNextTickAndTheUserIntervalComesBack()
        {
            using (var wa7 = new Stub("wa7"))
            using (var form = Start(("Depo", "127.0.0.1", wa7.Port, "WA-7")))
            {
                Assert.True(TestProgram.Pump(() => (string)Row(form, 0).Cells[5].Value == "1"));
                var timer1 = form.Get<Timer>("timer1");
                // The command is queued only once StartConnect is false, and it must be false
                // again at the end.
                Assert.True(TestProgram.Pump(() => !form.Get<bool>("StartConnect")));
                timer1.Interval = 60000;                                            // the user's interval
                // The stub's CMD line is compared with the same command spelled out literally, so
                // the separator must arrive as a single character.
                string s = Encoding.GetEncoding("iso-8859-9").GetString(new byte[] { 195, 190 });
                form.Set("CommandDevice", "SM=" + s + "0" + s + "2000-01-01" + s + "2000-01-02" + s + "0");
                // SetTimer is expected to send CommandDevice on the next tick, clear it, and then
                // restore the 60000 ms interval.
                form.Call("SetTimer");
                // Waits up to 3000 ms for label55 to show the reply text for this command.
                Assert.True(TestProgram.Pump(() => Text(form, "label55") == "Aradığınız Kriterlere Uygun Veri Bulunamadı !", 3000));
                Assert.Equal(1, wa7.Count("CMD SM=þ0þ2000-01-01þ2000-01-02þ0"));
                Assert.Equal("", form.Get<string>("CommandDevice"));
                Assert.True(TestProgram.Pump(() => !form.Get<bool>("StartConnect")));
                Assert.Equal(60000, timer1.Interval);
                form.Close();
            }
        }

        [Fact]
        public void Th02FromANewIpUpdatesItsRowShowsItsPanelGetsACommandOnceAndIsDroppedOnClose()
        {
            // The row is saved with an IP different from the one the stub connects from, so the
            // row and TempHumDevice must take on the connecting address.
            using (var th02 = new Stub("th02", "--temp 23,5 --hum 40 --interval 0,3"))
            using (var form = Start(("Kapı", "10.0.0.9", th02.Port, "TH-02 Serisi")))
                try
                {
                    var row = Row(form, 0);
                    // 15000 ms, because the stub must first connect and send a frame.
                    Assert.True(TestProgram.Pump(() => (string)row.Cells[1].Value == "127.0.0.1", 15000));
                    Assert.Equal("127.0.0.1", TestProgram.Query(form, "Select DeviceIp From TempHumDevice").Rows[0][0]);
                    // The selection handler is called by hand to show the TH-02 panel.
                    form.Call("dataGridView1_SelectedIndexChanged", form, EventArgs.Empty);
                    Assert.True(form.Get<GroupBox>("groupBox19").Visible);
                    Assert.True(TestProgram.Pump(() => Text(form, "label116") == "23,5"));
                    Assert.Equal("40", Text(form, "label115"));
                    // Writing PCALR into cell 13 queues the command, and the stub reports SET
                    // armed when it arrives.
                    row.Cells[13].Value = "PCALR";
                    Assert.True(TestProgram.Pump(() => th02.Count("SET armed") == 1));
                    // Even after more than five later frames, there must still be exactly one CMD
                    // line.
                    int frames = th02.Count("FRAME");
                    Assert.True(TestProgram.Pump(() => th02.Count("FRAME") > frames + 5));
                    Assert.Equal(1, th02.Count("CMD PCALR"));                           // not sent again after later frames
                    form.Call("TH02_Come", "TH-02ETH\r00\r" + (char)2 + th02.Port);          // a read holding part of a frame
                    Assert.Equal("23,5", Text(form, "label116"));
                }
                finally
                {
                    // Counted before Close, so the wait below looks for a new disconnect.
                    int dropped = th02.Count("DISCONNECTED");
                    form.Close();
                    Assert.True(form.Get<bool>("FormIsClosed"));
                    Assert.True(TestProgram.Pump(() => th02.Count("DISCONNECTED") > dropped));   // the listener's connection is closed
                }
        }

        [Fact]
        public void PingColumnPingsTheDeviceAndShowsTheAnswer()
        {
            // No stub listens on 5001; the ping only needs the address to answer.
            using (var form = Start(("Depo", "127.0.0.1", 5001, "WA-7")))
            using (TestProgram.AnswerDialogs(DialogResult.OK))
            {
                // Column 2 pings and reports the answer in a dialog, while a click on column 0
                // must open none.
                form.Call("DataGridView1_CellClick", form, new DataGridViewCellEventArgs(2, 0));
                Assert.Contains("127.0.0.1 Adresinden Cevap Alındı.", TestProgram.Dialogs.Last());
                int shown = TestProgram.Dialogs.Count;
                form.Call("DataGridView1_CellClick", form, new DataGridViewCellEventArgs(0, 0));
                Assert.Equal(shown, TestProgram.Dialogs.Count);
                form.Close();
            }
        }
    }
}
