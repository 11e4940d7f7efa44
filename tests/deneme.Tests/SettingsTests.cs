/*
 * Exercises the settings tab of Form1 end to end by calling its own event handlers by name,
 * through the form's Get and Call helpers and FormAccess.Click, while TestProgram starts the form,
 * answers dialogs and queries the database. Each test starts from TestProgram.StartFresh, performs
 * the user's steps, then checks the database, the grids and the last dialog text. Persistence
 * tests close the form and open a second one with TestProgram.Start to see what was reloaded.
 * Section must run before a section's buttons are clicked, and Press wraps clicks that raise a
 * dialog so the dialog is answered with OK.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace deneme.Tests
{
    public class SettingsTests
    {
        /// <summary>Opens the settings tab (its buttons must be visible for PerformClick) and clicks a section.</summary>
        static void Section(Form1 form, string handler)
        {
            // Selecting tabPage3 first makes the settings buttons visible; the clicked section
            // then decides what the same button1 to button5 handlers act on, as the device, mail,
            // SMS and recipient tests all reuse them.
            form.Get<TabControl>("tabControl1").SelectedTab = form.Get<TabPage>("tabPage3");
            // The handler is invoked directly, with the form as sender and a single left click at
            // (5, 5).
            form.Call(handler, form, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        static void Press(Form1 form, string handler)
        {
            // Answering with OK applies only inside this using scope, so dialogs raised by other
            // clicks are not answered by it.
            using (TestProgram.AnswerDialogs(DialogResult.OK)) FormAccess.Click(form, handler);
        }

        /// <summary>
        /// Last throws on an empty sequence, so this is read only after an action that shows a
        /// dialog.
        /// </summary>
        static string LastDialog => TestProgram.Dialogs.Last();

        /// <summary>The user's way to add a device: select the device grid, new row, fill it, save.</summary>
        static void AddDevice(Form1 form, string name, string ip, string port, string model = "WA-7")
        {
            // Clicking the device grid selects the device section, so button2 appends a blank row,
            // and that is why the last row is the one filled below.
            Section(form, "dataGridView2_MouseClick");
            FormAccess.Click(form, "button2_Click");
            var grid = form.Get<DataGridView>("dataGridView2");
            var row = grid.Rows[grid.Rows.Count - 1];
            row.Cells[0].Value = name; row.Cells[1].Value = ip; row.Cells[2].Value = port;
            // Cell 4 is left unset; cell 3 gets the poll period text and cell 5 the model, "WA-7"
            // unless the caller passes another.
            row.Cells[3].Value = "Dakikada Bir"; row.Cells[5].Value = model;
            // Saving shows a result dialog, so it goes through Press; callers read that text
            // through LastDialog.
            Press(form, "button1_Click");
        }

        [Fact]
        public void AddedDeviceIsSavedPolledAndThereAfterARestart()
        {
            using (var form = TestProgram.StartFresh())
            {
                AddDevice(form, "Depo", "127.0.0.1", "5001");
                // Only the start of the dialog is compared, so any text after the completion
                // message is ignored.
                Assert.StartsWith("Isı Nem Takip Sistemi: Kayıt İşlemi Tamamlandı", LastDialog);
                var device = TestProgram.Query(form, "Select * From TempHumDevice").Rows[0];
                Assert.Equal("Depo", device["DeviceName"]);
                var polled = form.Get<DataGridView>("dataGridView1").Rows[0];
                // The new device appears in dataGridView1 without a restart, with name, IP, model,
                // period and port copied into cells 0, 1, 6, 7 and 9, while cell 4 starts at 0,
                // cell 5 at "0", cell 8 at false and cell 16 empty.
                Assert.Equal(new object[] { "Depo", "127.0.0.1", 0, "0", "WA-7", "Dakikada Bir", false, "5001", "" },
                    new[] { 0, 1, 4, 5, 6, 7, 8, 9, 16 }.Select(i => polled.Cells[i].Value));
                // The same device name is also listed in dataGridView6.
                Assert.Equal("Depo", form.Get<DataGridView>("dataGridView6").Rows[0].Cells[0].Value);
                form.Close();
            }
            // Start, unlike StartFresh, opens on the data the first form saved, so this block
            // passes only if the save reached storage.
            using (var again = TestProgram.Start())
            {
                var row = again.Get<DataGridView>("dataGridView2").Rows[0];
                Assert.Equal(new object[] { "Depo", "127.0.0.1", "5001", "Dakikada Bir", "WA-7" }, new[] { 0, 1, 2, 3, 5 }.Select(i => row.Cells[i].Value));
                // Reloaded device rows are read-only until button3 unlocks them, as the edit test
                // shows.
                Assert.True(row.ReadOnly);
                // Exactly one polled row after reload, so loading does not duplicate the saved
                // device.
                Assert.Equal(1, again.Get<DataGridView>("dataGridView1").Rows.Count);
                again.Close();
            }
        }

        [Fact]
        public void EditedDeviceIsUpdatedAndRepolled()
        {
            using (var form = TestProgram.StartFresh())
            {
                AddDevice(form, "Depo", "127.0.0.1", "5001");
                // Setting cell 4 to 2 first lets the final check of 0 show that the update rebuilt
                // the polled row rather than leaving it as it was.
                form.Get<DataGridView>("dataGridView1").Rows[0].Cells[4].Value = 2;
                // button3 unlocks the selected device row for editing.
                FormAccess.Click(form, "button3_Click");
                var row = form.Get<DataGridView>("dataGridView2").Rows[0];
                Assert.False(row.ReadOnly);
                row.Cells[0].Value = "Soğuk Oda"; row.Cells[2].Value = "5002"; row.Cells[5].Value = "TH-03 Serisi";
                Press(form, "button1_Click");
                Assert.StartsWith("Isı Nem Takip Sistemi: Güncelleme İşlemi Tamamlandı", LastDialog);
                var device = TestProgram.Query(form, "Select * From TempHumDevice").Rows[0];
                // Name, port and model are stored in DeviceName, DevicePort and DeviceType of the
                // same single row, so the save updated rather than inserted.
                Assert.Equal(new object[] { "Soğuk Oda", "5002", "TH-03 Serisi" }, new object[] { device["DeviceName"], device["DevicePort"], device["DeviceType"] });
                var polled = form.Get<DataGridView>("dataGridView1").Rows[0];
                // The polled row takes the new name, model and port at once, and cell 4 is back to
                // 0.
                Assert.Equal(new object[] { "Soğuk Oda", "TH-03 Serisi", "5002", 0 }, new[] { 0, 6, 9, 4 }.Select(i => polled.Cells[i].Value));
                form.Close();
            }
        }

        [Fact]
        public void CancelDropsTheUnsavedRowAndKeepsTheLiveState()
        {
            using (var form = TestProgram.StartFresh())
            {
                AddDevice(form, "Depo", "127.0.0.1", "5001");
                // Marking the live row with "1" in cell 5 shows later whether cancelling rebuilds
                // the polled list.
                form.Get<DataGridView>("dataGridView1").Rows[0].Cells[5].Value = "1";
                FormAccess.Click(form, "button2_Click");
                // One saved row plus the unsaved new row.
                Assert.Equal(2, form.Get<DataGridView>("dataGridView2").Rows.Count);
                // button4 cancels: it drops the unsaved row and re-enables button3, while the
                // database keeps one device and the live row keeps its "1".
                FormAccess.Click(form, "button4_Click");
                Assert.Single(form.Get<DataGridView>("dataGridView2").Rows.Cast<DataGridViewRow>());
                Assert.True(form.Get<Button>("button3").Enabled);
                Assert.Single(TestProgram.Query(form, "Select * From TempHumDevice").Rows);
                Assert.Equal("1", form.Get<DataGridView>("dataGridView1").Rows[0].Cells[5].Value);
                form.Close();
            }
        }

        [Fact]
        public void DeletedDeviceLeavesDatabaseAndLists()
        {
            using (var form = TestProgram.StartFresh())
            {
                AddDevice(form, "Depo", "127.0.0.1", "5001");
                // A second device with a different model, so deleting the first leaves a row that
                // can be told apart.
                AddDevice(form, "Ofis", "127.0.0.2", "5002", "TH-02 Serisi");
                // Making a cell of row 0 current selects "Depo" as the device to delete.
                form.Get<DataGridView>("dataGridView2").CurrentCell = form.Get<DataGridView>("dataGridView2").Rows[0].Cells[0];
                Press(form, "button5_Click");
                Assert.Equal("Ofis", TestProgram.Query(form, "Select DeviceName From TempHumDevice").Rows.Cast<System.Data.DataRow>().Single()[0]);
                Assert.Equal("Ofis", form.Get<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);
                // WhichRow is reset to 0, the index of the one remaining row.
                Assert.Equal(0, form.Get<int>("WhichRow"));
                form.Get<TabControl>("tabControl1").SelectedIndex = 0;
                // Switching to the first tab and firing the selection handler must leave
                // groupBox19 visible for the remaining device.
                form.Call("dataGridView1_SelectedIndexChanged", form, EventArgs.Empty);
                Assert.True(form.Get<GroupBox>("groupBox19").Visible);
                // Reselecting the device section is needed because the tab was moved away; "Ofis"
                // is now the only and current row.
                Section(form, "dataGridView2_MouseClick");
                Press(form, "button5_Click");                                        // the last device
                form.Get<TabControl>("tabControl1").SelectedIndex = 0;
                // With no device left there is no current row, yet groupBox19 stays visible.
                Assert.Null(form.Get<DataGridView>("dataGridView1").CurrentRow);
                Assert.True(form.Get<GroupBox>("groupBox19").Visible);
                form.Call("pictureBox13MouseMove", form, new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));   // no row: no tip
                form.Close();
            }
        }

        [Fact]
        public void PollIntervalAndTimeOutAreSetAndKept()
        {
            using (var form = TestProgram.StartFresh())
            {
                // The polling timer is already running on a fresh start.
                Assert.True(form.Get<Timer>("timer1").Enabled);
                form.Get<ComboBox>("comboBox1").SelectedIndex = 2;
                form.Get<ComboBox>("comboBox18").SelectedIndex = 3;
                // The pairs are fixed by the test: comboBox1 at index 2 gives a 5000 ms timer
                // interval and comboBox18 at index 3 a 2500 ms timeout.
                Assert.Equal(5000, form.Get<Timer>("timer1").Interval);
                Assert.Equal(2500, form.Get<int>("ConnectionTimeout"));
                form.Close();
            }
            using (var again = TestProgram.Start())
            {
                // Both selections are restored on the next start, together with the values they
                // set.
                Assert.Equal(2, again.Get<ComboBox>("comboBox1").SelectedIndex);
                Assert.Equal(3, again.Get<ComboBox>("comboBox18").SelectedIndex);
                // The reloaded SaveInterval equals the 5000 the timer was given before the
                // restart.
                Assert.Equal(5000, again.Get<int>("SaveInterval"));
                Assert.Equal(2500, again.Get<int>("ConnectionTimeout"));
                again.Close();
            }
        }

        [Fact]
        public void AlarmActionsAndSoundsAreSavedAndLoaded()
        {
            // A GUID in "N" format (32 hex digits, no hyphens) gives each run its own temp file;
            // its text "ses" is only compared back, never played.
            string sound = Path.Combine(Path.GetTempPath(), "siren-" + Guid.NewGuid().ToString("N") + ".wav");
            File.WriteAllText(sound, "ses");
            using (var form = TestProgram.StartFresh())
            {
                // Clicking dataGridView5 selects the alarm section, whose first row is edited
                // directly.
                Section(form, "dataGridView5_MouseClick");
                var row = form.Get<DataGridView>("dataGridView5").Rows[0];
                row.Cells[0].Value = "E-Posta Gönder"; row.Cells[3].Value = "Veritabanına Kaydet";
                row.Cells[4].Value = true; row.Cells[7].Value = sound;
                row.Cells[5].Value = true;
                Press(form, "button1_Click");
                form.Close();
            }
            using (var again = TestProgram.Start())
            {
                var row = again.Get<DataGridView>("dataGridView5").Rows[0];
                // After reload, cell 1, never set, reads "İşlem Yok", and cell 8 is empty; the
                // other cells keep what was saved.
                Assert.Equal(new object[] { "E-Posta Gönder", "İşlem Yok", "Veritabanına Kaydet", true, false, sound, "" },
                    new[] { 0, 1, 3, 4, 5, 7, 8 }.Select(i => row.Cells[i].Value));
                // The first cell's action is loaded as GeneralAlarm, the ticked cell 4 as
                // AlarmVoiceEnable and the path in cell 7 as AlarmVoiceFile.
                Assert.Equal("E-Posta Gönder", again.Get<string>("GeneralAlarm"));
                Assert.True(again.Get<bool>("AlarmVoiceEnable"));
                Assert.Equal(sound, again.Get<string>("AlarmVoiceFile"));

                // Yedekle keeps a copy, Geri Yükle brings it back, Kaldır clears the sounds.
                Press(again, "button4_Click");
                // Clicking column 10 of row 0 is the backup step, with its dialogs answered OK.
                using (TestProgram.AnswerDialogs(DialogResult.OK)) again.Call("DataGridView_CellClick", again, new DataGridViewCellEventArgs(10, 0));
                // Deleting the original means the next step passes only if the backup really
                // recreates the file.
                File.Delete(sound);
                using (TestProgram.AnswerDialogs(DialogResult.OK)) again.Call("DataGridView_CellClick", again, new DataGridViewCellEventArgs(11, 0));
                // The restored file holds the same text that was written at the start.
                Assert.Equal("ses", File.ReadAllText(sound));
                // Column 12 clears the sound without raising a dialog, so no answer scope is
                // needed.
                again.Call("DataGridView_CellClick", again, new DataGridViewCellEventArgs(12, 0));
                // The path cell is emptied and the sound tick cleared.
                Assert.Equal(new object[] { "", false }, new[] { 7, 4 }.Select(i => row.Cells[i].Value));
                again.Close();
            }
        }

        static void FillMail(Form1 form, string address)
        {
            form.Get<TextBox>("textBox53").Text = address; form.Get<TextBox>("textBox54").Text = "127.0.0.1";
            form.Get<TextBox>("textBox55").Text = "2525"; form.Get<TextBox>("textBox56").Text = "gizli";
            form.Get<TextBox>("textBox57").Text = "Takip";
        }

        [Fact]
        public void MailAccountIsSavedEditedAndDeleted()
        {
            using (var form = TestProgram.StartFresh())
            {
                // Clicking groupBox13 selects the mail account section for the shared buttons.
                Section(form, "groupBox13_MouseClick");
                FormAccess.Click(form, "button2_Click");
                FillMail(form, "takip@example.com");
                // checkBox16 is ticked so the reload can show that its state is stored too.
                form.Get<CheckBox>("checkBox16").Checked = true;
                Press(form, "button1_Click");
                form.Close();
            }
            using (var again = TestProgram.Start())
            {
                Assert.Equal("takip@example.com", again.Get<TextBox>("textBox53").Text);
                // A loaded mail account is read-only until button3 unlocks it.
                Assert.True(again.Get<TextBox>("textBox53").ReadOnly);
                Assert.True(again.Get<CheckBox>("checkBox16").Checked);
                Assert.Equal("2525", again.Get<TextBox>("textBox55").Text);
                Section(again, "groupBox13_MouseClick");
                FormAccess.Click(again, "button3_Click");
                again.Get<TextBox>("textBox53").Text = "yeni@example.com";
                Press(again, "button1_Click");
                // Exactly one row remains, holding the new address, so the edit updated the
                // account.
                Assert.Equal("yeni@example.com", TestProgram.Query(again, "Select MailAccount From MailSmsParameter").Rows.Cast<System.Data.DataRow>().Single()[0]);
                // MailSmsUpdate is false again once the update is saved.
                Assert.False(again.Get<bool>("MailSmsUpdate"));
                // button5 deletes the account, leaving the table empty and the address box
                // cleared.
                Press(again, "button5_Click");
                Assert.Empty(TestProgram.Query(again, "Select * From MailSmsParameter").Rows);
                Assert.Equal("", again.Get<TextBox>("textBox53").Text);
                again.Close();
            }
        }

        [Fact]
        public void SmsAccountIsSavedEditedAndDeleted()
        {
            using (var form = TestProgram.StartFresh())
            {
                Section(form, "groupBox14_MouseClick");
                FormAccess.Click(form, "button2_Click");
                // The SMS account uses textBox58 to textBox60, separate from the mail boxes.
                form.Get<TextBox>("textBox58").Text = "127.0.0.1"; form.Get<TextBox>("textBox59").Text = "kullanici"; form.Get<TextBox>("textBox60").Text = "sifre";
                Press(form, "button1_Click");
                form.Close();
            }
            using (var again = TestProgram.Start())
            {
                Assert.Equal(new[] { "127.0.0.1", "kullanici", "sifre" }, new[] { "textBox58", "textBox59", "textBox60" }.Select(t => again.Get<TextBox>(t).Text));
                // The SMS values share the MailSmsParameter table, yet the mail address box stays
                // empty after reload.
                Assert.Equal("", again.Get<TextBox>("textBox53").Text);
                Section(again, "groupBox14_MouseClick");
                FormAccess.Click(again, "button3_Click");
                again.Get<TextBox>("textBox59").Text = "yeni";
                Press(again, "button1_Click");
                // The value of textBox59 is stored in the MailSmtp column.
                Assert.Equal("yeni", TestProgram.Query(again, "Select MailSmtp From MailSmsParameter").Rows[0][0]);
                Press(again, "button5_Click");
                Assert.Empty(TestProgram.Query(again, "Select * From MailSmsParameter").Rows);
                again.Close();
            }
        }

        /// <summary>
        /// The combo box text holds the address or number and the text box the name shown for it.
        /// </summary>
        static void AddRecipient(Form1 form, string group, string combo, string text, string no, string name)
        {
            Section(form, group);
            FormAccess.Click(form, "button2_Click");
            form.Get<ComboBox>(combo).Text = no;
            form.Get<TextBox>(text).Text = name;
            Press(form, "button1_Click");
        }

        [Fact]
        public void RecipientsAreAddedUpToThreeMailsAndDeleted()
        {
            using (var form = TestProgram.StartFresh())
            {
                // One SMS recipient through groupBox16 first, then four mail recipients through
                // groupBox15, one over the limit.
                AddRecipient(form, "groupBox16_MouseClick", "comboBox21", "textBox62", "05321234567", "Nöbetçi");
                foreach (var n in new[] { "a", "b", "c", "d" })
                    AddRecipient(form, "groupBox15_MouseClick", "comboBox20", "textBox61", n + "@example.com", n.ToUpper());
                // The fourth mail recipient is refused with the three-recipient limit message.
                Assert.StartsWith("Isı Nem Takip Sistemi: En Fazla 3 Alıcı", LastDialog);
                var mails = form.Get<ComboBox>("comboBox20");
                Assert.Equal(3, mails.Items.Count);
                // After the list fills, the combo box becomes DropDownList, so no further address
                // can be typed.
                Assert.Equal(ComboBoxStyle.DropDownList, mails.DropDownStyle);
                // textBox61 shows "A", the name of the first mail recipient, while the SMS boxes
                // keep their own values.
                Assert.Equal("A", form.Get<TextBox>("textBox61").Text);
                Assert.Equal("05321234567", form.Get<ComboBox>("comboBox21").Text);
                Assert.Equal("Nöbetçi", form.Get<TextBox>("textBox62").Text);

                Section(form, "groupBox15_MouseClick");
                Press(form, "button5_Click");
                // MailSms='False' marks mail recipients and 'True' SMS ones, so one of three mails
                // is gone here.
                Assert.Equal(2, TestProgram.Query(form, "Select * From MailSmsRecipients where MailSms='False'").Rows.Count);
                Section(form, "groupBox16_MouseClick");
                Press(form, "button5_Click");
                Assert.Empty(TestProgram.Query(form, "Select * From MailSmsRecipients where MailSms='True'").Rows);
                // The mail combo box also drops to two entries.
                Assert.Equal(2, form.Get<ComboBox>("comboBox20").Items.Count);
                form.Close();
            }
        }

        [Fact]
        public void BadInputIsRefusedAndNothingSaved()
        {
            using (var form = TestProgram.StartFresh())
            {
                // A saved device is needed first so that the duplicate name case has something to
                // clash with.
                AddDevice(form, "Depo", "127.0.0.1", "5001");
                // Each entry is name, IP, port and the expected message fragment: a name already
                // saved, a three-digit port and an address with a 256 octet.
                foreach (var bad in new[] { new[] { "Depo", "127.0.0.2", "5002", "Cihaz İsmi Önceden Kayıtlı" },
                                            new[] { "Ofis", "127.0.0.2", "502", "Port Numarası 4 Hane" },
                                            new[] { "Ofis", "127.0.0.256", "5002", "Geçersiz IP" } })
                {
                    // Cancelling first drops the unsaved row a refused save leaves behind, so each
                    // attempt starts from the single saved device.
                    FormAccess.Click(form, "button4_Click");
                    AddDevice(form, bad[0], bad[1], bad[2]);
                    Assert.Contains(bad[3], LastDialog);
                }
                // None of the refused devices reached the database.
                Assert.Single(TestProgram.Query(form, "Select * From TempHumDevice").Rows);

                Section(form, "groupBox13_MouseClick");
                FormAccess.Click(form, "button2_Click");
                // An address with nothing after "@" must be refused.
                FillMail(form, "takip@");
                Press(form, "button1_Click");
                Assert.Contains("Geçersiz E-Posta Adresi", LastDialog);
                // A recipient without "@" is refused with the same invalid address message.
                AddRecipient(form, "groupBox15_MouseClick", "comboBox20", "textBox61", "alıcı", "A");
                Assert.Contains("Geçersiz E-Posta Adresi", LastDialog);
                Assert.Empty(TestProgram.Query(form, "Select * From MailSmsParameter").Rows);
                // Neither the account nor the recipient was stored.
                Assert.Empty(TestProgram.Query(form, "Select * From MailSmsRecipients").Rows);
                form.Close();
            }
        }
    }
}
