/*
 * Saves whatever part of the settings screen is active: the save handler finds the group box or
 * grid coloured LightBlue, validates that panel's controls and writes them to SQL Server. The
 * panels are the mail and SMS accounts, the mail and SMS recipients, the alarm parameters and the
 * device list. Each write builds a new SqlConnection, runs one parameterized statement, closes and
 * disposes it, and then clears every connection pool. After a successful write the screen is
 * refreshed by clicking button21 or button4 in code, or by calling LoadParameter. The
 * MailSmsUpdate field chooses INSERT or UPDATE for the two account panels, while row colours in
 * the device grid choose both the row and the statement; CheckIPValid supports the device IP
 * check.
 */
using System;
using System.Net.Mail;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Net.Sockets;
using System.ServiceProcess;
using System.IO.Ports;
using System.Linq;
namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Picks the panel by colour: LightBlue marks the active one. The groupBox14 test is a
        /// separate if, so when it ends without returning, control goes on to the groupBox13 test
        /// and, if that fails, down the else chain of groupBox15, groupBox16, dataGridView5 and
        /// dataGridView2, of which at most one branch runs. A failed check shows an error box, and
        /// in most branches it moves focus to the control that failed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // SMS account panel. Its fields are read only while textBox58 is editable, so a
            // read-only panel saves nothing here.
            if (groupBox14.BackColor == Color.LightBlue)
            {
                if (!(textBox58.ReadOnly))
                {
                    // Only emptiness is tested and the text is not trimmed first, so a single
                    // space passes these three checks.
                    if (textBox58.Text.Length < 1)
                    {
                        MessageBox.Show("Sms Adresi Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox58.Select();
                        return;
                    }

                    if (textBox59.Text.Length < 1)
                    {
                        MessageBox.Show("Sms Adı Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox59.Select();
                        return;
                    }

                    if (textBox60.Text.Length < 1)
                    {
                        MessageBox.Show("Sms Şifresi Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox60.Select();
                        return;
                    }

                    // The prompt and SQL default to inserting a new account row; the MailSmsUpdate
                    // form field switches both to updating the existing row instead.
                    string s1 = "Sms Hesabı Kayıt Edilecek ?";
                    string str = "Insert Into MailSmsParameter (MailAccount,MailSmtp,MailPassword,MailSms,Confirm) " +
                        "values (@MailAccount,@MailSmtp,@MailPassword,@MailSms,@Confirm)";

                    if (MailSmsUpdate)
                    {
                        s1 = "Sms Hesabı Güncellenecek ?";
                        // The WHERE on MailSms='False' limits the update to SMS account rows,
                        // matching the false value this branch writes; the e-mail branch uses
                        // 'True' for its own row.
                        str = "Update MailSmsParameter set MailAccount=@MailAccount,MailSmtp=@MailSmtp,MailPassword=@MailPassword," +
                            "MailSms=@MailSms,Confirm=@Confirm where MailSms='False'";
                    }

                    DialogResult result;
                    // Any answer other than OK, including closing the box, leaves the table
                    // untouched.
                    result = MessageBox.Show(s1, "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel);
                    if (result == DialogResult.OK)
                    {
                        SqlConnection connect = new SqlConnection(ConnectionStr);
                        SqlCommand command = new SqlCommand(str, connect);

                        // Only the account is trimmed, and only as it is written; the name and
                        // password are stored exactly as typed. The insert for an SMS row supplies
                        // no Ssl, MailPort or SenderName values.
                        command.Parameters.Add("@MailAccount", SqlDbType.NVarChar).Value = textBox58.Text.Trim();
                        command.Parameters.Add("@MailSmtp", SqlDbType.NVarChar).Value = textBox59.Text;
                        command.Parameters.Add("@MailPassword", SqlDbType.NVarChar).Value = textBox60.Text;
                        command.Parameters.Add("@MailSms", SqlDbType.NVarChar).Value = false;
                        // Confirm is written false on both insert and update, so every save here
                        // leaves the account unconfirmed.
                        command.Parameters.Add("@Confirm", SqlDbType.Bit).Value = false;

                        // No try/catch surrounds Open or ExecuteNonQuery, so a database error
                        // throws out of the handler before Close, the success message and the
                        // refresh.
                        connect.Open();
                        command.ExecuteNonQuery();

                        connect.Close();
                        connect.Dispose();
                        command.Dispose();
                        // ClearAllPools empties every SqlClient connection pool, so the next
                        // connection opened in the process makes a new physical connection instead
                        // of reusing a pooled one.
                        SqlConnection.ClearAllPools();

                        if (MailSmsUpdate)
                            MessageBox.Show("Güncelleme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                            MessageBox.Show("Kayıt İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // PerformClick runs button21's Click handler as if the user had pressed
                        // it; the same happens after every successful account or recipient save.
                        button21.PerformClick();
                    }
                }
            }

            // E-mail account panel; as with the SMS panel, nothing is checked or saved while
            // textBox53 is read-only.
            if (groupBox13.BackColor == Color.LightBlue)
            {
                if (!(textBox53.ReadOnly))
                {
                    // IsValidEmail is a helper of this form, and only its true or false result is
                    // used here.
                    bool isemail = IsValidEmail(textBox53.Text);
                    if (isemail == false)
                    {
                        MessageBox.Show("Geçersiz E-Posta Adresi !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox53.Select();
                    }
                    else
                    {
                        // The SMTP name is trimmed before both checks, so "  smtp " counts as four
                        // characters and is refused as too short, while "smtp1" passes.
                        string str3 = textBox54.Text.Trim();

                        if (str3.Equals(""))
                        {
                            MessageBox.Show("SMTP Adı Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            textBox54.Select();
                        }
                        else
                        {
                            if (str3.Length < 5)
                            {
                                MessageBox.Show("SMTP Adı Eksik !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                textBox54.Select();
                            }
                            else
                            {
                                // The port, password and sender name only need to be non-empty.
                                // The port is not checked to be numeric and is stored as text.
                                if (textBox55.Text.Length < 1)
                                {
                                    MessageBox.Show("Port Numarası Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    textBox55.Select();
                                }
                                else
                                {
                                    if (textBox56.Text.Length < 1)
                                    {
                                        MessageBox.Show("E-Posta Şifresi Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        textBox56.Select();
                                    }
                                    else
                                    {
                                        if (textBox57.Text.Length < 1)
                                        {
                                            MessageBox.Show("Gönderici Adı Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            textBox57.Select();
                                        }
                                        else
                                        {
                                            string s1 = "E-Posta Hesabı Kayıt Edilecek ?";
                                            // Unlike the SMS row, the e-mail row carries Ssl,
                                            // MailPort and SenderName, and MailSms is written as
                                            // true.
                                            string str = "Insert Into MailSmsParameter (MailAccount,MailSmtp,Ssl,MailPort,MailPassword,SenderName,MailSms,Confirm) " +
                                                "values (@MailAccount,@MailSmtp,@Ssl,@MailPort,@MailPassword,@SenderName,@MailSms,@Confirm)";
                                            if (MailSmsUpdate)
                                            {
                                                s1 = "E-Posta Hesabı Güncellenecek ?";
                                                // The update targets rows whose MailSms is 'True',
                                                // the value this branch writes, which keeps the
                                                // e-mail and SMS account rows in MailSmsParameter
                                                // apart.
                                                str = "Update MailSmsParameter set MailAccount=@MailAccount,MailSmtp=@MailSmtp,Ssl=@Ssl,MailPort=@MailPort," +
                                                    "MailPassword=@MailPassword,SenderName=@SenderName,MailSms=@MailSms,Confirm=@Confirm where MailSms='True'";
                                            }

                                            DialogResult result;
                                            result = MessageBox.Show(s1, "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel);
                                            if (result == DialogResult.OK)
                                            {
                                                SqlConnection connect = new SqlConnection(ConnectionStr);
                                                SqlCommand command = new SqlCommand(str, connect);

                                                command.Parameters.Add("@MailAccount", SqlDbType.NVarChar).Value = textBox53.Text.Trim();
                                                command.Parameters.Add("@MailSmtp", SqlDbType.NVarChar).Value = textBox54.Text.Trim();
                                                // checkBox16 feeds the Ssl bit directly, so an
                                                // unchecked box stores false.
                                                command.Parameters.Add("@Ssl", SqlDbType.Bit).Value = checkBox16.Checked;
                                                command.Parameters.Add("@MailPort", SqlDbType.NVarChar).Value = textBox55.Text;
                                                command.Parameters.Add("@MailPassword", SqlDbType.NVarChar).Value = textBox56.Text;
                                                command.Parameters.Add("@SenderName", SqlDbType.NVarChar).Value = textBox57.Text;
                                                command.Parameters.Add("@MailSms", SqlDbType.Bit).Value = true;
                                                command.Parameters.Add("@Confirm", SqlDbType.Bit).Value = false;

                                                connect.Open();
                                                command.ExecuteNonQuery();

                                                connect.Close();
                                                connect.Dispose();
                                                command.Dispose();
                                                SqlConnection.ClearAllPools();

                                                if (MailSmsUpdate)
                                                    MessageBox.Show("Güncelleme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                else
                                                    MessageBox.Show("Kayıt İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                                button21.PerformClick();
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            else
            {
                // Recipient e-mail panel. The DropDown style means comboBox20's text is editable;
                // with any other style this branch does nothing.
                if (groupBox15.BackColor == Color.LightBlue)
                {
                    if (comboBox20.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown)
                    {
                        // The combo's typed text, not a selected list item, is what gets validated
                        // and stored.
                        bool isemail = IsValidEmail(comboBox20.Text);
                        if (isemail == false)
                        {
                            MessageBox.Show("Geçersiz E-Posta Adresi !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            comboBox20.Select();
                        }
                        else
                        {
                            if (textBox61.Text.Length < 1)
                            {
                                MessageBox.Show("E-Posta Adı Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                textBox61.Select();
                            }
                            else
                            {
                                // Reads the mail recipient rows to enforce the limit before
                                // inserting.
                                string command = "Select * From MailSmsRecipients where MailSms='False'";
                                // SqlDataAdapter.Fill opens the closed connection itself and
                                // closes it again after reading, so no explicit Open is needed for
                                // this count query.
                                SqlConnection connect = new SqlConnection(ConnectionStr);
                                SqlCommand sqlcommand = new SqlCommand(command, connect);
                                SqlDataAdapter da = new SqlDataAdapter();
                                da.SelectCommand = sqlcommand;

                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only rows with MailSms 'False' are counted, which is the value
                                // this branch inserts. With two such rows the insert goes ahead
                                // and makes a third; with three or more the save is refused, so
                                // the cap is three.
                                if (dt.Rows.Count > 2)
                                {
                                    MessageBox.Show("En Fazla 3 Alıcı E-Posta Hesabı Kayıt Edilebilir !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // On refusal button4 is clicked instead of button21.
                                    button4.PerformClick();
                                }
                                else
                                {
                                    // A second connection object is built for the insert.
                                    // Recipient rows are written without an OK/Cancel prompt,
                                    // unlike the account panels.
                                    connect = new SqlConnection(ConnectionStr);
                                    string str = "Insert Into MailSmsRecipients (AddessNo,AddressName,MailSms) " +
                                        "values (@AddessNo,@AddressName,@MailSms)";

                                    sqlcommand = new SqlCommand(str, connect);

                                    // AddessNo receives the address exactly as typed, without
                                    // trimming.
                                    sqlcommand.Parameters.Add("@AddessNo", SqlDbType.NVarChar).Value = comboBox20.Text;
                                    sqlcommand.Parameters.Add("@AddressName", SqlDbType.NVarChar).Value = textBox61.Text;
                                    // In MailSmsRecipients, e-mail recipients are stored with
                                    // MailSms false and phone recipients with MailSms true.
                                    sqlcommand.Parameters.Add("@MailSms", SqlDbType.Bit).Value = false;


                                    connect.Open();
                                    sqlcommand.ExecuteNonQuery();

                                    connect.Close();
                                    connect.Dispose();
                                    sqlcommand.Dispose();
                                    SqlConnection.ClearAllPools();

                                    MessageBox.Show("Kayıt İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    button21.PerformClick();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // SMS recipient panel, active only while comboBox21 is editable.
                    if (groupBox16.BackColor == Color.LightBlue)
                    {
                        if (comboBox21.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown)
                        {
                            float count1;
                            try
                            {
                                // Only whether the conversion succeeds matters, because the value
                                // stored below is the raw text, so leading zeros are kept.
                                // Surrounding spaces and a leading sign are accepted, so
                                // "+905321234567" passes, while "0532 123 45", an empty box or a
                                // number beyond the Int64 range throws and is reported as invalid.
                                count1 = Convert.ToInt64(comboBox21.Text);
                            }
                            catch
                            {
                                MessageBox.Show("Geçersiz Telefon Numarası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                comboBox21.Select();
                                return;
                            }

                            // Unlike the e-mail recipient branch, no count of existing phone
                            // recipients is taken before the insert.
                            if (textBox62.Text.Length < 1)
                            {
                                MessageBox.Show("Sms Adı Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                textBox62.Select();
                            }
                            else
                            {
                                // The insert runs straight after validation, with no confirmation
                                // prompt.
                                SqlConnection connect = new SqlConnection(ConnectionStr);
                                string str = "Insert Into MailSmsRecipients (AddessNo,AddressName,MailSms) " +
                                    "values (@AddessNo,@AddressName,@MailSms)";

                                SqlCommand sqlcommand = new SqlCommand(str, connect);

                                sqlcommand.Parameters.Add("@AddessNo", SqlDbType.NVarChar).Value = comboBox21.Text;
                                sqlcommand.Parameters.Add("@AddressName", SqlDbType.NVarChar).Value = textBox62.Text;
                                // MailSms true marks this recipient as a phone number, the
                                // opposite flag value from e-mail recipient rows.
                                sqlcommand.Parameters.Add("@MailSms", SqlDbType.Bit).Value = true;


                                connect.Open();
                                sqlcommand.ExecuteNonQuery();

                                connect.Close();
                                connect.Dispose();
                                sqlcommand.Dispose();
                                SqlConnection.ClearAllPools();

                                MessageBox.Show("Kayıt İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                button21.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        // Alarm parameter grid: here the header colour, not a group box, marks the
                        // grid as active, and only its first row is read.
                        if (dataGridView5.ColumnHeadersDefaultCellStyle.BackColor == Color.LightBlue)
                        {
                            SqlConnection connect = new SqlConnection(ConnectionStr);
                            // The UPDATE has no WHERE clause, so it writes these ten columns on
                            // every row of TempHumParameter.
                            string str = "Update TempHumParameter set GeneralAlarm=@GeneralAlarm,ZoneAction=@ZoneAction,";
                            str += "ElectricAction=@ElectricAction,AlarmSet=@AlarmSet,AlarmVoice=@AlarmVoice,";
                            str += "ZoneVoice=@ZoneVoice,ElektricVoice=@ElektricVoice,AlarmVoiceWay=@AlarmVoiceWay,";
                            str += "ZoneVoiceWay=@ZoneVoiceWay,ElektricVoiceWay=@ElektricVoiceWay";

                            SqlCommand command1 = new SqlCommand(str, connect);
                            // Convert.ToString turns a null or DBNull cell into an empty string,
                            // which the voice checks below rely on. Cells 0 to 3 go straight into
                            // GeneralAlarm, ZoneAction, ElectricAction and AlarmSet as text.
                            string s = Convert.ToString(dataGridView5.Rows[0].Cells[0].Value);

                            command1.Parameters.Add("GeneralAlarm", SqlDbType.NVarChar).Value = s;
                            s = Convert.ToString(dataGridView5.Rows[0].Cells[1].Value);
                            command1.Parameters.Add("ZoneAction", SqlDbType.NVarChar).Value = s;
                            s = Convert.ToString(dataGridView5.Rows[0].Cells[2].Value);
                            command1.Parameters.Add("ElectricAction", SqlDbType.NVarChar).Value = s;
                            s = Convert.ToString(dataGridView5.Rows[0].Cells[3].Value);
                            command1.Parameters.Add("AlarmSet", SqlDbType.NVarChar).Value = s;
                            
                            // Each voice flag depends on its way column: cells 7, 8 and 9 pair
                            // with the flags in cells 4, 5 and 6. An empty way forces the flag to
                            // false whatever its cell holds; otherwise the flag cell's text is
                            // sent as a Bit. For example, an empty cell 7 with cell 4 showing True
                            // saves AlarmVoice false and an empty AlarmVoiceWay.
                            s = Convert.ToString(dataGridView5.Rows[0].Cells[7].Value);
                            command1.Parameters.Add("AlarmVoiceWay", SqlDbType.NVarChar).Value = s;
                            if (s == "")
                                command1.Parameters.Add("AlarmVoice", SqlDbType.NVarChar).Value = false;
                            else
                            {
                                s = Convert.ToString(dataGridView5.Rows[0].Cells[4].Value);
                                command1.Parameters.Add("AlarmVoice", SqlDbType.Bit).Value = s;
                            }

                            // Same pairing for the zone voice: the way is in cell 8 and the flag
                            // in cell 5.
                            s = Convert.ToString(dataGridView5.Rows[0].Cells[8].Value);
                            command1.Parameters.Add("ZoneVoiceWay", SqlDbType.NVarChar).Value = s;
                            if (s == "")
                                command1.Parameters.Add("ZoneVoice", SqlDbType.NVarChar).Value = false;
                            else
                            {
                                s = Convert.ToString(dataGridView5.Rows[0].Cells[5].Value);
                                command1.Parameters.Add("ZoneVoice", SqlDbType.Bit).Value = s;
                            }

                            // Same pairing for the electric voice: the way is in cell 9 and the
                            // flag in cell 6.
                            s = Convert.ToString(dataGridView5.Rows[0].Cells[9].Value);
                            command1.Parameters.Add("ElektricVoiceWay", SqlDbType.NVarChar).Value = s;
                            if (s == "")
                                command1.Parameters.Add("ElektricVoice", SqlDbType.NVarChar).Value = false;
                            else
                            {
                                s = Convert.ToString(dataGridView5.Rows[0].Cells[6].Value);
                                command1.Parameters.Add("ElektricVoice", SqlDbType.Bit).Value = s;
                            }

                            connect.Open();
                            command1.ExecuteNonQuery();

                            connect.Close();
                            connect.Dispose();
                            command1.Dispose();
                            SqlConnection.ClearAllPools();

                            MessageBox.Show("Kayıt İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // After this update the branch reloads through LoadParameter rather
                            // than by clicking a button.
                            LoadParameter();
                        }
                        else
                        {
                            // Device grid. Rows are marked for saving by their background colour,
                            // and nothing happens for an empty grid.
                            if (dataGridView2.ColumnHeadersDefaultCellStyle.BackColor == Color.LightBlue)
                            {
                                if (dataGridView2.RowCount > 0)
                                {
                                    int n = 0;
                                    bool IsNew = false;
                                    bool IsUpdate = false;
                                    // The scan continues past a match, so n ends on the last
                                    // LightGreen or LightPink row, and earlier marked rows are not
                                    // saved in this call. If rows 1 and 3 are LightPink, only row
                                    // 3 is written.
                                    for (int i = 0; i < dataGridView2.Rows.Count; i++)
                                    {
                                        Color color1 = dataGridView2.Rows[i].DefaultCellStyle.BackColor;
                                        // As the code uses the flags, a LightGreen row sets
                                        // IsUpdate, which leads below to an INSERT and the "Kayıt"
                                        // message. A LightPink row sets IsNew, which leads to an
                                        // UPDATE by RecNo and to DeviceCnt being reset.
                                        if (color1 == Color.LightGreen)
                                        {
                                            IsUpdate = true;
                                            n = i;
                                        }
                                        else
                                        {
                                            if (color1 == Color.LightPink)
                                            {
                                                IsNew = true;
                                                n = i;
                                            }
                                        }
                                    }

                                    // With no coloured row the handler returns silently, without
                                    // any message.
                                    if (!(IsUpdate))
                                    {
                                        if (!(IsNew))
                                        {
                                            return;
                                        }
                                    }

                                    // Null name, IP and port cells are replaced with empty strings
                                    // in the grid itself, so the ToString calls below never see
                                    // null and the grid shows empty text afterwards.
                                    if (dataGridView2.Rows[n].Cells[0].Value == null)
                                        dataGridView2.Rows[n].Cells[0].Value = "";

                                    if (dataGridView2.Rows[n].Cells[1].Value == null)
                                        dataGridView2.Rows[n].Cells[1].Value = "";

                                    if (dataGridView2.Rows[n].Cells[2].Value == null)
                                        dataGridView2.Rows[n].Cells[2].Value = "";

                                    string DeviceName = dataGridView2.Rows[n].Cells[0].Value.ToString().Trim();
                                    string DeviceIP = dataGridView2.Rows[n].Cells[1].Value.ToString().Trim();
                                    string DevicePort = dataGridView2.Rows[n].Cells[2].Value.ToString().Trim();

                                    // Because the name is already trimmed, a name of only spaces
                                    // is refused here.
                                    if (DeviceName.Trim() == "")
                                    {
                                        MessageBox.Show("Cihaz İsmi Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }

                                    // The IP must pass CheckIPValid: four dot-separated parts,
                                    // each one to three digits and at most 255.
                                    bool res = CheckIPValid(DeviceIP);

                                    if (!(res))
                                    {
                                        MessageBox.Show("Geçersiz IP Numarası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }

                                    // The port may be left empty; otherwise only its length is
                                    // tested, so "502" is refused and "8080" passes.
                                    if (DevicePort.Length != 0)
                                    {
                                        if (DevicePort.Length != 4)
                                        {
                                            MessageBox.Show("Port Numarası 4 Hane Olmalıdır!", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }
                                    }

                                    string DataRecord = "";
                                    // Cell 3 holds the record interval and cell 5 the device
                                    // model. Each must have a value, but any non-null value is
                                    // accepted.
                                    if (dataGridView2.Rows[n].Cells[3].Value == null)
                                    {
                                        MessageBox.Show("Kayıt Aralığı Seçiniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }

                                    if (dataGridView2.Rows[n].Cells[5].Value == null)
                                    {
                                        MessageBox.Show("Cihaz Modeli Seçiniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }

                                    // The model and the record interval are stored as the ToString
                                    // text of their cells.
                                    string DeviceType = dataGridView2.Rows[n].Cells[5].Value.ToString();

                                    DataRecord = dataGridView2.Rows[n].Cells[3].Value.ToString();

                                    string command = "";
                                    string str1 = "";
                                    // Duplicate-name query. For a LightGreen row, any device with
                                    // the same name blocks the save. For a LightPink row, the
                                    // row's own RecNo from cell 4 is excluded, so a record can
                                    // keep its current name. IsUpdate is tested first.
                                    if (IsUpdate)
                                    {
                                        command = "Select DevicePort From TempHumDevice where DeviceName =@DeviceName";
                                    }
                                    else
                                    {
                                        if (IsNew)
                                        {
                                            str1 = dataGridView2.Rows[n].Cells[4].Value.ToString();
                                            command = "Select DevicePort From TempHumDevice where (DeviceName =@DeviceName" +
                                                " and RecNo<>@RecNo)";
                                        }
                                    }

                                    SqlConnection connect = new SqlConnection(ConnectionStr);
                                    SqlCommand sqlcommand = new SqlCommand(command, connect);
                                    sqlcommand.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DeviceName;
                                    sqlcommand.Parameters.Add("@RecNo", SqlDbType.NVarChar).Value = str1;
                                    SqlDataAdapter da = new SqlDataAdapter();
                                    da.SelectCommand = sqlcommand;

                                    DataTable dt = new DataTable();
                                    da.Fill(dt);
                                    // Any matching row stops the save; Fill has already closed its
                                    // connection by this point.
                                    if (dt.Rows.Count > 0)
                                    {
                                        MessageBox.Show("Cihaz İsmi Önceden Kayıtlı !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }

                                    // The statement defaults to an INSERT of the device fields
                                    // plus fixed starting values for every other column. For a
                                    // LightPink row it is replaced by an UPDATE of only the name,
                                    // IP, port, record interval and model, matched on RecNo.
                                    connect = new SqlConnection(ConnectionStr);
                                    string str = "Insert Into TempHumDevice (TiefAlarStopStart,ZoneStopStart1,ZoneStopStart2,ZoneStopStart3,ZoneStopStart4,ViewCh1,ViewCh2,ViewCh3,ViewCh4,ViewCh5,ViewCh6,ViewCh7,ViewCh8,AutoSetClock,TempHumZoneName1,TempHumZoneName2,TempHumZoneName3,Zone1Name,Zone2Name,Zone3Name,Zone4Name,User1Name,User2Name,User3Name,User4Name,User5Name,User6Name,User7Name,User8Name,User9Name,User10Name,DeviceName,DeviceIp,DevicePort,DataRecord,DeviceType,TempAlarmStopStart,HumAlarmStopStart,TempAlarmStopStart2,HumAlarmStopStart2,TempAlarmStopStart3,HumAlarmStopStart3) " +
                                    "values (@TiefAlarStopStart,@ZoneStopStart1,@ZoneStopStart2,@ZoneStopStart3,@ZoneStopStart4,@ViewCh1,@ViewCh2,@ViewCh3,@ViewCh4,@ViewCh5,@ViewCh6,@ViewCh7,@ViewCh8,@AutoSetClock,@TempHumZoneName1,@TempHumZoneName2,@TempHumZoneName3,@Zone1Name,@Zone2Name,@Zone3Name,@Zone4Name,@User1Name,@User2Name,@User3Name,@User4Name,@User5Name,@User6Name,@User7Name,@User8Name,@User9Name,@User10Name,@DeviceName,@DeviceIp,@DevicePort,@DataRecord,@DeviceType,@TempAlarmStopStart,@HumAlarmStopStart,@TempAlarmStopStart2,@HumAlarmStopStart2,@TempAlarmStopStart3,@HumAlarmStopStart3)";

                                    if (IsNew)
                                    {
                                        str = "Update TempHumDevice set DeviceName=@DeviceName,DeviceIp=@DeviceIp,DevicePort=@DevicePort,DataRecord=@DataRecord,DeviceType=@DeviceType" +
                                            " where RecNo=@RecNo";
                                    }

                                    // @RecNo is bound for both statements, though only the UPDATE
                                    // text refers to it.
                                    sqlcommand = new SqlCommand(str, connect);

                                    sqlcommand.Parameters.Add("@RecNo", SqlDbType.NVarChar).Value = str1;
                                    sqlcommand.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DeviceName;
                                    sqlcommand.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = DeviceIP;
                                    sqlcommand.Parameters.Add("@DevicePort", SqlDbType.NVarChar).Value = DevicePort;
                                    sqlcommand.Parameters.Add("@DataRecord", SqlDbType.NVarChar).Value = DataRecord;
                                    sqlcommand.Parameters.Add("@DeviceType", SqlDbType.NVarChar).Value = DeviceType;

                                    // Start values for a newly inserted device: every alarm and
                                    // zone stop flag is false and all eight ViewCh columns are
                                    // empty. The UPDATE text references none of these parameters,
                                    // so they take effect only on insert.
                                    sqlcommand.Parameters.Add("@TempAlarmStopStart", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@HumAlarmStopStart", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@TempAlarmStopStart2", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@HumAlarmStopStart2", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@TempAlarmStopStart3", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@HumAlarmStopStart3", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@TiefAlarStopStart", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@ZoneStopStart1", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@ZoneStopStart2", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@ZoneStopStart3", SqlDbType.Bit).Value = false;
                                    sqlcommand.Parameters.Add("@ZoneStopStart4", SqlDbType.Bit).Value = false;

                                    sqlcommand.Parameters.Add("@ViewCh1", SqlDbType.NVarChar).Value = "";
                                    sqlcommand.Parameters.Add("@ViewCh2", SqlDbType.NVarChar).Value = "";
                                    sqlcommand.Parameters.Add("@ViewCh3", SqlDbType.NVarChar).Value = "";
                                    sqlcommand.Parameters.Add("@ViewCh4", SqlDbType.NVarChar).Value = "";
                                    sqlcommand.Parameters.Add("@ViewCh5", SqlDbType.NVarChar).Value = "";
                                    sqlcommand.Parameters.Add("@ViewCh6", SqlDbType.NVarChar).Value = "";
                                    sqlcommand.Parameters.Add("@ViewCh7", SqlDbType.NVarChar).Value = "";
                                    sqlcommand.Parameters.Add("@ViewCh8", SqlDbType.NVarChar).Value = "";

                                    // Newly inserted devices start with AutoSetClock on.
                                    sqlcommand.Parameters.Add("@AutoSetClock", SqlDbType.Bit).Value = true;

                                    // Default display names, numbered from 1: three sensors, four
                                    // alarm zones and ten alarm users.
                                    sqlcommand.Parameters.Add("@TempHumZoneName1", SqlDbType.NVarChar).Value = "1.Isı nem sensörü";
                                    sqlcommand.Parameters.Add("@TempHumZoneName2", SqlDbType.NVarChar).Value = "2.Isı nem sensörü";
                                    sqlcommand.Parameters.Add("@TempHumZoneName3", SqlDbType.NVarChar).Value = "3.Isı nem sensörü";

                                    sqlcommand.Parameters.Add("@Zone1Name", SqlDbType.NVarChar).Value = "1.Alarm bölgesi";
                                    sqlcommand.Parameters.Add("@Zone2Name", SqlDbType.NVarChar).Value = "2.Alarm bölgesi";
                                    sqlcommand.Parameters.Add("@Zone3Name", SqlDbType.NVarChar).Value = "3.Alarm bölgesi";
                                    sqlcommand.Parameters.Add("@Zone4Name", SqlDbType.NVarChar).Value = "4.Alarm bölgesi";

                                    sqlcommand.Parameters.Add("@User1Name", SqlDbType.NVarChar).Value = "1.Alarm kullanıcısı";
                                    sqlcommand.Parameters.Add("@User2Name", SqlDbType.NVarChar).Value = "2.Alarm kullanıcısı";
                                    sqlcommand.Parameters.Add("@User3Name", SqlDbType.NVarChar).Value = "3.Alarm kullanıcısı";
                                    sqlcommand.Parameters.Add("@User4Name", SqlDbType.NVarChar).Value = "4.Alarm kullanıcısı";
                                    sqlcommand.Parameters.Add("@User5Name", SqlDbType.NVarChar).Value = "5.Alarm kullanıcısı";
                                    sqlcommand.Parameters.Add("@User6Name", SqlDbType.NVarChar).Value = "6.Alarm kullanıcısı";
                                    sqlcommand.Parameters.Add("@User7Name", SqlDbType.NVarChar).Value = "7.Alarm kullanıcısı";
                                    sqlcommand.Parameters.Add("@User8Name", SqlDbType.NVarChar).Value = "8.Alarm kullanıcısı";
                                    sqlcommand.Parameters.Add("@User9Name", SqlDbType.NVarChar).Value = "9.Alarm kullanıcısı";
                                    sqlcommand.Parameters.Add("@User10Name", SqlDbType.NVarChar).Value = "10.Alarm kullanıcısı";

                                    connect.Open();
                                    sqlcommand.ExecuteNonQuery();

                                    connect.Close();
                                    connect.Dispose();
                                    sqlcommand.Dispose();
                                    SqlConnection.ClearAllPools();

                                    // The LightGreen path, which inserted, shows "Kayıt İşlemi
                                    // Tamamlandı"; the LightPink path, which updated, shows
                                    // "Güncelleme İşlemi Tamamlandı" and sets DeviceCnt to 0.
                                    if (IsUpdate)
                                        MessageBox.Show("Kayıt İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                    {
                                        MessageBox.Show("Güncelleme İşlemi Tamamlandı", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                        DeviceCnt = 0;
                                    }

                                    // Either way, button4 is then clicked in code.
                                    button4.PerformClick();
                                }
                            }
                        }

                    }
                }
            }
        }

        private void tabPage3_Click(object sender, EventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks a dotted IPv4 string by hand. A null argument would throw in Split, but the
        /// caller in this handler always passes a trimmed string.
        /// </summary>
        public bool CheckIPValid(string strIP)
        {
            char ch='.';
            // Split keeps empty entries, so "1..2.3" yields four parts with one of them empty, and
            // TryParse then rejects it.
            string[] strArr = strIP.Split(ch);

            // "192.168.1" gives three parts and "1.2.3.4.5" gives five, so both return false.
            if (strArr.Length != 4)
                return false;
            else
            {
                short max = 255;

                foreach (string str in strArr)
                {
                    // Length is checked before parsing, so a padded part such as "0001" is refused
                    // even though it would parse to 1, while "01" still passes as 1.
                    if (str.Length > 3)
                        return false;

                    int nIP;
                    // Digits only: a sign or a space is refused.
                    if (!int.TryParse(str, System.Globalization.NumberStyles.None, null, out nIP))
                        return false;
                    if (nIP > max)
                        return false;
                }
                return true;
            }
        }
    }
}
