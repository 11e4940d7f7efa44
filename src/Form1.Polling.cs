/*
 * Polls a list of temperature and humidity devices shown in dataGridView1 one row at a time,
 * stores their readings as TempHumEvent rows in SQL Server, and handles a few buttons and check
 * boxes. timer6_Tick sets a row's due flag (cell 8) from its schedule text (cell 7), and
 * timer1_Tick later clears that flag when it stores the row's reading. timer1_Tick works as a
 * state machine over the shared fields StartConnect, ConnectFinish, WhichRow, DeviceData and
 * CommandDevice. It sets IpNo and Port, then starts ConnectDevice on a background thread, and on
 * later ticks it processes whatever text has arrived in DeviceData. button18_Click copies the
 * event list in dataGridView3 into the database and queues a command in CommandDevice, which
 * timer1_Tick sends to the selected device before anything else.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Data.SqlClient;
using System.Runtime.Remoting.Messaging;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Copies every row of dataGridView3 (cell 0 date, cell 1 event text, cell 2 operator) into
        /// TempHumEvent, tagged with the name and IP of dataGridView1's current row, then clears
        /// the grid and queues a command. It does nothing when dataGridView3 is empty. It refuses
        /// with an error box when the selected device's state cell is "0" or empty.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            if (dataGridView3.Rows.Count > 0)
            {
                // Cell 5 is the connection state that timer1_Tick writes: "1" after a good reply,
                // "0" after repeated errors. It stays empty until the device has been polled.
                string state = Convert.ToString(dataGridView1.CurrentRow.Cells[5].Value);
                if (state == "0" || state == "")
                {
                    MessageBox.Show("Seçili Cihaz Bağlı Değil !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    if (MessageBox.Show("Görünen Kayıtlar Bilgisayara Aktarılıp, Cihazdaki Tüm Kayıtlar Silinecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        // Each row is inserted over its own connection, with no try block. If an
                        // insert or the date parse throws, the rows already inserted stay stored
                        // and the grid is not cleared.
                        for (int i = 0; i < dataGridView3.Rows.Count; i++)
                        {
                            string EventName = Convert.ToString(dataGridView3.Rows[i].Cells[1].Value);
                            string TempEvent = "";
                            string HumEvent = "";
                            // The event text is split on single spaces to find a value token. For
                            // example, "A B 23,5 ℃ x" gives Events[3] = "℃", so TempEvent becomes
                            // "23,5 ℃". If Events[3] is "%", words 2 to 4 become HumEvent, e.g.
                            // "45 % Rh". Texts of four words or fewer store empty temperature and
                            // humidity.
                            string[] Events = EventName.Split(' ');
                            if (Events.Length > 4)
                            {
                                if (Events[3] == "℃")
                                {
                                    TempEvent = Events[2] + " " + Events[3];
                                }
                                // This test runs after the Events[3] test, so when both match, the
                                // value before word 4 overwrites the earlier one.
                                if (Events[4] == "℃")
                                {
                                    TempEvent = Events[3] + " " + Events[4];
                                }
                                if (Events[3] == "%")
                                {
                                    HumEvent = Events[2] + " " + Events[3] + " " + Events[4];
                                }
                            }
                            // The result uses the same "ºC" suffix that timer1_Tick writes for
                            // periodic readings.
                            TempEvent = TempEvent.Replace("℃", "ºC");

                            string Person = Convert.ToString(dataGridView3.Rows[i].Cells[2].Value);
                            string Eventdate = Convert.ToString(dataGridView3.Rows[i].Cells[0].Value);
                            string DeviceIP = Convert.ToString(dataGridView1.CurrentRow.Cells[1].Value);
                            string devName = Convert.ToString(dataGridView1.CurrentRow.Cells[0].Value);
                            // DateTime.Parse throws on date text it cannot read, before anything
                            // is written for this row.
                            DateTime sqlFormattedDate = DateTime.Parse(Eventdate);
                            SqlConnection con = new SqlConnection(ConnectionStr);
                            String sql2 = "Insert Into TempHumEvent (EventName,EventOperator,Eventdate,EventDeviceIP,EventDeviceName,EventTemp,EventHum) " +
                                "values (@EventName,@EventOperator,@Eventdate,@EventDeviceIP,@EventDeviceName,@EventTemp,@EventHum)";
                            SqlCommand KomutNesnesi2 = new SqlCommand(sql2, con);
                            KomutNesnesi2.Parameters.Add("@EventTemp", SqlDbType.NVarChar).Value = TempEvent;
                            KomutNesnesi2.Parameters.Add("@EventHum", SqlDbType.NVarChar).Value = HumEvent;
                            KomutNesnesi2.Parameters.Add("@EventDeviceIP", SqlDbType.NVarChar).Value = DeviceIP;
                            KomutNesnesi2.Parameters.Add("@EventDeviceName", SqlDbType.NVarChar).Value = devName;
                            KomutNesnesi2.Parameters.Add("@EventName", SqlDbType.NVarChar).Value = EventName;
                            KomutNesnesi2.Parameters.Add("@EventOperator", SqlDbType.NVarChar).Value = Person;
                            KomutNesnesi2.Parameters.Add("@Eventdate", SqlDbType.DateTime).Value = Eventdate;
                            con.Open();
                            KomutNesnesi2.ExecuteNonQuery();
                            con.Close();
                            con.Dispose();
                            KomutNesnesi2.Dispose();
                            // ClearAllPools empties the connection pool after every insert, so the
                            // next row opens a new physical connection.
                            SqlConnection.ClearAllPools();
                        }
                        // These reset steps run only after the whole loop has finished without an
                        // exception.
                        label55.Text = "";
                        label55.BackColor = Color.Gainsboro;
                        dataGridView3.Rows.Clear();
                        // A non-empty CommandDevice makes the next idle timer1_Tick send it to
                        // dataGridView1's current row, ahead of the normal round. The command is
                        // "MF=", then characters made by decoding single bytes with the iso-8859-9
                        // code page, then "0".
                        CommandDevice = "MF=";
                        Encoding encoding = Encoding.GetEncoding("iso-8859-9");
                        CommandDevice += encoding.GetString(new byte[] { 195 });
                        CommandDevice += encoding.GetString(new byte[] { (byte)'¾' });
                        CommandDevice += encoding.GetString(new byte[] { 195 });
                        CommandDevice += encoding.GetString(new byte[] { (byte)'¾' });
                        CommandDevice += (0).ToString();
                        SetTimer();
                    }
                }
            }
        }

        /// <summary>
        /// Each value of Minutes and Hours is handled once, however often the timer ticks, because
        /// these fields keep the last minute and hour handled. Rows that are due get cell 8 set to
        /// true. timer1_Tick reads the flag and clears it once it has stored that row's reading.
        /// </summary>
        private void timer6_Tick(object sender, EventArgs e)
        {              
            if (Minutes != DateTime.Now.Minute)
            {
                Minutes = DateTime.Now.Minute;
                
                // Every row is checked on each new minute, and a "Dakikada Bir" row is flagged
                // every minute.
                for (int i = 0; i < dataGridView1.Rows.Count; i++)        //Dakika Sorguları Oluyor
                {
                    string MemoryRead = Convert.ToString(dataGridView1.Rows[i].Cells[7].Value);
                    if (MemoryRead == "Dakikada Bir")                     //Dakikalık
                    {
                        dataGridView1.Rows[i].Cells[8].Value = true;
                    }
                    // "15 Dakikada Bir" fires at minutes 0, 15, 30 and 45; "30 Dakikada Bir" at 0
                    // and 30; "45 Dakikada Bir" only at 45.
                    if (Minutes % 15 == 0)
                    {
                        if (MemoryRead == "15 Dakikada Bir")                    //15 Dakikalık
                        {
                            dataGridView1.Rows[i].Cells[8].Value = true;
                        }
                    }
                    if (Minutes % 30 == 0)
                    {
                        if (MemoryRead == "30 Dakikada Bir")                    //30 Dakikalık
                        {
                            dataGridView1.Rows[i].Cells[8].Value = true;
                        }
                    }
                    if (Minutes == 45)
                    {
                        if (MemoryRead == "45 Dakikada Bir")                    //45 Dakikalık
                        {
                            dataGridView1.Rows[i].Cells[8].Value = true;
                        }
                    } 
                }
            }
            
            // On the tick where a new hour starts, both blocks run, so at 00:00 a row can be
            // flagged by either its minute or its hour schedule.
            if (Hours != DateTime.Now.Hour)
            {
                Hours = DateTime.Now.Hour;                
               
                for (int i = 0; i < dataGridView1.Rows.Count; i++)        //Saat Sorguları Oluyor
                {
                    string MemoryRead = Convert.ToString(dataGridView1.Rows[i].Cells[7].Value);                   
                    // A "Her Saat Başı" row is flagged on every hour change.
                    if (MemoryRead == "Her Saat Başı")                   //Saatlik
                    {
                        dataGridView1.Rows[i].Cells[8].Value = true;
                    }                   
                    // The hour schedules are fixed clock hours, not elapsed time. "6 Saatte Bir"
                    // fires at 0, 6, 12 and 18. "12 Saatte Bir" fires at 0 and 12. "18 Saatte Bir"
                    // fires only at 18:00, and "24 Saatte Bir" only at 00:00, so each of these two
                    // fires once a day.
                    if (MemoryRead == "6 Saatte Bir")
                    {
                        if ((Hours == 6) || (Hours == 12) || (Hours == 18) || (Hours == 0) )  //6 Saatlik
                        {
                            dataGridView1.Rows[i].Cells[8].Value = true;
                        }
                    }
                    if (MemoryRead == "12 Saatte Bir")
                    {
                        if (Hours == 12 || Hours == 0)                     //12 Saatlik
                        {
                            dataGridView1.Rows[i].Cells[8].Value = true;
                        }
                    }
                    if (MemoryRead == "18 Saatte Bir")
                    {
                        if (Hours == 18)                                    //18 Saatlik
                        {
                            dataGridView1.Rows[i].Cells[8].Value = true;
                        }
                    }
                    if (MemoryRead == "24 Saatte Bir")
                    {
                        if (Hours == 0)                                     //24 Saatlik
                        {
                            dataGridView1.Rows[i].Cells[8].Value = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The first tick of a round (StartConnect false) saves the user interval, switches to 500
        /// ms and starts at row 0. While ConnectFinish is false, a tick with no reply in DeviceData
        /// starts a connection for WhichRow. A tick with a reply processes it, clears it, and moves
        /// on to the next row. After the last row, the saved interval is restored and StartConnect
        /// goes back to false, so the next tick begins a new round at row 0.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)    //Sırasıyla Cihaza Bağlanıyor ---------------------------  Tik
        {
            if (dataGridView1.Rows.Count == 0)      // Cihaz Kurmadı
            {
                return;
            }
            if (StartConnect == false)
            {
                StartConnect = true;
                // The saved interval is restored when the round ends, both for a normal last row
                // and for a skipped TH-02 last row.
                SaveInterval = timer1.Interval;  //İsteme Aralığını Kaydet                
                timer1.Interval = 500;               
                DeviceData = "";
                WhichRow = 0;                               //Bağlanacak Cihaz Satırı
            }
            else
            {
                // While ConnectFinish is true a connection is in progress, and the else branch at
                // the end only rearms the timer.
                if (ConnectFinish == false)
                {
                    // A pending command is sent to the selected row, not to WhichRow. WhichRow is
                    // then moved to that row's index, so the reply is processed as that row's and
                    // the round continues after it. Any rows between the old WhichRow and the
                    // selected row are not polled in this round.
                    if (CommandDevice != "")
                    {                        
                        IpNo = Convert.ToString(dataGridView1.CurrentRow.Cells[1].Value);
                        Port = Convert.ToString(dataGridView1.CurrentRow.Cells[9].Value);                       
                        // Disabling and re-enabling restarts the 500 ms count from this moment.
                        timer1.Enabled = false;
                        timer1.Interval = 500;
                        timer1.Enabled = true;
                        ConnectFinish = true;
                        // timer5 is restarted the same way, so its 5000 ms count begins with this
                        // connection.
                        timer5.Enabled = false;
                        timer5.Interval = 5000;
                        timer5.Enabled = true;
                        WhichRow = dataGridView1.CurrentRow.Index;
                        // ConnectDevice is started with no argument, so IpNo and Port are set
                        // above before Start is called.
                        Thread thread = new Thread(ConnectDevice);
                        thread.Start();                        
                        return;
                    }

                    // No reply is waiting and no connection is running, so a connection for
                    // WhichRow is started.
                    if (DeviceData == "")           //Veri Yok
                    {                                                
                        // While groupBox10 is visible, every tick returns here, and the round
                        // waits on the current row without polling it.
                        if (groupBox10.Visible)     //Memory Read İşlemi -- Aktarım Yapmasın
                        {                            
                            return;
                        }                        
                        string DeviceType = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[6].Value);  //Cihaz Tipi Al                        
                        // TH_03ETH is only ever set to true here, never back to false.
                        if (DeviceType == "TH-03 Serisi")       //Eth Var
                        {
                            TH_03ETH = true;
                        }
                        // TH-02 rows are skipped one per tick without contacting them. For
                        // example, with rows 0 to 3 and row 3 of type TH-02, the round ends at row
                        // 3 and the saved interval comes back.
                        if (DeviceType == "TH-02 Serisi")       //Eth Yok                        
                        {                           
                            if ((dataGridView1.Rows.Count - 1) == WhichRow)
                            {
                                StartConnect = false;
                                timer1.Enabled = false;
                                timer1.Interval = SaveInterval;
                                timer1.Enabled = true;
                                return;
                            }
                            WhichRow++;                       
                            return;
                        }
                       
                        IpNo = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[1].Value);
                        
                        Port = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[9].Value);
                        timer1.Enabled = false;
                        timer1.Interval = 500;
                        timer1.Enabled = true;

                        ConnectFinish = true;
                        timer5.Enabled = false;
                        timer5.Interval = 5000;
                        timer5.Enabled = true;
                        
                        string CommandFromClick = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[16].Value);   //Cihaza Gönderilecek Komut
                        if (CommandFromClick != "")
                        {
                            CommandDevice = CommandFromClick;
                            dataGridView1.Rows[WhichRow].Cells[16].Value = "";
                        }                        
                        Thread thread = new Thread(ConnectDevice);
                        thread.Start();                        
                    }
                    else
                    {                        
                        // A reply starting with "M" is not shown in cell 3. Every other reply,
                        // "HATA" included, is shown there.
                        if (DeviceData.Substring(0, 1) != "M")
                        {
                            dataGridView1.Rows[WhichRow].Cells[3].Value = DeviceData;
                        }
                        // "HATA" replies count up in cell 4, which must hold a boxed int for this
                        // cast. Tracing from 0, the counts go 1, 2, 3, and the fourth "HATA" in a
                        // row finds 3 > 2. That marks the device offline with the no icon and
                        // state "0", and resets the count to 0.
                        if (DeviceData == "HATA")
                        {                           
                            int ErrorCount = (int)dataGridView1.Rows[WhichRow].Cells[4].Value;                            
                            if (ErrorCount > 2)
                            {                                
                                dataGridView1.Rows[WhichRow].Cells[2].Value = new Bitmap(IXRENEX.Properties.Resources.no_1_);
                                WriteDataResultWA7(Convert.ToString(dataGridView1.Rows[WhichRow].Cells[1].Value), DeviceData, Convert.ToString(dataGridView1.Rows[WhichRow].Cells[0].Value));
                                dataGridView1.Rows[WhichRow].Cells[5].Value = "0";
                                ErrorCount = 0;
                            }
                            else
                            {
                                ErrorCount++;
                            }
                            dataGridView1.Rows[WhichRow].Cells[4].Value = ErrorCount; //Hata Sayısı                            
                        }
                        else
                        {
                            // Any reply other than "HATA" counts as success: the yes icon is
                            // shown, errors reset to 0, and state becomes "1", which
                            // button18_Click requires.
                            dataGridView1.Rows[WhichRow].Cells[2].Value = new Bitmap(IXRENEX.Properties.Resources.yes_1_);
                            dataGridView1.Rows[WhichRow].Cells[4].Value = 0;
                            dataGridView1.Rows[WhichRow].Cells[5].Value = "1";
                            
                            // Replies with fields separated by 'þ' are the configuration format. A
                            // reply without that separator yields a single element.
                            string[] mystr = DeviceData.Split('þ');

                            // Cell 8 is the due flag set by timer6_Tick.
                            bool MemoryRead = Convert.ToBoolean(dataGridView1.Rows[WhichRow].Cells[8].Value);   //Memory Read

                            // A standard reply has no 'þ' and does not start with "X". It always
                            // goes to WriteDataResultTH03ETH, and readings are stored only when
                            // the row is due and the reply is not a command answer.
                            if (mystr.Length == 1 && DeviceData.Substring(0, 1) != "X")      //Standart                           
                            {                               
                                WriteDataResultTH03ETH(Convert.ToString(dataGridView1.Rows[WhichRow].Cells[0].Value), Convert.ToString(dataGridView1.Rows[WhichRow].Cells[1].Value), DeviceData, WhichRow);
                                
                                if (MemoryRead && DeviceData.Substring(0, 1) != "M")         //İstenilen Veri Sıraya Göre Veritabanına Kaydedildi İse True                                    
                                {                                           //Varsayılan False
                                    // The flag is cleared before parsing, so a reply that throws
                                    // during parsing is not retried until timer6_Tick sets the
                                    // flag again.
                                    dataGridView1.Rows[WhichRow].Cells[8].Value = false;

                                    // Only the first line of the reply is used, split on '\r'. A
                                    // command answer ("M") carries no readings and keeps the flag.
                                    mystr = DeviceData.Split('\n');                                    
                                    // Fields 4 to 6 and 8 to 19 are read below, so this first line
                                    // needs at least 20 fields separated by '\r'.
                                    mystr = mystr[0].Split('\r');
                                    
                                    string DeviceIP = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[1].Value);
                                    string DeviceName = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[0].Value);
                                    string TempSensor = "";
                                    string HumSensor = "";
                                    string MemTemp = "";
                                    string MemHum = "";
                                    string Channel = "";
                                    DateTime now = DateTime.Now;
                                    // Each of the three channels is one field sHHtthh (4-6: sign, whole
                                    // degrees and tenths in hex, humidity in hex) with four limit fields
                                    // (8-11, 12-15, 16-19: low and high temperature, low and high
                                    // humidity). The channel name is the device's zone name.
                                    SqlConnection conZone = new SqlConnection(ConnectionStr);
                                    SqlCommand comZone = new SqlCommand("Select * From TempHumDevice where (DeviceName=@DeviceName and DeviceIp=@DeviceIp)", conZone);
                                    comZone.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DeviceName;
                                    comZone.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = DeviceIP;
                                    SqlDataAdapter sdaZone = new SqlDataAdapter();
                                    sdaZone.SelectCommand = comZone;
                                    DataTable ZoneTable = new DataTable();
                                    sdaZone.Fill(ZoneTable);
                                    for (int ch = 0; ch < 3; ch++)   //3 Kanal Var                                                                            
                                    {
                                        string Sensor = mystr[4 + ch];
                                        // For Sensor "+17052D", the sign is not "-", hex 17 is 23,
                                        // 05 is 5 and 2D is 45, giving "23,5 ºC" and "45 %Rh". The
                                        // '?' check comes after these conversions, so even a
                                        // missing sensor's field must hold valid hex in positions
                                        // 1 to 6.
                                        TempSensor = (Sensor.Substring(0, 1) == "-" ? "-" : "") + Convert.ToInt32(Sensor.Substring(1, 2), 16) + "," + Convert.ToInt32(Sensor.Substring(3, 2), 16) + " ºC";
                                        HumSensor = Convert.ToInt32(Sensor.Substring(5, 2), 16) + " %Rh";
                                        if (Sensor.Substring(0, 1) == "?")
                                        {
                                            TempSensor = "Sensör Yok !";
                                        }
                                        MemTemp = "";
                                        if (mystr[8 + 4 * ch].Trim() != "")
                                        {
                                            // Each limit is three digits and one tenth digit. For
                                            // example, "0180" and "0300" give 18 and "0", then 30
                                            // and "0", so "18,0 / 30,0 ºC". A blank low field
                                            // leaves MemTemp empty.
                                            MemTemp = Convert.ToDouble(mystr[8 + 4 * ch].Substring(0, 3)) + "," + mystr[8 + 4 * ch].Substring(3, 1) + " / " + Convert.ToDouble(mystr[9 + 4 * ch].Substring(0, 3)) + "," + mystr[9 + 4 * ch].Substring(3, 1) + " ºC";
                                        }
                                        MemHum = "";
                                        // "FF" in the low humidity field means no humidity limits.
                                        // Otherwise both values are copied as text, e.g. "40" and
                                        // "60" give "40 / 60 %Rh".
                                        if (mystr[10 + 4 * ch].Trim() != "FF")
                                        {
                                            MemHum = mystr[10 + 4 * ch] + " / " + mystr[11 + 4 * ch] + " %Rh";
                                        }
                                        Channel = ZoneTable.Rows[0]["TempHumZoneName" + (ch + 1).ToString()].ToString();

                                        // Channels without a sensor are not stored. Each other
                                        // channel gets its own row with the same timestamp now, so
                                        // one reading adds at most three rows.
                                        if (TempSensor != "Sensör Yok !")
                                        {
                                            SqlConnection con = new SqlConnection(ConnectionStr);
                                            String sql2 = "Insert Into TempHumEvent (EventDeviceIP,EventDeviceName,EventTemp,EventHum,EventTempMem,EventHumMem,EventName,EventOperator,EventChannel,Eventdate) " +
                                                "values (@EventDeviceIP,@EventDeviceName,@EventTemp,@EventHum,@EventTempMem,@EventHumMem,@EventName,@EventOperator,@EventChannel,@Eventdate)";
                                            SqlCommand KomutNesnesi2 = new SqlCommand(sql2, con);
                                            KomutNesnesi2.Parameters.Add("@EventDeviceIP", SqlDbType.NVarChar).Value = DeviceIP;
                                            KomutNesnesi2.Parameters.Add("@EventDeviceName", SqlDbType.NVarChar).Value = DeviceName;

                                            KomutNesnesi2.Parameters.Add("@EventTemp", SqlDbType.NVarChar).Value = TempSensor;
                                            KomutNesnesi2.Parameters.Add("@EventHum", SqlDbType.NVarChar).Value = HumSensor;

                                            KomutNesnesi2.Parameters.Add("@EventTempMem", SqlDbType.NVarChar).Value = MemTemp;
                                            KomutNesnesi2.Parameters.Add("@EventHumMem", SqlDbType.NVarChar).Value = MemHum;
                                            KomutNesnesi2.Parameters.Add("@EventName", SqlDbType.NVarChar).Value = "Periyodik Kontrol";
                                            KomutNesnesi2.Parameters.Add("@EventOperator", SqlDbType.NVarChar).Value = "Bilgisayar";
                                            KomutNesnesi2.Parameters.Add("@EventChannel", SqlDbType.NVarChar).Value = Channel;
                                            KomutNesnesi2.Parameters.Add("@Eventdate", SqlDbType.DateTime).Value = now;

                                            con.Open();
                                            KomutNesnesi2.ExecuteNonQuery();
                                            con.Close();
                                            con.Dispose();
                                            KomutNesnesi2.Dispose();
                                            SqlConnection.ClearAllPools();
                                        }
                                    }
                                }
                            }
                            else                    //Bu Durumda - Configuration Behaviour
                            {
                                // A reply starting with "X" stores no readings and only reaches
                                // the WriteDataResultWA7 call below.
                                if (DeviceData.Substring(0, 1) != "X")     //X Siliniyor
                                {
                                    // A due 'þ' reply is stored as one row with an empty channel.
                                    // It reads fixed positions 27 to 32, so the reply needs at
                                    // least 33 fields.
                                    if (MemoryRead)         //İstenilen Veri Sıraya Göre Veritabanına Kaydedildi İse True                                    
                                    {                                           //Varsayılan False
                                        dataGridView1.Rows[WhichRow].Cells[8].Value = false;

                                        string DeviceIP = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[1].Value);
                                        string DeviceName = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[0].Value);

                                        string TempSensor = mystr[27] + " ºC";
                                        string HumSensor = mystr[30] + " %Rh";
                                        string MemTemp = mystr[28];
                                        string MemHum = mystr[31];
                                        // An empty low temperature or humidity field leaves its
                                        // limit text empty instead of a lone " / ".
                                        if (MemTemp != "")
                                        {
                                            MemTemp = MemTemp + " / " + mystr[29] + " ºC";
                                        }
                                        if (MemHum != "")
                                        {
                                            MemHum = MemHum + " / " + mystr[32] + " %Rh";
                                        }

                                        DateTime now = DateTime.Now;

                                        SqlConnection con = new SqlConnection(ConnectionStr);
                                        String sql2 = "Insert Into TempHumEvent (EventDeviceIP,EventDeviceName,EventTemp,EventHum,EventTempMem,EventHumMem,EventName,EventOperator,EventChannel,Eventdate) " +
                                            "values (@EventDeviceIP,@EventDeviceName,@EventTemp,@EventHum,@EventTempMem,@EventHumMem,@EventName,@EventOperator,@EventChannel,@Eventdate)";
                                        SqlCommand KomutNesnesi2 = new SqlCommand(sql2, con);
                                        KomutNesnesi2.Parameters.Add("@EventDeviceIP", SqlDbType.NVarChar).Value = DeviceIP;
                                        KomutNesnesi2.Parameters.Add("@EventDeviceName", SqlDbType.NVarChar).Value = DeviceName;

                                        KomutNesnesi2.Parameters.Add("@EventTemp", SqlDbType.NVarChar).Value = TempSensor;
                                        KomutNesnesi2.Parameters.Add("@EventHum", SqlDbType.NVarChar).Value = HumSensor;

                                        KomutNesnesi2.Parameters.Add("@EventTempMem", SqlDbType.NVarChar).Value = MemTemp;
                                        KomutNesnesi2.Parameters.Add("@EventHumMem", SqlDbType.NVarChar).Value = MemHum;
                                        KomutNesnesi2.Parameters.Add("@EventName", SqlDbType.NVarChar).Value = "Periyodik Kontrol";
                                        KomutNesnesi2.Parameters.Add("@EventOperator", SqlDbType.NVarChar).Value = "Bilgisayar";
                                        KomutNesnesi2.Parameters.Add("@EventChannel", SqlDbType.NVarChar).Value = "";
                                        KomutNesnesi2.Parameters.Add("@Eventdate", SqlDbType.DateTime).Value = now;

                                        con.Open();
                                        KomutNesnesi2.ExecuteNonQuery();
                                        con.Close();
                                        con.Dispose();
                                        KomutNesnesi2.Dispose();
                                        SqlConnection.ClearAllPools();
                                    }
                                }
                                // Both branches pass the same arguments to WriteDataResultWA7.
                                // Only the configuration branch also checks the result code in
                                // field 46, so that reply needs at least 47 fields.
                                if (mystr[0].Substring(0, 1) == "X")   //Yanıt Formatı Olmayan Cihaz - İstek Yok
                                {                      
                                    WriteDataResultWA7(Convert.ToString(dataGridView1.Rows[WhichRow].Cells[1].Value), DeviceData, Convert.ToString(dataGridView1.Rows[WhichRow].Cells[0].Value));
                                }
                                else                                            //Konfigure        
                                {
                                    WriteDataResultWA7(Convert.ToString(dataGridView1.Rows[WhichRow].Cells[1].Value), DeviceData, Convert.ToString(dataGridView1.Rows[WhichRow].Cells[0].Value));                                    
                                    // A result code of "1" means the device accepted the command.
                                    // The green label is shown and timer3 is enabled. If an IP or
                                    // port change was pending, the database and the grid switch to
                                    // the new values in textBox18 and textBox17.
                                    if (mystr[46] == "1")
                                    {
                                        label56.Text = "İşlem Onaylandı";
                                        label56.Visible = true;
                                        label56.Image = new Bitmap(IXRENEX.Properties.Resources.OK_1_);
                                        label56.BackColor = Color.DarkGreen;
                                        label56.BringToFront();
                                        timer3.Enabled = true;

                                        checkBox1.Checked = false;                                            //IP Port Değiştirme Formları
                                        if (IpPortChanged)
                                        {                                            
                                            IpPortChanged = false;                                                                             
                                            string UpdateData = "";
                                            // The update matches on the old IP alone, so every
                                            // TempHumDevice row with that IP gets the new IP and
                                            // port.
                                            UpdateData = "Update TempHumDevice set DeviceIp=@DeviceIp, DevicePort=@DevicePort where DeviceIp=@DeviceIpOld";
                                            SqlConnection con = new SqlConnection(ConnectionStr);
                                            SqlCommand KomutNesnesi = new SqlCommand(UpdateData, con);
                                            KomutNesnesi.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = textBox18.Text;
                                            KomutNesnesi.Parameters.Add("@DevicePort", SqlDbType.NVarChar).Value = textBox17.Text;
                                            // The old IP comes from WhichRow, the row the command
                                            // was sent to, even if another row is selected now.
                                            KomutNesnesi.Parameters.Add("@DeviceIpOld", SqlDbType.NVarChar).Value = dataGridView1.Rows[WhichRow].Cells[1].Value;
                                            con.Open();
                                            KomutNesnesi.ExecuteNonQuery();
                                            con.Close();
                                            con.Dispose();
                                            KomutNesnesi.Dispose();
                                            SqlConnection.ClearAllPools();

                                            // The grid is updated after the database, so later
                                            // polls of this row connect to the new address and
                                            // port.
                                            dataGridView1.Rows[WhichRow].Cells[1].Value = textBox18.Text;
                                            dataGridView1.Rows[WhichRow].Cells[9].Value = textBox17.Text;
                                        }

                                    }                                    
                                    // A result code of "2" means the command was rejected. The red
                                    // label is shown and any pending IP or port change is dropped.
                                    // Any other code shows nothing.
                                    if (mystr[46] == "2")
                                    {
                                        label56.Text = "Hatalı İşlem";
                                        label56.Visible = true;
                                        label56.Image = new Bitmap(IXRENEX.Properties.Resources._1147);
                                        label56.BackColor = Color.OrangeRed;
                                        label56.BringToFront();
                                        timer3.Enabled = true;
                                        IpPortChanged = false;
                                        checkBox1.Checked = false;
                                    }
                                }
                            }
                        }
                        // DeviceData is emptied so the next tick does not process the same reply
                        // again.
                        DeviceData = "";
                        if ((dataGridView1.Rows.Count - 1) == WhichRow)
                        {
                            StartConnect = false;
                            timer1.Enabled = false;
                            timer1.Interval = SaveInterval;
                            timer1.Enabled = true;                            
                        }
                        else
                        {
                            // After moving to the next row, the start-connection steps of the
                            // no-reply branch are repeated, so the next device is contacted in
                            // this same tick. The groupBox10 and TH-02 cases return, and the
                            // following tick takes them up at the no-reply branch.
                            WhichRow++;                            
                            if (groupBox10.Visible)
                            {
                                return;
                            }
                            string DeviceType = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[6].Value);  //Cihaz Tipi Al                        
                            if (DeviceType == "TH-03 Serisi")       //Eth Var
                            {
                                TH_03ETH = true;
                            }
                            if (DeviceType == "TH-02 Serisi")       //Eth Yok                        
                            {
                                if ((dataGridView1.Rows.Count - 1) == WhichRow)
                                {
                                    StartConnect = false;
                                    timer1.Enabled = false;
                                    timer1.Interval = SaveInterval;
                                    timer1.Enabled = true;
                                    return;
                                }
                                WhichRow++;
                                return;
                            }

                            IpNo = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[1].Value);
                            Port = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[9].Value);
                            timer1.Enabled = false;
                            timer1.Interval = 500;
                            timer1.Enabled = true;

                            ConnectFinish = true;
                            timer5.Enabled = false;
                            timer5.Interval = 5000;
                            timer5.Enabled = true;
                                                        
                            string CommandFromClick = Convert.ToString(dataGridView1.Rows[WhichRow].Cells[16].Value);   //Cihaza Gönderilecek Komut
                            if (CommandFromClick != "")
                            {
                                CommandDevice = CommandFromClick;
                                dataGridView1.Rows[WhichRow].Cells[16].Value = "";                                
                            }
                            
                            Thread thread = new Thread(ConnectDevice);
                            thread.Start();
                        }
                    }                   
                }
                else     //Cihazdan Cevap İstediğimizde Gelmedi Yapacak - ConnectDevice 5 Saniye Cevap Bekliyor Cevap Yoksa Tekrar İstiyor                
                {
                    // This branch does not change ConnectFinish. It only restarts timer1 at 500
                    // ms, so the timer keeps ticking until ConnectFinish is false again.
                    timer1.Enabled = false;
                    timer1.Interval = 500;
                    timer1.Enabled = true;
                }
            }           
        }
        private void timer7_Tick(object sender, EventArgs e)
        {           
        }
        /// <summary>
        /// Shows only a fixed information box and changes no state.
        /// </summary>
        private void button20_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Bu cihaza bağlı arabirim ünitesinde kayıtları yapan flash hafıza entegresi hata uyarısı veriyor.Cihaz olayları ve periyodik işlemleri hafızaya alamayacaktır.\r\nÖncelikle İşlemler kısmından Format işlemi yapınız.\r\nDüzelmiyorsa 0555 555 55 55 telefondan destek alınız. ", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void button21_Click(object sender, EventArgs e)
        {
            LoadParameter();
        }

        /// <summary>
        /// The check box's text and color follow its state: green with "Ssl Devrede" when checked,
        /// transparent with "Ssl Devredışı" when not.
        /// </summary>
        private void checkBox16_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox16.Checked)
            {
                checkBox16.BackColor = Color.LightGreen;
                checkBox16.Text = "Ssl Devrede";                
            }
            else
            {
                checkBox16.BackColor = Color.Transparent;
                checkBox16.Text = "Ssl Devredışı";
            }
        }

        private void label7_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Sets the Confirm column of the MailSmsParameter rows whose MailSms value matches the
        /// first argument. button24_Click calls it with true, and passes the test mail result as
        /// the second argument.
        /// </summary>
        private void UpdateConfirmMail(bool MailSma, bool TrueFalse)
        {
            string Sql = "Update MailSmsParameter set Confirm=@Confirm where MailSms=@MailSms";
            SqlConnection con = new SqlConnection(ConnectionStr);
            SqlCommand KomutNesnesi = new SqlCommand(Sql, con);
            KomutNesnesi.Parameters.Add("@Confirm", SqlDbType.NVarChar).Value = TrueFalse;
            KomutNesnesi.Parameters.Add("@MailSms", SqlDbType.NVarChar).Value = MailSma;
            con.Open();
            KomutNesnesi.ExecuteNonQuery();
            con.Close();
            con.Dispose();
            KomutNesnesi.Dispose();
            SqlConnection.ClearAllPools();
        }

        /// <summary>
        /// A test mail is sent only if textBox53 is read-only and non-empty, comboBox20 is a
        /// drop-down list, and there are no unsaved changes (MailSmsUpdate false). Each failed
        /// condition returns silently, except an empty recipient list, which shows an error.
        /// </summary>
        private void button24_Click(object sender, EventArgs e)
        {
            if (textBox53.ReadOnly == true)
            {
                if (textBox53.Text != "")
                {
                    if (comboBox20.DropDownStyle == ComboBoxStyle.DropDownList)
                    {
                        if (!MailSmsUpdate)  //Değişiklik Yok
                        {
                            if (comboBox20.Items.Count == 0)
                            {
                                MessageBox.Show("Mail Alıcısı Ekleyiniz !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            if (MessageBox.Show(comboBox20.Text + " Adresine Test E-Postası Gönderilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                // The address, HTML body and subject are set as fields before
                                // SendMailServer is called. MailSendOkay is read right after the
                                // call.
                                SendMailAddress = comboBox20.Text;
                                SendMailContent = "<br>Sayın " + textBox61.Text + "<br> <b>" + textBox53.Text + "</b>'dan <br> gelen test mesajıdır.";
                                SendMailSunject = "Test Mesajı";
                                SendMailServer();
                                if (MailSendOkay)
                                {
                                    // The outcome is saved as the Confirm value, true after a
                                    // successful send and false after a failure.
                                    UpdateConfirmMail(true, true);
                                    MessageBox.Show("E-Posta Gönderildi ", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    UpdateConfirmMail(true, false);
                                    MessageBox.Show("E-Posta Gönderme Hatası !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);                                  
                                }
                               
                                // Both flags are reset so the next test starts from false.
                                MailSendOkay = false;
                                MailSendError = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unchecking this box also unchecks 18 and 19, and their handlers run in turn. 18 disables
        /// dateTimePicker8, 19 disables dateTimePicker5, and 19 unchecks 20, which disables
        /// dateTimePicker7. So one uncheck disables four pickers.
        /// </summary>
        private void checkBox17_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox17.Checked)
            {
                checkBox17.BackColor = Color.LightGreen;                
                dateTimePicker6.Enabled = true;
                checkBox18.Checked = true;
            }
            else
            {
                checkBox17.BackColor = Color.Transparent;                
                dateTimePicker6.Enabled = false;
                checkBox18.Checked = false;
                checkBox19.Checked = false;
            }
        }

        private void checkBox18_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox18.Checked)
            {
                checkBox18.BackColor = Color.LightGreen;
                dateTimePicker8.Enabled = true;
            }
            else
            {
                checkBox18.BackColor = Color.Transparent;
                dateTimePicker8.Enabled = false;
            }
        }

        /// <summary>
        /// Checking 19 also checks 20, so dateTimePicker5 and dateTimePicker7 are enabled together.
        /// Unchecking it clears both.
        /// </summary>
        private void checkBox19_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox19.Checked)
            {
                checkBox19.BackColor = Color.LightGreen;
                dateTimePicker5.Enabled = true;
                checkBox20.Checked = true;
            }
            else
            {
                checkBox19.BackColor = Color.Transparent;
                dateTimePicker5.Enabled = false;
                checkBox20.Checked = false;
            }
        }

        private void checkBox20_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox20.Checked)
            {
                checkBox20.BackColor = Color.LightGreen;
                dateTimePicker7.Enabled = true;
            }
            else
            {
                checkBox20.BackColor = Color.Transparent;
                dateTimePicker7.Enabled = false;
            }
        }
    }
}
