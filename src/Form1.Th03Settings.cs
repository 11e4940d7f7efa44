/*
 * Filters keystrokes in text boxes, sends single settings to the device selected in dataGridView1,
 * toggles its alarm, and drives a few report and user-permission menus on the same form. Each
 * sending handler first reads column 5 of the current grid row and stops with an error when it is
 * "0" or empty. It then returns silently unless checkBox1 is checked, validates its input and asks
 * for confirmation. On OK it writes an STX, code, CR, payload, ETX frame into the shared
 * CommandDevice field, and only then calls SetTimer.
 */
using System;
using System.IO.Ports;
using System.Media;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Security.Cryptography;

namespace deneme
{
    public partial class Form1 : Form
    {
        /////////////////////////// Gönderilen Değere Göre Sadece Belirli Karakterlerin Girilmesine İzin Veren Fonksiyonlar

        //Gönderilen Değer 0-9 ve - dışında bir değer ise girdi engeli
        private void CheckKeys(object sender, KeyPressEventArgs e)
        {
            // The single & operators evaluate every test but give the same result as &&. A key is
            // swallowed only when it is neither a control character, a digit nor '-'. Backspace is
            // char 8 and is already a control character, so it always passes. Setting Handled to
            // true keeps the character out of the text box.
            if (!char.IsControl(e.KeyChar) & !char.IsDigit(e.KeyChar) & (e.KeyChar != 8) & (e.KeyChar != '-'))
            {
                e.Handled = true;
            }
        }

        //Gönderilen Değer 0-9 dışında bir değer ise girdi engeli
        private void CheckKeys1(object sender, KeyPressEventArgs e)
        {
            // Same pattern with no extra characters, so only digits and control keys such as
            // backspace reach the box.
            if (!char.IsControl(e.KeyChar) & !char.IsDigit(e.KeyChar) & (e.KeyChar != 8))
            {
                e.Handled = true;
            }
        }

        //Gönderilen Değer 0-9 ve nokta dışında bir değer ise girdi engeli
        private void CheckKeys2(object sender, KeyPressEventArgs e)
        {
            // Digits plus '.'. The filter works one key at a time, so it does not check how many
            // dots are typed or where they go.
            if (!char.IsControl(e.KeyChar) & !char.IsDigit(e.KeyChar) & (e.KeyChar != 8) & (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
        }

        //Gönderilen Değer 0-9 , - , : ve boşluk dışında bir değer ise girdi engeli
        private void CheckKeys3(object sender, KeyPressEventArgs e)
        {
            // Adds ':', '-' and space to the digits, which is enough to type a text such as "12-30
            // 08:15" key by key.
            if (!char.IsControl(e.KeyChar) & !char.IsDigit(e.KeyChar) & (e.KeyChar != 8) & (e.KeyChar != ':') & (e.KeyChar != '-') & (e.KeyChar != ' '))
            {
                e.Handled = true;
            }
        }

        //Gönderilen Değer 0-9 , - , : ve + dışında bir değer ise girdi engeli
        private void CheckKeys4(object sender, KeyPressEventArgs e)
        {
            // Same as the previous filter, but '+' takes the place of space.
            if (!char.IsControl(e.KeyChar) & !char.IsDigit(e.KeyChar) & (e.KeyChar != 8) & (e.KeyChar != ':') & (e.KeyChar != '-') & (e.KeyChar != '+'))
            {
                e.Handled = true;
            }
        }

        //Gönderilen Değer 0-9 ve : dışında bir değer ise girdi engeli
        private void CheckKeys5(object sender, KeyPressEventArgs e)
        {
            // Only digits, ':' and control keys pass.
            if (!char.IsControl(e.KeyChar) & !char.IsDigit(e.KeyChar) & (e.KeyChar != 8) & (e.KeyChar != ':'))
            {
                e.Handled = true;
            }
        }

        //Gönderilen Değer 0-9 , , ve - dışında bir değer ise girdi engeli
        private void CheckKeys6(object sender, KeyPressEventArgs e)
        {
            // Only digits, ',', '-' and control keys pass.
            if (!char.IsControl(e.KeyChar) & !char.IsDigit(e.KeyChar) & (e.KeyChar != 8) & (e.KeyChar != ',') & (e.KeyChar != '-'))
            {
                e.Handled = true;
            }
        }

        //Gönderilen Değer 1-4 , A , K , a , k , - ve boşluk dışında bir değer ise girdi engeli
        private void CheckKeys7(object sender, KeyPressEventArgs e)
        {
            // Unlike the other filters, this one has no IsControl test, so backspace (8) is the
            // only control key that gets through. Keys such as Ctrl+V arrive as control characters
            // and are swallowed. The digits 0 and 5 to 9 are also rejected.
            char key = e.KeyChar;
            if ((key != 8) & (key != '1') & (key != '2') & (key != '3') & (key != '4') & (key != 'A') & (key != 'K') & (key != 'a') & (key != 'k') & (key != '-') & (key != ' '))
            {
                e.Handled = true;
            }
        }

        /////////////////////////////////////////////////////////////////////// Tekli Butonlardan Set Değerlerini Cihaza Gönderir
        // Bu Fonksiyon Parametre Olarak Seçili Cihaz Bağlı İse Ekranda Girilen Nem Değerlerini Gönderilen Zone Numaralarına Gönderir 
        private void SetHumValue(string ZoneNo , string ZoneValue, string ZoneName)
        {

            // Column 5 of the current row holds the connection state. Convert.ToString turns a
            // null cell into an empty string, so a null cell and "0" both count as not connected.
            string state = System.Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // When checkBox1 is unchecked, the method returns without any message, even though
                // the connection check has already passed.
                if (checkBox1.Checked == false) { return; }


                if (ZoneValue == "") { MessageBox.Show(ZoneName + " İçin Geçersiz Nem Değeri  !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }


                // The last three characters are cut off before parsing, so "40/60abc" becomes
                // "40/60". A value shorter than three characters makes Substring throw, and this
                // line sits outside the try below.
                ZoneValue = ZoneValue.Substring(0, ZoneValue.Length - 3);
                // If only whitespace remains after the cut, the else branch offers to clear the
                // zone instead of sending values.
                if (ZoneValue.Trim() != "")
                {
                    try
                    {


                        string[] sl = ZoneValue.Split('/');
                        double curev = System.Convert.ToDouble(sl[0]);
                        double osev = System.Convert.ToDouble(sl[1]);
                        // The first number must be strictly less than the second: 40/60 passes,
                        // while 60/60 and 70/60 are rejected.
                        if (curev >= osev) { MessageBox.Show(ZoneName + "İçin Geçersiz Nem Değeri  !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

                        if (MessageBox.Show("Nem Değerleri Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // sl[0] and sl[1] go into the frame exactly as typed, not the parsed
                            // doubles, so a value like "40.5" keeps its original spelling in the
                            // payload.
                            System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                            CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                            CommandDevice = CommandDevice + ZoneNo;
                            CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x0D }); // CR
                            CommandDevice = CommandDevice + sl[0] + "/" + sl[1];
                            CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                            SetTimer();
                        }

                    }
                    catch
                    {
                        // Any exception inside the try ends here with the same message, whether it
                        // comes from parsing or from building and sending the frame.
                        MessageBox.Show(ZoneName + "İçin Geçersiz Nem Değeri  !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {

                    // The clear frame carries the zone number but no payload between the CR and
                    // the ETX.
                    if (MessageBox.Show(ZoneName + " İçin Nem Hafıza Değerleri Silinecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                        CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                        CommandDevice = CommandDevice + ZoneNo;
                        CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x0D }); // CR
                        CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                        SetTimer();

                    }
                }



            }


        }


        private void label91_Click(object sender, EventArgs e)
        {
            // Port Numarası
            string state = System.Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (checkBox1.Checked == false) { return; }

                // An empty box skips the length check, so confirming sends "R9" with an empty
                // payload. Any other text must be exactly four characters long.
                if (textBox48.Text.Length != 0)
                {
                    if (textBox48.Text.Length != 4)
                    {
                        MessageBox.Show("Port Numarası 4 Hane Olmalıdır !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                // The confirmation dialog is the last gate. Cancel leaves CommandDevice and
                // TH03portChanged as they were.
                if (MessageBox.Show("Port Numarası Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                    CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                    CommandDevice = CommandDevice + "R9";
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x0D }); // CR
                    CommandDevice = CommandDevice + textBox48.Text;
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                    TH03portChanged = true;
                    SetTimer();
                }

            }


        }

        private void label87_Click(object sender, EventArgs e)
        {
            // Sıcaklık C/F
            string state = System.Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (checkBox1.Checked == false) { return; }

            }

        }

        private void label93_Click(object sender, EventArgs e)
        {
            // IP  
            string state = System.Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (checkBox1.Checked == false) { return; }

                // Only the IP text is checked here; if the check fails, focus moves back to it.
                var mycheck = CheckIPValid(textBox49.Text);
                if (mycheck == false)
                {
                    MessageBox.Show("Geçersiz IP Numarası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBox49.Select();
                    return;
                }


                // The IP text goes into the "R8" frame exactly as typed; CheckIPValid alone
                // decides which texts reach this point.
                if (MessageBox.Show("Cihaz IP Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                    CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                    CommandDevice = CommandDevice + "R8";
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x0D }); // CR
                    CommandDevice = CommandDevice + textBox49.Text;
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                    TH03ipChanged = true;
                    SetTimer();
                }

            }
        }

        private void label85_Click(object sender, EventArgs e)
        {
            // Master Şifre
            string state = System.Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (checkBox1.Checked == false) { return; }



                // The trimmed text is written back to textBox45, so the box shows exactly what
                // will be sent. Only the length of four is checked here, not which characters are
                // used.
                textBox45.Text = textBox45.Text.Trim();
                if (textBox45.Text.Length != 4)
                {
                    MessageBox.Show("4 Haneli Master Şifre Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);return;
                }

                if (MessageBox.Show("Master Şifre Değiştirilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                    CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                    CommandDevice = CommandDevice + "R7";
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x0D }); // CR
                    CommandDevice = CommandDevice + textBox45.Text;
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                    SetTimer();
                }

            }


        }

        private void label81_Click(object sender, EventArgs e)
        {
        }

        private void label89_Click(object sender, EventArgs e)
        {
            // tarih Saat 

            string state = System.Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (checkBox1.Checked == false) { return; }

                if (MessageBox.Show("Zaman Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // The date part comes from dateTimePicker3 and the time part from
                    // dateTimePicker4. SetTH03Clock ignores any time held by the first picker and
                    // any date held by the second.
                    string CMDDevice = SetTH03Clock(dateTimePicker3.Value, dateTimePicker4.Value);
                    System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                    CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                    CommandDevice = CommandDevice + "R5";
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x0D }); // CR
                    CommandDevice = CommandDevice + CMDDevice;
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                    SetTimer();
                }
            }


        }

        /// <summary>
        /// Builds a "dd.MM.yyyy HH:mm:ss" text by hand. Day, month, hour, minute and second get a
        /// leading zero when they have one digit. For day 5, month 3, hour 9, minute 7 and second
        /// 3, the pieces become "05.", "03." and "09:07:03". The hour comes from DateTime.Hour, so
        /// it runs from 0 to 23.
        /// </summary>
        public string SetTH03Clock(DateTime TDate, DateTime TTime)
        {

            string Value;       // Gönderilecek Değer
            Value = System.Convert.ToString(TDate.Day);
            if (Value.Length < 2) { Value = "0" + Value; }
            Value = Value + ".";
            String Clock = Value;

            Value = System.Convert.ToString(TDate.Month);
            if (Value.Length < 2) { Value = "0" + Value; }
            Value = Value + ".";
            Clock = Clock + Value;

            // The year is written as Convert.ToString returns it, with no padding, so a year below
            // 1000 gives fewer than four digits.
            Clock = Clock + System.Convert.ToString(TDate.Year);
            Clock = Clock + " ";

            Value = System.Convert.ToString(TTime.Hour);
            if (Value.Length < 2) { Value = "0" + Value; }
            Value = Value + ":";
            Clock = Clock + Value;

            Value = System.Convert.ToString(TTime.Minute);
            if (Value.Length < 2) { Value = "0" + Value; }
            Value = Value + ":";
            Clock = Clock + Value;

            Value = System.Convert.ToString(TTime.Second);
            if (Value.Length < 2) { Value = "0" + Value; }
            Clock = Clock + Value;
            return Clock;


        }

        private void label80_Click(object sender, EventArgs e)
        {
            // Mac Adresi
            string state = System.Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (checkBox1.Checked == false) { return; }
                // Exactly six parts separated by '-' are required. A text using ':' as the
                // separator yields one part and fails here.
                string[] arrayValue = textBox42.Text.Split('-');
                if (arrayValue.Length != 6)
                {
                    MessageBox.Show("MAC Adresi Doğru Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Each part must parse as hexadecimal and be exactly two characters long, so "1A"
                // or "ff" passes while "1" or "1AB" fails. An empty part is rejected by the parse
                // or by the length test, and any parse exception lands in the catch.
                for (int f = 0; f < arrayValue.Length; f++)
                {
                    try
                    {
                        int CValue = System.Convert.ToInt32(arrayValue[f], 16);
                        string subValue = System.Convert.ToString(arrayValue[f]);
                        if (subValue.Length != 2)
                        {
                            MessageBox.Show("MAC Adresi Doğru Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    catch
                    {
                        MessageBox.Show("MAC Adresi Doğru Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                if (MessageBox.Show("MAC Adresi Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                    CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                    CommandDevice = CommandDevice + "R3";
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x0D }); // CR
                    // The text is sent as typed, so the letter case of the hex digits is kept.
                    CommandDevice = CommandDevice + textBox42.Text;
                    CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                    SetTimer();
                }

            }

        }

        // Aktif/Pasif Butonu
        private void button19_Click(object sender, EventArgs e)
        { 
            string state = System.Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {     
                // Columns 10, 11, 12 and 14 of the current row steer which dialog is shown and
                // whether sending is allowed.
                string State1 = System.Convert.ToString(dataGridView1.CurrentRow.Cells[11].Value);
                string dingdongOn = System.Convert.ToString(dataGridView1.CurrentRow.Cells[10].Value);
                string StateDoorZone = System.Convert.ToString(dataGridView1.CurrentRow.Cells[12].Value);
                string State2 = System.Convert.ToString(dataGridView1.CurrentRow.Cells[14].Value);
                string State3 = System.Convert.ToString(dataGridView1.CurrentRow.Cells[15].Value);

                // When column 12 is anything other than "0", only the cancel dialog is offered,
                // whatever the other cells hold.
                if (StateDoorZone == "0")
                {
                    string question = "Alarm Kurulacak ?";
                    string msg = "Alarm Kuruluyor ✅";
                    // Column 14 equal to "1" changes only the dialog and result texts. Arming and
                    // cancelling both send the same "R0" frame.
                    if (State2 == "1")
                    {
                        question = "Alarm İptal Edilecek ?";
                        msg = "Alarm İptal Edildi ❎";
                    }
                    // When column 10 is "1", the open-zone test below is skipped and the frame is
                    // sent as soon as the user confirms.
                    if (dingdongOn == "1")
                    {
                        if (MessageBox.Show(question, "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                            CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                            // Unlike the setting commands, "R0" has no CR and no payload between
                            // STX and ETX.
                            CommandDevice = CommandDevice + "R0";
                            CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                            SetTimer();

                            // The message appears right after SetTimer returns; this method reads
                            // no reply from the device before showing it.
                            MessageBox.Show(msg, "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        // Otherwise column 11 must equal the literal "04040404" exactly. Any other
                        // text, including an empty cell, blocks the request.
                        if (State1 != "04040404")
                        {
                            MessageBox.Show("Bölgeler Açık Olduğundan Alarm Kurulamaz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else      // Hiç bir bölge açık değil
                        {
                            if (MessageBox.Show(question, "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                                CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                                CommandDevice = CommandDevice + "R0";
                                CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                                SetTimer();

                                MessageBox.Show(msg, "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                else
                {       
                        if (MessageBox.Show("Alarm İptal Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            System.Text.Encoding ascii = System.Text.Encoding.GetEncoding("iso-8859-9");
                            CommandDevice = ascii.GetString(new byte[] { 0x02 }); // STX
                            CommandDevice = CommandDevice + "R0";
                            CommandDevice = CommandDevice + ascii.GetString(new byte[] { 0x03 }); // ETX
                            SetTimer();

                            MessageBox.Show("Alarm İptal Edildi ❎", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }   
                }


            }
        }

        //////// Rapor Menü:
        void comboBox22_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes above 8 show the web browser view and load recipients into comboBox26. Index
            // 9 selects rows whose MailSms is 'False', which the tooltip labels as mail
            // recipients; every higher index selects 'True', labelled as SMS.
            if (comboBox22.SelectedIndex > 8)
            {
                webBrowser1.Visible = true;
                label147.Visible = true;
                dataGridView7.Visible = false;

                string eklenecekString = "";
                if (comboBox22.SelectedIndex == 9) { eklenecekString = "Select * From MailSmsRecipients where MailSms='False' order by AddressName asc"; toolTip1.SetToolTip(this.comboBox26, "Mail Alıcıları"); }
                else { eklenecekString = "Select * From MailSmsRecipients where MailSms='True' order by AddressName asc"; toolTip1.SetToolTip(this.comboBox26, "Sms Alıcıları"); }


                // SqlDataAdapter.Fill opens the closed connection itself and closes it afterwards,
                // so no Open call is needed here.
                SqlConnection connection2 = new SqlConnection(ConnectionStr);
                SqlCommand command2 = new SqlCommand(eklenecekString, connection2);
                SqlDataAdapter adapter2 = new SqlDataAdapter();
                adapter2.SelectCommand = command2;
                DataTable datatable2 = new DataTable();
                adapter2.Fill(datatable2);
                // A "Tümü" row is inserted at position 0 in both the display and value columns.
                // The first combo entry therefore stands for all recipients, and its SelectedValue
                // is the text "Tümü" rather than a value from the table.
                DataRow myrow = datatable2.NewRow();
                myrow["AddressName"] = "Tümü";
                myrow["AddessNo"] = "Tümü";
                datatable2.Rows.InsertAt(myrow, 0);
                comboBox26.DataSource = datatable2;
                comboBox26.DisplayMember = "AddressName";
                comboBox26.ValueMember = "AddessNo";
            }
            else
            {
                webBrowser1.Visible = false;
                label147.Visible = false;
                dataGridView7.Visible = true;
                // Setting DataSource to null empties comboBox26 while the grid view is shown.
                comboBox26.DataSource = null;
                
            }
        }

        //////// Kullanıcı Menü:
        private void comboBox16_SelectedIndexChanged(object sender, EventArgs e)
        {
            // AutorizedValue is read as 18 one-character flags in three groups of six: index 0
            // uses positions 0-5, index 1 positions 6-11 and index 2 positions 12-17. Each group
            // maps in order onto checkBox6, 7, 8, 9, 10 and 15, and any character other than "1"
            // unchecks its box. For index 1, a "1" at position 8 checks checkBox8. Other indexes
            // leave the boxes unchanged.
            if (comboBox16.SelectedIndex == 0)      // cihaz
            {
              
                if (AutorizedValue.Substring(0, 1) == "1") { checkBox6.Checked = true; }
                else { checkBox6.Checked = false; }
                if (AutorizedValue.Substring(1, 1) == "1") { checkBox7.Checked = true; }
                else { checkBox7.Checked = false; }
                if (AutorizedValue.Substring(2, 1) == "1") { checkBox8.Checked = true; }
                else { checkBox8.Checked = false; }
                if (AutorizedValue.Substring(3, 1) == "1") { checkBox9.Checked = true; }
                else { checkBox9.Checked = false; }
                if (AutorizedValue.Substring(4, 1) == "1") { checkBox10.Checked = true; }
                else { checkBox10.Checked = false; }
                if (AutorizedValue.Substring(5, 1) == "1") { checkBox15.Checked = true; }
                else { checkBox15.Checked = false; }
            }
            if (comboBox16.SelectedIndex == 1)      // firma
            {
           
                if (AutorizedValue.Substring(6, 1) == "1") { checkBox6.Checked = true; }
                else { checkBox6.Checked = false; }
                if (AutorizedValue.Substring(7, 1) == "1") { checkBox7.Checked = true; }
                else { checkBox7.Checked = false; }
                if (AutorizedValue.Substring(8, 1) == "1") { checkBox8.Checked = true; }
                else { checkBox8.Checked = false; }
                if (AutorizedValue.Substring(9, 1) == "1") { checkBox9.Checked = true; }
                else { checkBox9.Checked = false; }
                if (AutorizedValue.Substring(10, 1) == "1") { checkBox10.Checked = true; }
                else { checkBox10.Checked = false; }
                if (AutorizedValue.Substring(11, 1) == "1") { checkBox15.Checked = true; }
                else { checkBox15.Checked = false; }
            }
            if (comboBox16.SelectedIndex == 2)      // kullanıcı
            {
        
                if (AutorizedValue.Substring(12, 1) == "1") { checkBox6.Checked = true; }
                else { checkBox6.Checked = false; }
                if (AutorizedValue.Substring(13, 1) == "1") { checkBox7.Checked = true; }
                else { checkBox7.Checked = false; }
                if (AutorizedValue.Substring(14, 1) == "1") { checkBox8.Checked = true; }
                else { checkBox8.Checked = false; }
                if (AutorizedValue.Substring(15, 1) == "1") { checkBox9.Checked = true; }
                else { checkBox9.Checked = false; }
                if (AutorizedValue.Substring(16, 1) == "1") { checkBox10.Checked = true; }
                else { checkBox10.Checked = false; }
                if (AutorizedValue.Substring(17, 1) == "1") { checkBox15.Checked = true; }
                else { checkBox15.Checked = false; }
            }

        }

        //////// Rapor Menü:
        private void comboBox20_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value is copied only while comboBox20 is a drop-down list with items.
            // Convert.ToString turns a null SelectedValue into an empty string.
            if (comboBox20.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                if (comboBox20.Items.Count > 0)
                {
                    textBox61.Text = System.Convert.ToString(comboBox20.SelectedValue);

                }
            }
        }

        /// <summary>
        /// Blanks the text of the listed boxes and labels and resets their colours: label126 and
        /// label127 to gray, label115 and label116 to cyan, and button31 to silver.
        /// </summary>
        private void ClearTH02()
        {
            textBox80.Text = "";
            label116.Text = "";
            label112.Text = "";
            label111.Text = "";
            label115.Text = "";
            textBox68.Text = "";
            textBox69.Text = "";
            textBox67.Text = "";
            textBox66.Text = "";
            textBox65.Text = "";
            textBox64.Text = "";
            textBox70.Text = "";
            textBox71.Text = "";
            label126.Text = "";
            label126.BackColor = Color.Gray;
            label127.Text = "";
            label127.BackColor = Color.Gray;
            label116.BackColor = Color.Cyan;
            label115.BackColor = Color.Cyan;
            button31.BackColor = Color.Silver;
            textBox76.Text = "";
            textBox77.Text = "";
        }
    }

}
