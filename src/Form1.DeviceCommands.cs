/*
 * Turns the settings typed into the form's controls into text commands for the device selected in
 * dataGridView1. Every handler first reads column 5 of the current row and refuses to continue
 * when that cell is "0" or empty. Commands leave by one of two routes. Frames starting "OC=",
 * "MS=" or "MF=" are assembled and assigned to the CommandDevice field, after which SetTimer is
 * called. Records starting "CHPS:", "IPREC:", "MACRC:" or "TPHU:" are written into column 13 of
 * the current row instead. Frame fields are joined by a fixed two-character separator decoded from
 * two ISO-8859-9 bytes, and channel names first pass through LoadTurkChr.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        
        //  Event Handler
        private void button10_Click(object sender, EventArgs e)
        {
            // Convert.ToString turns a null cell value into an empty string, so a missing value
            // counts as not connected just like "0". Any other text in column 5 lets the command
            // be built. The non-short-circuit | evaluates both comparisons, which has no side
            // effect here.
            string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The frame is "OC=" followed by six separator-prefixed fields: channel number,
                // textBox9 text, comboBox4 index, "true"/"false", an empty field, and "0". For
                // example, with text "A", index 2 and the box checked, the fields read 1, A, 2,
                // true, (empty), 0.
                CommandDevice = "OC=";
                // The separator is always byte 195 followed by byte 190, each decoded on its own
                // with the ISO-8859-9 code page and appended in that order. The device side must
                // split on exactly this pair, so it has to stay identical in every frame.
                Encoding encdng = Encoding.GetEncoding("iso-8859-9");
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                // This handler is fixed to channel 1; the three handlers below send 2, 3 and 4
                // from their own sets of controls.
                CommandDevice += (1).ToString();

                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                CommandDevice += textBox9.Text;
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });

                // SelectedIndex is -1 when nothing is chosen, so the field can read "-1".
                CommandDevice += comboBox4.SelectedIndex.ToString();
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                // Convert.ToString(bool) yields "True" or "False", and ToLower makes the field
                // "true" or "false".
                string relayed = Convert.ToString(checkBox2.Checked).ToLower();
                CommandDevice += relayed;
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });

                // Two separators in a row produce an empty field between the flag and the trailing
                // "0", which keeps the field count fixed.
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                CommandDevice += (0).ToString();
                // CommandDevice is complete before SetTimer is called; no step in this branch can
                // return early and leave it half-built.
                SetTimer();
            }
        }

        //  Event Handler
        private void button11_Click(object sender, EventArgs e)
        {
            // Same connection check and frame layout as button10_Click, but for channel 2, using
            // textBox10, comboBox5 and checkBox3.
            string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                CommandDevice = "OC=";
                Encoding encdng = Encoding.GetEncoding("iso-8859-9");
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                // Channel number 2 is the only fixed value that differs from the channel 1 frame.
                CommandDevice += (2).ToString();

                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                CommandDevice += textBox10.Text;
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });

                CommandDevice += comboBox5.SelectedIndex.ToString();
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                string relayed = Convert.ToString(checkBox3.Checked).ToLower();
                CommandDevice += relayed;
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });

                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                CommandDevice += (0).ToString();
                SetTimer();
            }
        }

        //  Event Handler
        private void button13_Click(object sender, EventArgs e)
        {
            // Same check and frame, for channel 3 with textBox11, comboBox6 and checkBox4.
            string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                CommandDevice = "OC=";
                Encoding encdng = Encoding.GetEncoding("iso-8859-9");
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                // Although the handler is named button13, it sends channel 3.
                CommandDevice += (3).ToString();

                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                CommandDevice += textBox11.Text;
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });

                CommandDevice += comboBox6.SelectedIndex.ToString();
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                string relayed = Convert.ToString(checkBox4.Checked).ToLower();
                CommandDevice += relayed;
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });

                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                CommandDevice += (0).ToString();
                SetTimer();
            }
        }

        //  Event Handler
        private void button12_Click(object sender, EventArgs e)
        {
            // Same check and frame, for channel 4 with textBox12, comboBox7 and checkBox5.
            string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                CommandDevice = "OC=";
                Encoding encdng = Encoding.GetEncoding("iso-8859-9");
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                // Although the handler is named button12, it sends channel 4.
                CommandDevice += (4).ToString();

                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                CommandDevice += textBox12.Text;
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });

                CommandDevice += comboBox7.SelectedIndex.ToString();
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                string relayed = Convert.ToString(checkBox5.Checked).ToLower();
                CommandDevice += relayed;
                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });

                CommandDevice += encdng.GetString(new byte[] { 195 });
                CommandDevice += encdng.GetString(new byte[] { 190 });
                CommandDevice += (0).ToString();
                SetTimer();
            }
        }

        //  Event Handler
        private void button6_Click(object sender, EventArgs e)
        {
            string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (state == "0" | state == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // When groupBox19 is shown, the handler writes one or more records into column 13
                // and does not touch CommandDevice or call SetTimer. Otherwise it builds a full
                // "MS=" frame.
                if (groupBox19.Visible)
                {
                    // A section runs only when its group box is LightGreen. The four sections are
                    // checked in order, and each confirmed one overwrites column 13, so the last
                    // confirmed section wins. A validation return in a later section leaves any
                    // earlier write in place. If no box is green, nothing happens.
                    if (groupBox23.BackColor == Color.LightGreen)
                    {
                        // Only the length is checked, so any four characters are accepted, not
                        // just digits.
                        if (textBox71.Text.Length != 4)
                        {
                            MessageBox.Show("4 Haneli Şifre Giriniz !", "Isı Nem Takip Sistemi",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        if (MessageBox.Show("Cihaz Master Şifresi Değiştirilecek ?", "Isı Nem Takip Sistemi",
                         MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                        {
                            // The stored record is "CHPS:" followed directly by the four
                            // characters, with no separator.
                            dataGridView1.CurrentRow.Cells[13].Value = "CHPS:" + textBox71.Text;
                            MessageBox.Show("Cihaz Master Şifresi Değiştirildi ✅", "Isı Nem Takip Sistemi",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Every successful record write in this branch also clears checkBox1.
                            checkBox1.Checked = false;
                        }
                    }
                    if (groupBox22.BackColor == Color.LightGreen)
                    {
                        // The port check below requires exactly 4 digits, so ports under 1000
                        // cannot be entered.
                        bool ipaccept = CheckIPValid(textBox76.Text);
                        if (!ipaccept)
                        {
                            MessageBox.Show("Geçersiz IP Numarası !", "Isı Nem Takip Sistemi",
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // Both tests always run. The text must be exactly 4 characters long and
                        // must also parse as an unsigned 16-bit number.
                        if (textBox77.Text.Length != 4 | !ushort.TryParse(textBox77.Text, out ushort _))
                        {
                            MessageBox.Show("4 Haneli Port Numarası Giriniz !", "Isı Nem Takip Sistemi",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        if (MessageBox.Show("Cihaz IP Kayıt Edilecek ?", "Isı Nem Takip Sistemi",
                         MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                        {
                            string[] ip = textBox76.Text.Split('.');
                            string ipp = ip[0];
                            string ipf = "";
                            while (ipp.Length < 3)
                            {
                                ipp = "0" + ipp;
                            }
                            ipf = ipp;

                            ipp = ip[1];
                            while (ipp.Length < 3)
                            {
                                ipp = "0" + ipp;
                            }
                            ipf += ipp;

                            ipp = ip[2];
                            while (ipp.Length < 3)
                            {
                                ipp = "0" + ipp;
                            }
                            ipf += ipp;
                            ipp = ip[3];
                            while (ipp.Length < 3)
                            {
                                ipp = "0" + ipp;
                            }
                            ipf += ipp;

                            // The port is written as uppercase hexadecimal left-padded to 4
                            // digits. For example, 8080 becomes "1F90" and 1000 becomes "03E8".
                            // Since at most 9999 can pass the 4-digit check, the hex never exceeds
                            // 4 characters and the loop ends.
                            int port = Convert.ToUInt16(textBox77.Text);
                            string porta = port.ToString("X");
                            while (porta.Length != 4)
                            {
                                porta = "0" + porta;
                            }

                            // Character code 3 separates the prefix, the 12-digit address and the
                            // 4-digit hex port; this record does not use the two-byte separator.
                            dataGridView1.CurrentRow.Cells[13].Value = "IPREC:" + (char)3 + ipf + (char)3 + porta;

                            MessageBox.Show("Cihaz IP Değiştirildi ✅", "Isı Nem Takip Sistemi",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            checkBox1.Checked = false;
                        }
                    }
                    if (groupBox21.BackColor == Color.LightGreen)
                    {
                        // The text must split on ':' into exactly six parts; anything else is
                        // refused before any part is converted.
                        string[] macadd = textBox70.Text.Split(':');
                        if (macadd.Length != 6)
                        {
                            MessageBox.Show("MAC Adresi Doğru Değil !", "Isı Nem Takip Sistemi",
                          MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        string macf = "";
                        for (int i = 0; i < macadd.Length; i++)
                        {
                            try
                            {
                                // Each part is read as hexadecimal and written back in decimal
                                // followed by "*". Text that is not valid hex throws and is caught
                                // below. For example, 00:1A:2B:3C:4D:5E builds
                                // "0*26*43*60*77*94*".
                                macf += Convert.ToInt32(macadd[i], 16).ToString() + "*";
                                string zn = Convert.ToString(macadd[i]);
                                // The length test runs after the conversion, so a part like "A"
                                // converts without error but is then refused. Every part must be
                                // exactly two characters.
                                if (zn.Length != 2)
                                {
                                    MessageBox.Show("MAC Adresi Doğru Değil !", "Isı Nem Takip Sistemi",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            catch
                            {
                                MessageBox.Show("MAC Adresi Doğru Değil !", "Isı Nem Takip Sistemi",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        if (MessageBox.Show("MAC Adresi Değiştirilecek ?", "Isı Nem Takip Sistemi",
                         MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                        {
                            // The decimal list keeps its trailing "*" and follows a
                            // character-code-3 separator.
                            dataGridView1.CurrentRow.Cells[13].Value = "MACRC:" + (char)3 + macf;
                            MessageBox.Show("MAC Adres Değiştirildi ✅", "Isı Nem Takip Sistemi",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            checkBox1.Checked = false;
                        }
                    }
                    if (groupBox20.BackColor == Color.LightGreen)
                    {
                        // ds starts as 8 spaces (the temperature slot) plus "FFFF" (the humidity
                        // slot), 12 characters in all. A blank temperature pair leaves the spaces,
                        // and a blank humidity pair leaves the "FFFF".
                        string ds = "        FFFF";
                        double lowLimit;
                        double highLimit;
                        if (textBox67.Text != "" | textBox66.Text != "")
                        {
                            try
                            {
                                lowLimit = Convert.ToDouble(textBox67.Text);
                            }
                            catch
                            {
                                System.Windows.Forms.MessageBox.Show("Yanlış Isı Değeri !", "Isı Nem Takip Sistemi",
                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox67.Select();
                                return;
                            }

                            // The text is normalized to 5 characters with one decimal after a
                            // comma, and the comma is removed later. "21" becomes "21,0" and then
                            // "021,0". "21," becomes "21,0" and then "021,0". "21,5" becomes
                            // "021,5". Text already longer than 5, such as "125,55", is refused.
                            string limitText = textBox67.Text;
                            string[] limitParts = limitText.Split(',');
                            if (limitParts.Length > 1)
                            {
                                if (limitParts[1] == "")
                                {
                                    limitText += "0";
                                }
                            }
                            else
                            {
                                limitText += ",0";
                            }
                            while (limitText.Length != 5)
                            {
                                if (limitText.Length > 5)
                                {
                                    System.Windows.Forms.MessageBox.Show("Yanlış Isı Değeri !", "Isı Nem Takip Sistemi",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    textBox67.Select();
                                    return;
                                }
                                // For negative values the zero goes after the minus sign: "-5"
                                // becomes "-5,0" and then "-05,0", which ends up as "-050".
                                if (limitText.Substring(0, 1) == "-")
                                {
                                    limitText = limitText.Substring(1, limitText.Length - 1);
                                    limitText = "-0" + limitText;
                                }
                                else
                                {
                                    limitText = "0" + limitText;
                                }
                            }

                            // Assignment rather than append drops the 8-space placeholder, so ds
                            // holds the 4-character low value, for example "0210".
                            ds = limitText.Replace(",", "");

                            try
                            {
                                highLimit = Convert.ToDouble(textBox66.Text);
                            }
                            catch
                            {
                                System.Windows.Forms.MessageBox.Show("Yanlış Isı Değeri !", "Isı Nem Takip Sistemi",
                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox66.Select();
                                return;
                            }

                            limitText = textBox66.Text;
                            limitParts = limitText.Split(',');
                            if (limitParts.Length > 1)
                            {
                                if (limitParts[1] == "")
                                {
                                    limitText += "0";
                                }
                            }
                            else
                            {
                                limitText += ",0";
                            }
                            while (limitText.Length != 5)
                            {
                                if (limitText.Length > 5)
                                {
                                    System.Windows.Forms.MessageBox.Show("Yanlış Isı Değeri !", "Isı Nem Takip Sistemi",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    textBox66.Select();
                                    return;
                                }
                                if (limitText.Substring(0, 1) == "-")
                                {
                                    limitText = limitText.Substring(1, limitText.Length - 1);
                                    limitText = "-0" + limitText;
                                }
                                else
                                {
                                    limitText = "0" + limitText;
                                }
                            }

                            // ds now holds low (4 characters), high (4 characters) and the "FFFF"
                            // humidity slot. For example, 21 and 30,5 give "02100305FFFF".
                            ds += limitText.Replace(",", "") + "FFFF";

                            // The order and the -40 to 125 range are checked only after ds is
                            // built; any refusal returns before column 13 is written, so the built
                            // text is discarded.
                            if (lowLimit >= highLimit)
                            {
                                System.Windows.Forms.MessageBox.Show("Yanlış Isı Değeri !", "Isı Nem Takip Sistemi",
                                 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox67.Select();
                                return;
                            }

                            if (lowLimit < -40)
                            {
                                System.Windows.Forms.MessageBox.Show("Isı Değeri -40 ºC Altında Olamaz !", "Isı Nem Takip Sistemi",
                                 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox67.Select();
                                return;
                            }
                            if (highLimit < -40)
                            {
                                System.Windows.Forms.MessageBox.Show("Isı Değeri -40 ºC Altında Olamaz !", "Isı Nem Takip Sistemi",
                                 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox66.Select();
                                return;
                            }

                            if (lowLimit > 125)
                            {
                                System.Windows.Forms.MessageBox.Show("Isı Değeri 125 ºC Üstünde Olamaz !", "Isı Nem Takip Sistemi",
                                 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox67.Select();
                                return;
                            }
                            if (highLimit > 125)
                            {
                                System.Windows.Forms.MessageBox.Show("Isı Değeri 125 ºC Üstünde Olamaz !", "Isı Nem Takip Sistemi",
                                 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox66.Select();
                                return;
                            }
                        }
                        // As with temperature, one filled humidity box requires the other; a blank
                        // one fails to parse.
                        if (textBox65.Text != "" | textBox64.Text != "")
                        {
                            try
                            {
                                lowLimit = Convert.ToDouble(textBox65.Text);
                            }
                            catch
                            {
                                System.Windows.Forms.MessageBox.Show("Yanlış Nem Değeri !", "Isı Nem Takip Sistemi",
                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox65.Select();
                                return;
                            }

                            string lowHum = textBox65.Text;
                            // Only one leading zero is added: "5" becomes "05". A value that is
                            // still not 2 characters, such as "100", is refused below.
                            if (lowHum.Length != 2)
                            {
                                lowHum = "0" + lowHum;
                            }

                            try
                            {
                                highLimit = Convert.ToDouble(textBox64.Text);
                            }
                            catch
                            {
                                System.Windows.Forms.MessageBox.Show("Yanlış Nem Değeri !", "Isı Nem Takip Sistemi",
                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox64.Select();
                                return;
                            }

                            string highHum = textBox64.Text;
                            if (highHum.Length != 2)
                            {
                                highHum = "0" + highHum;
                            }

                            // Humidity low must be strictly below high, and each must fit its
                            // 2 characters.
                            if (lowLimit >= highLimit | lowHum.Length != 2 | highHum.Length != 2)
                            {
                                System.Windows.Forms.MessageBox.Show("Yanlış Nem Değeri !", "Isı Nem Takip Sistemi",
                                 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox64.Select();
                                return;
                            }

                            // The "FFFF" slot is replaced by the two 2-character values. For
                            // example, 40 and 60 turn "02100305FFFF" into "021003054060", and with
                            // blank temperatures the result is 8 spaces followed by "4060".
                            ds = ds.Replace("FFFF", lowHum + highHum);
                        }

                        // This one-decimal check runs after everything above and also when the
                        // temperature boxes are blank. "2,55" pads to "02,55" and passes the
                        // length loop, but it is refused here before anything is stored.
                        string[] limitParts2 = textBox67.Text.Split(',');
                        if (limitParts2.Length > 1)
                        {
                            if (limitParts2[1].Length > 1)
                            {
                                System.Windows.Forms.MessageBox.Show("Yanlış Isı Değeri !", "Isı Nem Takip Sistemi",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox67.Select();
                                return;
                            }
                        }

                        limitParts2 = textBox66.Text.Split(',');
                        if (limitParts2.Length > 1)
                        {
                            if (limitParts2[1].Length > 1)
                            {
                                System.Windows.Forms.MessageBox.Show("Yanlış Isı Değeri !", "Isı Nem Takip Sistemi",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                textBox66.Select();
                                return;
                            }
                        }

                        if (MessageBox.Show("Isı ve Nem Ayarları Değiştirilecek ?", "Isı Nem Takip Sistemi",
                      MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                        {
                            // The record is "TPHU:" followed directly by the 12-character ds.
                            dataGridView1.CurrentRow.Cells[13].Value = "TPHU:" + ds;
                            MessageBox.Show("Isı ve Nem Ayarları Değiştirildi ✅", "Isı Nem Takip Sistemi",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            checkBox1.Checked = false;
                        }
                    }
                }
                else
                {
                    double val1;
                    double val2;
                    // The frame is built in a local string and copied to CommandDevice only at the
                    // end, so every early return below leaves CommandDevice unchanged.
                    string CommandDevicc = "MS=";

                    Encoding encdng = Encoding.GetEncoding("iso-8859-9");
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    // The first field after "MS=" is always "0".
                    CommandDevicc += (0).ToString();

                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    // The pair is included only when textBox1 has non-blank text. textBox2 must
                    // then parse too, because an empty string throws.
                    if (textBox1.Text.Trim() != "")
                    {
                        try { val1 = Convert.ToDouble(textBox1.Text); } catch { MessageBox.Show("Geçersiz Isı Değeri !", "Isı Nem Takip Sistemi",
       MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                        try { val2 = Convert.ToDouble(textBox2.Text); } catch { MessageBox.Show("Geçersiz Isı Değeri !", "Isı Nem Takip Sistemi",
       MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                        // When val1 is 0 or more, val1 must be below val2. When both are negative,
                        // the same holds. When val1 is negative and val2 is not, val1 is already
                        // below val2. So every accepted pair is strictly increasing, for example
                        // -10 and 5.
                        if (val1 >= 0)
                        {
                            if (val1 >= val2)
                            {
                                MessageBox.Show("Geçersiz Isı Değeri !", "Isı Nem Takip Sistemi",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            if (val1 > 125 | val2 > 125)
                            {
                                MessageBox.Show("Geçersiz Isı Değeri !", "Isı Nem Takip Sistemi",
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        else
                        {
                            if (val2 < 0)
                            {
                                if (val1 >= val2)
                                {
                                    MessageBox.Show("Geçersiz Isı Değeri !", "Isı Nem Takip Sistemi",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                        }
                        if (val1 > 125 | val2 > 125)
                        {
                            MessageBox.Show("Geçersiz Isı Değeri !", "Isı Nem Takip Sistemi",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // Both temperatures must lie between -40 and 125 inclusive. For instance,
                        // -40 passes and -40,5 fails.
                        if (val1 < -40 | val2 < -40)
                        {
                            MessageBox.Show("Geçersiz Isı Değeri !", "Isı Nem Takip Sistemi",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // Unlike the TPHU record, the text is appended exactly as typed, with no
                        // padding or comma removal.
                        CommandDevicc += textBox1.Text;
                        CommandDevicc += encdng.GetString(new byte[] { 195 });
                        CommandDevicc += encdng.GetString(new byte[] { 190 });
                        CommandDevicc += textBox2.Text;
                        CommandDevicc += encdng.GetString(new byte[] { 195 });
                        CommandDevicc += encdng.GetString(new byte[] { 190 });
                    }
                    else
                    {
                        // A blank temperature pair still adds two separators, i.e. two empty
                        // fields, so the positions of the later fields do not shift.
                        CommandDevicc += encdng.GetString(new byte[] { 195 });
                        CommandDevicc += encdng.GetString(new byte[] { 190 });
                        CommandDevicc += encdng.GetString(new byte[] { 195 });
                        CommandDevicc += encdng.GetString(new byte[] { 190 });
                    }
                    // Humidity is included only when textBox4 has non-blank text, and the low
                    // value must be strictly below the high one. Only the order is checked here.
                    if (textBox4.Text.Trim() != "")
                    {
                        try { val1 = Convert.ToDouble(textBox4.Text); } catch { MessageBox.Show("Geçersiz Nem Değeri !", "Isı Nem Takip Sistemi",
       MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                        try { val2 = Convert.ToDouble(textBox3.Text); } catch { MessageBox.Show("Geçersiz Nem Değeri !", "Isı Nem Takip Sistemi",
       MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                        if (val1 >= val2)
                        {
                            MessageBox.Show("Geçersiz Nem Değeri !", "Isı Nem Takip Sistemi",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        CommandDevicc += textBox4.Text;
                        CommandDevicc += encdng.GetString(new byte[] { 195 });
                        CommandDevicc += encdng.GetString(new byte[] { 190 });
                        CommandDevicc += textBox3.Text;
                        CommandDevicc += encdng.GetString(new byte[] { 195 });
                        CommandDevicc += encdng.GetString(new byte[] { 190 });
                    }
                    else
                    {
                        // The same two empty fields stand in for a blank humidity pair.
                        CommandDevicc += encdng.GetString(new byte[] { 195 });
                        CommandDevicc += encdng.GetString(new byte[] { 190 });
                        CommandDevicc += encdng.GetString(new byte[] { 195 });
                        CommandDevicc += encdng.GetString(new byte[] { 190 });
                    }
                    // SelectedIndex values are sent as-is, so an empty selection sends "-1".
                    CommandDevicc += comboBox2.SelectedIndex.ToString();
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += comboBox3.SelectedIndex.ToString();
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    // All six names (four outputs, two inputs) must be non-blank. These checks run
                    // after some fields have been appended, which is harmless because the frame is
                    // still local.
                    if (textBox5.Text.Trim() == "")
                    {
                        MessageBox.Show("Kanal Çıkış İsmi Giriniz !", "Isı Nem Takip Sistemi",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox5.Select();
                        return;
                    }
                    if (textBox6.Text.Trim() == "")
                    {
                        MessageBox.Show("Kanal Çıkış İsmi Giriniz !", "Isı Nem Takip Sistemi",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox6.Select();
                        return;
                    }
                    if (textBox7.Text.Trim() == "")
                    {
                        MessageBox.Show("Kanal Çıkış İsmi Giriniz !", "Isı Nem Takip Sistemi",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox7.Select();
                        return;
                    }
                    if (textBox8.Text.Trim() == "")
                    {
                        MessageBox.Show("Kanal Çıkış İsmi Giriniz !", "Isı Nem Takip Sistemi",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox8.Select();
                        return;
                    }
                    if (textBox13.Text.Trim() == "")
                    {
                        MessageBox.Show("Kanal Giriş İsmi Giriniz !", "Isı Nem Takip Sistemi",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox13.Select();
                        return;
                    }
                    if (textBox14.Text.Trim() == "")
                    {
                        MessageBox.Show("Kanal Giriş İsmi Giriniz !", "Isı Nem Takip Sistemi",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBox14.Select();
                        return;
                    }

                    // Each name is rewritten by LoadTurkChr before being appended, so a name can
                    // come out longer than the typed text.
                    CommandDevicc += LoadTurkChr(textBox5.Text);
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += LoadTurkChr(textBox6.Text);
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += LoadTurkChr(textBox7.Text);
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += LoadTurkChr(textBox8.Text);
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += LoadTurkChr(textBox13.Text);
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += LoadTurkChr(textBox14.Text);
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += comboBox9.SelectedIndex.ToString();
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += comboBox8.SelectedIndex.ToString();
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    
                    // These two indexes are sent one-based: index 0 becomes "1", and an empty
                    // selection (-1) becomes "0".
                    CommandDevicc += (comboBox10.SelectedIndex + 1).ToString();
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += (comboBox12.SelectedIndex + 1).ToString();
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });

                    CommandDevicc += comboBox11.SelectedIndex.ToString();
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });

                    CommandDevicc += comboBox13.SelectedIndex.ToString();
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });

                    // An empty field followed by "0" ends the frame, the same tail used by the OC=
                    // and MF= frames.
                    CommandDevicc += encdng.GetString(new byte[] { 195 });
                    CommandDevicc += encdng.GetString(new byte[] { 190 });
                    CommandDevicc += (0).ToString();
                    // Only a fully validated frame reaches this point.
                    CommandDevice = CommandDevicc;
                    SetTimer();
                }
            }
        }

        /// <summary>
        /// Replaces each character whose code matches one of the twelve listed values with a pair
        /// of characters. Each pair is decoded byte by byte with ISO-8859-9, and every other
        /// character is copied unchanged. Output length is the input length plus one for each
        /// matched character; a text with none of the listed codes comes back unchanged.
        /// </summary>
        private static string LoadTurkChr(string trk)
        {
            Encoding encdng = Encoding.GetEncoding("iso-8859-9");
            // Because the result starts as null, an empty input returns null rather than an empty
            // string. The callers in this file check for blank names first, so they never pass
            // one.
            string RetStr = null;
            for (int i = 0; i < trk.Length; i++)
            {
                char c = trk[i];
                // Each character is compared against the twelve codes in turn, and only the first
                // match applies. Upper- and lowercase forms have separate entries with separate
                // byte pairs.
                if (c == 351) { RetStr += encdng.GetString(new byte[] { 197 }); RetStr += encdng.GetString(new byte[] { 159 }); }
                else if (c == 305) { RetStr += encdng.GetString(new byte[] { 196 }); RetStr += encdng.GetString(new byte[] { 177 }); }
                else if (c == 231) { RetStr += encdng.GetString(new byte[] { 195 }); RetStr += encdng.GetString(new byte[] { 167 }); }
                else if (c == 246) { RetStr += encdng.GetString(new byte[] { 195 }); RetStr += encdng.GetString(new byte[] { 182 }); }
                else if (c == 252) { RetStr += encdng.GetString(new byte[] { 195 }); RetStr += encdng.GetString(new byte[] { 188 }); }
                else if (c == 287) { RetStr += encdng.GetString(new byte[] { 196 }); RetStr += encdng.GetString(new byte[] { 159 }); }
                else if (c == 304) { RetStr += encdng.GetString(new byte[] { 196 }); RetStr += encdng.GetString(new byte[] { 176 }); }
                else if (c == 199) { RetStr += encdng.GetString(new byte[] { 195 }); RetStr += encdng.GetString(new byte[] { 135 }); }
                else if (c == 350) { RetStr += encdng.GetString(new byte[] { 197 }); RetStr += encdng.GetString(new byte[] { 158 }); }
                else if (c == 214) { RetStr += encdng.GetString(new byte[] { 195 }); RetStr += encdng.GetString(new byte[] { 150 }); }
                else if (c == 220) { RetStr += encdng.GetString(new byte[] { 195 }); RetStr += encdng.GetString(new byte[] { 156 }); }
                else if (c == 286) { RetStr += encdng.GetString(new byte[] { 196 }); RetStr += encdng.GetString(new byte[] { 158 }); }
                else RetStr += c.ToString();
            }
            // The result is a string of chars, each standing for one byte, to be placed directly
            // into the device frame.
            return RetStr;
        }

        //  Event Handler
        private void button17_Click(object sender, EventArgs e)
        {
            // With no rows in dataGridView3 the handler does nothing and shows no message, not
            // even the connection check.
            if (dataGridView3.Rows.Count > 0)
            {
                string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
                if (state == "0" | state == "")
                {
                    MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi",
              MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (MessageBox.Show("Cihazdaki Tüm Kayıtlar Silinecek ?", "Isı Nem Takip Sistemi",
                    MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                    {
                        // The local display (label55 and all rows of dataGridView3) is cleared as
                        // soon as the user confirms, before the command is handed to SetTimer.
                        label55.Text = "";
                        label55.BackColor = Color.Gainsboro;
                        dataGridView3.Rows.Clear();
                        // The frame is "MF=" followed by an empty field and "0", the shortest
                        // frame in this file.
                        CommandDevice = "MF=";
                        Encoding encdng = Encoding.GetEncoding("iso-8859-9");
                        CommandDevice += encdng.GetString(new byte[] { 195 });
                        CommandDevice += encdng.GetString(new byte[] { 190 });
                        CommandDevice += encdng.GetString(new byte[] { 195 });
                        CommandDevice += encdng.GetString(new byte[] { 190 });
                        CommandDevice += (0).ToString();
                        SetTimer();
                    }
                }
            }
        }
    }
}
