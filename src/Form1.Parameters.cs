/*
 * Loads the settings screens from the device, parameter and mail/SMS tables and the recipient
 * lists, filling grids, text boxes and combos, and setting the fields the rest of the form reads
 * (DeviceCnt, WhichRow, StartConnect, GeneralAlarm, the alarm sound settings). LoadParameter reads
 * the device table first so it can compare the stored count before any other query replaces dt.
 * SelectSettings keeps a single settings section highlighted; that highlight is the shared state
 * the action buttons read. DataGridView_CellClick backs up, restores or clears the alarm sound
 * files listed in dataGridView5, and groupBox2_Paint draws a border.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IXRENEX.Properties;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Fills the program from the database: device lists, alarm actions, poll interval and
        /// time-out, colours, mail and SMS accounts and recipients. The polled device list
        /// (dataGridView1) is rebuilt only when the number of devices changed or DeviceCnt was
        /// reset after a device update, so the live state of each row survives a tab change.
        /// </summary>
        private void LoadParameter()
        {
            // One connection serves every query here, including LoadRecipients.
            // SqlDataAdapter.Fill opens a closed connection and closes it again, so no explicit
            // Open is needed.
            SqlConnection connect = new SqlConnection(ConnectionStr);
            SqlCommand sqlcommand = new SqlCommand("Select * From TempHumDevice order by RecNo asc", connect);
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = sqlcommand;
            DataTable dt = new DataTable();
            da.Fill(dt);

            // Both settings grids are cleared and rebuilt on every call in RecNo order, so Rows[i]
            // is the row that was just added for dt row i.
            dataGridView2.Rows.Clear();
            dataGridView6.Rows.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                dataGridView2.Rows.Add(dr["DeviceName"].ToString(), dr["DeviceIp"].ToString(), dr["DevicePort"].ToString(), dr["DataRecord"].ToString(), dr["RecNo"].ToString(), dr["DeviceType"].ToString());
                dataGridView2.Rows[i].ReadOnly = true;
                dataGridView2.Rows[i].Height = 30;
                dataGridView6.Rows.Add(dr["DeviceName"].ToString(), dr["DeviceIp"].ToString());
            }

            // Only the count is compared. For example, if one of five devices is deleted and
            // another added, the count stays 5 and dataGridView1 keeps its old rows unless
            // DeviceCnt was reset first.
            if (DeviceCnt != dt.Rows.Count)
            {
                DeviceCnt = dt.Rows.Count;
                // A new list starts a new polling pass from the first row.
                StartConnect = false;
                WhichRow = 0;
                timer1.Interval = SaveInterval;
                dataGridView1.Rows.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // The values are placed by position, so their order must follow
                    // dataGridView1's column layout. More values than columns makes Rows.Add
                    // throw.
                    dataGridView1.Rows.Add(dr["DeviceName"].ToString(), dr["DeviceIp"].ToString(), new Bitmap(Resources.no_1_), "", 0, "0",
                        dr["DeviceType"].ToString(), dr["DataRecord"].ToString(), false, dr["DevicePort"].ToString(), "", "", "", "", "", "", "");
                }
                // Selecting again shows the first device with its cells filled.
                dataGridView1.ClearSelection();
                // With an empty device table there is no row 0 to select, and indexing it would
                // throw.
                if (dataGridView1.Rows.Count > 0)
                    dataGridView1.Rows[0].Cells[0].Selected = true;
                // TH-02 listeners are opened again for the new list.
                timer7.Enabled = false;
                timer7.Enabled = true;
            }

            sqlcommand = new SqlCommand("Select * From TempHumParameter", connect);
            da.SelectCommand = sqlcommand;
            dt = new DataTable();
            da.Fill(dt);

            // Only the first row is read, and the table must hold at least one row or the indexer
            // throws. dataGridView5 is not given rows here, so its row 0 must already exist.
            DataRow prm = dt.Rows[0];
            dataGridView5.Rows[0].Cells[0].Value = prm["GeneralAlarm"].ToString();
            dataGridView5.Rows[0].Cells[1].Value = prm["ZoneAction"].ToString();
            dataGridView5.Rows[0].Cells[2].Value = prm["ElectricAction"].ToString();
            dataGridView5.Rows[0].Cells[3].Value = prm["AlarmSet"].ToString();
            // Cells 4-6 are the on/off flags and cells 7-9 the sound file paths that
            // DataGridView_CellClick reads. Convert.ToBoolean throws InvalidCastException on a
            // NULL column.
            dataGridView5.Rows[0].Cells[4].Value = Convert.ToBoolean(prm["AlarmVoice"]);
            dataGridView5.Rows[0].Cells[5].Value = Convert.ToBoolean(prm["ZoneVoice"]);
            dataGridView5.Rows[0].Cells[6].Value = Convert.ToBoolean(prm["ElektricVoice"]);
            dataGridView5.Rows[0].Cells[7].Value = prm["AlarmVoiceWay"].ToString();
            dataGridView5.Rows[0].Cells[8].Value = prm["ZoneVoiceWay"].ToString();
            dataGridView5.Rows[0].Cells[9].Value = prm["ElektricVoiceWay"].ToString();

            // "İşlem Yok" means alarms are neither stored nor sent.
            GeneralAlarm = prm["GeneralAlarm"].ToString();
            if (GeneralAlarm == "İşlem Yok")
                GeneralAlarm = "";
            AlarmVoiceEnable = Convert.ToBoolean(prm["AlarmVoice"]);
            AlarmVoiceFile = prm["AlarmVoiceWay"].ToString();
            ProgramVersiyon = prm["Versiyon"].ToString();

            // The handlers of the two combos set timer1, SaveInterval and ConnectionTimeout.
            comboBox1.SelectedIndex = Convert.ToInt32(prm["TimeInterval"]);
            comboBox18.SelectedIndex = Convert.ToInt32(prm["TimeOut"]);

            // LoadAllColor is given the parameter table, so it has to run before dt is replaced by
            // the mail query.
            LoadAllColor(dt);
            // ViewKanal "1" (the default) is the one-view layout of the channel display tab.
            if (prm["ViewKanal"].ToString() == "1")
                Kanal1GoruntuAyarla(4, 10, 40, 12);

            // The same adapter and connection are reused; only the select command changes.
            sqlcommand = new SqlCommand("Select * From MailSmsParameter", connect);
            da.SelectCommand = sqlcommand;
            dt = new DataTable();
            da.Fill(dt);

            // MailSms true is the e-mail account, false the SMS account (button1_Click).
            textBox53.Text = ""; textBox54.Text = ""; textBox55.Text = ""; textBox56.Text = ""; textBox57.Text = "";
            checkBox16.Checked = false;
            textBox58.Text = ""; textBox59.Text = ""; textBox60.Text = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                if (Convert.ToBoolean(dr["MailSms"]))
                {
                    textBox53.Text = dr["MailAccount"].ToString();
                    textBox54.Text = dr["MailSmtp"].ToString();
                    textBox55.Text = dr["MailPort"].ToString();
                    textBox56.Text = dr["MailPassword"].ToString();
                    textBox57.Text = dr["SenderName"].ToString();
                    checkBox16.Checked = Convert.ToBoolean(dr["Ssl"]);
                }
                else
                {
                    textBox58.Text = dr["MailAccount"].ToString();
                    textBox59.Text = dr["MailSmtp"].ToString();
                    textBox60.Text = dr["MailPassword"].ToString();
                }
            }
            // After loading, the account fields are locked. With AutoCheck off, a click cannot
            // toggle the SSL box, and the password-type fields are masked with '*'.
            textBox53.ReadOnly = true; textBox54.ReadOnly = true; textBox55.ReadOnly = true; textBox56.ReadOnly = true; textBox57.ReadOnly = true;
            checkBox16.AutoCheck = false;
            textBox56.PasswordChar = '*';
            textBox58.ReadOnly = true; textBox59.ReadOnly = true; textBox60.ReadOnly = true;
            textBox59.PasswordChar = '*';
            textBox60.PasswordChar = '*';
            MailSmsUpdate = false;

            // Recipients: MailSms false is an e-mail address, true a phone number.
            comboBox20.DropDownStyle = ComboBoxStyle.DropDownList;
            textBox61.ReadOnly = true;
            textBox61.Text = "";
            comboBox20.DataSource = null;
            comboBox20.DisplayMember = "AddessNo";
            comboBox20.ValueMember = "AddressName";
            comboBox20.DataSource = LoadRecipients("False", connect);

            comboBox21.DropDownStyle = ComboBoxStyle.DropDownList;
            textBox62.ReadOnly = true;
            textBox62.Text = "";
            comboBox21.DataSource = null;
            comboBox21.DisplayMember = "AddessNo";
            comboBox21.ValueMember = "AddressName";
            comboBox21.DataSource = LoadRecipients("True", connect);
        }

        /// <summary>
        /// Returns one kind of recipient sorted by AddressName. The flag is passed as the text
        /// "True" or "False" in an NVarChar parameter, so it never becomes part of the SQL text.
        /// </summary>
        private DataTable LoadRecipients(string MailSms, SqlConnection connect)
        {
            SqlCommand sqlcommand = new SqlCommand("Select * From MailSmsRecipients where MailSms=@MailSms order by AddressName asc", connect);
            sqlcommand.Parameters.Add("@MailSms", SqlDbType.NVarChar).Value = MailSms;
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = sqlcommand;
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>Marks the clicked settings section LightBlue and clears the others; button1-5 act on the LightBlue one.</summary>
        private void SelectSettings(GroupBox box, DataGridView grid)
        {
            // All five groups and both grid headers are reset before one is marked, so at most one
            // section is LightBlue. Passing null for both arguments clears every mark.
            groupBox13.BackColor = Color.Transparent;
            groupBox14.BackColor = Color.Transparent;
            groupBox15.BackColor = Color.Transparent;
            groupBox16.BackColor = Color.Transparent;
            groupBox26.BackColor = Color.Transparent;
            dataGridView2.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
            dataGridView5.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
            if (box != null)
                box.BackColor = Color.LightBlue;
            if (grid != null)
                grid.ColumnHeadersDefaultCellStyle.BackColor = Color.LightBlue;
        }

        private void groupBox13_MouseClick(object sender, MouseEventArgs e)
        {
            SelectSettings(groupBox13, null);
        }

        private void groupBox14_MouseClick(object sender, MouseEventArgs e)
        {
            SelectSettings(groupBox14, null);
        }

        private void groupBox15_MouseClick(object sender, MouseEventArgs e)
        {
            SelectSettings(groupBox15, null);
        }

        private void groupBox16_MouseClick(object sender, MouseEventArgs e)
        {
            SelectSettings(groupBox16, null);
        }

        private void groupBox26_MouseClick(object sender, MouseEventArgs e)
        {
            SelectSettings(groupBox26, null);
        }

        private void dataGridView2_MouseClick(object sender, MouseEventArgs e)
        {
            SelectSettings(null, dataGridView2);
        }

        private void dataGridView5_MouseClick(object sender, MouseEventArgs e)
        {
            SelectSettings(null, dataGridView5);
        }

        /// <summary>
        /// Buttons of the alarm sound row: "Yedekle" copies the sound files of cells 7-9 into
        /// StartupPath\BackUp, "Geri Yükle" copies them back to their paths, "Kaldır" clears
        /// the paths and their on/off flags (button1 then saves them).
        /// </summary>
        private void DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only row 0 and columns 10-12 (Yedekle, Geri Yükle, Kaldır) act; header clicks
            // (RowIndex -1) and other cells return. The handler always works on dataGridView5,
            // whatever the sender.
            if (e.RowIndex != 0 || e.ColumnIndex < 10)
                return;

            string BackUp = Application.StartupPath + "\\BackUp\\";
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(BackUp);
            // Each of the three path cells is handled in turn. Clearing also resets cell i-3, its
            // flag; for example, i=8 empties path cell 8 and unchecks cell 5.
            for (int i = 7; i < 10; i++)
            {
                string Way = Convert.ToString(dataGridView5.Rows[0].Cells[i].Value);
                if (e.ColumnIndex == 12)
                {
                    dataGridView5.Rows[0].Cells[i].Value = "";
                    dataGridView5.Rows[0].Cells[i - 3].Value = false;
                }
                else if (Way != "")
                {
                    // The backup keeps only the file name, so C:\a\x.wav goes to
                    // StartupPath\BackUp\x.wav. Two paths that end in the same name share one
                    // backup file, and the later copy overwrites the earlier.
                    string Copy = BackUp + Path.GetFileName(Way);
                    // A missing source file is skipped without notice, and an existing target is
                    // overwritten. A restore needs the path cell to still hold the original path.
                    if (e.ColumnIndex == 10 && File.Exists(Way))
                        File.Copy(Way, Copy, true);
                    if (e.ColumnIndex == 11 && File.Exists(Copy))
                        File.Copy(Copy, Way, true);
                }
            }

            // The message appears once after the loop, even when no file was copied; clearing
            // shows no message.
            if (e.ColumnIndex == 10)
                MessageBox.Show("Yedekleme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (e.ColumnIndex == 11)
                MessageBox.Show("Geri Yükleme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void groupBox2_Paint(object sender, PaintEventArgs e)
        {
            // Casts the sender, so any control using this handler gets a one-pixel solid DimGray
            // border around its client area.
            ControlPaint.DrawBorder(e.Graphics, ((Control)sender).ClientRectangle, Color.DimGray, ButtonBorderStyle.Solid);
        }
    }
}
