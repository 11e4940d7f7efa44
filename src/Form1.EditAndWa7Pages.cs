/*
 * Handles form events that edit and delete stored mail/SMS sender accounts, recipients and devices
 * in a SQL Server database, switch between the device settings and report pages, and build text
 * commands for the selected device. Which section an Edit or Delete click acts on depends on which
 * group box or grid header has a LightBlue background. A grid row's LightGreen or LightPink
 * background marks its editing state. Device commands are built in the shared CommandDevice field,
 * with fields joined by a fixed two-byte separator decoded with the iso-8859-9 encoding, and
 * SetTimer is called once the string is complete. The Mainpage and ReportPage flags, together with
 * mouse_poz and timer2, track which page is open and close it when the cursor stays still between
 * ticks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Diagnostics;

using IXRENEX.Properties;
namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Unlocks the highlighted section for editing. The else-if chain handles only the first
        /// LightBlue section it finds, checking groupBox14, then groupBox13, then the dataGridView2
        /// header. If that section's first text box is empty, the section stays locked.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (groupBox14.BackColor == Color.LightBlue)
            {
                if (textBox58.Text != "")
                {
                    // Setting PasswordChar to '\0' removes the masking, so the secret fields
                    // become readable as soon as they are editable; MailSmsUpdate is set true in
                    // the same step.
                    textBox58.ReadOnly = false;
                    textBox59.ReadOnly = false;
                    textBox60.ReadOnly = false;
                    textBox60.PasswordChar = '\0';
                    textBox59.PasswordChar = '\0';
                    MailSmsUpdate = true;
                }
            }
            else
            if (groupBox13.BackColor == Color.LightBlue)
            {
                if (textBox53.Text != "")
                {
                    textBox53.ReadOnly = false;
                    textBox54.ReadOnly = false;
                    textBox55.ReadOnly = false;
                    textBox56.ReadOnly = false;
                    textBox57.ReadOnly = false;
                    // AutoCheck true lets the user toggle checkBox16 again; while it is false,
                    // clicks do not change the box.
                    checkBox16.AutoCheck = true;
                    textBox56.PasswordChar = '\0';
                    MailSmsUpdate = true;
                }
            }
            else if (dataGridView2.ColumnHeadersDefaultCellStyle.BackColor == Color.LightBlue)
            {
                if (dataGridView2.RowCount > 0)
                {
                    // A single LightGreen row stops the edit here, before any button state is
                    // touched.
                    for (int c = 0; c < dataGridView2.Rows.Count; c++)
                    {
                        if (dataGridView2.Rows[c].DefaultCellStyle.BackColor == Color.LightGreen)
                        {
                            return;
                        }
                    }
                    // button2 and button5 are disabled before the LightPink check, so they are
                    // turned off even when a row is already open for editing.
                    button2.Enabled = false;
                    button5.Enabled = false;
                    bool rowOpen = false;
                    // A LightPink row is one already unlocked; if one exists, no second row is
                    // opened, so this path keeps at most one row in edit mode.
                    for (int a = 0; a < dataGridView2.Rows.Count; a++)
                    {
                        if (dataGridView2.Rows[a].DefaultCellStyle.BackColor == Color.LightPink)
                        {
                            rowOpen = true;
                        }
                    }
                    if (!rowOpen)
                    {
                        if (dataGridView2.RowCount > 0)
                        {
                            // Only the current row is unlocked and painted LightPink, which the
                            // next click on this button finds and treats as already open.
                            dataGridView2.CurrentRow.ReadOnly = false;
                            dataGridView2.CurrentRow.DefaultCellStyle.BackColor = Color.LightPink;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the record behind the highlighted section after an OK/Cancel prompt; Cancel
        /// leaves the database unchanged. A sender account can be deleted only while its first text
        /// box is ReadOnly. A recipient can be deleted only while its combo box is in DropDownList
        /// style.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            if (groupBox13.BackColor == Color.LightBlue)
            {
                if (textBox53.Text != "")
                {
                    // ReadOnly true means button3 has not unlocked the sender fields; while they
                    // are editable, the delete is skipped.
                    if (textBox53.ReadOnly == true)
                    {
                        if (MessageBox.Show("E-Posta Gönderici Hesabı Silinecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            SqlConnection connection = new SqlConnection(ConnectionStr);
                            // 'True' selects the e-mail sender rows, while the SMS branch below
                            // uses 'False'; every matching row is removed, not just one.
                            SqlCommand command = new SqlCommand("Delete MailSmsParameter where MailSms='True'", connection);
                            connection.Open();
                            command.ExecuteNonQuery();
                            connection.Close();
                            // ClearAllPools empties every pooled connection in the process, so the
                            // next Open creates a new physical connection.
                            SqlConnection.ClearAllPools();
                            connection.Dispose();
                            command.Dispose();
                            MessageBox.Show("Silme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // button21's click handler runs after each successful delete of sender
                            // or recipient data.
                            button21.PerformClick();
                        }
                    }
                }
            }
            else if (groupBox14.BackColor == Color.LightBlue)
            {
                if (textBox58.Text != "")
                {
                    if (textBox58.ReadOnly == true)
                    {
                        if (MessageBox.Show("Sms Gönderici Hesabı Silinecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            SqlConnection connection = new SqlConnection(ConnectionStr);
                            SqlCommand command = new SqlCommand("Delete MailSmsParameter where MailSms='False'", connection);
                            connection.Open();
                            command.ExecuteNonQuery();
                            connection.Close();
                            SqlConnection.ClearAllPools();
                            connection.Dispose();
                            command.Dispose();
                            MessageBox.Show("Silme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            button21.PerformClick();
                        }
                    }
                }
            }
            else
            if (groupBox15.BackColor == Color.LightBlue)
            {
                // Any DropDownStyle other than DropDownList skips the delete, and an empty item
                // list returns before the prompt appears.
                if (comboBox20.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    if (comboBox20.Items.Count == 0)
                    {
                        return;
                    }
                    if (MessageBox.Show("Seçili E-Posta Silinecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        SqlConnection connection = new SqlConnection(ConnectionStr);
                        string commandString = "Delete MailSmsRecipients where (AddessNo=@AddessNo and AddressName=@AddressName)";
                        SqlCommand sqlcommand = new SqlCommand(commandString, connection);
                        // The recipient row is matched on two columns: the combo box's displayed
                        // Text goes to AddessNo and its SelectedValue to AddressName.
                        // Convert.ToString turns a null SelectedValue into an empty string, which
                        // then matches only rows with an empty name.
                        sqlcommand.Parameters.AddWithValue("@AddessNo", comboBox20.Text);
                        sqlcommand.Parameters.AddWithValue("@AddressName", Convert.ToString(comboBox20.SelectedValue));
                        connection.Open();
                        sqlcommand.ExecuteNonQuery();
                        connection.Close();
                        SqlConnection.ClearAllPools();
                        connection.Dispose();
                        sqlcommand.Dispose();
                        MessageBox.Show("Silme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        button21.PerformClick();
                    }
                }
            }
            else if (groupBox16.BackColor == Color.LightBlue)
            {
                if (comboBox21.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    if (comboBox21.Items.Count == 0)
                    {
                        return;
                    }
                    if (MessageBox.Show("Seçili Telefon Silinecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        SqlConnection connection = new SqlConnection(ConnectionStr);
                        string commandString = "Delete MailSmsRecipients where (AddessNo=@AddessNo and AddressName=@AddressName)";
                        SqlCommand sqlcommand = new SqlCommand(commandString, connection);
                        sqlcommand.Parameters.AddWithValue("@AddessNo", comboBox21.Text);
                        sqlcommand.Parameters.AddWithValue("@AddressName", Convert.ToString(comboBox21.SelectedValue));
                        connection.Open();
                        sqlcommand.ExecuteNonQuery();
                        connection.Close();
                        SqlConnection.ClearAllPools();
                        connection.Dispose();
                        sqlcommand.Dispose();
                        MessageBox.Show("Silme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        button21.PerformClick();
                    }
                }
            }
            else if (dataGridView2.ColumnHeadersDefaultCellStyle.BackColor == Color.LightBlue)
            {
                // The device delete acts on the current row; unlike button3, it checks no
                // LightPink or LightGreen row state.
                if (dataGridView2.RowCount > 0)
                {
                    DialogResult dialogResult = MessageBox.Show("Seçili Cihaz Silinecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel);
                    if (dialogResult == DialogResult.OK)
                    {
                        // Column 4 of the current row holds the RecNo used as the delete key,
                        // passed as a string parameter.
                        string RowNo = dataGridView2.CurrentRow.Cells[4].Value.ToString();
                        SqlConnection connection = new SqlConnection(ConnectionStr);
                        SqlCommand sqlcommand = new SqlCommand("Delete TempHumDevice where RecNo=@RecNo", connection);
                        sqlcommand.Parameters.AddWithValue("@RecNo", RowNo);
                        connection.Open();
                        sqlcommand.ExecuteNonQuery();
                        connection.Close();
                        SqlConnection.ClearAllPools();
                        connection.Dispose();
                        sqlcommand.Dispose();
                        MessageBox.Show("Silme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // WhichRow is reset to 0 before button4's click handler runs.
                        WhichRow = 0;
                        button4.PerformClick();
                    }
                }
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checking the box turns on device settings editing, but only for a connected device.
        /// Unchecking it locks checkBox21 to checkBox25 and removes the highlight colours from the
        /// visible layout.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

            if (checkBox1.Checked)
            {
                string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
                // A connection state of "0" or empty means the selected device is not connected.
                // Settings editing is then refused.
                if (state == "0" | state == "")
                {
                    MessageBox.Show(@"Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    // Setting Checked back to false raises this handler again, now in the
                    // unchecked branch. So a refused edit also resets colours and AutoCheck, and,
                    // when groupBox11 is hidden, calls WriteDataResultWA7.
                    checkBox1.Checked = false;
                    return;
                }
                    // Only checkBox23 to checkBox25 are made clickable here, while the unchecked
                    // branch also locks checkBox21 and checkBox22.
                    checkBox23.AutoCheck = true;
                checkBox24.AutoCheck = true;
                checkBox25.AutoCheck = true;
                
                checkBox1.BackColor = Color.LightGreen;
                // groupBox11's visibility decides which of the two layouts the edit mode
                // highlights.
                if (groupBox11.Visible) 
                {
                    groupBox11.BackColor = Color.LightGreen;
                    // Both pickers are reset to the current time every time editing is turned on
                    // in the groupBox11 layout.
                    dateTimePicker3.Value = DateTime.Now;
                    dateTimePicker4.Value = DateTime.Now;
                }
                else
                {
                    groupBox2.BackColor = Color.LightGreen;
                    groupBox20.BackColor = Color.LightGreen;
                    textBox71.PasswordChar = '*';
                    button6.Visible = true;
                }
            }
            else
            {
                checkBox25.AutoCheck = false;
                checkBox23.AutoCheck = false;
                checkBox24.AutoCheck = false;
                checkBox21.AutoCheck = false;
                checkBox22.AutoCheck = false;
                
                checkBox1.BackColor = Color.Transparent;
                // textBox45 is masked again in either layout, but its text is cleared only when
                // groupBox11 is visible.
                textBox45.PasswordChar = '*';
                if (groupBox11.Visible) 
                {
                    groupBox11.BackColor = Color.Transparent;
                    textBox45.Text = "";
                }
                else
                {
                    groupBox2.BackColor = Color.Transparent;
                    groupBox20.BackColor = Color.Transparent;
                    groupBox23.BackColor = Color.Transparent;
                    groupBox21.BackColor = Color.Transparent;
                    groupBox25.BackColor = Color.Transparent;
                    groupBox22.BackColor = Color.Transparent;
                    textBox71.PasswordChar = '*';
                    button6.Visible = false;
                    // Leaving edit mode in the groupBox2 layout calls WriteDataResultWA7 with
                    // cells 1, 3 and 0 of the current device row.
                    WriteDataResultWA7(Convert.ToString(dataGridView1.CurrentRow.Cells[1].Value), Convert.ToString(dataGridView1.CurrentRow.Cells[3].Value), Convert.ToString(dataGridView1.CurrentRow.Cells[0].Value));
                }
            }
        }

        /// <summary>
        /// The green background mirrors the checked state; the same two-colour pattern repeats for
        /// the other plain checkboxes in this form.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
            {
                checkBox2.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox2.BackColor = Color.Transparent;
            }
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox3.Checked)
            {
                checkBox3.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox3.BackColor = Color.Transparent;
            }
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox4.Checked)
            {
                checkBox4.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox4.BackColor = Color.Transparent;
            }
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox5.Checked)
            {
                checkBox5.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox5.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Opens the manual for the selected device type, read from column 6 of the current row.
        /// Three known type strings map to fixed PDF names; any other value is used unchanged as
        /// the file name in the manuals folder under Application.StartupPath. Any exception, such
        /// as a missing file or a null cell, is caught and ignored without a message.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            try
            {
                using (Process process = new Process())
                {
                    string DeviceName = dataGridView1.CurrentRow.Cells[6].Value.ToString();
                    if (DeviceName.Trim() == "TH-03 Serisi")
                    {DeviceName = "th-03eth.pdf";}
                    if (DeviceName.Trim() == "TH-02 Serisi")
                    { DeviceName = "th-02eth.pdf";}
                    if (DeviceName.Trim() == "WA-7")
                    { DeviceName = "WA-7.pdf"; }
                    process.StartInfo.FileName = Application.StartupPath + @"\Kullanım Kılavuzları\" + DeviceName;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                }
            }
            catch { }
        }

        /// <summary>
        /// Toggles the device general settings page. With Mainpage false, it shows groupBox9,
        /// disables the grid and button8, and starts timer2. With Mainpage true, it shows groupBox2
        /// again, re-enables the grid and button8, and stops timer2.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            label56.Visible = false;
            // groupBox10 and label56 are hidden on every click, which is also how closing the
            // report page through button8 removes the report view.
            groupBox10.Visible=false;
            if (Mainpage)
            {
                Mainpage = false;
                this.button7.BackgroundImage = (System.Drawing.Image)(new System.Drawing.Bitmap(Resources.restart));
                timer2.Enabled = false;
                groupBox2.Visible = true;
                groupBox9.Visible = false;
                checkBox1.Visible = true;
                button8.Enabled = true;
                label50.Visible = false;
                toolTip1.SetToolTip(this.button7, "Cihaz Genel Ayarlar Sayfasını Göster");
                dataGridView1.Enabled = true;
            }
            else
            {
                // WriteDataResultWA7 runs before the page is shown, using cells 1, 3 and 0 of the
                // current row.
                WriteDataResultWA7(Convert.ToString(dataGridView1.CurrentRow.Cells[1].Value), Convert.ToString(dataGridView1.CurrentRow.Cells[3].Value), Convert.ToString(dataGridView1.CurrentRow.Cells[0].Value));
                Mainpage = true;
                groupBox2.Visible = false;
                groupBox9.Visible = true;
                timer2.Enabled = true;
                button6.Visible = false;
                checkBox1.Visible = false;
                // Unchecking checkBox1 runs its handler if it was checked, which ends any settings
                // edit before the page opens.
                checkBox1.Checked = false;
                // The cursor position is stored now, so timer2's first tick compares against where
                // the cursor was when the page opened.
                mouse_poz = Cursor.Position;
                this.button7.BackgroundImage = (System.Drawing.Image)(new System.Drawing.Bitmap(Resources.exit__1_));
                button8.Enabled = false;
                label50.Visible = true;
                label50.Text = "Cihaz Genel Ayarlar Sayfası";
                toolTip1.SetToolTip(this.button7, "Ana Sayfaya Dön");
                label50.BackColor = Color.DarkGreen;
                dataGridView1.Enabled = false;
             }
        }

        /// <summary>
        /// Toggles the report page. On closing, it sets Mainpage to true and re-enables button7
        /// before clicking it, so button7 runs its Mainpage branch and restores groupBox2,
        /// checkBox1, the grid and button8. Example: with ReportPage true, a click sets ReportPage
        /// false and Mainpage true, and button7's handler then sets Mainpage false and stops
        /// timer2.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            label56.Visible = false;
            if (ReportPage)
            {
                ReportPage = false;
                this.button8.BackgroundImage = (System.Drawing.Image)(new System.Drawing.Bitmap(Resources.report));
                Mainpage = true;
                button7.Enabled = true;
                button7.PerformClick();
                label50.Visible = false;
                toolTip1.SetToolTip(this.button8, "Cihaz Raporlar Sayfasını Göster");
            }
            else
            {
                ReportPage = true;
                mouse_poz = Cursor.Position;
                timer2.Enabled = true;
                button6.Visible = false;
                this.button8.BackgroundImage = (System.Drawing.Image)(new System.Drawing.Bitmap(Resources.exit__1_));
                groupBox2.Visible = false;
                groupBox9.Visible = false;
                groupBox10.Visible = true;
                // button7 is disabled while the report page is open, so the settings page cannot
                // be opened on top of it by a click.
                button7.Enabled = false;
                checkBox1.Visible = false;
                // If checkBox1 was checked, unchecking it fires its handler, ending settings
                // editing before the report view is shown.
                checkBox1.Checked = false;
                label50.Visible = true;
                label50.Text = "Cihaz Raporlar Sayfası";
                toolTip1.SetToolTip(this.button8, "Ana Sayfaya Dön");
                label50.BackColor = Color.OrangeRed;
                dataGridView1.Enabled = false;
            }
        }

        /// <summary>
        /// Closes whichever page is open once the cursor has stayed still for a full tick interval.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            Point pos = Cursor.Position;
            int x =pos.X;
            int y = pos.Y;
            // On a tick where the cursor's X and Y are both the same as at the last check, the open
            // page is closed. Otherwise the new position is saved for the next tick.
            if ((mouse_poz.X == pos.X) & (mouse_poz.Y == pos.Y))
            {
                // Example: with mouse_poz at (120, 300) and the cursor still at (120, 300), the
                // page closes, while a cursor at (121, 300) only stores the new point. The timer
                // is stopped first so that no further tick arrives during the page change.
                timer2.Enabled = false;
                if (Mainpage)
                {
                    button7.PerformClick();
                }
                // Closing the report page through button8 also clicks button7 with Mainpage forced
                // to true, so both flags end up false.
                if (ReportPage)
                {
                    button8.PerformClick();
                }
                }
            else
            {
                    mouse_poz.X = pos.X;
                mouse_poz.Y = pos.Y; 
            }
                
        }

        private void checkBox11_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox11.Checked)
            {
                checkBox11.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox11.BackColor = Color.Transparent;
            }
        }

        private void checkBox12_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox12.Checked)
            {
                checkBox12.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox12.BackColor = Color.Transparent;
            }
        }

        private void checkBox13_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox13.Checked)
            {
                checkBox13.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox13.BackColor = Color.Transparent;
            }
        }

        private void checkBox14_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox14.Checked)
            {
                checkBox14.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox14.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Sets one flag character in AutorizedValue to '1' or '0'. Each user has six consecutive
        /// characters, so the position is user * 6 + flag, and the result always keeps the original
        /// length. An index outside the string, such as one from a SelectedIndex of -1, matches no
        /// position and leaves the string unchanged. Example: "000000111111" with user 1, flag 0
        /// and allowed false gives index 6 and "000000011111".
        /// </summary>
        void ReplaceAutorized(bool allowed,int user,int flag)
        {
            int index = (user * 6) + flag;
            string result = "";
            // Rebuilds the string one character at a time so that only the position at index changes
            // and every other flag is copied as it was.
            for (int i=0; i<= AutorizedValue.Length-1;i++ )
            {
                if (i == index)
                {
                    if (allowed)
                    {
                        result += "1";
                    }
                    else
                    {
                        result += "0";
                    }
                }
                else
                {
                    result += AutorizedValue[i].ToString();
                }
            }
            AutorizedValue =result;
        }
        /// <summary>
        /// checkBox6, 7, 8, 9, 10 and 15 write flags 0 to 5, in that order, for the user selected
        /// in comboBox16. Because CheckedChanged also fires when code sets Checked, any code that
        /// sets these boxes rewrites the matching flag for whichever user comboBox16 shows at that
        /// moment.
        /// </summary>
        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox6.Checked)
            {
                checkBox6.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox6.BackColor = Color.Transparent;
            }
            ReplaceAutorized(checkBox6.Checked, comboBox16.SelectedIndex, 0);
        }

        private void checkBox7_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox7.Checked)
            {
                checkBox7.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox7.BackColor = Color.Transparent;
            }
            ReplaceAutorized(checkBox7.Checked, comboBox16.SelectedIndex, 1);
        }

        private void checkBox8_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox8.Checked)
            {
                checkBox8.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox8.BackColor = Color.Transparent;
            }
            ReplaceAutorized(checkBox8.Checked, comboBox16.SelectedIndex, 2);
        }

        private void checkBox9_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox9.Checked)
            {
                checkBox9.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox9.BackColor = Color.Transparent;
            }
            ReplaceAutorized(checkBox9.Checked, comboBox16.SelectedIndex, 3);
        }

        private void checkBox10_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox10.Checked)
            {
                checkBox10.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox10.BackColor = Color.Transparent;
            }
            ReplaceAutorized(checkBox10.Checked, comboBox16.SelectedIndex, 4);
        }

        private void checkBox15_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox15.Checked)
            {
                checkBox15.BackColor = Color.LightGreen;
            }
            else
            {
                checkBox15.BackColor = Color.Transparent;
            }
            ReplaceAutorized(checkBox15.Checked, comboBox16.SelectedIndex, 5);
        }

        /// <summary>
        /// Builds an SM= command from comboBox17's index and the dates in dateTimePicker1 and
        /// dateTimePicker2, after clearing label55 and dataGridView3, then calls SetTimer. Nothing
        /// happens when textBox18 is blank after trimming.
        /// </summary>
        private void button16_Click(object sender, EventArgs e)
        {
            if (textBox18.Text.Trim() == "")
            { return; }
            label55.Text = "";
            label55.BackColor = Color.Gainsboro;
            dataGridView3.Rows.Clear();
            float r;
            r = dataGridView3.Width;
            // The three widths add up to just under the grid width. Example: a width of 802 gives
            // r = 200, so the columns are 200, 400 and 200.
            r = r / 4.01f;
            dataGridView3.Columns[0].Width = (int)r;
            // r is cast to int before doubling, so column 1 is exactly twice column 0.
            dataGridView3.Columns[1].Width = (int)r*2;
            dataGridView3.Columns[2].Width = (int)r;
            CommandDevice = "SM=";
            // Every field is preceded by the same two characters, produced by decoding bytes 195
            // and 190 with iso-8859-9; every command built in this form uses this separator.
            Encoding latin = Encoding.GetEncoding("iso-8859-9");
            CommandDevice += latin.GetString(new byte[] { 195 });
            CommandDevice += latin.GetString(new byte[] { 190 });
            CommandDevice += comboBox17.SelectedIndex.ToString();
            CommandDevice += latin.GetString(new byte[] { 195 });
            CommandDevice += latin.GetString(new byte[] { 190 });
            // The variable named month holds the year, the month and the day in turn. Month and
            // day are left-padded to two digits, so month 3 becomes "03" and day 12 stays "12",
            // and each date ends up as year-month-day joined by hyphens.
            string month;
            month = Convert.ToString(dateTimePicker1.Value.Year);
            CommandDevice += month + "-";
            month = Convert.ToString(dateTimePicker1.Value.Month);
            if (month.Length < 2)
            {
                month = "0" + month;
            }
            month = month + "-";
            CommandDevice += month;
            month = Convert.ToString(dateTimePicker1.Value.Day);
            if (month.Length < 2)
            {
                month = "0" + month;
            }
            CommandDevice += month;
            CommandDevice += latin.GetString(new byte[] { 195 });
            CommandDevice += latin.GetString(new byte[] { 190 });
            month = Convert.ToString(dateTimePicker2.Value.Year);
            CommandDevice += month + "-";
            month = Convert.ToString(dateTimePicker2.Value.Month);
            if (month.Length < 2)
            {
                month = "0" + month;
            }
            month = month + "-";
            CommandDevice += month;
            month = Convert.ToString(dateTimePicker2.Value.Day);
            if (month.Length < 2)
            {
                month = "0" + month;
            }
            CommandDevice += month;
            CommandDevice += latin.GetString(new byte[] { 195 });
            CommandDevice += latin.GetString(new byte[] { 190 });
            // After the second date, the command ends with one more separator and a final 0 field.
            CommandDevice += 0.ToString();
            SetTimer();
        }

        /// <summary>
        /// Changes the selected device's IP and port after several checks, each of which shows a
        /// stop message and returns on failure. The device must be connected, and textBox18 must
        /// pass CheckIPValid. textBox17 must parse as a non-zero integer and be exactly four
        /// characters long. No TempHumDevice row may already use the IP.
        /// </summary>
        private void label33_Click(object sender, EventArgs e)
        {
            string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show(@"Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            bool ipValid = CheckIPValid(textBox18.Text);
            if (!ipValid)
            {
                MessageBox.Show("Geçersiz IP Numarası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                textBox18.Select();
                return;
            }
            int port;
            // A failed parse and a parsed 0 both produce the same invalid-port message.
            if (int.TryParse(textBox17.Text, out port))
            {
                if (port == 0)
                {
                    MessageBox.Show("Geçersiz Port Numarası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    textBox17.Select();
                    return;
                }
            }
            else
            {
                MessageBox.Show("Geçersiz Port Numarası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                textBox17.Select();
                return;
            }
            // The length check applies to the raw text, so "8080" passes, while "80" and "08080"
            // fail even though both parse.
            if (textBox17.Text.Length!=4)
            {
                MessageBox.Show("Port Numarası + Hane Olmalıdır !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                textBox17.Select();
                return;
            }
            string commandstring = "";
            // Only the IP is compared, so any existing row with this IP blocks the change,
            // whatever its port.
            commandstring = "Select DevicePort From TempHumDevice where DeviceIp = @DeviceIp";
            SqlConnection connection = new SqlConnection(ConnectionStr);
            SqlCommand SQLcommand = new SqlCommand(commandstring, connection);
            SQLcommand.Parameters.AddWithValue("@DeviceIp", textBox18.Text);
            SqlDataAdapter adaptor = new SqlDataAdapter();
            adaptor.SelectCommand = SQLcommand;
            DataTable table = new DataTable();
            // Fill opens a closed connection itself and closes it again, so no explicit Open is
            // needed for this query.
            adaptor.Fill(table);
            if (table.Rows.Count>0)
            {
                MessageBox.Show("IP Numarası Önceden Kayıtlı !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            if (MessageBox.Show("Cihaz IP ve Port Numarası Değişecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // IpPortChanged is set only after OK, just before the command is built and
                // SetTimer is called.
                IpPortChanged = true;
                // Field layout: GS=, then 0, the letter b, the IP, the port, an empty field from
                // the doubled separator, and a final 0.
                CommandDevice = "GS=";
                Encoding latin = Encoding.GetEncoding("iso-8859-9");
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += 0.ToString();
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += "b";
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += textBox18.Text;
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += textBox17.Text;
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += 0.ToString();
                SetTimer();
            }
        }

        public static string TurkceKarakterleriKaldir(string EskiMetin)
        {
            string Sonuc = "";
            string TRKarakterleri = "şŞçÇüÜİıöÖğĞ";
            string DegisenKarakterler = "sScCuUIioOgG";
            for (int i = 0; i < EskiMetin.Length; i++)
            {
                bool bulundu = false;
                for (int j = 0; j < TRKarakterleri.Length; j++)
                {
                    if (EskiMetin[i] == TRKarakterleri[j])
                    {
                        Sonuc += DegisenKarakterler[j];
                        bulundu = true;
                        break;
                    }
                }
                if (bulundu == false) 
                {
                    Sonuc = Sonuc + EskiMetin[i];
                }
                
            }
            return Sonuc;
            }
        /// <summary>
        /// Stores a user name and password on the selected device. Each field is trimmed, converted
        /// by TurkceKarakterleriKaldir and written back to its text box before the command is
        /// built. This order matters because the command reads textBox15 and textBox16, not the
        /// local variable. An empty field stops with a message.
        /// </summary>
        private void label32_Click(object sender, EventArgs e)
        {
            string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show(@"Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            string text = textBox15.Text.Trim();
            if (text == "")
            {
                MessageBox.Show("Kullanıcı Adı Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                textBox15.Select();
                return;
            }
            text = TurkceKarakterleriKaldir(text);
            textBox15.Text = text;
            text = textBox16.Text.Trim();
            if (text == "")
            {
                MessageBox.Show("Kullanıcı Şifresi Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                textBox16.Select();
                return;
            }
            text = TurkceKarakterleriKaldir(text);
            textBox16.Text = text;
            if (MessageBox.Show("Kullanıcı Adı ve Şifre Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Field layout: GS=, then 0, the letter a, comboBox14's index, the user name, the
                // password, an empty field from the doubled separator, and a final 0.
                CommandDevice = "GS=";
                Encoding latin = Encoding.GetEncoding("iso-8859-9");
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += 0.ToString();
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += "a";
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += comboBox14.SelectedIndex.ToString();
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += textBox15.Text;
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += textBox16.Text;
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += latin.GetString(new byte[] { 195 });
                CommandDevice += latin.GetString(new byte[] { 190 });
                CommandDevice += 0.ToString();
                SetTimer();
                // The password box is cleared only after its text has been copied into
                // CommandDevice.
                textBox16.Text = "";
            }
        }

        private void label56_Click(object sender, EventArgs e)
        {
            label56.Visible = false;
        }

        /// <summary>
        /// Fires once: the first tick turns the timer off and hides label56.
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            timer3.Enabled = false;
            label56.Visible = false;
        }

        /// <summary>
        /// Raises the form's Opacity by 0.1 on each tick; the tick that finds Opacity already at 1
        /// turns the timer off.
        /// </summary>
        private void timer4_Tick(object sender, EventArgs e)
        {
            if (this.Opacity == 1)
            {
                timer4.Enabled = false;
            }
            
            this.Opacity += 0.1;
        }
    }
}
