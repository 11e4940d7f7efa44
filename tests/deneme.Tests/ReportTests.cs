using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace deneme.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Shared column list; each caller appends its values tuple, always with ViewCh1 empty.
        /// </summary>
        const string Device = "Insert Into TempHumDevice (DeviceName, DeviceIp, DevicePort, DataRecord, DeviceType, ViewCh1) values ";

        /// <summary>
        /// Every event gets the same readings and limits, so rows differ only by device, event name
        /// and date.
        /// </summary>
        static string Event(string ip, string name, string evt, string date) =>
            "Insert Into TempHumEvent (EventDeviceIP, EventDeviceName, EventTemp, EventTempMem, EventHum, EventHumMem, EventName, EventChannel, Eventdate) values ('"
            + ip + "', '" + name + "', '23,5 ºC', '18 / 30 ºC', '45 %Rh', '40 / 60 %Rh', '" + evt + "', '', '" + date + "')";

        /// <summary>A fresh program with the given rows, on tab <paramref name="tab"/> (the tab change runs LoadParameter).</summary>
        static Form1 Open(int tab, params string[] sql)
        {
            var form = TestProgram.StartFresh();
            foreach (var s in sql) TestProgram.Query(form, s);
            // Setting the index raises the tab-change handler, and DoEvents lets queued messages
            // run before the test reads any controls.
            form.Get<TabControl>("tabControl1").SelectedIndex = tab;
            Application.DoEvents();
            return form;
        }

        /// <summary>Depo (WA-7) with an alarm on 10 May, a periodic reading the same day and an alarm on 20 May; Oda with an alarm on 10 May.</summary>
        static Form1 OpenReports() => Open(2, Device + "('Depo', '10.0.0.5', '5001', 'Dakikada Bir', 'WA-7', '')",
            Device + "('Oda', '10.0.0.9', '5001', 'Dakikada Bir', 'WA-7', '')",
            Event("10.0.0.5", "Depo", "Isı alarm", "2024-05-10 12:00:00"), Event("10.0.0.5", "Depo", "Periyodik Ölçüm", "2024-05-10 13:00:00"),
            Event("10.0.0.5", "Depo", "Isı alarm", "2024-05-20 12:00:00"), Event("10.0.0.9", "Oda", "Isı alarm", "2024-05-10 12:00:00"));

        static DataGridView Rows(Form1 form) => form.Get<DataGridView>("dataGridView7");

        [Fact]
        public void ReportListsTheDeviceEventsOfTheFilterInTheDateRange()
        {
            using (var form = OpenReports())
            {
                // Index 4 selects the filter, and the checkbox enables both date pickers, as the
                // next assertion checks.
                form.Get<ComboBox>("comboBox22").SelectedIndex = 4;
                form.Get<CheckBox>("checkBox17").Checked = true;
                Assert.True(form.Get<DateTimePicker>("dateTimePicker6").Enabled && form.Get<DateTimePicker>("dateTimePicker8").Enabled);
                // The window covers a single day, which has three seeded events. The test expects
                // only the first device's alarm to be listed.
                form.Get<DateTimePicker>("dateTimePicker6").Value = new DateTime(2024, 5, 9);
                form.Get<DateTimePicker>("dateTimePicker8").Value = new DateTime(2024, 5, 11);
                FormAccess.Click(form, "button25_Click");
                var row = Assert.Single(Rows(form).Rows.Cast<DataGridViewRow>());
                // Cells are read in the order 0, 1, 2, 6, 5, so the date cell comes last; it is
                // expected in dd.MM.yyyy HH:mm:ss form.
                Assert.Equal(new object[] { "Depo", "23,5 ºC", "45 %Rh", "Isı alarm", "10.05.2024 12:00:00" }, new[] { 0, 1, 2, 6, 5 }.Select(i => row.Cells[i].Value));
                Assert.Equal("1 Hareket", form.Get<GroupBox>("groupBox17").Text);

                // A start later than the end is refused with a dialog instead of a query.
                form.Get<DateTimePicker>("dateTimePicker6").Value = new DateTime(2024, 5, 12);
                using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button25_Click");
                Assert.Contains("Başlangıç Tarihi Bitiş Tarihinden Büyük !", TestProgram.Dialogs.Last());
                form.Close();
            }
        }

        [Fact]
        public void MailAndSmsReportsShowTheSentMessagesOfTheChosenRecipient()
        {
            // Two mail rows, one per recipient, and one SMS row; only the first row has SentOrNot
            // set to True.
            const string sent = "Insert Into SentMailSms (MailDeviceIP, MailDeviceName, MailSubject, MailBody, MailAddress, MailSms, MailDate, SentOrNot) values ('10.0.0.5', 'Depo', 'Isı Alarmı', ";
            using (var form = Open(2, Device + "('Depo', '10.0.0.5', '5001', 'Dakikada Bir', 'WA-7', '')",
                "Insert Into MailSmsRecipients (AddessNo, AddressName, MailSms) values ('a@x.com', 'Ali', 'False'), ('b@x.com', 'Bora', 'False')",
                sent + "'Depo 30 ºC', 'a@x.com', 'False', '2024-05-10 12:00:00', 'True')",
                sent + "'Depo 31 ºC', 'b@x.com', 'False', '2024-05-10 12:00:00', 'False')",
                sent + "'Depo 32 ºC', '5551234', 'True', '2024-05-10 12:00:00', 'False')"))
            {
                // Mono's WebBrowser has no engine and drops DocumentText, so the rows behind the HTML are checked by their count.
                var count = form.Get<GroupBox>("groupBox17");
                // comboBox26 is expected to list an extra first entry ahead of the two recipients.
                form.Get<ComboBox>("comboBox22").SelectedIndex = 9;
                Assert.Equal(new[] { "Tümü", "Ali", "Bora" }, ((System.Data.DataTable)form.Get<ComboBox>("comboBox26").DataSource).Rows.Cast<System.Data.DataRow>().Select(r => r["AddressName"]));
                FormAccess.Click(form, "button25_Click");
                // The first entry counts both mail rows but not the SMS row, and picking one
                // recipient leaves one.
                Assert.Equal("2 Hareket", count.Text);
                form.Get<ComboBox>("comboBox26").SelectedIndex = 1;
                FormAccess.Click(form, "button25_Click");
                Assert.Equal("1 Hareket", count.Text);
                Assert.True(form.Get<WebBrowser>("webBrowser1").Visible && !Rows(form).Visible);

                // Index 10 is expected to count the single SMS row.
                form.Get<ComboBox>("comboBox22").SelectedIndex = 10;
                FormAccess.Click(form, "button25_Click");
                Assert.Equal("1 Hareket", count.Text);
                form.Close();
            }
        }

        [Fact]
        public void ChartOfTheSelectedRowsIsSavedAndClosedByASecondClickOrAPress()
        {
            // GDI+ writes the path as the program builds it; under Mono that is one file name with backslashes beside the test host folder.
            string file = Application.StartupPath + @"\BackUp\Tüm Olaylar Grafiği.png";
            // Any old chart is deleted first, so the existence check below proves this run wrote
            // the file.
            Process.Start(new ProcessStartInfo("rm", "-f \"" + file + "\"") { UseShellExecute = false }).WaitForExit();
            using (var form = OpenReports())
            {
                FormAccess.Click(form, "button25_Click");
                // Three of the four seeded events are listed.
                Assert.Equal(3, Rows(form).Rows.Count);
                // A right mouse-up on the grid is expected to select every row before the chart is
                // drawn.
                form.Call("dataGridView7_MouseUp", form, new MouseEventArgs(MouseButtons.Right, 1, 5, 40, 0));
                Assert.Equal(3, Rows(form).SelectedRows.Count);
                var chart = form.Get<PictureBox>("pictureBox10");
                // button28 toggles the chart: the first click shows and saves it, the second hides
                // it. After it is shown again, a left mouse-up on the picture also hides it.
                FormAccess.Click(form, "button28_Click");
                Assert.True(chart.Visible);
                Assert.True(File.Exists(file) || Directory.GetFiles(Path.GetDirectoryName(Application.StartupPath)).Contains(file));
                FormAccess.Click(form, "button28_Click");
                Assert.False(chart.Visible);
                FormAccess.Click(form, "button28_Click");
                form.Call("pictureBox10_MouseUp", chart, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.False(chart.Visible);
                form.Close();
            }
        }

        [Fact]
        public void ReportIsMailedToAValidAddressOnly()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N"));
            // Keeping the upper bound at 32000 keeps the port below Int16's maximum of 32767.
            int port = new Random().Next(20000, 32000); // the program reads the port with Convert.ToInt16
            // The stubs path is relative to the working directory, which is five levels above the
            // test assembly's folder.
            var smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "stubs/MailSms/smtp_server.py --port " + port + " --maildir " + dir)
            { WorkingDirectory = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ReportTests).Assembly.Location), "../../../../..")), UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Blocks until the server prints its first line, so the form never connects before
                // the server is listening.
                smtp.StandardOutput.ReadLine();
                using (var form = OpenReports())
                {
                    TestProgram.Query(form, "Insert Into MailSmsParameter (MailAccount, MailSmtp, Ssl, MailPort, MailPassword, SenderName, MailSms) values ('rapor@x.com', '127.0.0.1', 'False', '" + port + "', 'pw', 'Rapor', 'True')");
                    // Called again so the form picks up the mail settings that were inserted after
                    // start-up.
                    form.Call("LoadParameter");
                    FormAccess.Click(form, "button25_Click");
                    var last = Rows(form).Rows[Rows(form).Rows.Count - 1];
                    Rows(form).ClearSelection();
                    last.Selected = true; // the grid has no new-row line: the last row is a report row
                    // A text that is not an address is refused with a dialog.
                    form.Get<TextBox>("textBox63").Text = "müdür";
                    using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button26_Click");
                    Assert.Contains("Geçersiz E-Posta Adresi !", TestProgram.Dialogs.Last());

                    form.Get<TextBox>("textBox63").Text = "mudur@x.com";
                    using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, "button26_Click");
                    Assert.Contains("E-Posta Gönderildi", TestProgram.Dialogs.Last());
                    // The new folder must hold exactly one message, so the refused attempt sent
                    // nothing.
                    string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(dir, "new")).Single());
                    Assert.Contains("To: mudur@x.com", mail);
                    // The body follows the first blank line and is base64 of UTF-8 HTML; the
                    // selected row's date cell must appear in it as an element's text.
                    string html = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\n\n") + 2)));
                    Assert.Contains(">" + last.Cells[5].Value + "<", html);
                    form.Close();
                }
            }
            finally { if (!smtp.HasExited) smtp.Kill(); }
        }

        [Fact]
        public void PressedViewShowsItsDevicesReadings()
        {
            using (var form = Open(1, Device + "('Oda', '10.0.0.9', '5001', 'Dakikada Bir', 'WA-7', '')",
                Device + "('Depo', '10.0.0.5', '5001', 'Dakikada Bir', 'WA-7', '')"))
            {
                // After two presses the view is expected to hold the second device by RecNo, and
                // only that device's ViewCh1 stores the label.
                var view = form.Get<Label>("label149A");
                form.Call("ViewKanal_MouseUp", view, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                form.Call("ViewKanal_MouseUp", view, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal("Depo / 10.0.0.5", form.Get<Label>("label148A").Text);
                Assert.Equal(new object[] { "", "Depo / 10.0.0.5" }, TestProgram.Query(form, "Select ViewCh1 From TempHumDevice order by RecNo").Rows.Cast<System.Data.DataRow>().Select(r => r[0]));

                // An 80-field frame of zeros, with temperature in field 27 and humidity in field
                // 30, joined by the same separator the configuration reply uses.
                string[] frame = Enumerable.Repeat("0", 80).ToArray();
                frame[27] = "24,5"; frame[30] = "51";
                form.Call("WriteDataResultWA7", "10.0.0.5", string.Join("þ", frame), "Depo");
                Assert.Equal("24,5", view.Text);
                Assert.Equal("51", form.Get<Label>("label151A").Text);
                form.Close();
            }
        }

        [Fact]
        public void NewVersionNoticeShowsOnlyForAnotherVersion()
        {
            // The first file's version is expected to match the program's, so it keeps button22
            // hidden, while the second differs and shows it.
            string file = Path.Combine(Application.StartupPath, "BackUp", "TH-ALL.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var form = TestProgram.StartFresh())
            {
                var notice = form.Get<Button>("button22");
                File.WriteAllText(file, "Versiyon:1.0\r\n");
                form.Call("TxtDownLoadComplete", null, null);
                Assert.False(notice.Visible);
                File.WriteAllText(file, "Versiyon:1.1\r\n");
                form.Call("TxtDownLoadComplete", null, null);
                Assert.True(notice.Visible);
                form.Close();
            }
        }
    }
}
