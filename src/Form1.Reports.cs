/*
 * Builds reports, charts and device commands for the main form. A report click queries
 * TempHumEvent, or SentMailSms for mail logs, for the device selected in dataGridView6. Event rows
 * go into dataGridView7 and mail records become HTML in webBrowser1. Other handlers mail that
 * output or draw the selected grid rows as a bar chart laid over the grid. The rest act on the
 * current row of dataGridView1, writing a command text into its cell 13, or building a
 * control-character command into CommandDevice before calling SetTimer. The mail table and the
 * chart read grid columns by index (1 and 2 for readings, 5 for the date), so those indexes must
 * change together with the mapping in the report handler.
 */
using System;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the report for the selected device. The index of comboBox22 picks both the table
        /// and the EventName filter, checkBox17 adds a date range, and the result is shown either
        /// as grid rows or as HTML.
        /// </summary>
        private void button25_Click(object sender , EventArgs e)
        {
            // Starts every new report in grid view with the chart closed, in the same state that
            // button28 restores when it toggles the chart off.
            pictureBox10.Visible = false;
            button28.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.grafik);
            toolTip1.SetToolTip(button28, "Raporu Grafik Olarak Göster");
            // With no device rows there is no CurrentRow to read, so nothing is queried.
            if (dataGridView6.Rows.Count == 0)
                return;
            // Cell 1 of the device row holds the IP and cell 0 holds the name. A null cell becomes
            // "" rather than throwing.
            string DeviceIP = dataGridView6.CurrentRow.Cells[1].Value?.ToString() ?? "";
            string DeviceName = dataGridView6.CurrentRow.Cells[0].Value?.ToString() ?? "";
            // Stays "" unless a single recipient is picked in comboBox26. It is still bound as
            // @MailAddress for every query.
            string MailAddress = "";
            // The WHERE clause opens a parenthesis here. The checkBox17 branch below appends the
            // closing one, together with the date range when that box is checked.
            string Sql = "Select * From TempHumEvent Where (EventDeviceIP=@DeviceIP and EventDeviceName=@DeviceName";
            // Clearing first makes grid row i line up with data row i in the fill loop further
            // down.
            dataGridView7.Rows.Clear();
            // Index 0 adds no filter. Indexes 1, 2 and 6 fall through every branch below, so they
            // also get no EventName filter.
            if (comboBox22.SelectedIndex != 0)
            {
                // Index 7 matches any EventName that contains the text Periyodik anywhere.
                if (comboBox22.SelectedIndex == 7)
                {
                    Sql += " and EventName Like '%Periyodik%'";
                }
                else
                if (comboBox22.SelectedIndex > 8)
                {
                    // Indexes 9 and up replace the whole query with one on SentMailSms. Index 9
                    // keeps rows whose MailSms is 'False', and any higher index keeps rows where
                    // it is 'True'.
                    if (comboBox22.SelectedIndex == 9)
                    {
                        Sql = "Select * From SentMailSms Where (MailDeviceIP=@DeviceIP and MailDeviceName=@DeviceName and  MailSms='False'";
                        // Index 0 of comboBox26 means all recipients. Any other entry narrows the
                        // rows to its SelectedValue.
                        if (comboBox26.SelectedIndex != 0)
                        {
                            MailAddress = comboBox26.SelectedValue?.ToString() ?? "";
                            Sql = Sql + " and MailAddress=@MailAddress";
                        }
                    }
                    else
                    {
                        Sql = "Select * From SentMailSms Where (MailDeviceIP=@DeviceIP and MailDeviceName=@DeviceName and  MailSms='True'";
                        if (comboBox26.SelectedIndex != 0)
                        {
                            MailAddress = comboBox26.SelectedValue?.ToString() ?? "";
                            Sql = Sql + " and MailAddress=@MailAddress";
                        }
                    }
                }
                else
                if (comboBox22.SelectedIndex == 8)
                {
                    // Index 8 keeps only rows whose EventName is exactly 'Cihaz Hafızası'.
                    Sql += " and EventName='Cihaz Hafızası'";
                }
                else
                if (comboBox22.SelectedIndex == 3)
                {
                    // Index 3 takes both alarm and recovery events for temperature and humidity.
                    // Index 4 takes only the alarms and index 5 only the recoveries.
                    Sql += " and (EventName='Isı alarm' or EventName='Isı alarm düzelmesi' or  EventName='Nem alarm' or  EventName='Nem alarm düzelmesi')";
                }
                else
                if (comboBox22.SelectedIndex == 4)
                {
                    Sql += " and (EventName='Isı alarm' or EventName='Nem alarm')";
                }
                else
                if (comboBox22.SelectedIndex == 5)
                {
                    Sql += " and (EventName='Isı alarm düzelmesi' or EventName='Nem alarm düzelmesi')";
                }                
            }
            // The round trip through a short date string drops the time of day. The
            // start-after-finish check below therefore compares whole days only, and a start time
            // later than the finish time on the same day passes.
            DateTime StartTime = Convert.ToDateTime(dateTimePicker6.Value.ToShortDateString());
            DateTime FinishTime = Convert.ToDateTime(dateTimePicker8.Value.ToShortDateString());
            if (checkBox17.Checked)
            {
                if (StartTime > FinishTime)
                {
                    MessageBox.Show("Başlangıç Tarihi Bitiş Tarihinden Büyük !", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Mail log indexes 9 and 10 filter on MailDate, while event reports filter on
                // Eventdate.
                if (comboBox22.SelectedIndex > 8)
                {
                    if (comboBox22.SelectedIndex < 11)
                        Sql += " and MailDate between @StartTime and @FinishTime)";
                }
                else
                {
                    Sql += " and Eventdate between @StartTime and @FinishTime)";
                }
            }
            else
                Sql += ")";
            // The connection is not opened here, because SqlDataAdapter.Fill opens a closed
            // connection itself and closes it again afterwards.
            System.Data.SqlClient.SqlConnection sqlconnection = new System.Data.SqlClient.SqlConnection(ConnectionStr);
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(Sql, sqlconnection);
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter();
            da.SelectCommand = cmd;
            da.SelectCommand.Parameters.AddWithValue("@DeviceIP", DeviceIP);
            da.SelectCommand.Parameters.AddWithValue("@DeviceName", DeviceName);
            // @MailAddress is bound even when the SQL text does not use it. SQL Server accepts a
            // declared parameter that the statement never references.
            da.SelectCommand.Parameters.AddWithValue("@MailAddress", MailAddress);
            if (checkBox17.Checked)
            {
                // With checkBox19 the times come from dateTimePicker5 and dateTimePicker7.
                // Otherwise the range covers whole days, so a report from the 1st to the 3rd runs
                // from 00:00:00 on the 1st to 23:59:59 on the 3rd, with both days included.
                if (checkBox19.Checked)
                {
                    da.SelectCommand.Parameters.Add("@StartTime", System.Data.SqlDbType.DateTime).Value = StartTime.ToShortDateString() + " " + dateTimePicker5.Value.ToLongTimeString();
                    da.SelectCommand.Parameters.Add("@FinishTime", System.Data.SqlDbType.DateTime).Value = FinishTime.ToShortDateString() + " " + dateTimePicker7.Value.ToLongTimeString();
                }
                else
                {
                    da.SelectCommand.Parameters.Add("@StartTime", System.Data.SqlDbType.DateTime).Value = StartTime.ToShortDateString() + " " + "00:00:00";
                    da.SelectCommand.Parameters.Add("@FinishTime", System.Data.SqlDbType.DateTime).Value = FinishTime.ToShortDateString() + " " + "23:59:59";
                }
            }
            System.Data.DataTable dt = new System.Data.DataTable();
            // Fill runs the query and loads every matching row into dt. An empty result leaves
            // both the grid and the HTML empty.
            da.Fill(dt);
            string Html = "";
            // Sizes the seven columns from a seventh of the grid width. For a width of 700, th is
            // 100, which gives columns of 105, 100, 100, 110, 110, 105 and 67 pixels.
            float th = dataGridView7.Width / 7f;
            dataGridView7.Columns[0].Width = (int)th+5;
            dataGridView7.Columns[1].Width = (int)th;
            dataGridView7.Columns[2].Width = (int)th;
            dataGridView7.Columns[3].Width = (int)th + 10;
            dataGridView7.Columns[4].Width = (int)th + 10;
            dataGridView7.Columns[5].Width = (int)th + 5;
            dataGridView7.Columns[6].Width = (int)th - 33;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Indexes below 9 are event reports shown in the grid. Indexes 9 and up are mail
                // logs and are only added to the HTML.
                if (comboBox22.SelectedIndex < 9)
                {
                    dataGridView7.Rows.Add();
                    // Rows[i] is the row just added, because the grid was cleared before the loop
                    // and each data row adds exactly one grid row.
                    DataGridViewRow row = (DataGridViewRow)dataGridView7.Rows[i];
                    row.Height = 30;
                    // Maps table columns to grid cells: item 2 (with item 9) goes to cell 0, item
                    // 3 to cell 1, item 5 to cell 2, item 4 to cell 3, item 6 to cell 4, item 11
                    // to cell 5 and item 7 to cell 6. Convert.ToString turns null or DBNull into
                    // "".
                    string DevName = Convert.ToString(dt.Rows[i].ItemArray[2]);
                    string NewDevName = Convert.ToString(dt.Rows[i].ItemArray[9]);
                    // When item 9 is not empty it is shown after the name, for example "A / B".
                    if (NewDevName != "")
                    {
                        DevName = DevName + " / " + NewDevName;
                    }
                    dataGridView7.Rows[i].Cells[0].Value = DevName;
                    dataGridView7.Rows[i].Cells[6].Value = Convert.ToString(dt.Rows[i].ItemArray[7]);
                    dataGridView7.Rows[i].Cells[5].Value = Convert.ToString(dt.Rows[i].ItemArray[11]);
                    dataGridView7.Rows[i].Cells[1].Value = Convert.ToString(dt.Rows[i].ItemArray[3]);
                    dataGridView7.Rows[i].Cells[2].Value = Convert.ToString(dt.Rows[i].ItemArray[5]);
                    dataGridView7.Rows[i].Cells[3].Value = Convert.ToString(dt.Rows[i].ItemArray[4]);
                    dataGridView7.Rows[i].Cells[4].Value = Convert.ToString(dt.Rows[i].ItemArray[6]);
                }
                else                
                {
                    // Each mail record becomes a block with the recipient, the subject, a coloured
                    // delivery status, the body and a horizontal rule.
                    Html += "Kime : " + dt.Rows[i]["MailAddress"].ToString() + "<br>";
                    Html += "Konu : " + dt.Rows[i]["MailSubject"].ToString() + "<br>";
                    // Convert.ToBoolean on a string accepts only "True" or "False" in any letter
                    // case and throws on anything else. A bit column read as a string gives one of
                    // those two values.
                    bool st = Convert.ToBoolean(dt.Rows[i]["SentOrNot"].ToString());                    
                    if (st == true)
                        Html += "Durum : <font style=\"background:#006400;color:#ffffff;font-weight:bold;padding-left:10px;padding-right:10px\">İletildi &#9745;</font>";
                    else
                        Html += "Durum : <font style=\"background:#ff0000;color:#ffffff;font-weight:bold;padding-left:10px;padding-right:10px\">İletilemedi &#9746;</font>";
                    Html += "<br>" + dt.Rows[i]["MailBody"].ToString() + "<br>";
                    Html += "<"+"hr style=\"with:%100\"><br>";
                }

            }
                // Blanks the browser before setting DocumentText. For event reports Html is still
                // "", so any mail log shown earlier is cleared.
                webBrowser1.Navigate("about:blank");
                HtmlDocument doc = webBrowser1.Document;
                doc?.Write(string.Empty);
                webBrowser1.DocumentText = Html;

                // Above 14 rows, columns 1 and 2 each lose 10 pixels, which frees 20 pixels of the
                // grid width.
                if (dataGridView7.Rows.Count > 14)
                {
                    dataGridView7.Columns[1].Width = (int)th-10;
                    dataGridView7.Columns[2].Width = (int)th-10;
                }
            // Shows the number of data rows for either report kind. In a mail report the grid
            // stays empty, so the count comes only from dt.
            groupBox17.Text = dt.Rows.Count.ToString() + " Hareket";
        }
        private void button29_Click(object sender , EventArgs e)
        {
            if (dataGridView7.Rows.Count > 0)
            {
            }
        }
        private void button30_Click(object sender , EventArgs e)
        {
        }
        /// <summary>
        /// Mails the current report. If the browser is visible, its HTML is sent as it is.
        /// Otherwise the selected grid rows are rebuilt into an HTML table. Both paths need a
        /// sender account in textBox53 and a valid recipient in textBox63.
        /// </summary>
        private void button26_Click(object sender , EventArgs e)
        {
            string Content = "";
            // The visible view decides what gets mailed: the browser's mail log or the grid's
            // event rows.
            if (webBrowser1.Visible)
            {
                Content = webBrowser1.DocumentText;
                if (Content == "")
                {
                    MessageBox.Show("Öncelikle Rapor Alınız !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                else
                {
                    // A read-only, non-empty textBox53 is the condition for a sender account being
                    // set. In this browser path a missing account ends the click without any
                    // message.
                    if (textBox53.ReadOnly == true)
                    {                             
                        if (textBox53.Text != "")
                        {
                            // The recipient comes from textBox63. If it is not valid, focus goes
                            // back there so it can be corrected.
                            bool isemail = IsValidEmail(textBox63.Text);
                            if (isemail == false)
                            {
                                MessageBox.Show("Geçersiz E-Posta Adresi !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                textBox63.Select();
                                return;
                            }
                            if (MessageBox.Show("E-Mail Gönderilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                // The message reaches SendMailServer through these fields. The
                                // subject is the report type text shown in comboBox22.
                                SendMailAddress = textBox63.Text;
                                SendMailContent = Content;
                                SendMailSunject = comboBox22.Text;
                                SendMailServer();
                                if (MailSendOkay == true)
                                {
                                    MessageBox.Show("E-Posta Gönderildi ", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    MessageBox.Show("E-Posta Gönderme Hatası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                                // Both flags are cleared after every attempt, so the next send
                                // starts from false and is not reported by an old result.
                                MailSendOkay = false;
                                MailSendError = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Grid path: with no rows there is nothing to mail.
                if (dataGridView7.Rows.Count == 0)
                {
                    MessageBox.Show("Öncelikle Rapor Alınız !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                if (textBox53.ReadOnly == true)
                {
                    if (textBox53.Text != "")
                    {
                        bool isemail1 = IsValidEmail(textBox63.Text);
                        if (isemail1 == false)
                        {
                            MessageBox.Show("Geçersiz E-Posta Adresi !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            textBox63.Select();
                            return;
                        }
                        if (MessageBox.Show("E-Mail Gönderilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // Builds the message as fixed-width tables: a title row with the
                            // report type, a row with the current time, then a header row whose
                            // seven cells match the grid columns in order.
                            Content = "<table width=700 border=\"1\" cellpadding=\"0\" cellspacing=\"0\" bordercolor=\"#FFFFFF\"  bgcolor=\"#FFFFFF\">" + System.Environment.NewLine;
                            Content = Content + "<tr> <td> <div align=\"left\"> <font color=\"#000000\"> <b> " + comboBox22.Text + "</b> </font> </div> </td> </tr> </table>" + System.Environment.NewLine;
                            Content = Content + "<table width=700 border=\"1\" cellpadding=\"0\" cellspacing=\"0\" bordercolor=\"#FFFFFF\"  bgcolor=\"#FFFFFF\">" + System.Environment.NewLine;
                            Content = Content + "<tr> <td> <div align=\"left\"> <font color=\"#000000\"><b>" + Convert.ToString(DateTime.Now) + "</b></font></div> </td> </tr> </table> <br>" + System.Environment.NewLine;
                            Content = Content + "<table width=700 border=\"1\" cellpadding=\"0\" cellspacing=\"0\" bordercolor=\"#CCCCCC\" bgcolor=\"#000000\"> <tr>" + System.Environment.NewLine;
                            Content = Content + "<td width=100 bgcolor=\"#E5E5E5\"> <div align=\"center\" > <font color=\"#000000\"> <b> Cihaz İsmi </b> </font> </div> </td>" + System.Environment.NewLine;
                            Content = Content + "<td width=100 bgcolor=\"#E5E5E5\"> <div align=\"center\" > <font color=\"#000000\"> <b> Anlık Isı </b> </font> </div> </td>" + System.Environment.NewLine;
                            Content = Content + "<td width=100 bgcolor=\"#E5E5E5\"> <div align=\"center\" > <font color=\"#000000\"> <b> Anlık Nem </b> </font> </div> </td>" + System.Environment.NewLine;
                            Content = Content + "<td width=100 bgcolor=\"#E5E5E5\"> <div align=\"center\" > <font color=\"#000000\"> <b> Isı Sınırları </b> </font> </div> </td>" + System.Environment.NewLine;
                            Content = Content + "<td width=100 bgcolor=\"#E5E5E5\"> <div align=\"center\" > <font color=\"#000000\"> <b> Nem Sınırları </b> </font> </div> </td>" + System.Environment.NewLine;
                            Content = Content + "<td width=100 bgcolor=\"#E5E5E5\"> <div align=\"center\" > <font color=\"#000000\"> <b> Tarih </b> </font> </div> </td>" + System.Environment.NewLine;
                            Content = Content + "<td width=100 bgcolor=\"#E5E5E5\"> <div align=\"center\" > <font color=\"#000000\"> <b> Olay </b> </font> </div> </td> </tr> " + System.Environment.NewLine;
                            // Only the selected rows are copied into the table.
                            for (int i = 0; i < dataGridView7.Rows.Count; i++)
                            {
                                if (dataGridView7.Rows[i].Selected == true)
                                {
                                    Content += "<tr>";
                                    // Seven cells per row, matching the seven grid columns. The
                                    // values were set with Convert.ToString when the report ran,
                                    // so they are strings.
                                    for (int j = 0; j < 7; j++)
                                    {
                                        string Temp = dataGridView7.Rows[i].Cells[j].Value.ToString();
                                        // An empty cell gets a non-breaking space so the HTML cell
                                        // still has content.
                                        if (Temp == "")
                                            Temp = "&nbsp;";
                                        Content = Content + "<td bgcolor=\"#FFFFFF\"> <div align=left> <font color=\"#000000\">" + Temp + "</font> </div> </td>" + System.Environment.NewLine;
                                    }
                                    Content += "</tr>";
                                }
                            }
                            // Closes the data table opened with the header row.
                            Content += "</table> <br>";
                            SendMailAddress = textBox63.Text;
                            SendMailContent = Content;
                            SendMailSunject = comboBox22.Text;
                            SendMailServer();
                            if (MailSendOkay == true)
                            {
                                MessageBox.Show("E-Posta Gönderildi ", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show("E-Posta Gönderme Hatası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            MailSendOkay = false;
                            MailSendError = false;
                        }
                    }
                    else
                    {
                        // Unlike the browser path, the grid path tells the user to set a sender
                        // account when textBox53 is empty.
                        MessageBox.Show("E-Posta Gönderici Hesabı Belirleyiniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
            }            
        }
        /// <summary>
        /// Toggles a bar chart of the selected grid rows drawn over dataGridView7. A second click
        /// while the chart is shown hides it again. Each drawing is also saved as a PNG under the
        /// BackUp folder.
        /// </summary>
        private void button28_Click(object sender , EventArgs e)
        {
            // While label147 is visible, the click is ignored.
            if (label147.Visible == true)
                return;
            if (dataGridView7.Rows.Count == 0)
            {
                MessageBox.Show("Öncelikle Rapor Alınız !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Each bar takes 17 pixels starting at x 58, so 51 bars reach x 58 + 50 * 17 = 908.
            int count = dataGridView7.SelectedRows.Count;
            if (count > 51)
            {
                MessageBox.Show("En Fazla 51Kayıt Gösterilebilir !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // If the chart is already shown, this click closes it and puts back the chart icon and
            // tooltip.
            if (pictureBox10.Visible == true)
            {
                pictureBox10.Visible = false;
                button28.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.grafik);
                toolTip1.SetToolTip(button28, "Raporu Grafik Olarak Göster");
                return;
            }
            // The picture box takes the grid's exact position and size, so it covers the grid.
            pictureBox10.BringToFront();
            pictureBox10.Left = dataGridView7.Left;
            pictureBox10.Top = dataGridView7.Top;
            pictureBox10.Width = dataGridView7.Width;
            pictureBox10.Height = dataGridView7.Height;
            // The bitmap size comes from the primary screen, not from the picture box. On a 1920
            // by 1080 screen it is 1520 by 785.
            chart = new Bitmap(Screen.PrimaryScreen.Bounds.Width - 400, Screen.PrimaryScreen.Bounds.Height - 295, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            Graphics draw = Graphics.FromImage(chart);
            FontFamily fontFamily = new FontFamily("Verdana");
            Font font = new Font(fontFamily, 12, FontStyle.Regular, GraphicsUnit.Pixel);
            SolidBrush dGray = new SolidBrush(Color.Gray);
            SolidBrush cyanBrush = new SolidBrush(Color.Cyan);
            // n is the grid label value, my the label's y position and mx its x offset. rightEdge
            // depends on the width set just above, so the order of these steps matters.
            int n = 120, my = 27, mx = 5, rightEdge = pictureBox10.Width - 50;
            double zeroLineY = 0;
            // comboBox24 index 0 labels the chart in °C. Any other index labels it in %Rh.
            if (comboBox24.SelectedIndex == 0)
            {
                draw.DrawString("°C", font, cyanBrush, new Point(rightEdge + 10, 10));
                draw.DrawString("°C     " + dataGridView6.CurrentRow.Cells[0].Value?.ToString() + " " +
                    comboBox22.Text + " " + comboBox24.Text + " Grafiği  " + dateTimePicker6.Value.ToShortDateString() +" "
                    +dateTimePicker5.Value.ToLongTimeString() +" / "  +dateTimePicker8.Value.ToShortDateString ()
                    +" "+ dateTimePicker7.Value.ToLongTimeString(), font, cyanBrush, new Point(12, 10));
            }
            else
            {
                draw.DrawString("%Rh", font, cyanBrush, new Point(rightEdge, 10));
                draw.DrawString("%Rh    " + dataGridView6.CurrentRow.Cells[0].Value?.ToString() + " " +
                    comboBox22.Text + " " + comboBox24.Text + " Grafiği  " + dateTimePicker6.Value.ToShortDateString() + " "
                    + dateTimePicker5.Value.ToLongTimeString() + " / " + dateTimePicker8.Value.ToShortDateString()
                    + " " + dateTimePicker7.Value.ToLongTimeString(), font, cyanBrush, new Point(4, 10));
            }
            // This draws 17 grid lines labelled 120 down to -40, with labels on both the left and
            // right edges. The zero line is drawn in yellow and its y position is kept in zeroLineY.
            for (int t = 0; t < 17; t++)
            {
                // Moves labels right as they lose digits: 5 for 120 to 100, 14 for 90 to 10, 22
                // for 0, and 9 for -10 to -40.
                if (n == 90)
                    mx = 14;
                if (n == -10)
                    mx = 9;
                if (n == 0)
                {
                    mx = 22;
                    zeroLineY = my;
                    draw.DrawString(n.ToString(), font, dGray, new Point(mx, my));
                    draw.DrawString(n.ToString(), font, dGray, new Point(mx + rightEdge, my));
                    // The zero line and the other grid lines are drawn 7 pixels below the top of
                    // their labels, from x 50 to the picture width minus 55.
                    draw.FillRectangle(Brushes.Yellow, 50, my + 7, pictureBox10.Width - 105, 1);
                }
                else
                {
                    draw.DrawString(n.ToString(), font, dGray, new Point(mx, my));
                    draw.DrawString(n.ToString(), font, dGray, new Point(mx + rightEdge, my));
                    draw.FillRectangle(Brushes.Gray, 50, my + 7, pictureBox10.Width - 105, 1);
                }
                n = n - 10;
                my = my + 20;
            }
            // The first bar is centred at x 58. After 17 steps my is 27 + 17 * 20 = 367, and
            // adding 45 gives 412, the y used for the date labels.
            mx = 58;
            my = my + 45;
            font = new Font(fontFamily, 11, FontStyle.Regular, GraphicsUnit.Pixel);
            for (int i = 0; i < dataGridView7.Rows.Count; i++)
            {
                if (dataGridView7.Rows[i].Selected == true)
                {
                    // The bar value comes from grid cell 1, or from cell 2 when comboBox24 index 1
                    // is chosen.
                    string valueText = Convert.ToString(dataGridView7.Rows[i].Cells[1].Value);
                    if (comboBox24.SelectedIndex == 1)
                        valueText = Convert.ToString(dataGridView7.Rows[i].Cells[2].Value);
                    bool negative = false;
                    int barTop = 0;
                    // The zero line's label sits at zeroLineY, which is 27 + 12 * 20 = 267, and its
                    // grid line is drawn 7 pixels lower, so bars start from 274.
                    int zeroBarY = Convert.ToInt32(zeroLineY) + 7;
                    // A row with an empty value draws nothing and does not advance mx, so it
                    // leaves no gap.
                    if (valueText != "")
                    {
                        // A leading minus is removed and remembered, so the number is parsed as
                        // positive and the bar is drawn below the zero line.
                        if (valueText.Substring(0, 1) == "-")
                        {
                            valueText = valueText.Substring(1, valueText.Length - 1);
                            negative = true;
                        }
                        // The arrows are turned into spaces and double spaces are collapsed, so
                        // the first token is the number. For example, "-5 ⇩" becomes "5 " and
                        // parses as 5.
                        valueText = valueText.Replace("⇧", " ");
                        valueText = valueText.Replace("⇩", " ");
                        valueText = valueText.Replace("  ", " ");
                        string[] s = valueText.Split(' ');
                        double d = Convert.ToDouble(s[0]);
                        // Two pixels per unit match the grid's 20 pixels per 10 units. A value of
                        // 25 gives a bar 50 high whose top is at 274 - 50 = 224, halfway between
                        // the grid lines for 20 and 30.
                        int barHeight = Convert.ToInt32(d * 2);
                        if (negative == true)
                        {
                            // A negative bar hangs down from the zero line. For -5 it spans 274 to
                            // 284, which is halfway to the -10 line.
                            barTop = zeroBarY;
                            barHeight = Convert.ToInt32(d * 2);
                        }
                        else
                        {
                            barTop = zeroBarY - Convert.ToInt32(d * 2);
                        }
                        // The bar is 10 pixels wide and centred on mx.
                        draw.FillRectangle(Brushes.Red, mx - 5, barTop, 10, barHeight);
                        // Cell 5 holds the event date. DateTime.Parse throws if it cannot read
                        // that text.
                        DateTime dt = DateTime.Parse(Convert.ToString(dataGridView7.Rows[i].Cells[5].Value));
                        string dateText = dt.ToShortDateString() + " " + dt.ToShortTimeString();
                        StringFormat verticalFormat = new StringFormat();
                        verticalFormat.Alignment = StringAlignment.Center;
                        verticalFormat.LineAlignment = StringAlignment.Center;
                        // The text is drawn vertically. Centring against a zero-sized box anchors
                        // the text on the point (mx, y).
                        verticalFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft | StringFormatFlags.DirectionVertical;
                        RectangleF dateBox = new RectangleF(mx, my, 0, 0);
                        draw.DrawString(dateText, font, Brushes.DimGray, dateBox, verticalFormat);
                        // The value label goes on the far side of the zero line from its bar: at y
                        // 247 for negative bars and y 302 for positive bars.
                        if (negative == true)
                        {
                            RectangleF valueBox = new RectangleF(mx, my - 165, 0, 0);
                            draw.DrawString(valueText, font, Brushes.Gainsboro, valueBox, verticalFormat);
                        }
                        else
                        {
                            RectangleF valueBox = new RectangleF(mx, my - 110, 0, 0);
                            draw.DrawString(valueText, font, Brushes.Gainsboro, valueBox, verticalFormat);
                        }
                        mx = mx + 17;
                    }
                }
            }
            // CreateDirectory does nothing if the folder exists. Save replaces an earlier chart
            // that has the same report type name.
            System.IO.Directory.CreateDirectory(Application.StartupPath + @"\BackUp");
            chart.Save(Application.StartupPath + @"\BackUp\" + comboBox22.Text + " Grafiği.png", System.Drawing.Imaging.ImageFormat.Png);
            pictureBox10.Image = chart;
            pictureBox10.Visible = true;
            button28.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources._1147);
            toolTip1.SetToolTip(button28, "Grafiği Kapat");
            // The Graphics is disposed only after drawing is complete. The chart bitmap is kept,
            // because the picture box now displays it.
            draw.Dispose();
        }
        /// <summary>
        /// Arms or cancels the alarm of the device in the current row of dataGridView1. Every
        /// confirmed path writes the same text "PCALR" into cell 13; only the prompts differ.
        /// </summary>
        private void button31_Click(object sender , EventArgs e)
        {
            // A state of "0" or "" in cell 5 means the device is not connected, and nothing is
            // sent.
            string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
            if ((state == "0") | (state == ""))
            {
                MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // ZoneState, AlarmState, FreqState and TempState are read from cells 11, 10, 12 and 14
            // of the current row.
            string ZoneState = Convert.ToString(dataGridView1.CurrentRow.Cells[11].Value);
            string AlarmState = Convert.ToString(dataGridView1.CurrentRow.Cells[10].Value);
            string FreqState = Convert.ToString(dataGridView1.CurrentRow.Cells[12].Value);
            string TempState = Convert.ToString(dataGridView1.CurrentRow.Cells[14].Value);
            string HumState = Convert.ToString(dataGridView1.CurrentRow.Cells[15].Value);
            // With FreqState "0", the prompts depend on TempState. Any other FreqState goes
            // straight to the cancel prompt.
            if (FreqState == "0")
            {
                string s1 = "Alarm Kurulacak ?";
                string s2 = "Alarm Kuruluyor ✅";
                // A TempState of "1" switches both prompt texts from arming to cancelling.
                if (TempState == "1")
                {
                    s1 = "Alarm İptal Edilecek ?";
                    s2 = "Alarm İptal Edildi ❎";
                }
                // With AlarmState "1", the command is written without checking the zones.
                if (AlarmState == "1")
                {
                    if (MessageBox.Show(s1, "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        dataGridView1.CurrentRow.Cells[13].Value = "PCALR";
                        MessageBox.Show(s2, "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Otherwise every zone must read exactly "04040404", or the alarm is refused.
                    if (ZoneState != "04040404")
                    {
                        MessageBox.Show("Bölgeler Açık Olduğundan Alarm Kurulamaz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        if (MessageBox.Show(s1, "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            dataGridView1.CurrentRow.Cells[13].Value = "PCALR";
                            MessageBox.Show(s2, "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            else
            {
                // Here the cancel prompt is fixed, whatever TempState holds.
                if (MessageBox.Show("Alarm İptal Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    dataGridView1.CurrentRow.Cells[13].Value = "PCALR";
                    MessageBox.Show("Alarm İptal Edildi ❎", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Shows the key sound as on or off. A command is written only while AutoCheck is true;
        /// with AutoCheck false, a change in Checked updates only the label.
        /// </summary>
        private void checkBox21_CheckedChanged(object sender , EventArgs e)
        {
            if (checkBox21.Checked == false)
            {
                label137.Text = "Kapalı";
                label137.BackColor = System.Drawing.Color.LightPink;
                if (checkBox21.AutoCheck == true)
                {
                    // BUZZR:0 or BUZZR:1 goes into cell 13 of the current row, and checkBox1 is
                    // then cleared.
                    dataGridView1.CurrentRow.Cells[13].Value = "BUZZR:0";
                    MessageBox.Show("Tuş Sesi Kapandı ✅", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    checkBox1.Checked = false;
                }
            }
            else
            {
                label137.Text = "Açık";
                label137.BackColor = System.Drawing.Color.LightBlue;
                if (checkBox21.AutoCheck == true)
                {
                    dataGridView1.CurrentRow.Cells[13].Value = "BUZZR:1";
                    MessageBox.Show("Tuş Sesi Açıldı ✅", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    checkBox1.Checked = false;
                }
            }
        }
        /// <summary>
        /// Works like the key-sound handler, but writes FORCE:0 or FORCE:1 into cell 13 and updates
        /// label138.
        /// </summary>
        private void checkBox22_CheckedChanged(object sender , EventArgs e)
        {
            if (checkBox22.Checked == false)
            {
                label138.Text = "Devre Dışı";
                label138.BackColor = System.Drawing.Color.LightPink;
                if (checkBox22.AutoCheck == true)
                {
                    dataGridView1.CurrentRow.Cells[13].Value = "FORCE:0";
                    MessageBox.Show("Force Alarm Devre Dışı ✅", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    checkBox1.Checked = false;
                }
            }
            else
            {
                label138.Text = "Devrede";
                label138.BackColor = System.Drawing.Color.LightBlue;
                if (checkBox22.AutoCheck == true)
                {
                    dataGridView1.CurrentRow.Cells[13].Value = "FORCE:1";
                    MessageBox.Show("Force Alarm Devrede ✅", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    checkBox1.Checked = false;
                }
            }
        }
        /// <summary>
        /// When AutoCheck is true, builds a device command for EA and calls SetTimer. With
        /// AutoCheck false, only label88 changes.
        /// </summary>
        private void checkBox23_CheckedChanged(object sender , EventArgs e)
        {
            if (checkBox23.Checked == false)
            {
                label88.Text = "Devre Dışı";
                label88.BackColor = System.Drawing.Color.LightPink;
                if (checkBox23.AutoCheck == true)
                {
                    // The ISO-8859-9 encoding turns the single bytes 0x02, 0x0D and 0x03 into
                    // characters, because its lower half matches ASCII.
                    var unicode = System.Text.Encoding.GetEncoding("iso-8859-9");
                    var ctrl1 = unicode.GetString(new byte[] { 0x02 });// STX 2
                    var ctrl2 = unicode.GetString(new byte[] { 0x0D });// ENTER 13
                    var ctrl3 = unicode.GetString(new byte[] { 0x03 });// ETX 3
                    CommandDevice = ctrl1;
                    CommandDevice += "EA";
                    CommandDevice += ctrl2;
                    CommandDevice += "0";
                    CommandDevice += ctrl3;
                    // CommandDevice must be set before SetTimer is called.
                    SetTimer();
                }
            }
            else
            {
                label88.Text = "Devrede";
                label88.BackColor = System.Drawing.Color.LightBlue;
                if (checkBox23.AutoCheck == true)
                {
                    var unicode = System.Text.Encoding.GetEncoding("iso-8859-9");
                    var ctrl1 = unicode.GetString(new byte[] { 0x02 });// STX 2
                    var ctrl2 = unicode.GetString(new byte[] { 0x0D });// ENTER 13
                    var ctrl3 = unicode.GetString(new byte[] { 0x03 });// ETX 3
                    CommandDevice = ctrl1;
                    CommandDevice += "EA";
                    CommandDevice += ctrl2;
                    CommandDevice += "1";
                    CommandDevice += ctrl3;
                    SetTimer();
                }
            }
        }
        /// <summary>
        /// Same as the EA handler, but for EB, and it updates label87.
        /// </summary>
        private void checkBox24_CheckedChanged(object sender , EventArgs e)
        {
            if (checkBox24.Checked == false)
            {
                label87.Text = "Kapalı";
                label87.BackColor = System.Drawing.Color.LightPink;
                if (checkBox24.AutoCheck == true)
                {
                    var unicode = System.Text.Encoding.GetEncoding("iso-8859-9");
                    var ctrl1 = unicode.GetString(new byte[] { 0x02 });// STX 2
                    var ctrl2 = unicode.GetString(new byte[] { 0x0D });// ENTER 13
                    var ctrl3 = unicode.GetString(new byte[] { 0x03 });// ETX 3
                    CommandDevice = ctrl1;
                    CommandDevice += "EB";
                    CommandDevice += ctrl2;
                    CommandDevice += "0";
                    CommandDevice += ctrl3;
                    SetTimer();
                }
            }
            else
            {
                label87.Text = "Açık";
                label87.BackColor = System.Drawing.Color.LightBlue;
                if (checkBox24.AutoCheck == true)
                {
                    var unicode = System.Text.Encoding.GetEncoding("iso-8859-9");
                    var ctrl1 = unicode.GetString(new byte[] { 0x02 });// STX 2
                    var ctrl2 = unicode.GetString(new byte[] { 0x0D });// ENTER 13
                    var ctrl3 = unicode.GetString(new byte[] { 0x03 });// ETX 3
                    CommandDevice = ctrl1;
                    CommandDevice += "EB";
                    CommandDevice += ctrl2;
                    CommandDevice += "1";
                    CommandDevice += ctrl3;
                    SetTimer();
                }
            }
        }        
    }
}
