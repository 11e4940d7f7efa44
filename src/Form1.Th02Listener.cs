/*
 * Runs the TCP side of the TH-02 device grid. OpenTh02 opens one TcpListener for each TH-02 row
 * that has a port in cell 9, and timer_listener then starts one ListenTh02 thread per listener,
 * one per tick. Each thread accepts a single device and posts every received frame to TH02_Come on
 * the UI thread. It answers each frame with either a pending command taken from the row's cell 13
 * or the shared DeviceDate text. TH02_Come parses the carriage-return separated frame, updates the
 * grid row, checks the stored limits, logs to SQL and fills the detail panel for the selected row.
 * When any connection ends or fails, CloseListener stops every listener and Ex_Come restarts
 * timer7, whose tick reopens them all through OpenTh02.
 */
using System;
using System.Windows.Forms;
using System.Data.Sql;
using Microsoft.Win32;
using System.Management;
using System.Drawing;
using System.Data.SqlClient;
using System.Threading;
using System.Data;
using System.Drawing.Drawing2D;
using IXRENEX.Properties;
using System.Linq;
using System.Text;
using System.ServiceProcess;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Resources;
using System.Runtime.Remoting.Messaging;

namespace deneme
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Handles one received chunk, given as the device text, then a char 2, then the 4-digit
        /// local port. Only the first grid row whose cell 9 equals that port is updated, because
        /// the method returns after it. If no row matches, nothing changes. All fields are read by
        /// position after splitting on carriage returns, so the indices below depend on the field
        /// order of the frame.
        /// </summary>
        private void TH02_Come(string msg)
        {
            // ListenTh02 appends char 2 and the port, so Msg1[1] is always the port text and
            // Msg1[0] is the raw frame.
            string[] Msg1 = msg.Split((char)2);
            string[] Msg = Msg1[0].Split((char)13);
            // A read that holds only part of a frame is skipped; a whole frame has 24 fields.
            if (Msg.Length < 24) return;
            // Field 3 holds the temperature as three integer digits and one decimal digit. For
            // "0235", the first three give 23 and the fourth gives "5", so TempValue is "23,5".
            // Leading zeros vanish through the Int32 round trip.
            int intValue = Convert.ToInt32(Msg[3].Substring(0, 3));
            string TempValue = intValue.ToString() + "," + Msg[3].Substring(3, 1);
            // Humidity in field 4 is used as sent, without the integer/decimal split applied to
            // temperature.
            string HumValue = Msg[4];
            // Field 5 starts the stored lower temperature limit. When its first three characters
            // are blank, no limits are built and TempMem_ stays empty.
            string TempMemValue = Convert.ToString(Msg[5].Substring(0, 3));
            string TempMem_ = "";
            string HumMemValue = Msg[9];
            string AlarmStatus = Msg[10];
            if (TempMemValue.Trim() != "")
            {
                // The lower limit from field 5 and the upper limit from field 6 use the same 3+1
                // digit layout: "0180" and "0300" give "18,0 / 30,0". The " / " separator is what
                // the later Split('/') calls rely on.
                intValue = Convert.ToInt32(TempMemValue);
                TempMem_ = intValue.ToString() + "," + Msg[5].Substring(3, 1);
                intValue = Convert.ToInt32(Msg[6].Substring(0, 3));
                TempMem_ += " / " + intValue.ToString() + "," + Msg[6].Substring(3, 1);
            }
            // Fields 7 and 8 are the humidity limits. "FF" in field 7 means none, which leaves
            // HumMem_ empty, so the humidity range check and the min/max boxes below are skipped.
            string HumMem_ = Msg[7];
            if (HumMem_ != "FF")
            {
                HumMem_ = HumMem_ + " / " + Msg[8];
            }
            else
            {
                HumMem_ = "";
            }

            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                // Cell 9 holds the port the row listens on (OpenTh02 opens its listener on that
                // value), so it is compared with the port the frame arrived on.
                string DeviceIp = Convert.ToString(dataGridView1.Rows[i].Cells[9].Value);
                if (DeviceIp == Msg1[1])
                {
                    // Marks the row online: the cell 2 image, cell 5 set to "1" (Ex_Come and
                    // CloseListener set it back to "0"), and the raw chunk kept in cell 3.
                    dataGridView1.Rows[i].Cells[2].Value = new Bitmap(Resources.yes_1_);
                    dataGridView1.Rows[i].Cells[5].Value = "1";
                    dataGridView1.Rows[i].Cells[3].Value = msg;
                    // Cell 8 is a one-shot flag. When it is true, it is cleared here and exactly
                    // one TempHumEvent row is written for this frame. Later frames don't log again
                    // until the flag is set to true again.
                    bool TH02_Last_Saved = Convert.ToBoolean(dataGridView1.Rows[i].Cells[8].Value);
                    // An alarm field of "0" paints the row white; any other value paints it
                    // OrangeRed.
                    if (AlarmStatus == "0")
                    {
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                    }
                    else
                    {
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.OrangeRed;
                    }

                    string TempMem;
                    string HumMem;


                    if (TH02_Last_Saved)
                    {

                        dataGridView1.Rows[i].Cells[8].Value = false;
                        string EventDeviceIp = Convert.ToString(dataGridView1.Rows[i].Cells[1].Value);
                        string EventDeviceName = Convert.ToString(dataGridView1.Rows[i].Cells[0].Value);
                        string EventTemp = TempValue + " ºC";
                        string EventHum = HumValue + " %RH";
                        DateTime EventDate = DateTime.Now;
                        // A fresh connection is opened, used and disposed for this insert.
                        // ClearAllPools afterwards empties every pooled connection of the process,
                        // so the next Open builds a new one.
                        var dbcon_TH02_Event = new SqlConnection(ConnectionStr);
                        string sqlinsert_TH02_Event = "Insert Into TempHumEvent (EventDeviceIP,EventDeviceName,EventTemp,EventHum,EventTempMem,EventHumMem,EventName,EventOperator,EventChannel,Eventdate) values (@EventDeviceIP,@EventDeviceName,@EventTemp,@EventHum,@EventTempMem,@EventHumMem,@EventName,@EventOperator,@EventChannel,@Eventdate)";
                        var dbcmd_TH02_Event = new SqlCommand(sqlinsert_TH02_Event, dbcon_TH02_Event);
                        TempMem = TempMem_;
                        HumMem = HumMem_;
                        // Units are only appended to non-empty limit texts, so a device without
                        // limits stores empty strings rather than a lone unit.
                        if (TempMem != "")
                        {
                            TempMem += " ºC";
                        }
                        if (HumMem != "")
                        {
                            HumMem += " %RH";
                        }
                        dbcmd_TH02_Event.Parameters.Add("@EventDeviceIP", SqlDbType.NVarChar).Value = EventDeviceIp;
                        dbcmd_TH02_Event.Parameters.Add("@EventDeviceName", SqlDbType.NVarChar).Value = EventDeviceName;
                        dbcmd_TH02_Event.Parameters.Add("@EventTemp", SqlDbType.NVarChar).Value = EventTemp;
                        dbcmd_TH02_Event.Parameters.Add("@EventHum", SqlDbType.NVarChar).Value = EventHum;
                        dbcmd_TH02_Event.Parameters.Add("@EventTempMem", SqlDbType.NVarChar).Value = TempMem;
                        dbcmd_TH02_Event.Parameters.Add("@EventHumMem", SqlDbType.NVarChar).Value = HumMem;
                        // EventName and EventOperator are fixed texts, and EventChannel is empty
                        // for every row logged from here.
                        dbcmd_TH02_Event.Parameters.Add("@EventName", SqlDbType.NVarChar).Value = "Periyodik Kontrol";
                        dbcmd_TH02_Event.Parameters.Add("@EventOperator", SqlDbType.NVarChar).Value = "Bilgisayar";
                        dbcmd_TH02_Event.Parameters.Add("@EventChannel", SqlDbType.NVarChar).Value = "";
                        // The timestamp is the PC's local time when the frame is handled, not a
                        // time sent by the device.
                        dbcmd_TH02_Event.Parameters.Add("@Eventdate", SqlDbType.DateTime).Value = EventDate;

                        dbcon_TH02_Event.Open();
                        dbcmd_TH02_Event.ExecuteNonQuery();
                        dbcon_TH02_Event.Close();
                        dbcon_TH02_Event.Dispose();
                        dbcmd_TH02_Event.Dispose();
                        SqlConnection.ClearAllPools();
                    }
                    // Temperature breaches set Reading_Alarm and humidity breaches set Alarm_Open.
                    // All flags stay false unless the frame's alarm field is exactly "1", whatever
                    // the readings are.
                    bool Reading_Alarm = false;
                    bool Temp_Alarm_Lower = false;
                    bool Temp_Alarm_Upper = false;
                    bool Hum_Alarm_Lower = false;
                    bool Hum_Alarm_Upper = false;
                    bool Alarm_Open = false;
                    if (AlarmStatus == "1")
                    {
                        string[] List_Now0 = TempMem_.Split('/');
                        if (List_Now0.Length > 1)
                        {
                            double Temp_Now = Convert.ToDouble(TempValue);
                            double Old_Min = Convert.ToDouble(List_Now0[0].Trim());
                            double Old_Max = Convert.ToDouble(List_Now0[1].Trim());
                            if (Temp_Now < Old_Min)
                            {
                                Temp_Alarm_Lower = true;
                                Reading_Alarm = true;
                            }
                            if (Temp_Now > Old_Max)
                            {
                                Temp_Alarm_Upper = true;
                                Reading_Alarm = true;
                            }
                        }
                        // Humidity limits come from HumMem_ in "min / max" form and are only
                        // checked when field 7 was not "FF".
                        List_Now0 = HumMem_.Split('/');
                        if (List_Now0.Length > 1)
                        {
                            double Hum_Now = Convert.ToDouble(HumValue);
                            double Old_Min = Convert.ToDouble(List_Now0[0].Trim());
                            double Old_Max = Convert.ToDouble(List_Now0[1].Trim());
                            if (Hum_Now < Old_Min)
                            {
                                Hum_Alarm_Lower = true;
                                Alarm_Open = true;
                            }
                            if (Hum_Now > Old_Max)
                            {
                                Hum_Alarm_Upper = true;
                                Alarm_Open = true;
                            }
                        }
                    }

                    // The unit-suffixed limit texts are rebuilt on every frame, not only when an
                    // event is logged, because CheckViewKanal and AlarmStartStopDatabase need them
                    // below.
                    TempMem = TempMem_;
                    HumMem = HumMem_;
                    if (TempMem != "")
                    {
                        TempMem += " ºC";
                    }
                    if (HumMem != "")
                    {
                        HumMem += " %Rh";
                    }

                    string DeviceName2 = Convert.ToString(dataGridView1.Rows[i].Cells[0].Value);
                    string DeviceIp2 = Convert.ToString(dataGridView1.Rows[i].Cells[1].Value);
                    // The device's settings row is looked up by the name and IP in cells 0 and 1.
                    // Every use below reads dbTable.Rows[0], so a matching TempHumDevice row must
                    // exist or the indexing throws.
                    string sqlSorgu = "Select * From TempHumDevice where (DeviceName=@DeviceName and DeviceIp=@DeviceIp)";
                    SqlConnection db = new SqlConnection(ConnectionStr);
                    SqlCommand cmd = new SqlCommand(sqlSorgu, db);
                    cmd.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DeviceName2;
                    cmd.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = DeviceIp2;
                    SqlDataAdapter dAdapter = new SqlDataAdapter();
                    dAdapter.SelectCommand = cmd;
                    DataTable dbTable = new DataTable();
                    dAdapter.Fill(dbTable);

                    string IsRed_Temp = "";
                    string IsRed_Hum = "";
                    // Arrow marks are ⇩ for below the lower limit and ⇧ for above the upper. Upper
                    // is tested last, so it wins if both were set. The arrow is appended to the
                    // value text sent to each channel, for example "31,2⇧".
                    if (Temp_Alarm_Lower == true)
                    {
                        IsRed_Temp = "⇩";
                    }
                    if (Temp_Alarm_Upper == true)
                    {
                        IsRed_Temp = "⇧";
                    }
                    if (Hum_Alarm_Lower == true)
                    {
                        IsRed_Hum = "⇩";
                    }
                    if (Hum_Alarm_Upper == true)
                    {
                        IsRed_Hum = "⇧";
                    }

                    // Channel 1 is always refreshed; channels 2 to 8 only when their Temp{n}Font
                    // field is non-zero. Every call passes the same readings and zone name
                    // TempHumZoneName1, and differs only in the ViewCh column and the channel
                    // number text.
                    CheckViewKanal(Reading_Alarm, Alarm_Open, TempValue + IsRed_Temp, HumValue + IsRed_Hum, TempMem, HumMem, dbTable.Rows[0]["ViewCh1"].ToString(), dbTable.Rows[0]["TempHumZoneName1"].ToString(), dbTable.Rows[0]["DeviceName"].ToString(), dbTable.Rows[0]["DeviceType"].ToString(), "1");
                    if (Temp2Font != 0)
                    {
                        CheckViewKanal(Reading_Alarm, Alarm_Open, TempValue + IsRed_Temp, HumValue + IsRed_Hum, TempMem, HumMem, dbTable.Rows[0]["ViewCh2"].ToString(), dbTable.Rows[0]["TempHumZoneName1"].ToString(), dbTable.Rows[0]["DeviceName"].ToString(), dbTable.Rows[0]["DeviceType"].ToString(), "2");
                    }
                    if (Temp3Font != 0)
                    {
                        CheckViewKanal(Reading_Alarm, Alarm_Open, TempValue + IsRed_Temp, HumValue + IsRed_Hum, TempMem, HumMem, dbTable.Rows[0]["ViewCh3"].ToString(), dbTable.Rows[0]["TempHumZoneName1"].ToString(), dbTable.Rows[0]["DeviceName"].ToString(), dbTable.Rows[0]["DeviceType"].ToString(), "3");
                    }
                    if (Temp4Font != 0)
                    {
                        CheckViewKanal(Reading_Alarm, Alarm_Open, TempValue + IsRed_Temp, HumValue + IsRed_Hum, TempMem, HumMem, dbTable.Rows[0]["ViewCh4"].ToString(), dbTable.Rows[0]["TempHumZoneName1"].ToString(), dbTable.Rows[0]["DeviceName"].ToString(), dbTable.Rows[0]["DeviceType"].ToString(), "4");
                    }
                    if (Temp5Font != 0)
                    {
                        CheckViewKanal(Reading_Alarm, Alarm_Open, TempValue + IsRed_Temp, HumValue + IsRed_Hum, TempMem, HumMem, dbTable.Rows[0]["ViewCh5"].ToString(), dbTable.Rows[0]["TempHumZoneName1"].ToString(), dbTable.Rows[0]["DeviceName"].ToString(), dbTable.Rows[0]["DeviceType"].ToString(), "5");
                    }
                    if (Temp6Font != 0)
                    {
                        CheckViewKanal(Reading_Alarm, Alarm_Open, TempValue + IsRed_Temp, HumValue + IsRed_Hum, TempMem, HumMem, dbTable.Rows[0]["ViewCh6"].ToString(), dbTable.Rows[0]["TempHumZoneName1"].ToString(), dbTable.Rows[0]["DeviceName"].ToString(), dbTable.Rows[0]["DeviceType"].ToString(), "6");
                    }
                    if (Temp7Font != 0)
                    {
                        CheckViewKanal(Reading_Alarm, Alarm_Open, TempValue + IsRed_Temp, HumValue + IsRed_Hum, TempMem, HumMem, dbTable.Rows[0]["ViewCh7"].ToString(), dbTable.Rows[0]["TempHumZoneName1"].ToString(), dbTable.Rows[0]["DeviceName"].ToString(), dbTable.Rows[0]["DeviceType"].ToString(), "7");
                    }
                    if (Temp8Font != 0)
                    {
                        CheckViewKanal(Reading_Alarm, Alarm_Open, TempValue + IsRed_Temp, HumValue + IsRed_Hum, TempMem, HumMem, dbTable.Rows[0]["ViewCh8"].ToString(), dbTable.Rows[0]["TempHumZoneName1"].ToString(), dbTable.Rows[0]["DeviceName"].ToString(), dbTable.Rows[0]["DeviceType"].ToString(), "8");
                    }

                    string Temp_Is_Red = IsRed_Temp;
                    string Hum_Is_Red = IsRed_Hum;
                    // Called on every matching frame with both alarm flags and arrow marks, so
                    // AlarmStartStopDatabase receives the current state whether or not it changed.
                    AlarmStartStopDatabase(Temp_Is_Red, Hum_Is_Red, DeviceName2, DeviceIp2, TempValue + " ºC", HumValue + " %Rh", TempMem, HumMem, Reading_Alarm, Alarm_Open, "TempAlarmStopStart", "HumAlarmStopStart", dbTable.Rows[0]["TempHumZoneName1"].ToString());
                    // The detail panel is only refreshed when one of the row's first three cells
                    // is selected and checkBox1 is unchecked. Otherwise the method ends after the
                    // grid, channel and database updates.
                    if (dataGridView1.Rows[i].Cells[0].Selected | dataGridView1.Rows[i].Cells[1].Selected | dataGridView1.Rows[i].Cells[2].Selected)
                    {
                        if (checkBox1.Checked == false)
                        {
                            textBox80.Text = dbTable.Rows[0]["TempHumZoneName1"].ToString();
                            // The font size is chosen from the label's previous text, before it is
                            // overwritten below: more than 4 characters gives 22 pt, otherwise 30
                            // pt. Both labels always get the same size.
                            if (label116.Text.Length > 4)
                            {
                                label116.Font = new Font("Verdana", 22, FontStyle.Bold);
                                label115.Font = new Font("Verdana", 22, FontStyle.Bold);
                            }
                            else
                            {
                                label116.Font = new Font("Verdana", 30, FontStyle.Bold);
                                label115.Font = new Font("Verdana", 30, FontStyle.Bold);
                            }
                            label116.Text = TempValue;
                            label115.Text = HumValue;
                            textBox76.Text = Convert.ToString(dataGridView1.Rows[i].Cells[1].Value);
                            textBox77.Text = DeviceIp;
                            // The labels get the same arrows as the channel texts and turn red on
                            // a breach. This method only ever sets their BackColor to red, never
                            // back.
                            if (Temp_Alarm_Lower)
                            {
                                label116.Text = label116.Text + "⇩";
                                label116.BackColor = Color.Red;
                            }
                            if (Temp_Alarm_Upper)
                            {
                                label116.Text = label116.Text + "⇧";
                                label116.BackColor = Color.Red;
                            }
                            if (Hum_Alarm_Lower)
                            {
                                label115.Text = label115.Text + "⇩";
                                label115.BackColor = Color.Red;
                            }
                            if (Hum_Alarm_Upper)
                            {
                                label115.Text = label115.Text + "⇧";
                                label115.BackColor = Color.Red;
                            }

                            label112.Text = DateTime.Now.ToShortDateString();
                            label111.Text = DateTime.Now.ToLongTimeString();
                            textBox68.Text = TempMem_;
                            textBox69.Text = HumMem_;
                            // The min and max boxes are only filled when the limit text contains a
                            // "/". With no limits, textBox64 to textBox67 keep whatever they
                            // showed before.
                            string[] List_Now = TempMem_.Split('/');
                            if (List_Now.Length > 1)
                            {
                                textBox67.Text = List_Now[0].Trim();
                                textBox66.Text = List_Now[1].Trim();
                            }
                            List_Now = HumMem_.Split('/');
                            if (List_Now.Length > 1)
                            {
                                textBox65.Text = List_Now[0].Trim();
                                textBox64.Text = List_Now[1].Trim();
                            }
                            // Units are added after the split so that the split above sees the
                            // bare numbers.
                            if (textBox68.Text != "")
                            {
                                textBox68.Text += " ºC";
                            }
                            if (textBox69.Text != "")
                            {
                                textBox69.Text += " %Rh";
                            }
                            // Field 1 must be at least 12 characters long. It is shown as six
                            // 2-character groups joined by colons, so "ABCDEFGHIJKL" is shown as
                            // "AB:CD:EF:GH:IJ:KL".
                            textBox70.Text = Msg[1].Substring(0, 2) + ":";
                            textBox70.Text = textBox70.Text + Msg[1].Substring(2, 2) + ":";
                            textBox70.Text = textBox70.Text + Msg[1].Substring(4, 2) + ":";
                            textBox70.Text = textBox70.Text + Msg[1].Substring(6, 2) + ":";
                            textBox70.Text = textBox70.Text + Msg[1].Substring(8, 2) + ":";
                            textBox70.Text = textBox70.Text + Msg[1].Substring(10, 2);
                            textBox71.Text = Msg[2];
                            // Field 9 chooses the power label: "1" shows Elektrik, and any other
                            // value shows Batarya.
                            if (HumMemValue == "1")
                            {
                                label126.Text = "Elektrik";
                                label126.BackColor = Color.LightGreen;
                            }
                            else
                            {
                                label126.Text = "Batarya";
                                label126.BackColor = Color.LightPink;
                            }
                            if (AlarmStatus == "0")
                            {
                                label127.Text = "Yok";
                                label127.BackColor = Color.LightGreen;
                            }
                            else
                            {
                                label127.Text = "Var";
                                label127.BackColor = Color.LightPink;
                            }
                            // A second, identical lookup supplies the zone names and the
                            // User{n}Name columns used further down, so it also needs the device
                            // row to exist.
                            string sqlSorgu2 = "Select * From TempHumDevice where (DeviceName=@DeviceName and DeviceIp=@DeviceIp)";
                            SqlConnection db2 = new SqlConnection(ConnectionStr);
                            SqlCommand cmd2 = new SqlCommand(sqlSorgu2, db2);
                            cmd2.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DeviceName2;
                            cmd2.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = DeviceIp2;
                            SqlDataAdapter dAdapter2 = new SqlDataAdapter();
                            dAdapter2.SelectCommand = cmd2;
                            DataTable db2Table = new DataTable();
                            dAdapter2.Fill(db2Table);
                            textBox72.Text = db2Table.Rows[0]["Zone1Name"].ToString();
                            textBox73.Text = db2Table.Rows[0]["Zone2Name"].ToString();
                            textBox74.Text = db2Table.Rows[0]["Zone3Name"].ToString();
                            textBox75.Text = db2Table.Rows[0]["Zone4Name"].ToString();

                            // Field 17 "0" shows the no_1_ picture and the arm-style button; any
                            // other value shows the cancel-style button. Field 17 is also stored
                            // in cell 12 below.
                            if (Msg[17] == "0")
                            {
                                pictureBox17.BackgroundImage = new Bitmap(Resources.no_1_);
                                button31.Text = "Alarmı Kur";
                                button31.BackColor = Color.OrangeRed;
                                toolTip1.SetToolTip(button31, "Alarmı Kur");
                            }
                            else
                            {
                                pictureBox17.BackgroundImage = new Bitmap(Resources.noentry);
                                button31.Text = "Alarmı İptal Et";
                                button31.BackColor = Color.LightGreen;
                                toolTip1.SetToolTip(button31, "Alarmı İptal Et");
                            }
                            // Fields 15 and 16 are copied to cells 14 and 15, and they also choose
                            // the status text in label134 further down.
                            dataGridView1.Rows[i].Cells[14].Value = Msg[15];
                            dataGridView1.Rows[i].Cells[15].Value = Msg[16];

                            string IsNew = Msg[22];

                            string IsOld = Msg[23];
                            // Fields 22 and 23 drive checkBox22 and checkBox21: exactly "1" checks
                            // the box, anything else unchecks it. Field 22 is also stored in cell
                            // 10.
                            if (IsNew == "1")
                            {
                                checkBox22.Checked = true;
                            }
                            else
                            {
                                checkBox22.Checked = false;
                            }
                            if (IsOld == "1")
                            {
                                checkBox21.Checked = true;
                            }
                            else
                            {
                                checkBox21.Checked = false;
                            }

                            dataGridView1.Rows[i].Cells[10].Value = Msg[22];
                            // Field 19 must hold at least 8 characters, read as four 2-character
                            // codes. Each code equal to "04" shows OK_1_ in its picture box, and
                            // any other code shows no_1_, so "04020404" gives OK, no, OK, OK. The
                            // whole field is kept in cell 11.
                            string TempHum = Msg[19];
                            string CurrentHum = TempHum.Substring(0, 2);
                            string RecordStatus = TempHum.Substring(2, 2);
                            string HistoryHum = TempHum.Substring(4, 2);
                            string MaxMinNowHum = TempHum.Substring(6, 2);
                            dataGridView1.Rows[i].Cells[11].Value = TempHum;
                            dataGridView1.Rows[i].Cells[12].Value = Msg[17];
                            if (CurrentHum == "04")
                            {
                                pictureBox13.BackgroundImage = new Bitmap(Resources.OK_1_);
                            }
                            else
                            {
                                pictureBox13.BackgroundImage = new Bitmap(Resources.no_1_);
                            }
                            if (RecordStatus == "04")
                            {
                                pictureBox14.BackgroundImage = new Bitmap(Resources.OK_1_);
                            }
                            else
                            {
                                pictureBox14.BackgroundImage = new Bitmap(Resources.no_1_);
                            }
                            if (HistoryHum == "04")
                            {
                                pictureBox15.BackgroundImage = new Bitmap(Resources.OK_1_);
                            }
                            else
                            {
                                pictureBox15.BackgroundImage = new Bitmap(Resources.no_1_);
                            }
                            if (MaxMinNowHum == "04")
                            {
                                pictureBox16.BackgroundImage = new Bitmap(Resources.OK_1_);
                            }
                            else
                            {
                                pictureBox16.BackgroundImage = new Bitmap(Resources.no_1_);
                            }
                            // Status priority is field 15 "1" first, then field 16 "1", then the
                            // user code in field 20.
                            if (Msg[15] == "1")
                            {
                                label134.Text = "Alarm Kuruluyor !";
                            }
                            else
                            {
                                if (Msg[16] == "1")
                                {
                                    label134.Text = "Alarm Algılandı !";
                                }
                                else
                                {
                                    // Field 20 is a decimal code, and "20" leaves label134
                                    // unchanged. Otherwise 30 is subtracted and a result of 0
                                    // becomes 10. So "33" gives 3 and reads column User3Name, "30"
                                    // reads User10Name, and "50" gives 20 and shows Bilgisayar.
                                    // Any other result must name an existing User{n}Name column in
                                    // the device row.
                                    string UserName = Msg[20];
                                    if (UserName != "20")
                                    {
                                        int UserOrder = Convert.ToInt32(UserName);
                                        UserOrder -= 0x1e;
                                        if (UserOrder == 0)
                                        {
                                            UserOrder = 0xa;
                                        }
                                        if (UserOrder != 0x14)
                                        {
                                            string UserPassword = "User" + UserOrder.ToString() + "Name";

                                            label134.Text = db2Table.Rows[0][UserPassword].ToString();
                                        }
                                        else
                                        {
                                            label134.Text = "Bilgisayar";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Only the first row with this port is handled; later rows sharing the same
                    // port are never reached.
                    return;
                }

            }
        }

        /// <summary>
        /// One-shot: the timer disables itself before reopening the listeners, so each Ex_Come
        /// leads to exactly one OpenTh02.
        /// </summary>
        private void timer7_Tick_1(object sender, EventArgs e)
        {
            timer7.Enabled = false;
            OpenTh02();
        }

        /// <summary>
        /// Restart step after a connection ends; the msg argument is ignored. All TH-02 rows are
        /// marked offline (cell 2 image, cell 5 "0"). timer7 is switched off and on so its interval
        /// starts over, and its tick then calls OpenTh02.
        /// </summary>
        private void Ex_Come(string msg)
        {


            ClearTH02();
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                string DeviceModel = Convert.ToString(dataGridView1.Rows[i].Cells[6].Value);
                if (DeviceModel == "TH-02 Serisi")
                {
                    dataGridView1.Rows[i].Cells[2].Value = new Bitmap(Resources.no_1_);
                    dataGridView1.Rows[i].Cells[5].Value = "0";
                }
            }
            timer7.Enabled = false;
            timer7.Enabled = true;

        }

        /// <summary>
        /// Receives "ip" + char 2 + "port" from ListenTh02 right after a device connects. It looks
        /// for the first row with this port whose IP in cell 1 differs. That row's new IP is saved
        /// to TempHumDevice and to cell 1, and then the method returns. Rows whose IP already
        /// matches are passed over.
        /// </summary>
        private void TH02_IP_control(string msg)
        {
            string[] Msg = msg.Split((char)2);
            string CurrentIp = Msg[0].Trim();
            string Port = Convert.ToString(Msg[1].Trim());
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                string DevicePort = Convert.ToString(dataGridView1.Rows[i].Cells[9].Value);
                if (DevicePort == Port)
                {
                    string OldIp = Convert.ToString(dataGridView1.Rows[i].Cells[1].Value);
                    string DeviceName = Convert.ToString(dataGridView1.Rows[i].Cells[0].Value);
                    if (CurrentIp != OldIp)
                    {
                        var dbcon_TH02_Event = new SqlConnection(ConnectionStr);
                        string sqlinsert_TH02_Event = "";
                        // The update matches on old IP, name and port together, so it changes
                        // nothing if the database row no longer agrees with the grid.
                        sqlinsert_TH02_Event = "Update TempHumDevice set DeviceIp=@DeviceIp where (DeviceIp=@DeviceIpOld and DeviceName=@DeviceName and DevicePort=@DevicePort)";
                        var dbcmd_TH02_Event = new SqlCommand(sqlinsert_TH02_Event, dbcon_TH02_Event);
                        dbcmd_TH02_Event.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = CurrentIp;
                        dbcmd_TH02_Event.Parameters.Add("@DeviceIpOld", SqlDbType.NVarChar).Value = OldIp;
                        dbcmd_TH02_Event.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DeviceName;
                        dbcmd_TH02_Event.Parameters.Add("@DevicePort", SqlDbType.NVarChar).Value = Port;
                        dbcon_TH02_Event.Open();
                        dbcmd_TH02_Event.ExecuteNonQuery();
                        dbcon_TH02_Event.Close();
                        dbcon_TH02_Event.Dispose();
                        dbcmd_TH02_Event.Dispose();
                        SqlConnection.ClearAllPools();
                        dataGridView1.Rows[i].Cells[1].Value = CurrentIp;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Applies an IP/port change that ListenTh02 has just sent to the device with an IPREC:
        /// command. Fields are separated by char 3 in the order listed below; field 2 is not used
        /// here.
        /// </summary>
        private void UpdateIpPort(string msg)
        {
            string[] Msg = msg.Split((char)3);
            //MsgList[0]='DeviceName
            //MsgList[1]='DeviceIp
            //MsgList[2]='Port
            //MsgList[3]='NewIp
            //MsgList[4]='NewPort
            //MsgList[5]='DeviceArrayNo

            int convertIp;
            string DeviceIp = "";
            string NewPort = Msg[4];
            // The new IP arrives as 12 digits, three per octet. Each group goes through UInt16 to
            // drop leading zeros, so "007" becomes "7", and the four groups are joined with dots.
            convertIp = Convert.ToUInt16(Msg[3].Substring(0, 3));
            DeviceIp += convertIp.ToString() + ".";
            convertIp = Convert.ToUInt16(Msg[3].Substring(3, 3));
            DeviceIp += convertIp.ToString() + ".";
            convertIp = Convert.ToUInt16(Msg[3].Substring(6, 3));
            DeviceIp += convertIp.ToString() + ".";
            convertIp = Convert.ToUInt16(Msg[3].Substring(9, 3));
            DeviceIp += convertIp.ToString();
            // The port is left-padded with zeros to at least 4 characters, matching the padded
            // form ListenTh02 compares against cell 9. So "80" becomes "0080", while "1233" is
            // kept.
            string TempNewPort = Msg[4];
            while (true)
            {
                if (TempNewPort.Length >= 4)
                {
                    break;
                }
                TempNewPort = "0" + TempNewPort;
            }
            var dbcon_TH02_Event = new SqlConnection(ConnectionStr);
            // Rows are matched on the old IP and device name only, and the port column is
            // overwritten.
            string sqlinsert_TH02_Event = "Update TempHumDevice set DeviceIp=@DeviceIp, DevicePort=@DevicePort where (DeviceIp=@DeviceIpOld and DeviceName=@DeviceName)";
            var dbcmd_TH02_Event = new SqlCommand(sqlinsert_TH02_Event, dbcon_TH02_Event);
            dbcmd_TH02_Event.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = DeviceIp;
            dbcmd_TH02_Event.Parameters.Add("@DeviceIpOld", SqlDbType.NVarChar).Value = Msg[1];
            dbcmd_TH02_Event.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = Msg[0];
            dbcmd_TH02_Event.Parameters.Add("@DevicePort", SqlDbType.NVarChar).Value = TempNewPort;
            dbcon_TH02_Event.Open();
            dbcmd_TH02_Event.ExecuteNonQuery();
            dbcon_TH02_Event.Close();
            dbcon_TH02_Event.Dispose();
            dbcmd_TH02_Event.Dispose();
            SqlConnection.ClearAllPools();
            // Field 5 is the grid row index captured in ListenTh02. That row's cells 1 and 9 take
            // the new IP and padded port, so the next OpenTh02 listens on the new port.
            dataGridView1.Rows[Convert.ToInt16(Msg[5])].Cells[1].Value = DeviceIp;
            dataGridView1.Rows[Convert.ToInt16(Msg[5])].Cells[9].Value = TempNewPort;
            // All listeners are closed here on the UI thread, which sleeps 500 ms per open
            // listener inside CloseListener. Ex_Come is then queued to reopen them through timer7.
            CloseListener();
            this.BeginInvoke(new StringSubPointer(Ex_Come), new object[] { "" });
            // Selection is reset to the changed row's first cell, so the detail panel follows that
            // device on its next frame.
            dataGridView1.ClearSelection();
            dataGridView1.Rows[Convert.ToInt16(Msg[5])].Cells[0].Selected = true;
        }

        /// <summary>
        /// Worker-thread body: accepts one connection on the listener whose index the timer tick
        /// put in WhicTh02 just before starting the thread. It then loops read, hand the frame to
        /// the UI, send one reply. The loop ends when the peer closes (Read returns 0) or on any
        /// exception, including the receive timeout or the listener being stopped. Either way,
        /// unless the form is closing, all listeners are closed and a full restart is queued.
        /// </summary>
        private void ListenTh02()
        {
            try
            {
                int Socket_Number = 0;
                // Each case blocks in AcceptTcpClient until a device connects and keeps the client
                // in the same slot as its listener. Socket_Number records that slot for the rest
                // of the method.
                switch (WhicTh02)
                {
                    case 0:
                        Socket_Number = 0;
                        client[0] = listener[0].AcceptTcpClient();
                        break;
                    case 1:
                        Socket_Number = 1;
                        client[1] = listener[1].AcceptTcpClient();
                        break;
                    case 2:
                        Socket_Number = 2;
                        client[2] = listener[2].AcceptTcpClient();
                        break;
                    case 3:
                        Socket_Number = 3;
                        client[3] = listener[3].AcceptTcpClient();
                        break;
                    case 4:
                        Socket_Number = 4;
                        client[4] = listener[4].AcceptTcpClient();
                        break;
                    case 5:
                        Socket_Number = 5;
                        client[5] = listener[5].AcceptTcpClient();
                        break;
                    case 6:
                        Socket_Number = 6;
                        client[6] = listener[6].AcceptTcpClient();
                        break;
                    case 7:
                        Socket_Number = 7;
                        client[7] = listener[7].AcceptTcpClient();
                        break;
                    case 8:
                        Socket_Number = 8;
                        client[8] = listener[8].AcceptTcpClient();
                        break;
                    case 9:
                        Socket_Number = 9;
                        client[9] = listener[9].AcceptTcpClient();
                        break;

                    case 10:
                        Socket_Number = 10;
                        client[10] = listener[10].AcceptTcpClient();
                        break;
                    case 11:
                        Socket_Number = 11;
                        client[11] = listener[11].AcceptTcpClient();
                        break;
                    case 12:
                        Socket_Number = 12;
                        client[12] = listener[12].AcceptTcpClient();
                        break;
                    case 13:
                        Socket_Number = 13;
                        client[13] = listener[13].AcceptTcpClient();
                        break;
                    case 14:
                        Socket_Number = 14;
                        client[14] = listener[14].AcceptTcpClient();
                        break;
                    case 15:
                        Socket_Number = 15;
                        client[15] = listener[15].AcceptTcpClient();
                        break;
                    case 16:
                        Socket_Number = 16;
                        client[16] = listener[16].AcceptTcpClient();
                        break;
                    case 17:
                        Socket_Number = 17;
                        client[17] = listener[17].AcceptTcpClient();
                        break;
                    case 18:
                        Socket_Number = 18;
                        client[18] = listener[18].AcceptTcpClient();
                        break;
                    case 19:
                        Socket_Number = 19;
                        client[19] = listener[19].AcceptTcpClient();
                        break;

                }

                // The local port is zero-padded to 4 characters so it compares equal to the text
                // in cell 9; 502 becomes "0502".
                string Port = ((IPEndPoint)client[Socket_Number].Client.LocalEndPoint).Port.ToString();
                while (true)
                {
                    if (Port.Length >= 4)
                    {
                        break;
                    }
                    Port = "0" + Port;
                }

                string clientIp = ((IPEndPoint)client[Socket_Number].Client.RemoteEndPoint).Address.ToString();
                // BeginInvoke queues the IP check on the UI thread without waiting, so the grid
                // and database work runs there while this thread goes on reading.
                this.BeginInvoke(new StringSubPointer(TH02_IP_control), new object[] { clientIp + (char)2 + Port });
                // Reads wait at most 10 seconds. A device that stays silent longer makes Read
                // throw, which leaves the loop through the catch and triggers the restart.
                client[Socket_Number].ReceiveTimeout = 10000;
                NetworkStream networkStream = client[Socket_Number].GetStream();
                // One Read is treated as one frame, and up to 1024 bytes are decoded as UTF-8. A
                // frame split across reads reaches TH02_Come in pieces, and pieces with fewer than
                // 24 fields are dropped there.
                byte[] received_Data = new byte[1024];
                int bytesRead = networkStream.Read(received_Data, 0, received_Data.Length);
                while (bytesRead != 0)
                {
                    // Time_Send is reset for every frame, so a binary reply goes out only on the
                    // frame whose turn picked up a MACRC: or IPREC: command.
                    bool Time_Send = false;
                    // The default reply bytes are ASCII "MACRC:" followed by six '0' characters,
                    // 12 bytes in all.
                    byte[] SendTime = System.Text.Encoding.ASCII.GetBytes("MACRC:000000");
                    string received_Data_String = System.Text.Encoding.UTF8.GetString(received_Data, 0, bytesRead);
                    // The frame goes to TH02_Come tagged with char 2 and the port, which is the
                    // key TH02_Come uses to find the grid row.
                    this.BeginInvoke(new StringSubPointer(TH02_Come), new object[] { received_Data_String + (char)2 + Port });

                    // The grid belongs to the UI thread, so the row's pending command is taken there.
                    this.Invoke((MethodInvoker)delegate {
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        string DevicePort = Convert.ToString(dataGridView1.Rows[i].Cells[9].Value);
                        string RemoteName = Convert.ToString(dataGridView1.Rows[i].Cells[0].Value);
                        string RemoteIp = Convert.ToString(dataGridView1.Rows[i].Cells[1].Value);
                        if (Port == DevicePort)
                        {
                            // Cell 13 holds a pending command for this device. It is cleared as
                            // soon as it is read, so each command is sent at most once.
                            string IpPortSend = Convert.ToString(dataGridView1.Rows[i].Cells[13].Value);
                            if (IpPortSend != "")
                            {
                                dataGridView1.Rows[i].Cells[13].Value = "";
                                // Commands containing char 3 separators are turned into binary
                                // replies here. A command without any char 3 is stored in
                                // DeviceDate and sent as plain ASCII below.
                                string[] Gonder_Mod = IpPortSend.Split((char)3);
                                if (Gonder_Mod.Length > 1)
                                {

                                    // For MACRC:, the second part holds six '*'-separated decimal
                                    // numbers. Each is written as one raw byte into positions 6 to
                                    // 11, replacing the '0' characters, so each number must lie in
                                    // 0 to 255.
                                    if (Gonder_Mod[0] == "MACRC:")
                                    {
                                        Time_Send = true;
                                        string[] ReceivedDate = Gonder_Mod[1].Split('*');
                                        SendTime[6] = Convert.ToByte(ReceivedDate[0]);
                                        SendTime[7] = Convert.ToByte(ReceivedDate[1]);
                                        SendTime[8] = Convert.ToByte(ReceivedDate[2]);
                                        SendTime[9] = Convert.ToByte(ReceivedDate[3]);
                                        SendTime[10] = Convert.ToByte(ReceivedDate[4]);
                                        SendTime[11] = Convert.ToByte(ReceivedDate[5]);
                                        // The break leaves the row loop, since only the row with
                                        // this port is of interest.
                                        break;
                                    }
                                    if (Gonder_Mod[0] == "IPREC:")
                                    {
                                        Time_Send = true;
                                        //Gonder_Mod[2] yeni port 04d1
                                        // IP Change
                                        //MsgList[0]='DeviceName
                                        //MsgList[1]='DeviceIp
                                        //MsgList[2]='Port
                                        //MsgList[3]='NewIp
                                        //MsgList[4]='NewPort
                                        //MsgList[5]='DeviceArrayNo
                                        string newPort = Gonder_Mod[2];
                                        // The new port is 4 hex digits split into its high and low
                                        // byte: "04d1" gives Left2 = 4, Right2 = 209 and wholeport
                                        // = 1233.
                                        int Left2 = Convert.ToInt32(newPort.Substring(0, 2), 16);
                                        int Right2 = Convert.ToInt32(newPort.Substring(2, 2), 16);
                                        int wholeport = Convert.ToInt32(newPort, 16);
                                        // The reply is "IPREC:" + the new IP text + "00". With a
                                        // 12-character IP, the two "0" characters sit at indices
                                        // 18 and 19 and are replaced by the high and low port
                                        // bytes.
                                        SendTime = Encoding.ASCII.GetBytes((Gonder_Mod[0] + Gonder_Mod[1] + "00"));
                                        SendTime[18] = Convert.ToByte(Left2);
                                        SendTime[19] = Convert.ToByte(Right2);

                                        // UpdateIpPort is queued with the row's name, current IP,
                                        // port, new IP, decimal new port and row index, separated
                                        // by char 3. It closes all listeners, which ends this
                                        // connection as well.
                                        this.BeginInvoke(new StringSubPointer(UpdateIpPort), new object[] { RemoteName + (char)3 + RemoteIp + (char)3 + Port + (char)3 + Gonder_Mod[1] + (char)3 + wholeport.ToString() + (char)3 + i.ToString() });
                                        break;
                                    }

                                }
                                else
                                {
                                    // DeviceDate is a field shared by all listener threads, and
                                    // the text waits there until the write below.
                                    DeviceDate = IpPortSend;
                                }
                            }
                            break;
                        }
                    }
                    });
                    // When no binary reply was built, DeviceDate is sent as it stands and then
                    // cleared, so an empty DeviceDate gives a zero-length write.
                    byte[] send_Date = System.Text.Encoding.ASCII.GetBytes(DeviceDate);
                    if (Time_Send == true)
                    {
                        networkStream.Write(SendTime, 0, SendTime.Length);
                    }
                    else
                    {
                        networkStream.Write(send_Date, 0, send_Date.Length);
                        DeviceDate = "";
                    }
                    bytesRead = networkStream.Read(received_Data, 0, received_Data.Length);
                }
            }
            catch (Exception)
            {
                // ignored
            }

            // FormIsClosed stops the restart while the form shuts down. Otherwise every listener
            // is closed, not only this one, and Ex_Come reopens them all.
            if (!FormIsClosed)
            {
                CloseListener();
                this.BeginInvoke(new StringSubPointer(Ex_Come), new object[] { "" });

            }

        }

        /// <summary>
        /// Stops every listener and closes its client, then marks all TH-02 rows offline.
        /// Convert.ToString of an empty slot gives an empty string, so slots never filled by
        /// OpenTh02 are skipped. The empty catch keeps one failing Stop or Close from ending the
        /// loop. Each listener handled adds a 500 ms sleep on the calling thread.
        /// </summary>
        private void CloseListener()
        {
            if (listener != null)
            {

                for (int i = 0; i < listener.Length; i++)
                {
                    string TcpP_Cnt = Convert.ToString(listener[i]);
                    if (TcpP_Cnt != "")
                    {
                        try
                        {
                            listener[i].Stop();
                            client[i].Close();
                            client[i].Dispose();
                        }
                        catch
                        {
                        }
                        Thread.Sleep(500);
                    }
                }
            }
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                string DeviceModel = Convert.ToString(dataGridView1.Rows[i].Cells[6].Value);
                if (DeviceModel == "TH-02 Serisi")
                {
                    dataGridView1.Rows[i].Cells[2].Value = new Bitmap(Resources.no_1_);
                    dataGridView1.Rows[i].Cells[5].Value = "0";
                }
            }
        }

        /// <summary>
        /// Starts one listener thread per tick, counting down. After OpenTh02 opens three
        /// listeners, the ticks start threads for indices 2, 1 and 0, and the fourth tick reaches
        /// -1 and disables the timer. The first tick comes after 500 ms, later ones every 1000 ms.
        /// </summary>
        private void timer_listener_Tick(object sender, EventArgs e)
        {
            timer_listener.Interval = 1000;
            ListenerCnt--;
            if (ListenerCnt != -1)
            {
                // WhicTh02 is set just before Start because ListenTh02 reads it to pick its
                // listener and client slot.
                WhicTh02 = ListenerCnt;
                Thread thread = new Thread(new ThreadStart(ListenTh02));
                thread.Start();
            }
            else
            {
                timer_listener.Enabled = false;
            }
        }
        /// <summary>
        /// Rebuilds all listeners from the grid. Existing ones are closed first, then both arrays
        /// are sized to the row count. Listeners are packed from slot 0 through ListenerCnt, so
        /// slot numbers follow the order of TH-02 rows, not their row indices. A row whose port
        /// can't be opened is painted red and takes no slot.
        /// </summary>
        private void OpenTh02()
        {
            CloseListener();
            listener = new TcpListener[dataGridView1.Rows.Count];
            client = new TcpClient[dataGridView1.Rows.Count];
            ListenerCnt = 0;
            bool Th_Is_Open = false;
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                string DeviceModel = Convert.ToString(dataGridView1.Rows[i].Cells[6].Value);
                string DevicePort = Convert.ToString(dataGridView1.Rows[i].Cells[9].Value);
                if (DevicePort != "")
                {
                    if (DeviceModel == "TH-02 Serisi")
                    {
                        try
                        {
                            listener[ListenerCnt] = new TcpListener(IPAddress.Any, Convert.ToInt32(DevicePort));
                            listener[ListenerCnt].Start();
                            ListenerCnt++;
                            Th_Is_Open = true;
                        }
                        catch
                        {
                            dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Red;
                        }
                    }
                }
            }
            // The accept threads are only started when at least one listener opened. ListenerCnt
            // then equals the number of open listeners and drives the countdown in
            // timer_listener_Tick.
            if (Th_Is_Open)
            {
                timer_listener.Interval = 500;
                timer_listener.Enabled = true;
            }
        }
        private void comboBox25_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// With rows present in dataGridView7, a new selection hides pictureBox10 and runs
        /// button28's click handler; with no rows, nothing happens.
        /// </summary>
        private void comboBox24_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dataGridView7.RowCount > 0)
            {
                pictureBox10.Visible = false;
                button28.PerformClick();
            }
        }

        /// <summary>
        /// Copies the selected value only in DropDownList style and only when items are loaded; a
        /// null SelectedValue becomes an empty string.
        /// </summary>
        private void comboBox21_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox21.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                if (comboBox21.Items.Count > 0)
                {
                    textBox62.Text = Convert.ToString(comboBox21.SelectedValue);
                }
            }
        }


        /// <summary>
        /// Mirrors the combo box text into textBox15 on every selection change.
        /// </summary>
        private void comboBox14_SelectedIndexChanged(object sender, EventArgs e)
        {
            textBox15.Text = comboBox14.Text;
        }
    }
}
