using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace deneme.Tests
{
    /// <summary>Alarm notices: mail queue and test mail (SMTP stand-in), SMS credit and alarm SMS (gateway stand-in), siren.</summary>
    public class AlarmNoticeTests
    {
        static readonly string Root = FindRoot();
        static string FindRoot()
        {
            var d = new FileInfo(typeof(AlarmNoticeTests).Assembly.Location).Directory;
            while (!Directory.Exists(Path.Combine(d.FullName, "stubs"))) d = d.Parent;
            return d.FullName;
        }

        static Process Run(string file, string args, int port)
        {
            // Both output streams are read asynchronously so the child cannot stall on a full
            // pipe; the method returns only once a TCP connect to the port succeeds, and the test
            // fails if Pump gives up first.
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            p.BeginOutputReadLine(); p.BeginErrorReadLine();
            Assert.True(TestProgram.Pump(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch { return false; } }), file + " did not start");
            return p;
        }

        /// <summary>
        /// Kill throws when the process has already exited; that is swallowed so the cleanup in
        /// finally cannot throw.
        /// </summary>
        static void Stop(Process p) { try { p.Kill(); p.WaitForExit(); } catch { } }

        /// <summary>A free port below 32768: the program reads the SMTP port with Convert.ToInt16.</summary>
        static int FreePort()
        {
            var rnd = new Random();
            while (true)
            {
                // Ports come from 20000 to 31999; a port another process holds makes Start throw
                // SocketException, and the loop draws again.
                int port = rnd.Next(20000, 32000);
                try { var l = new TcpListener(IPAddress.Loopback, port); l.Start(); l.Stop(); return port; } catch (SocketException) { }
            }
        }

        /// <summary>
        /// The user and password given here are the ones MailAccount stores, so the program's login
        /// is accepted.
        /// </summary>
        static Process Smtp(int port, string maildir) =>
            Run("/usr/bin/python3", $"{Root}/stubs/MailSms/smtp_server.py --port {port} --maildir {maildir} --user alarm@example.com --password gizli", port);

        /// <summary>The gateway with the account SmsAccount types into the settings, under <paramref name="password"/>.</summary>
        static Process Gateway(string outFile, string password = "sifre")
        {
            string exe = Path.Combine(Root, "stubs/MailSms/bin/Release/net48/SmsGateway.exe");
            if (!File.Exists(exe))
                Process.Start("dotnet", $"build {Root}/stubs/MailSms/SmsGateway.csproj -c Release").WaitForExit();
            // The SMS account row stores only a host, so the gateway listens on port 80; the
            // credit of 7 is what the credit test expects in textBox78.
            return Run("mono", $"{exe} --port 80 --out {outFile} --user kullanici --password " + password + " --credit 7", 80);
        }

        /// <summary>
        /// Each call makes a folder named with a fresh GUID under the temp path, so runs do not
        /// share mail or SMS files.
        /// </summary>
        static string TempDir() { string d = Path.Combine(Path.GetTempPath(), "alarm-" + Guid.NewGuid().ToString("N")); Directory.CreateDirectory(d); return d; }

        /// <summary>The mail account (MailSms true) as the settings page saves it.</summary>
        static void MailAccount(Form1 form, int port) =>
            TestProgram.Query(form, "Insert Into MailSmsParameter (MailAccount,MailSmtp,Ssl,MailPort,MailPassword,SenderName,MailSms,Confirm) values ('alarm@example.com','127.0.0.1','False','" + port + "','gizli','Alarm','True','False')");

        /// <summary>The SMS account (MailSms false): the gateway's host.</summary>
        static void SmsAccount(Form1 form) =>
            TestProgram.Query(form, "Insert Into MailSmsParameter (MailAccount,MailSmtp,MailPassword,MailSms,Confirm) values ('127.0.0.1','kullanici','sifre','False','False')");

        /// <summary>A recipient: an address (sms false) or a phone number (sms true).</summary>
        static void Recipient(Form1 form, string address, bool sms) =>
            TestProgram.Query(form, "Insert Into MailSmsRecipients (AddessNo,AddressName,MailSms) values ('" + address + "','Ad','" + sms + "')");

        /// <summary>The alarm action and siren saved, then read back as the program does.</summary>
        static void Settings(Form1 form, string action, string sound = "")
        {
            // AlarmVoice is written as the text of a comparison and is True only when a sound path
            // is given: sound "" gives AlarmVoice='False' and AlarmVoiceWay=''.
            TestProgram.Query(form, "Update TempHumParameter set GeneralAlarm='" + action + "', AlarmVoice='" + (sound != "") + "', AlarmVoiceWay='" + sound + "'");
            // The saved row takes effect once the form reads it back through LoadParameter.
            form.Call("LoadParameter");
        }

        /// <summary>A temperature alarm starts on device Oda1 (no stored state: a start), as the device readers report it.</summary>
        static void AlarmStarts(Form1 form) =>
            form.Call("AlarmStartStopDatabase", "⇧", "", "Oda1", "10.0.0.5", "30,5 ºC", "45 %Rh", "10 - 25 ºC", "30 - 60 %Rh", true, false, "TempAlarmStopStart", "HumAlarmStopStart", "Depo");

        /// <summary>
        /// mailSms "False" selects the mail log and "True" selects the SMS log; ordering by RecNo
        /// gives a fixed order to compare against.
        /// </summary>
        static System.Data.DataRow[] Sent(Form1 form, string mailSms) =>
            TestProgram.Query(form, "Select * From SentMailSms where MailSms='" + mailSms + "' order by RecNo").Rows.Cast<System.Data.DataRow>().ToArray();

        [Fact]
        public void AlarmMailIsQueuedForEachRecipientSentAndLogged()
        {
            int port = FreePort();
            string maildir = Path.Combine(TempDir(), "mail"); // the Maildir is made by the server
            var smtp = Smtp(port, maildir);
            try
            {
                using (var form = TestProgram.StartFresh())
                {
                    MailAccount(form, port);
                    Recipient(form, "bir@example.com", false);
                    Recipient(form, "iki@example.com", false);
                    Settings(form, "E-Posta Gönder");
                    AlarmStarts(form);
                    // Right after the alarm, both mails sit in the DgMail queue, one per
                    // recipient; sending happens later.
                    Assert.Equal(2, form.Get<DataGridView>("DgMail").Rows.Count);

                    // The queue empties as mails are sent, and up to 20 s is allowed.
                    Assert.True(TestProgram.Pump(() => form.Get<DataGridView>("DgMail").Rows.Count == 0, 20000));
                    var rows = Sent(form, "False");
                    Assert.Equal(new object[] { "bir@example.com", "iki@example.com" }, rows.Select(r => r["MailAddress"]).ToArray());
                    Assert.All(rows, r => Assert.Equal(true, r["SentOrNot"]));
                    Assert.StartsWith("Isı alarm ", (string)rows[0]["MailSubject"]);
                    var mails = Directory.GetFiles(Path.Combine(maildir, "new")).Select(File.ReadAllText).ToArray();
                    Assert.Equal(2, mails.Length);
                    Assert.Contains(mails, m => m.Contains("iki@example.com"));
                    Assert.Empty(Sent(form, "True")); // "E-Posta Gönder" sends no SMS
                    form.Close();
                }
            }
            finally { Stop(smtp); }
        }

        [Fact]
        public void AlarmMailWithTheServerDownIsLoggedAsNotSent()
        {
            using (var form = TestProgram.StartFresh())
            {
                // A port found free has nothing listening on it, so every delivery fails.
                MailAccount(form, FreePort());
                Recipient(form, "bir@example.com", false);
                // The action also asks for SMS, but no phone recipient is stored and only the mail
                // log is checked.
                Settings(form, "E-Posta ve Sms Gönder");
                AlarmStarts(form);
                // A mail that failed still leaves the queue and is logged with SentOrNot false.
                Assert.True(TestProgram.Pump(() => form.Get<DataGridView>("DgMail").Rows.Count == 0, 20000));
                Assert.Equal(false, Sent(form, "False").Single()["SentOrNot"]);
                form.Close();
            }
        }

        [Fact]
        public void TestMailReachesTheServerAndConfirmsTheAccount()
        {
            int port = FreePort();
            string maildir = Path.Combine(TempDir(), "mail"); // the Maildir is made by the server
            var smtp = Smtp(port, maildir);
            try
            {
                using (var form = TestProgram.StartFresh())
                {
                    MailAccount(form, port);
                    Recipient(form, "bir@example.com", false);
                    Settings(form, "İşlem Yok");
                    // Dialogs is cleared so the check below sees only the messages raised by this
                    // click.
                    TestProgram.Dialogs.Clear();
                    // AnswerDialogs answers each message box with OK while the scope lasts, so the
                    // message after sending does not block.
                    using (TestProgram.AnswerDialogs(DialogResult.OK))
                        FormAccess.Click(form, "button24_Click");
                    Assert.Contains(TestProgram.Dialogs, d => d.Contains("E-Posta Gönderildi"));
                    Assert.Single(Directory.GetFiles(Path.Combine(maildir, "new")));
                    Assert.Equal(true, TestProgram.Query(form, "Select Confirm From MailSmsParameter where MailSms='True'").Rows[0][0]);
                    form.Close();
                }
            }
            finally { Stop(smtp); }
        }

        [Fact]
        public void CreditIsReadFromTheGatewayAndAlarmSmsAreSentAndLogged()
        {
            string dir = TempDir(), outFile = Path.Combine(dir, "sms.txt");
            var gateway = Gateway(outFile);
            try
            {
                using (var form = TestProgram.StartFresh())
                {
                    SmsAccount(form);
                    Recipient(form, "05321234567", true);
                    Recipient(form, "123", true);
                    Settings(form, "Sms Gönder");
                    // button23 asks the gateway for the credit, and its result shows up only after
                    // pumping, hence the two waits.
                    FormAccess.Click(form, "button23_Click");
                    Assert.True(TestProgram.Pump(() => form.Get<TextBox>("textBox78").Text == "7"));
                    Assert.True(TestProgram.Pump(() => true.Equals(TestProgram.Query(form, "Select Confirm From MailSmsParameter where MailSms='False'").Rows[0][0])));

                    AlarmStarts(form);
                    // The SMS log is read right after AlarmStarts with no pumping, so the SMS are
                    // sent and logged within that call, unlike the mail.
                    var rows = Sent(form, "True");
                    Assert.Equal(new object[] { "05321234567", "123" }, rows.Select(r => r["MailAddress"]).ToArray());
                    // The short number 123 is logged as not sent, while the full number goes
                    // through.
                    Assert.Equal(new object[] { true, false }, rows.Select(r => r["SentOrNot"]).ToArray());
                    Assert.Empty(form.Get<DataGridView>("DgMail").Rows); // "Sms Gönder" queues no mail
                    // The gateway's file starts with the number and a tab before the message text,
                    // which carries the device, its location and both readings.
                    string sms = File.ReadAllText(outFile);
                    Assert.StartsWith("05321234567\tIsı alarm ", sms);
                    Assert.Contains("Oda1 Depo 30,5 ºC 45 %Rh", sms);
                    form.Close();
                }
            }
            finally { Stop(gateway); }
        }

        [Fact]
        public void AlarmSmsRefusedForAWrongPasswordIsLoggedAsNotSent()
        {
            string outFile = Path.Combine(TempDir(), "sms.txt");
            // The gateway expects baska while the account stores sifre, so the login is refused
            // and nothing is written.
            var gateway = Gateway(outFile, "baska");
            try
            {
                using (var form = TestProgram.StartFresh())
                {
                    SmsAccount(form);
                    Recipient(form, "05321234567", true);
                    Settings(form, "Sms Gönder");
                    AlarmStarts(form);
                    Assert.Equal(false, Sent(form, "True").Single()["SentOrNot"]);
                    Assert.False(File.Exists(outFile));
                    form.Close();
                }
            }
            finally { Stop(gateway); }
        }

        [Fact]
        public void SirenPlaysWhileARowIsInAlarmRepeatsCanBeMutedAndStopsWithTheAlarm()
        {
            string sound = Path.Combine(TempDir(), "siren.wav");
            // The siren file is empty; the test counts the player's state changes rather than any
            // sound.
            File.WriteAllText(sound, "");
            using (var form = TestProgram.StartFresh())
            {
                var player = form.Get<AxWMPLib.AxWindowsMediaPlayer>("axWindowsMediaPlayer1");
                var icon = form.Get<PictureBox>("pictureBox24");
                int plays = 0;
                player.PlayStateChange += (s, e) => { if (e.newState == 3) plays++; };
                Settings(form, "Veritabanına Kaydet", sound);
                var grid = form.Get<DataGridView>("dataGridView1");
                form.Get<Timer>("timer1").Enabled = false; // the row below is no device to poll
                grid.Rows.Add();
                // Colouring the row OrangeRed marks it as in alarm, which starts the siren.
                grid.Rows[0].DefaultCellStyle.BackColor = System.Drawing.Color.OrangeRed;

                Assert.True(TestProgram.Pump(() => plays >= 2, 6000)); // played, ended, played again
                Assert.True(icon.Visible);

                // Clicking the icon mutes the siren: the player is left at state 1 and no play is
                // counted for 2.5 s, while the icon stays because the alarm row remains.
                form.Call("pictureBox24_Click", icon, EventArgs.Empty);
                Assert.Equal(1, player.playState);
                int muted = plays;
                TestProgram.Pump(() => false, 2500);
                Assert.Equal(muted, plays);
                Assert.True(icon.Visible);

                // Clearing the grid ends the alarm, so the icon hides and CancelSiren is reset for
                // the next alarm.
                grid.Rows.Clear();
                Assert.True(TestProgram.Pump(() => !icon.Visible));
                Assert.False(form.Get<bool>("CancelSiren")); // the next alarm sounds again
                form.Close();
            }
        }
    }
}
