/*
 * Builds configuration commands for the device selected in dataGridView1, with one click handler
 * per setting. Each handler first refuses to act when column 5 of the grid's current row is "0" or
 * empty. It then checks its input fields and asks for OK/Cancel confirmation; label49_Click is the
 * one handler that skips this prompt. It then overwrites the shared CommandDevice string with a
 * complete frame and calls SetTimer. Every frame has the same layout: "GS=", separator, "0",
 * separator, a one-letter index, separator, each payload field followed by a separator, one more
 * separator and a final "0". The separator is the pair of characters that bytes 195 and 190 decode
 * to under ISO-8859-9. IsValidEmail serves the three e-mail handlers, and timer5_Tick switches its
 * own timer off and clears ConnectFinish.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;
using System.Drawing.Drawing2D;
using AxWMPLib;
using System.Text;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Data.SqlTypes;
using System.Data;
using System.Net.Mail;

namespace deneme
{
    public partial class Form1 : Form
    {
        private string Port;
        /// <summary>
        /// Set back to false by timer5_Tick each time timer5 fires.
        /// </summary>
        private bool ConnectFinish;

        /// <summary>
        /// The handlers read only the current row, column 5, of this grid. A value of "0" or an
        /// empty cell means the selected device is treated as not connected, and no command is
        /// built.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        /// <summary>
        /// Holds the MAC text for label34_Click. It must be six colon-separated two-digit hex
        /// groups, and it is sent exactly as typed.
        /// </summary>
        private System.Windows.Forms.TextBox textBox19;
        /// <summary>
        /// Holds the UTC offset for label35_Click. It must be six characters long and start with
        /// '+' or '-'.
        /// </summary>
        private System.Windows.Forms.TextBox textBox20;
        /// <summary>
        /// Holds the date and time for label35_Click, read at fixed positions: day 0-1, month 3-4,
        /// year 6-9, hour 11-12, minute 14-15, second 17-18.
        /// </summary>
        private System.Windows.Forms.TextBox textBox21;
        private System.Windows.Forms.TextBox textBox22;
        /// <summary>
        /// Only the selected position of this list is sent by label38_Click, not its text.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox15;
        private System.Windows.Forms.TextBox textBox27;
        private System.Windows.Forms.TextBox textBox26;
        private System.Windows.Forms.TextBox textBox23;
        private System.Windows.Forms.TextBox textBox24;
        private System.Windows.Forms.TextBox textBox31;
        private System.Windows.Forms.TextBox textBox30;
        private System.Windows.Forms.TextBox textBox29;
        /// <summary>
        /// These four check boxes, in the order 11, 12, 13, 14, become the four "true"/"false"
        /// fields of the frame that label44_Click builds.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox14;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.CheckBox checkBox11;
        public TextBox textBox25;
        private Label label54;
        /// <summary>
        /// One-shot use: the tick handler disables the timer before doing anything else, so each
        /// enabling yields a single tick.
        /// </summary>
        private System.Windows.Forms.Timer timer5;
        private System.Windows.Forms.TextBox textBox28;

        /// <summary>
        /// Sends the MAC address typed in textBox19 under index "c", after checking its format.
        /// </summary>
        private void label34_Click(object sender, EventArgs e)
        {
            // Convert.ToString turns a null cell value into an empty string, so a blank cell is
            // rejected just like "0". The same guard opens every handler below.
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // For example, "AA:BB:CC:DD:EE:FF" splits into six parts and passes. "AA:BB:CC" gives
            // three parts and is rejected here.
            string[] words = textBox19.Text.Split(':');
            if (words.Length != 6)
            {
                MessageBox.Show("MAC Adresi Doğru Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Each group must parse as hexadecimal and be exactly two characters long. For
            // example, "A" parses but fails the length check, while "GG" throws and lands in the
            // catch. Both failures show the same message, and lower-case hex is accepted.
            for (int Loop = 0; Loop < words.Length; Loop++)
            {
                try
                {
                    int Temp = Convert.ToInt32(words[Loop], 16);
                    string MAC = Convert.ToString(words[Loop]);
                    if (MAC.Length != 2)
                    {
                        MessageBox.Show("MAC Adresi Doğru Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("MAC Adresi Doğru Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            if (MessageBox.Show("MAC Adresi Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Frame layout for this command: "GS=", separator, "0", separator, "c", separator,
                // MAC text, separator, separator, "0". Appending the int 0 adds the character "0".
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "c";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += textBox19.Text;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends a date, time and UTC offset under index "d". The entered text is rebuilt into a
        /// fixed "dd-MM-yyyy HH:mm:ss" form.
        /// </summary>
        private void label35_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            DateTime NewDate;
            string UTC;
            try
            {
                // The positions assume a layout like "dd.MM.yyyy HH:mm:ss", but the separator
                // characters at positions 2, 5, 10, 13 and 16 are never checked. Text shorter than
                // 19 characters makes Substring throw. An impossible value such as month 13 makes
                // the DateTime constructor throw. Both are caught below as "time not correct".
                int iyear = Convert.ToInt32(textBox21.Text.Substring(6, 4),10);
                int imonth = Convert.ToInt32(textBox21.Text.Substring(3, 2),10);
                int iday = Convert.ToInt32(textBox21.Text.Substring(0, 2),10);
                int ihour = Convert.ToInt32(textBox21.Text.Substring(11, 2), 10);
                int imin = Convert.ToInt32(textBox21.Text.Substring(14, 2), 10);
                int isec = Convert.ToInt32(textBox21.Text.Substring(17, 2), 10);
                NewDate = new DateTime(iyear, imonth, iday, ihour, imin, isec);

                UTC = textBox20.Text;
                // Only the length and the leading sign are checked. For example, "+03:00" passes,
                // and so would any other six characters that start with '+' or '-'.
                if (UTC.Length != 6)
                {
                    MessageBox.Show("Utc Doğru Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                if (UTC.Substring(0, 1) == "+" || UTC.Substring(0, 1) == "-")
                {

                }
                else
                {
                    MessageBox.Show("Utc Doğru Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Zaman Doğru Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show("Zaman Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "d";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                // Day and month are left-padded to two digits; for example, day 5 becomes "05".
                // The year is appended as its plain number. The separators always become '-',
                // whatever the user typed.
                string NewT = Convert.ToString(NewDate.Day);
                if (NewT.Length < 2)
                {
                    NewT = "0" + NewT;
                }
                CommandDevice += NewT + "-";

                NewT = Convert.ToString(NewDate.Month);
                if (NewT.Length < 2)
                {
                    NewT = "0" + NewT;
                }
                NewT += "-";

                CommandDevice += NewT;
                NewT = Convert.ToString(NewDate.Year);
                CommandDevice += NewT;

                CommandDevice += " ";
                // The time is always sent in the 24-hour form, such as "14:07:09", whatever the
                // machine's regional settings.
                NewT = NewDate.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                CommandDevice += NewT;

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                // The UTC text goes out unchanged as its own field, after the date-time field.
                CommandDevice += UTC;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends the position selected in comboBox15 under index "p".
        /// </summary>
        private void label38_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show("Zaman Sunucusu Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "p";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                // SelectedIndex is -1 when nothing is selected, so "-1" would be sent in that
                // case.
                CommandDevice += comboBox15.SelectedIndex.ToString();
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Runs once per enabling of timer5. It disables the timer first, then clears
        /// ConnectFinish.
        /// </summary>
        private void timer5_Tick(object sender, EventArgs e)
        {
            timer5.Enabled = false;
            ConnectFinish = false;
        }

        /// <summary>
        /// Sends the value of AutorizedValue under index "e". This handler checks no input of its
        /// own beyond the connection guard.
        /// </summary>
        private void label39_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show("Yetkiler Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
              
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "e";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += AutorizedValue;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends the SMTP server name and port under index "f", as two payload fields.
        /// </summary>
        private void label40_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The check uses a trimmed copy of the text: empty text is refused, and fewer than
            // five characters counts as incomplete. Either failure puts focus back in the box.
            string smtp = textBox24.Text.Trim();
            if (smtp == "")
            {
                MessageBox.Show("SMTP Adı Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox24.Select();
                return;
            }
            else
            {
                if(smtp.Length < 5) {
                    MessageBox.Show("SMTP Adı Eksik !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBox24.Select();
                    return;
                }
            }

            int port_number;
            // Only text that is not an integer, or the value zero, is refused here. Any other int
            // that TryParse accepts passes.
            if (int.TryParse(textBox23.Text, out port_number))
            {
                if (port_number == 0) {
                    MessageBox.Show("Geçersiz SMTP Port Numarası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBox23.Select();
                    return;
                }
            }
            else
            {
                MessageBox.Show("Geçersiz SMTP Port Numarası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox23.Select();
                return;
            }

            if (MessageBox.Show("SMTP ve Port Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "f";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                // The raw box texts are sent, not the trimmed copy or the parsed number, so
                // surrounding spaces travel with them.
                CommandDevice += textBox24.Text;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += textBox23.Text;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Accepts only a bare address. The trimmed text must not end with '.', and MailAddress
        /// must parse it to an Address equal to that trimmed text. A display-name form such as
        /// "Name &lt;addr&gt;" parses, but its Address differs from the whole text, so it returns
        /// false. Any exception from the constructor also yields false.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            string trimmedEmail = email.Trim();

            if (trimmedEmail.EndsWith("."))
            {
                return false;
            }
            try
            {
                // The untrimmed string is parsed; the comparison below is against the trimmed one.
                MailAddress addr = new MailAddress(email);
                return addr.Address == trimmedEmail;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the address in textBox25 under index "g", as two fields: its Base64 form, then the
        /// plain text.
        /// </summary>
        private void label41_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            bool r = IsValidEmail(textBox25.Text);
            if(!r)
            {
                MessageBox.Show("Geçersiz E-Posta Adresi !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox25.Select();
                return;
            }

            if (MessageBox.Show("E-Posta Adresi Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "g";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                // The text is encoded as UTF-8 before Base64. For example, three input bytes
                // become four Base64 characters, with '=' padding when the byte count is not a
                // multiple of three.
                byte[] base64draw = System.Text.Encoding.UTF8.GetBytes(textBox25.Text);
                string base64result = Convert.ToBase64String(base64draw);
                CommandDevice += base64result;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += textBox25.Text;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

       
        /// <summary>
        /// Same frame as label41_Click but with index "h", taking its address from textBox22.
        /// </summary>
        private void label37_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            bool r = IsValidEmail(textBox22.Text);
            if (!r)
            {
                MessageBox.Show("Geçersiz E-Posta Adresi !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox22.Select();
                return;
            }
            if (MessageBox.Show("E-Posta Adresi Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "h";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                byte[] base64draw = System.Text.Encoding.UTF8.GetBytes(textBox22.Text);
                string base64result = Convert.ToBase64String(base64draw);
                CommandDevice += base64result;

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += textBox22.Text;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends an e-mail subject under index "i", after passing it through LoadTurkChr.
        /// </summary>
        private void label42_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Only the trimmed copy is tested for emptiness. The untrimmed text is what gets
            // passed on below.
            string text = textBox26.Text.Trim();
            if (text == "")
            {
                MessageBox.Show("E-Posta Başlığı Giriniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox26.Select();
                return;
            }
            if (MessageBox.Show("E-Posta Başlığı Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "i";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += LoadTurkChr(textBox26.Text);
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends the recipient text from textBox27 under index "j".
        /// </summary>
        private void label43_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // IsValidEmail must accept the whole box content, so the box has to hold a single bare
            // address to get past this check.
            bool r = IsValidEmail(textBox27.Text);
            if (!r)
            {
                MessageBox.Show("Geçersiz E-Posta Adresi !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox27.Select();
                return;
            }
            if (MessageBox.Show("E-Posta Alıcıları Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "j";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                CommandDevice += textBox27.Text;

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends the four check box states under index "k". Each state is a field followed by a
        /// separator, then comes the usual closing separator and "0".
        /// </summary>
        private void label44_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show("Olay E-Postalari Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "k";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                // Convert.ToString(bool) gives "True" or "False", and ToLower makes them "true" or
                // "false". Neither word contains the letter I, so Turkish casing rules leave the
                // result the same.
                string adres = Convert.ToString(checkBox11.Checked).ToLower();
                CommandDevice += adres;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                adres = Convert.ToString(checkBox12.Checked).ToLower();
                CommandDevice += adres;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                adres = Convert.ToString(checkBox13.Checked).ToLower();
                CommandDevice += adres;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                adres = Convert.ToString(checkBox14.Checked).ToLower();
                CommandDevice += adres;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends textBox28 unchanged under index "l". Only the connection guard and the
        /// confirmation apply.
        /// </summary>
        private void label45_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show("Sms Adresi Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "l";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                CommandDevice += textBox28.Text;

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends textBox29 unchanged under index "m", with no check on its content.
        /// </summary>
        private void label46_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show("Sms Adı Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "m";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                CommandDevice += textBox29.Text;

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends textBox30 unchanged under index "n", with no check on its content.
        /// </summary>
        private void label47_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show("Sms Şifresi Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "n";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                CommandDevice += textBox30.Text;

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends textBox31 unchanged under index "o", with no check on its content.
        /// </summary>
        private void label48_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show("Sms Alıcıları Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CommandDevice = "GS=";
                Encoding touni = Encoding.GetEncoding("iso-8859-9");

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += "o";//index
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

                CommandDevice += textBox31.Text;

                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
                CommandDevice += 0;

                SetTimer();
            }
        }

        /// <summary>
        /// Sends label54's text under index "s". Unlike every other handler here, it builds the
        /// frame and calls SetTimer straight after the connection guard, with no confirmation
        /// prompt.
        /// </summary>
        private void label49_Click(object sender, EventArgs e)
        {
            string Key = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if (Key == "0" | Key == "")
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            CommandDevice = "GS=";
            Encoding touni = Encoding.GetEncoding("iso-8859-9");

            CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
            CommandDevice += 0;
            CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
            CommandDevice += "s";//index
            CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });

            CommandDevice += label54.Text;

            CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
            CommandDevice += touni.GetString(new byte[] { 195 }) + touni.GetString(new byte[] { 190 });
            CommandDevice += 0;

            SetTimer();
        }
    }
}
