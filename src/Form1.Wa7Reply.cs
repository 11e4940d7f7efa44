/*
 * Turns one reply string from a networked temperature and humidity device into alarm flags, row
 * colours in dataGridView1, alarm records, dashboard channel tiles and the controls of the
 * device's detail page, and styles the dashboard tiles from stored colour settings.
 * WriteDataResultWA7 splits the reply on 'þ' and reads the device's TempHumDevice record before it
 * updates any view. For a normal reply it updates every grid row with the device's IP and calls
 * AlarmStartStopDatabase. On tab 1 it also calls CheckViewKanal for each visible channel. When the
 * device is the one selected in dataGridView1, the reply fills either the report list or the
 * detail controls. TabControl1_SelectedIndexChanged resets the pages on a tab change, and
 * LoadAllColor uses LoadColor to turn stored colour strings into colours for the A labels, then
 * copies them to the B to H sets.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Handles one reply: IPnumber and DeviceName pick the TempHumDevice row, and Result is the
        /// raw reply. A 'þ'-separated reply is read by fixed field index, up to index 76, so the
        /// detail-page path needs at least 77 fields. AlarmControl carries the temperature alarm
        /// and AlarmControl2 the humidity alarm. AlarmControl3 records that a normal 'þ' reply was
        /// seen, and only then do the grid and alarm-record updates run.
        /// </summary>
        private void WriteDataResultWA7(string IPnumber, string Result,string DeviceName)
        {
            string SelectIP;
            bool AlarmControl = false;
            bool AlarmControl2 = false;
            bool AlarmControl3 = false;
            string NowString = "";
            // The address in cell 1 of the current row decides, further down, whether this reply
            // belongs on the detail page. This needs a current row in dataGridView1.
            SelectIP = Convert.ToString(dataGridView1.CurrentRow.Cells[1].Value);
            // A reply with no 'þ' gives a one-element array. That case takes the else branch below
            // and is later handed to WriteDataResultTH03ETH.
            string[] SplitString = Result.Split('þ');
            if (SplitString.Length > 1)
            {
                // The reply is matched to its stored record by both name and IP. Null arguments
                // are sent as DBNull. The adapter's Fill opens and closes the connection itself.
                string Command = "Select * From TempHumDevice where (DeviceName=@DeviceName and DeviceIp=@DeviceIp)";
                SqlConnection conn = new SqlConnection(ConnectionStr);
                SqlCommand sqlComm = new SqlCommand(Command, conn);
                sqlComm.Parameters.AddWithValue("@DeviceName", (object)DeviceName ?? DBNull.Value);
                sqlComm.Parameters.AddWithValue("@DeviceIp", (object)IPnumber ?? DBNull.Value);
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = sqlComm;
                DataTable dtCurrRecord = new DataTable();
                da.Fill(dtCurrRecord);
                // Rows[0] is read without a count check, so a 'þ' reply from a device with no
                // matching record throws here. NowString keeps the zone name for textBox79 and for
                // AlarmStartStopDatabase.
                NowString = dtCurrRecord.Rows[0]["TempHumZoneName1"].ToString();
                // Replies that start with "X" are report data and carry no alarm fields, so the
                // flags stay false and AlarmControl3 stays unset.
                if (Result.Substring(0, 1) != "X") //Normal Data
                {
                    AlarmControl3 = true;
                    // Field 49 is "1" when the temperature alarm is active and field 50 when the
                    // humidity alarm is active. The same two fields colour label6 and label2
                    // further down.
                    if (SplitString[49] == "1") //Temperature Alarm !
                    {
                        AlarmControl = true;
                    }
                    if (SplitString[50] == "1") //Humidity Alarm  !
                    {
                        AlarmControl2 = true;
                    }
                }
            }
            else 
            {
                // Without 'þ', only the text before the first line feed is kept and split into
                // cells at carriage returns. For example, "a\rb\rc\nrest" gives the three cells a,
                // b and c.
                string[] splits = Result.Split('\n');
                splits = splits[0].Split('\r');
                if (splits.Length > 1)
                {
                    // Only pages with 14 to 37 cells are parsed; cell 13 is the last one read.
                    if (splits.Length > 13 & splits.Length < 38) 
                    {
                        // The cells come in groups of five, and groups start at cells 1, 6 and 11
                        // with a status cell two places later. Removing the "&#186;C" entity and
                        // decoding the two letter entities lets the text be compared with the
                        // literal messages below. The flag is set only when the status cell reads
                        // "Alarm" and the text is one of the two fixed messages.
                        string txt = splits[1];
                        txt = txt.Replace("&#186;C", "").Trim();
                        txt = txt.Replace("&#246;", "ö").Trim();
                        txt = txt.Replace("&#252;", "ü").Trim();
                        if (splits[3] == "Alarm")
                        {
                            if (txt == "Sensör Yok !" | txt == "Arayüz Yok !")
                            {
                                AlarmControl = true;
                            }
                        }
                        
                        // Same check for the second group: text in cell 6, status in cell 8.
                        txt = splits[6];
                        txt = txt.Replace("&#186;C", "").Trim();
                        txt = txt.Replace("&#246;", "ö").Trim();
                        txt = txt.Replace("&#252;", "ü").Trim();
                        if (splits[8] == "Alarm")
                        {
                            if (txt == "Sensör Yok !" | txt == "Arayüz Yok !")
                            {
                                AlarmControl = true;
                            }
                        }

                        
                        // Same check for the third group: text in cell 11, status in cell 13.
                        txt = splits[11];
                        txt = txt.Replace("&#186;C", "").Trim();
                        txt = txt.Replace("&#246;", "ö").Trim();
                        txt = txt.Replace("&#252;", "ü").Trim();
                        if (splits[13] == "Alarm")
                        {
                            if (txt == "Sensör Yok !" | txt == "Arayüz Yok !")
                            {
                                AlarmControl = true;
                            }
                        }
                    }
                }
            }
            // Both texts stay empty unless a grid row matches below, and they are passed on to
            // CheckViewKanal in either case.
            string TempText = "";
            string HumidityText = "";
            if (AlarmControl3)
            {
                // Every row whose cell 1 holds this IP is updated, so duplicate rows for one
                // device all receive the same colour and alarm call.
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    if (IPnumber.Trim() == dataGridView1.Rows[i].Cells[1].Value)
                    {
                        // Either alarm turns the row OrangeRed. Otherwise the row goes back to
                        // White, so a cleared alarm also clears the colour.
                        if (AlarmControl | AlarmControl2)
                        {
                            dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.OrangeRed;
                        }
                        else
                        {
                            dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                        }
                        // Fields 28 and 29 hold the two temperature limit values, and 31 and 32
                        // the humidity ones. For example, 28 = "18" and 29 = "30" give "18 / 30
                        // ºC". An empty first field leaves the text empty.
                        TempText = SplitString[28];
                        HumidityText = SplitString[31];
                        if (TempText != "")
                        {
                            TempText = TempText + " / " + SplitString[29] + " ºC";
                        }

                        if (HumidityText != "")
                        {
                            HumidityText = HumidityText + " / " + SplitString[32] + " %Rh";
                        }

                        // Field 27 is the temperature reading shown in label6 and field 30 the
                        // humidity shown in label2. No alarm record is written when field 27 is
                        // blank.
                        if (SplitString[27].Trim() != "")
                        {
                            string MaxStrTemp = "";
                            string MaxStrHum = "";
                            // The reading may carry a '⇧' or '⇩' marker; "25.3⇧" gives MaxStrTemp
                            // "⇧". '⇩' is tested second, so it wins if both appear. No marker
                            // leaves an empty string.
                            string[] StrMaxTemp = SplitString[27].Split('⇧');
                            if (StrMaxTemp.Length > 1)
                            {
                                MaxStrTemp = "⇧";
                            }
                            StrMaxTemp = SplitString[27].Split('⇩');
                            if (StrMaxTemp.Length > 1)
                            {
                                MaxStrTemp = "⇩";
                            }
                            StrMaxTemp = SplitString[30].Split('⇧');
                            if (StrMaxTemp.Length > 1)
                            {
                                MaxStrHum = "⇧";
                            }
                            StrMaxTemp = SplitString[30].Split('⇩');
                            if (StrMaxTemp.Length > 1)
                            {
                                MaxStrHum = "⇩";
                            }
                            // The row's name (cell 0) and IP (cell 1) identify the device. The
                            // readings go with units added, along with the limit texts, both alarm
                            // flags, two fixed column names and the zone name.
                            AlarmStartStopDatabase(MaxStrTemp, MaxStrHum, Convert.ToString(dataGridView1.Rows[i].Cells[0].Value), Convert.ToString(dataGridView1.Rows[i].Cells[1].Value), SplitString[27] + " ºC", SplitString[30] + " %Rh", TempText, HumidityText, AlarmControl, AlarmControl2, "TempAlarmStopStart", "HumAlarmStopStart", NowString);
                        }
                    }
                }
            }
            
            // The dashboard channels are refreshed only while tab index 1 is selected. This needs
            // a non-empty reply other than "HATA" that has 'þ' fields.
            if (tabControl1.SelectedIndex == 1)
            {
                if (Result != "")
                {
                    if (Result != "HATA")
                    {
                        if (SplitString.Length > 1)
                        {
                            // This is the same record query as above, repeated here with a
                            // row-count guard before Rows[0] is used.
                            string Command = "Select * From TempHumDevice where (DeviceName=@DeviceName and DeviceIp=@DeviceIp)";
                            SqlConnection conn = new SqlConnection(ConnectionStr);
                            SqlCommand sqlComm = new SqlCommand(Command, conn);
                            sqlComm.Parameters.AddWithValue("@DeviceName", (object)DeviceName ?? DBNull.Value);
                            sqlComm.Parameters.AddWithValue("@DeviceIp", (object)IPnumber ?? DBNull.Value);
                            SqlDataAdapter da = new SqlDataAdapter();
                            da.SelectCommand = sqlComm;
                            DataTable dtCurrRecord = new DataTable();
                            da.Fill(dtCurrRecord);
                            if (dtCurrRecord.Rows.Count > 0)
                            {
                                // TempValue and HumValue are the raw reading fields, without units
                                // or markers.
                                var TempValue = SplitString[27];
                                var HumValue = SplitString[30];
                                // Channel 1 is always refreshed. Channels 2 to 8 follow only when
                                // their TempNFont field is non-zero. Each call gets that channel's
                                // ViewChN column and its number as a string.
                                CheckViewKanal(AlarmControl, AlarmControl2, TempValue, HumValue, TempText, HumidityText, dtCurrRecord.Rows[0]["ViewCh1"].ToString(), dtCurrRecord.Rows[0]["TempHumZoneName1"].ToString(), dtCurrRecord.Rows[0]["DeviceName"].ToString(), dtCurrRecord.Rows[0]["DeviceType"].ToString(), "1");
                                if (Temp2Font != 0)
                                {
                                    CheckViewKanal(AlarmControl, AlarmControl2, TempValue, HumValue, TempText, HumidityText, dtCurrRecord.Rows[0]["ViewCh2"].ToString(), dtCurrRecord.Rows[0]["TempHumZoneName1"].ToString(), dtCurrRecord.Rows[0]["DeviceName"].ToString(), dtCurrRecord.Rows[0]["DeviceType"].ToString(), "2");
                                }
                                if (Temp3Font != 0)
                                {
                                    CheckViewKanal(AlarmControl, AlarmControl2, TempValue, HumValue, TempText, HumidityText, dtCurrRecord.Rows[0]["ViewCh3"].ToString(), dtCurrRecord.Rows[0]["TempHumZoneName1"].ToString(), dtCurrRecord.Rows[0]["DeviceName"].ToString(), dtCurrRecord.Rows[0]["DeviceType"].ToString(), "3");
                                }
                                if (Temp4Font != 0)
                                {
                                    CheckViewKanal(AlarmControl, AlarmControl2, TempValue, HumValue, TempText, HumidityText, dtCurrRecord.Rows[0]["ViewCh4"].ToString(), dtCurrRecord.Rows[0]["TempHumZoneName1"].ToString(), dtCurrRecord.Rows[0]["DeviceName"].ToString(), dtCurrRecord.Rows[0]["DeviceType"].ToString(), "4");
                                }
                                if (Temp5Font != 0)
                                {
                                    CheckViewKanal(AlarmControl, AlarmControl2, TempValue, HumValue, TempText, HumidityText, dtCurrRecord.Rows[0]["ViewCh5"].ToString(), dtCurrRecord.Rows[0]["TempHumZoneName1"].ToString(), dtCurrRecord.Rows[0]["DeviceName"].ToString(), dtCurrRecord.Rows[0]["DeviceType"].ToString(), "5");
                                }
                                if (Temp6Font != 0)
                                {
                                    CheckViewKanal(AlarmControl, AlarmControl2, TempValue, HumValue, TempText, HumidityText, dtCurrRecord.Rows[0]["ViewCh6"].ToString(), dtCurrRecord.Rows[0]["TempHumZoneName1"].ToString(), dtCurrRecord.Rows[0]["DeviceName"].ToString(), dtCurrRecord.Rows[0]["DeviceType"].ToString(), "6");
                                }
                                if (Temp7Font != 0)
                                {
                                    CheckViewKanal(AlarmControl, AlarmControl2, TempValue, HumValue, TempText, HumidityText, dtCurrRecord.Rows[0]["ViewCh7"].ToString(), dtCurrRecord.Rows[0]["TempHumZoneName1"].ToString(), dtCurrRecord.Rows[0]["DeviceName"].ToString(), dtCurrRecord.Rows[0]["DeviceType"].ToString(), "7");
                                }
                                if (Temp8Font != 0)
                                {
                                    CheckViewKanal(AlarmControl, AlarmControl2, TempValue, HumValue, TempText, HumidityText, dtCurrRecord.Rows[0]["ViewCh8"].ToString(), dtCurrRecord.Rows[0]["TempHumZoneName1"].ToString(), dtCurrRecord.Rows[0]["DeviceName"].ToString(), dtCurrRecord.Rows[0]["DeviceType"].ToString(), "8");
                                }

                            }
                        }
                        
                    }
                }
            }
            // Everything below applies only when the reply is from the device selected in
            // dataGridView1. Replies from other devices end here.
            if (IPnumber.Trim() == SelectIP.Trim()) 
            {
                if (Result != "")
                {
                    if (Result != "HATA")
                    {
                        // Report replies replace the whole contents of dataGridView3 and return
                        // before the detail-page code runs.
                        if (Result.Substring(0, 1) == "X")//Rapor Datası
                        {
                            dataGridView3.Rows.Clear();
                            // A bare "X" means the report search found nothing, so the message is
                            // shown in OrangeRed and the method returns with the grid left empty.
                            if (Result.Length < 2)
                            {
                                label55.Text = "Aradığınız Kriterlere Uygun Veri Bulunamadı !";
                                label55.BackColor = Color.OrangeRed;
                                return;
                            }
                            // The leading "X" and the final character are both removed. For
                            // example, "Xaþbþ" (length 5) becomes "aþb", which splits into the
                            // pair a, b.
                            Result = Result.Substring(1, Result.Length - 2);
                            string[] splits = Result.Split('þ');
                            int i = 0;
                            // Elements are read in pairs. If the count is odd, the last element
                            // has no partner and is skipped.
                            for (int n = 0; n < splits.Length - 1; n = n + 2)
                            {
                                dataGridView3.Rows.Add();

                                DataGridViewRow row = dataGridView3.Rows[i];
                                row.Height = 30;
                                dataGridView3.Rows[i].Cells[0].Value = splits[n];
                                // HTML tags are stripped and entities decoded. The last
                                // space-separated word goes to column 2 and the words before it to
                                // column 1, each followed by a space. For example, "Alarm on 25.1"
                                // gives "25.1" and "Alarm on ".
                                string txt = splits[n + 1];
                                txt = Regex.Replace(txt, "<[^>]+?>", "");
                                txt = WebUtility.HtmlDecode(txt).Trim();

                                string[] itxt = txt.Split(' ');
                                dataGridView3.Rows[i].Cells[2].Value = itxt[itxt.Length - 1];
                                string itxt2 = "";
                                for (int ii = 0; ii < itxt.Length - 1; ii++)
                                {
                                    itxt2 = itxt2 + itxt[ii] + " ";
                                }
                                dataGridView3.Rows[i].Cells[1].Value = itxt2;
                                i++;
                            }
                            // The grid is split into four equal units, with column 1 two units
                            // wide. For example, a grid 802 pixels wide gives 200, 400 and 200.
                            // With more than 12 rows the divisor 4.09 makes the columns slightly
                            // narrower.
                            float Width = dataGridView3.Width;
                            Width = Width / 4.01F;
                            if (dataGridView3.Rows.Count > 12)
                            {
                                Width = dataGridView3.Width;
                                Width = Width / 4.09F;
                            }
                            dataGridView3.Columns[0].Width = (int)Width;
                            dataGridView3.Columns[1].Width = (int)Width * 2;
                            dataGridView3.Columns[2].Width = (int)Width;

                            label55.Text = Convert.ToString(dataGridView3.Rows.Count) + " Adet Rapor Listelendi";
                            label55.BackColor = Color.DarkGreen;
                            return;
                        }
                        
                        // A reply with no 'þ' fields is handed to WriteDataResultTH03ETH with the
                        // current row's name cell, the IP, the reply and the row index, and
                        // nothing below runs.
                        if (SplitString.Length == 1)
                        {
                            WriteDataResultTH03ETH(Convert.ToString(dataGridView1.CurrentRow.Cells[0].Value), IPnumber, Result, dataGridView1.CurrentRow.Index);
                            return;
                        }



                        // The icon is cleared first, so a field 57 that is neither "O" nor "E"
                        // leaves no icon. "O" shows the green e-mail image and "E" the red one.
                        pictureBox3.BackgroundImage = null; toolTip1.SetToolTip(pictureBox3, "");
                        if (SplitString[57] == "O")
                        {
                            pictureBox3.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.green_email); toolTip1.SetToolTip(pictureBox3, "E-Posta Adresi Geçerli ✔");
                        }
                        if (SplitString[57] == "E")
                        {
                            pictureBox3.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.red_email_jpg); toolTip1.SetToolTip(pictureBox3, "E-Posta Adresi Geçersiz !");
                        }


                        // Field 75 drives pictureBox4 in the same way, with "O" for green and "E"
                        // for red.
                        pictureBox4.BackgroundImage = null;
                        if (SplitString[75] == "O")
                        {
                            pictureBox4.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.green_phone); toolTip1.SetToolTip(pictureBox4, "Sms Adresi Geçerli ✔");
                        }
                        if (SplitString[75] == "E")
                        {
                            pictureBox4.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.red_phone); toolTip1.SetToolTip(pictureBox4, "Sms Adresi Geçersiz !");
                        }


                        // The live values are copied into the detail controls only while checkBox1
                        // is unchecked. When it is checked, this whole block is skipped.
                        if (checkBox1.Checked == false)
                        {
                            
                            textBox79.Text = NowString;
                            


                            // The font size is chosen from the new reading, which is assigned
                            // further down.
                            if (SplitString[27].Length > 4)
                            {
                                // For example, "23.45" (five characters) gets the 24pt font and
                                // "23.4" gets 30pt.
                                label6.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
                                label2.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
                            }
                            else
                            {
                                label6.Font = new System.Drawing.Font("Verdana", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
                                label2.Font = new System.Drawing.Font("Verdana", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
                            }
                            
                            // Both labels are reset to Cyan on Indigo before each check, so a
                            // cleared alarm flag returns them to normal colours.
                            label6.BackColor = Color.Cyan;
                            label6.ForeColor = Color.Indigo;
                            if (SplitString[49] == "1")
                            {
                                label6.BackColor = Color.Red;
                                label6.ForeColor = Color.White;
                            }

                            label2.BackColor = Color.Cyan;
                            label2.ForeColor = Color.Indigo;
                            if (SplitString[50] == "1")
                            {
                                label2.BackColor = Color.Red;
                                label2.ForeColor = Color.White;
                            }

                            label6.Text = SplitString[27];
                            label2.Text = SplitString[30];
                            
                            // The first branch is empty. The "missing sensor" display appears only
                            // when neither alarm flag is set and the temperature field is blank.
                            // In that case both labels turn red and label2 shows "---".
                            if (SplitString[49] == "1" | SplitString[50] == "1")
                            {
                            }
                            else
                            {
                                if (label6.Text.Trim() == "")
                                {
                                    label6.Text = "Sensör\r\nYok !";
                                    label6.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
                                    label6.BackColor = System.Drawing.Color.Red;
                                    label6.ForeColor = System.Drawing.Color.White;

                                    label2.Text = "---";
                                    label2.BackColor = System.Drawing.Color.Red;
                                    label2.ForeColor = System.Drawing.Color.White;
                                }

                            }



                            // These are the four limit fields that also make up the "/" texts
                            // above.
                            textBox1.Text = SplitString[28];
                            textBox2.Text = SplitString[29];

                            textBox4.Text = SplitString[31];
                            textBox3.Text = SplitString[32];



                            // Each of these lists holds "Yok" at index 0 and then the names from
                            // fields 4, 9, 14 and 19. The stored selection indexes must therefore
                            // be numbers from 0 to 4. A non-number makes int.Parse throw, and a
                            // larger number makes SelectedIndex throw.
                            comboBox2.Items.Clear();
                            comboBox2.Items.Add("Yok");
                            comboBox2.Items.Add(SplitString[4]);
                            comboBox2.Items.Add(SplitString[9]);
                            comboBox2.Items.Add(SplitString[14]);
                            comboBox2.Items.Add(SplitString[19]);

                            comboBox11.Items.Clear();
                            comboBox11.Items.Add("Yok");
                            comboBox11.Items.Add(SplitString[4]);
                            comboBox11.Items.Add(SplitString[9]);
                            comboBox11.Items.Add(SplitString[14]);
                            comboBox11.Items.Add(SplitString[19]);
                            comboBox11.SelectedIndex = int.Parse(SplitString[68]);

                            comboBox13.Items.Clear();
                            comboBox13.Items.Add("Yok");
                            comboBox13.Items.Add(SplitString[4]);
                            comboBox13.Items.Add(SplitString[9]);
                            comboBox13.Items.Add(SplitString[14]);
                            comboBox13.Items.Add(SplitString[19]);
                            comboBox13.SelectedIndex = int.Parse(SplitString[69]);

                            
                            // comboBox2's index is set only after its items are rebuilt above. The
                            // other lists here keep their own items, so each field must be a valid
                            // index into them.
                            comboBox2.SelectedIndex = int.Parse(SplitString[67]);
                            comboBox3.SelectedIndex = int.Parse(SplitString[56]);
                            comboBox9.SelectedIndex = int.Parse(SplitString[22]);
                            comboBox8.SelectedIndex = int.Parse(SplitString[25]);
                            comboBox10.SelectedIndex = int.Parse(SplitString[23]);
                            comboBox12.SelectedIndex = int.Parse(SplitString[26]);
                            // Field 37 must be at least 22 characters long. Characters 0 to 9 go
                            // to label15 and characters 14 to 21 go to label16.
                            string DateString = SplitString[37];
                            label15.Text = DateString.Substring(0, 10);
                            label16.Text = DateString.Substring(14, 8);

                            

                            // The four channels each use five fields starting at 1, 6, 11 and 16.
                            // The first field of each group fills a text box, the second a list
                            // index, the third a check box, the fourth a name and the fifth a
                            // button state.
                            textBox9.Text = SplitString[1];
                            textBox10.Text = SplitString[6];
                            textBox11.Text = SplitString[11];
                            textBox12.Text = SplitString[16];

                            comboBox4.SelectedIndex = int.Parse(SplitString[2]);
                            comboBox5.SelectedIndex = int.Parse(SplitString[7]);
                            comboBox6.SelectedIndex = int.Parse(SplitString[12]);
                            comboBox7.SelectedIndex = int.Parse(SplitString[17]);

                            
                            // Each box is cleared first and then checked only when its field is
                            // exactly "1".
                            checkBox2.Checked = false;
                            if (SplitString[3] == "1")
                            {
                                checkBox2.Checked = true;
                            }
                            checkBox3.Checked = false;
                            if (SplitString[8] == "1")
                            {
                                checkBox3.Checked = true;
                            }
                            checkBox4.Checked = false;
                            if (SplitString[13] == "1")
                            {
                                checkBox4.Checked = true;
                            }

                            checkBox5.Checked = false;
                            if (SplitString[18] == "1")
                            {
                                checkBox5.Checked = true;
                            }


                            // Fields 63 to 66 fill labels 20, 22, 21 and 23 in that order. A blank
                            // field is shown as "xx:xx".
                            label20.Text = SplitString[63];
                            label22.Text = SplitString[64];
                            label21.Text = SplitString[65];
                            label23.Text = SplitString[66];
                            if (label20.Text == "")
                            {
                                label20.Text = "xx:xx";
                            }
                            if (label21.Text == "")
                            {
                                label21.Text = "xx:xx";
                            }
                            if (label22.Text == "")
                            {
                                label22.Text = "xx:xx";
                            }
                            if (label23.Text == "")
                            {
                                label23.Text = "xx:xx";
                            }


                            // All four buttons start red with "Aç". A field of "1" switches its
                            // button to DarkGreen with "Kapat". button10 reads field 5, button11
                            // field 10, button13 field 15 and button12 field 20.
                            button10.BackColor = Color.Red;
                            button10.Text = "Aç";
                            button11.BackColor = Color.Red;
                            button11.Text = "Aç";
                            button13.BackColor = Color.Red;
                            button13.Text = "Aç";
                            button12.BackColor = Color.Red;
                            button12.Text = "Aç";

                            if (SplitString[5] == "1")
                            {
                                button10.Text = "Kapat";
                                button10.BackColor = Color.DarkGreen;
                            }

                            if (SplitString[10] == "1")
                            {
                                button11.Text = "Kapat";
                                button11.BackColor = Color.DarkGreen;
                            }

                            if (SplitString[15] == "1")
                            {
                                button13.Text = "Kapat";
                                button13.BackColor = Color.DarkGreen;
                            }

                            if (SplitString[20] == "1")
                            {
                                button12.Text = "Kapat";
                                button12.BackColor = Color.DarkGreen;
                            }
                            // The channel names from fields 4, 9, 14 and 19 fill these text boxes
                            // as well as the list entries above.
                            textBox5.Text = SplitString[4];
                            textBox6.Text = SplitString[9];
                            textBox7.Text = SplitString[14];
                            textBox8.Text = SplitString[19];

                            textBox13.Text = SplitString[54];
                            textBox14.Text = SplitString[55];


                            // Label 24 shows field 21 and label 25 shows field 24. A field of "1"
                            // at index 47 or 48 turns the matching label LightPink; otherwise it
                            // is LightSkyBlue.
                            label24.Text = SplitString[21];
                            label25.Text = SplitString[24];


                            label24.BackColor = System.Drawing.Color.LightSkyBlue;
                            if (SplitString[47] == "1")
                            {
                                label24.BackColor = Color.LightPink;
                            }

                            label25.BackColor = System.Drawing.Color.LightSkyBlue;
                            if (SplitString[48] == "1")
                            {
                                label25.BackColor = Color.LightPink;
                            }
                        }



                        // The settings controls are refilled only while groupBox9 is hidden.
                        if (groupBox9.Visible == false)
                        {
                            // comboBox14 lists fields 58 to 61 and comboBox16 lists fields 59 to
                            // 61, and both start at their first item.
                            comboBox14.Items.Clear();

                            comboBox14.Items.Add(SplitString[58]);
                            comboBox14.Items.Add(SplitString[59]);
                            comboBox14.Items.Add(SplitString[60]);
                            comboBox14.Items.Add(SplitString[61]);
                            comboBox14.SelectedIndex = 0;


                            textBox18.Text = SplitString[34];
                            textBox17.Text = SplitString[35];
                            textBox19.Text = SplitString[36];
                            // The device's date and time from field 37, as label15 and label16
                            // show them above.
                            textBox21.Text = SplitString[37].Substring(0, 10) + " " + SplitString[37].Substring(14, 8);
                            textBox20.Text = SplitString[38];


                            comboBox15.SelectedIndex = int.Parse(SplitString[70]);
                            // Field 62 is kept in the form field AutorizedValue rather than in a
                            // control.
                            AutorizedValue = SplitString[62];

                            comboBox16.Items.Clear();
                            comboBox16.Items.Add(SplitString[59]);
                            comboBox16.Items.Add(SplitString[60]);
                            comboBox16.Items.Add(SplitString[61]);
                            comboBox16.SelectedIndex = 0;

                            // The check-box captions reuse the channel names from fields 4, 9, 14
                            // and 19.
                            checkBox6.Text = SplitString[4];
                            checkBox7.Text = SplitString[9];
                            checkBox8.Text = SplitString[14];
                            checkBox9.Text = SplitString[19];
                            textBox24.Text = SplitString[39];
                            textBox23.Text = SplitString[40];
                            // Fields 41 and 42 hold Base64-encoded UTF-8 text. A field that is not
                            // valid Base64 makes Convert.FromBase64String throw a FormatException.
                            byte[] data = Convert.FromBase64String(SplitString[41]);
                            textBox25.Text = Encoding.UTF8.GetString(data);
                            data = Convert.FromBase64String(SplitString[42]);
                            textBox22.Text = Encoding.UTF8.GetString(data);
                            textBox26.Text = SplitString[44];
                            checkBox11.Text = SplitString[54];
                            checkBox12.Text = SplitString[55];
                            textBox27.Text = SplitString[45];
                            // All four boxes are cleared before being set from their fields:
                            // checkBox11 from 51, checkBox12 from 52, checkBox14 from 53 and
                            // checkBox13 from 43.
                            checkBox11.Checked = false;
                            checkBox12.Checked = false;
                            checkBox13.Checked = false;
                            checkBox14.Checked = false;
                            if (SplitString[51] == "1")
                            {
                                checkBox11.Checked = true;
                            }
                            if (SplitString[52] == "1")
                            {
                                checkBox12.Checked = true;
                            }
                            if (SplitString[53] == "1")
                            {
                                checkBox14.Checked = true;
                            }
                            if (SplitString[43] == "1")
                            {
                                checkBox13.Checked = true;
                            }

                            textBox28.Text = SplitString[71];
                            textBox29.Text = SplitString[72];
                            textBox30.Text = SplitString[73];
                            textBox31.Text = SplitString[74];

                            label54.Text = SplitString[76];
                        }
                    }
                    else
                    {
                        // An "HATA" reply from the selected device clears the pages through
                        // ClearPages.
                        ClearPages();
                    }
                }
                else
                {
                    // An empty reply from the selected device clears the pages in the same way.
                    ClearPages();
                }
            }
        }
        /// <summary>
        /// Resets the shared page state whenever the selected tab changes. An index of -1 means no
        /// tab is selected, and the method returns before anything else is reset.
        /// </summary>
        private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int SecimTab = 0;
            SecimTab = tabControl1.SelectedIndex;
            this.groupBox11.BackColor = Color.Transparent;
            if (SecimTab == -1)
            {
                return;
            }

            LoadParameter();
            dataGridView7.Rows.Clear();
            webBrowser1.DocumentText = "";
            // Setting index 0 needs comboBox22 to have at least one item, or SelectedIndex throws.
            comboBox22.SelectedIndex = 0;
            comboBox26.DataSource = null;

            // The form is dimmed to 70% opacity and timer4 is restarted with a 1 ms interval. Its
            // handler runs on the next timer tick after this method returns.
            timer4.Interval = 1;
            this.Opacity = 0.7;
            timer4.Enabled = true;

            checkBox26.Checked = true;
        }

        /// <summary>
        /// Rebuilds a colour from the text that Color.ToString produces. "Color [Red]" has no
        /// comma, so it resolves by name. "Color [A=255, R=10, G=20, B=30]" splits into four parts,
        /// and parts 1 to 3 give the opaque colour (10, 20, 30); the alpha part is ignored. Text
        /// with no '[' is treated as a colour name. Color.FromName returns a colour with every
        /// component zero for an unknown name, and a component above 255 makes FromArgb throw.
        /// </summary>
        private Color LoadColor(string val)
        {
            Color color = Color.Transparent;
            string[] s1 = val.Split('[');
            if (s1.Length > 1)
            {
                s1 = s1[1].Split(']');
                s1 = s1[0].Split(',');
                if (s1.Length > 1)
                {
                    string[] ff = s1[1].Split('=');
                    // The text after '=' is parsed, so " R=10" yields 10.
                    int r = Convert.ToInt16(ff[1]);
                    ff = s1[2].Split('=');
                    int g = Convert.ToInt16(ff[1]);
                    ff = s1[3].Split('=');
                    int b = Convert.ToInt16(ff[1]);
                    color = Color.FromArgb(r, g, b);
                }
                else
                {
                    color = Color.FromName(s1[0]);
                }

            }
            else
            {
                color = Color.FromName(s1[0]);
            }
            return color;
        }

        /// <summary>
        /// Applies the colours stored in row 0 of dt, which must have at least one row. The A label
        /// set is styled from the named columns first. The normal and alarm colour fields are then
        /// set, and finally the A colours are copied to the label sets B through H.
        /// </summary>
        public void LoadAllColor(DataTable dt)
        {
            this.label147A.BackColor = LoadColor(dt.Rows[0]["LowerBody"].ToString());
            this.label148A.BackColor = LoadColor(dt.Rows[0]["TopLabel"].ToString());
            this.label148A.ForeColor = LoadColor(dt.Rows[0]["TopLabelFColor"].ToString());
            this.label153A.BackColor = LoadColor(dt.Rows[0]["BottomLabel"].ToString());
            this.label153A.ForeColor = LoadColor(dt.Rows[0]["BottomLabelFColor"].ToString());
            this.label149A.BackColor = LoadColor(dt.Rows[0]["TempLabel"].ToString());
            this.label149A.ForeColor = LoadColor(dt.Rows[0]["TempLabellFColor"].ToString());
            this.label150A.BackColor = LoadColor(dt.Rows[0]["CLabel"].ToString());
            this.label150A.ForeColor = LoadColor(dt.Rows[0]["CLabelFColor"].ToString());
            this.label151A.BackColor = LoadColor(dt.Rows[0]["HumLabel"].ToString());
            this.label151A.ForeColor = LoadColor(dt.Rows[0]["HumLabelFColor"].ToString());
            this.label152A.BackColor = LoadColor(dt.Rows[0]["HLable"].ToString());
            this.label152A.ForeColor = LoadColor(dt.Rows[0]["HLableFColor"].ToString());

            // These lines read the colours back from label149A and label151A, so they must stay
            // after those labels are set above.
            this.TempBackColor = label149A.BackColor;
            this.TempForeColor = label149A.ForeColor;
            this.HumBackColor = label151A.BackColor;
            this.HumForeColor = label151A.ForeColor;
            // The alarm colours come straight from their columns and are stored in fields only,
            // not on any label here.
            this.TempAlarmBackColor = LoadColor(dt.Rows[0]["TempAlarmLabel"].ToString());
            this.TempAlarmForeColor = LoadColor(dt.Rows[0]["TempAlarmLabelFColor"].ToString());
            this.HumAlarmBackColor = LoadColor(dt.Rows[0]["HumAlarmLabel"].ToString());
            this.HumAlarmForeColor = LoadColor(dt.Rows[0]["HumAlarmLabelFColor"].ToString());



            // Sets B to H are not read from dt. They repeat the A colours property by property, so
            // a colour change for every set only needs the A assignments above.
            this.label147B.BackColor = this.label147A.BackColor;
            this.label148B.BackColor = this.label148A.BackColor;
            this.label148B.ForeColor = this.label148A.ForeColor;
            this.label153B.BackColor = this.label153A.BackColor;
            this.label153B.ForeColor = this.label153A.ForeColor;
            this.label149B.BackColor = this.label149A.BackColor;
            this.label149B.ForeColor = this.label149A.ForeColor;
            this.label150B.BackColor = this.label150A.BackColor;
            this.label150B.ForeColor = this.label150A.ForeColor;
            this.label151B.BackColor = this.label151A.BackColor;
            this.label151B.ForeColor = this.label151A.ForeColor;
            this.label152B.BackColor = this.label152A.BackColor;
            this.label152B.ForeColor = this.label152A.ForeColor;

            this.label147C.BackColor = this.label147A.BackColor;
            this.label148C.BackColor = this.label148A.BackColor;
            this.label148C.ForeColor = this.label148A.ForeColor;
            this.label153C.BackColor = this.label153A.BackColor;
            this.label153C.ForeColor = this.label153A.ForeColor;
            this.label149C.BackColor = this.label149A.BackColor;
            this.label149C.ForeColor = this.label149A.ForeColor;
            this.label150C.BackColor = this.label150A.BackColor;
            this.label150C.ForeColor = this.label150A.ForeColor;
            this.label151C.BackColor = this.label151A.BackColor;
            this.label151C.ForeColor = this.label151A.ForeColor;
            this.label152C.BackColor = this.label152A.BackColor;
            this.label152C.ForeColor = this.label152A.ForeColor;

            this.label147D.BackColor = this.label147A.BackColor;
            this.label148D.BackColor = this.label148A.BackColor;
            this.label148D.ForeColor = this.label148A.ForeColor;
            this.label153D.BackColor = this.label153A.BackColor;
            this.label153D.ForeColor = this.label153A.ForeColor;
            this.label149D.BackColor = this.label149A.BackColor;
            this.label149D.ForeColor = this.label149A.ForeColor;
            this.label150D.BackColor = this.label150A.BackColor;
            this.label150D.ForeColor = this.label150A.ForeColor;
            this.label151D.BackColor = this.label151A.BackColor;
            this.label151D.ForeColor = this.label151A.ForeColor;
            this.label152D.BackColor = this.label152A.BackColor;
            this.label152D.ForeColor = this.label152A.ForeColor;

            this.label147E.BackColor = this.label147A.BackColor;
            this.label148E.BackColor = this.label148A.BackColor;
            this.label148E.ForeColor = this.label148A.ForeColor;
            this.label153E.BackColor = this.label153A.BackColor;
            this.label153E.ForeColor = this.label153A.ForeColor;
            this.label149E.BackColor = this.label149A.BackColor;
            this.label149E.ForeColor = this.label149A.ForeColor;
            this.label150E.BackColor = this.label150A.BackColor;
            this.label150E.ForeColor = this.label150A.ForeColor;
            this.label151E.BackColor = this.label151A.BackColor;
            this.label151E.ForeColor = this.label151A.ForeColor;
            this.label152E.BackColor = this.label152A.BackColor;
            this.label152E.ForeColor = this.label152A.ForeColor;

            this.label147F.BackColor = this.label147A.BackColor;
            this.label148F.BackColor = this.label148A.BackColor;
            this.label148F.ForeColor = this.label148A.ForeColor;
            this.label153F.BackColor = this.label153A.BackColor;
            this.label153F.ForeColor = this.label153A.ForeColor;
            this.label149F.BackColor = this.label149A.BackColor;
            this.label149F.ForeColor = this.label149A.ForeColor;
            this.label150F.BackColor = this.label150A.BackColor;
            this.label150F.ForeColor = this.label150A.ForeColor;
            this.label151F.BackColor = this.label151A.BackColor;
            this.label151F.ForeColor = this.label151A.ForeColor;
            this.label152F.BackColor = this.label152A.BackColor;
            this.label152F.ForeColor = this.label152A.ForeColor;

            this.label147G.BackColor = this.label147A.BackColor;
            this.label148G.BackColor = this.label148A.BackColor;
            this.label148G.ForeColor = this.label148A.ForeColor;
            this.label153G.BackColor = this.label153A.BackColor;
            this.label153G.ForeColor = this.label153A.ForeColor;
            this.label149G.BackColor = this.label149A.BackColor;
            this.label149G.ForeColor = this.label149A.ForeColor;
            this.label150G.BackColor = this.label150A.BackColor;
            this.label150G.ForeColor = this.label150A.ForeColor;
            this.label151G.BackColor = this.label151A.BackColor;
            this.label151G.ForeColor = this.label151A.ForeColor;
            this.label152G.BackColor = this.label152A.BackColor;
            this.label152G.ForeColor = this.label152A.ForeColor;

            this.label147H.BackColor = this.label147A.BackColor;
            this.label148H.BackColor = this.label148A.BackColor;
            this.label148H.ForeColor = this.label148A.ForeColor;
            this.label153H.BackColor = this.label153A.BackColor;
            this.label153H.ForeColor = this.label153A.ForeColor;
            this.label149H.BackColor = this.label149A.BackColor;
            this.label149H.ForeColor = this.label149A.ForeColor;
            this.label150H.BackColor = this.label150A.BackColor;
            this.label150H.ForeColor = this.label150A.ForeColor;
            this.label151H.BackColor = this.label151A.BackColor;
            this.label151H.ForeColor = this.label151A.ForeColor;
            this.label152H.BackColor = this.label152A.BackColor;
            this.label152H.ForeColor = this.label152A.ForeColor;
        }

    }
}
