/*
 * Partial Windows Forms class behind a multi-tab monitoring screen. It keeps the state its event
 * handlers share: flags, text buffers, counters, empty TCP listener and client arrays, and the
 * colours used for temperature and humidity labels. The constructor wires control events to
 * handlers once the designer has built the controls. The handlers shown here read the selected row
 * of dataGridView1 to set tooltips, let a click choose one of four settings group boxes when
 * checkBox1 is ticked, and lay out the channel A labels while hiding channels B to H.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Net.Sockets;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Field initializers run when the form object is created, before the constructor body, so
        /// every field below already holds its starting value when the handlers are wired.
        /// </summary>
        string DeviceDate = "";
        string AutorizedValue = "";
        string CommandDevice = "";
        bool IpPortChanged = false;
        /// <summary>
        /// Minutes and Hours are read from the clock once, when the form is constructed; nothing in
        /// the shown code updates them later.
        /// </summary>
        int Minutes = DateTime.Now.Minute;
        int Hours = DateTime.Now.Hour;
        bool TH_03ETH = false;
        bool TH03ipChanged = false;
        bool TH03portChanged = false;
        bool MailSmsUpdate = false;
        /// <summary>
        /// This flag starts true, unlike the other flags in this block, which start false.
        /// </summary>
        bool NetworkStatusChange = true;
        int DeviceCnt = 0;
        string PingAddress = "";
        string SendZoneType = "";
        /// <summary>
        /// This is the only public field in the block, so other classes can read or set it
        /// directly.
        /// </summary>
        public bool Th03ZoneName = false;
        /// <summary>
        /// Kanal1GoruntuAyarla stores its Fsize2 argument in Temp1Font, so this field keeps the
        /// font size last given to label149A and label151A.
        /// </summary>
        int Temp1Font = 0;
        int Temp2Font = 0;
        int Temp3Font = 0;
        int Temp4Font = 0;
        int Temp5Font = 0;
        int Temp6Font = 0;
        int Temp7Font = 0;
        int Temp8Font = 0;
        bool MailSendOkay = false;
        bool MailSendError = false;
        bool MailSendStart = false;
        string SmsCommand = "";
        bool SmsSendOkay = false;
        bool SmsSendError = false;
        bool StartUpBit = false;
        string GeneralAlarm = "";
        bool AlarmVoiceEnable = false;
        bool AlarmVoiceStart = false;
        string AlarmVoiceFile = "";
        bool CancelSiren = false;
        bool StartDownload = false;
        bool DownloadCompleted = false;
        string SmsPcs = "";
        string ProgramVersiyon = "";
        string DownLoadTxt = "";
        bool UpdateDownloadExe = false;
        /// <summary>
        /// This is the designer's component container; it stays null until something assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        string ConnectionStr = "";
        string AnaFormVeritabaniAdi = "";
        int ConnectionTimeout = 1000;
        int SaveInterval = 3000;
        int WhichRow = 0;
        int ListenerCnt = 0;
        int WhicTh02 = 0;
        int MailConfirmWith = 0;
        string DeviceData = "";
        string IpNo = "";
        string SendMailAddress = "";
        string SendMailSunject = "";
        string SendMailContent = "";
        bool StartConnect = false;
        bool Mainpage = false;
        bool ReportPage = false;
        bool FormIsClosed = false;
        Point mouse_poz;
        /// <summary>
        /// Both arrays start empty rather than null, so their Length is 0 and loops over them run
        /// no iterations until they are replaced.
        /// </summary>
        TcpListener[] listener = new TcpListener[0];
        TcpClient[] client = new TcpClient[0];
        /// <summary>
        /// No bitmap is created here; chart stays null until it is assigned.
        /// </summary>
        Bitmap chart;
        /// <summary>
        /// These eight colours are the defaults for temperature and humidity labels and their alarm
        /// states; Kanal1GoruntuAyarla applies the temperature pair to label149A and the humidity
        /// pair to label151A.
        /// </summary>
        Color TempBackColor = Color.White;
        Color TempForeColor = Color.Black;
        Color HumBackColor = Color.White;
        Color HumForeColor = Color.Black;
        Color TempAlarmBackColor = Color.OrangeRed;
        Color TempAlarmForeColor = Color.White;
        Color HumAlarmBackColor = Color.OrangeRed;
        Color HumAlarmForeColor = Color.White;
        /// <summary>
        /// Delegate type for a method that takes one string and returns nothing.
        /// </summary>
        delegate void StringSubPointer(string msg);

        /// <summary>
        /// The constructor builds the controls and then subscribes each handler once, so every
        /// event below fires only after the form has been constructed.
        /// </summary>
        public Form1()
        {
            // InitializeComponent creates every control referenced below; subscribing before this
            // call would dereference null fields and throw NullReferenceException.
            InitializeComponent();

            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            tabControl1.SelectedIndexChanged += new EventHandler(TabControl1_SelectedIndexChanged);
            dataGridView1.SelectionChanged += new EventHandler(dataGridView1_SelectedIndexChanged);
            dataGridView7.SelectionChanged += new EventHandler(dataGridView7_SelectedIndexChanged);
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            comboBox18.SelectedIndexChanged += new EventHandler(comboBox18_SelectedIndexChanged);
            // Each text box gets one CheckKeys variant as its KeyPress filter; to change what a
            // box accepts, point it at another variant here.
            textBox67.KeyPress += new KeyPressEventHandler(CheckKeys6);
            textBox66.KeyPress += new KeyPressEventHandler(CheckKeys6);
            textBox1.KeyPress += new KeyPressEventHandler(CheckKeys);
            textBox2.KeyPress += new KeyPressEventHandler(CheckKeys);
            textBox3.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox64.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox4.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox65.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox9.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox10.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox11.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox12.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox17.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox18.KeyPress += new KeyPressEventHandler(CheckKeys2);
            textBox23.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox21.KeyPress += new KeyPressEventHandler(CheckKeys3);
            textBox20.KeyPress += new KeyPressEventHandler(CheckKeys4);
            textBox31.KeyPress += new KeyPressEventHandler(CheckKeys5);
            textBox45.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox49.KeyPress += new KeyPressEventHandler(CheckKeys2);
            textBox48.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox55.KeyPress += new KeyPressEventHandler(CheckKeys1);
            comboBox21.KeyPress += new KeyPressEventHandler(CheckKeys1);
            textBox76.KeyPress += new KeyPressEventHandler(CheckKeys2);
            textBox77.KeyPress += new KeyPressEventHandler(CheckKeys1);

            // Five group boxes share one Paint handler, so groupBox2_Paint is called with
            // whichever box is repainting as sender.
            groupBox2.Paint += new PaintEventHandler(groupBox2_Paint);
            groupBox9.Paint += new PaintEventHandler(groupBox2_Paint);
            groupBox10.Paint += new PaintEventHandler(groupBox2_Paint);
            groupBox11.Paint += new PaintEventHandler(groupBox2_Paint);
            groupBox12.Paint += new PaintEventHandler(groupBox2_Paint);

            comboBox14.SelectedIndexChanged += new EventHandler(comboBox14_SelectedIndexChanged);
            comboBox16.SelectedIndexChanged += new EventHandler(comboBox16_SelectedIndexChanged);
            comboBox22.SelectedIndexChanged += new EventHandler(comboBox22_SelectedIndexChanged);

            textBox38.MouseDoubleClick += new MouseEventHandler(textBox38_MouseDoubleClick);
            textBox39.MouseDoubleClick += new MouseEventHandler(textBox39_MouseDoubleClick);
            textBox40.MouseDoubleClick += new MouseEventHandler(textBox40_MouseDoubleClick);
            textBox41.MouseDoubleClick += new MouseEventHandler(textBox41_MouseDoubleClick);
            dataGridView5.MouseClick += new MouseEventHandler(dataGridView5_MouseClick);
            dataGridView5.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellClick);
            dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellClick);
            dataGridView2.MouseClick += new MouseEventHandler(dataGridView2_MouseClick);
            groupBox13.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            groupBox14.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            textBox45.MouseClick += new MouseEventHandler(textBox45_MouseClick);
            // Clicks on groupBox26 and on the labels, text boxes and button inside it all go to
            // the same handler, so a click anywhere in that area acts like a click on the box
            // itself.
            groupBox26.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            label148.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            label149.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            label152.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            label151.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            label153.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            textBox52.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            button32.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            textBox44.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            textBox46.MouseClick += new MouseEventHandler(groupBox26_MouseClick);
            label154.MouseClick += new MouseEventHandler(groupBox26_MouseClick);

            textBox32.MouseDoubleClick += new MouseEventHandler(textBox32_MouseDoubleClick);
            textBox35.MouseDoubleClick += new MouseEventHandler(textBox35_MouseDoubleClick);
            textBox36.MouseDoubleClick += new MouseEventHandler(textBox36_MouseDoubleClick);
            textBox33.MouseDoubleClick += new MouseEventHandler(textBox33_MouseDoubleClick);
            textBox34.MouseDoubleClick += new MouseEventHandler(textBox34_MouseDoubleClick);
            textBox37.MouseDoubleClick += new MouseEventHandler(textBox37_MouseDoubleClick);
            textBox79.MouseDoubleClick += new MouseEventHandler(textBox79_MouseDoubleClick);
            textBox80.MouseDoubleClick += new MouseEventHandler(textBox80_MouseDoubleClick);
            textBox47.MouseDoubleClick += new MouseEventHandler(textBox47_MouseDoubleClick);
            textBox50.MouseDoubleClick += new MouseEventHandler(textBox50_MouseDoubleClick);
            textBox51.MouseDoubleClick += new MouseEventHandler(textBox51_MouseDoubleClick);
            textBox33.KeyUp += new KeyEventHandler(textBox33_KeyUp);
            textBox34.KeyUp += new KeyEventHandler(textBox34_KeyUp);
            textBox37.KeyUp += new KeyEventHandler(textBox37_KeyUp);
            textBox47.KeyUp += new KeyEventHandler(textBox47_KeyUp);
            textBox50.KeyUp += new KeyEventHandler(textBox50_KeyUp);
            textBox51.KeyUp += new KeyEventHandler(textBox51_KeyUp);

            groupBox14.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            label103.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            label104.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            label105.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            label106.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            label107.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            textBox58.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            textBox59.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            textBox60.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            button23.MouseClick += new MouseEventHandler(groupBox14_MouseClick);
            textBox78.MouseClick += new MouseEventHandler(groupBox14_MouseClick);

            // The controls inside groupBox13 forward their clicks to groupBox13_MouseClick, in the
            // same way as the controls in groupBox26.
            textBox53.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            textBox54.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            textBox55.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            textBox56.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            textBox57.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            checkBox16.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            label96.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            label97.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            label98.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            label99.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            label100.MouseClick += new MouseEventHandler(groupBox13_MouseClick);
            button24.MouseClick += new MouseEventHandler(groupBox13_MouseClick);

            groupBox15.MouseClick += new MouseEventHandler(groupBox15_MouseClick);
            label101.MouseClick += new MouseEventHandler(groupBox15_MouseClick);
            comboBox20.MouseClick += new MouseEventHandler(groupBox15_MouseClick);
            textBox61.MouseClick += new MouseEventHandler(groupBox15_MouseClick);

            groupBox16.MouseClick += new MouseEventHandler(groupBox16_MouseClick);
            label102.MouseClick += new MouseEventHandler(groupBox16_MouseClick);
            comboBox21.MouseClick += new MouseEventHandler(groupBox16_MouseClick);
            textBox62.MouseClick += new MouseEventHandler(groupBox16_MouseClick);

            comboBox20.SelectedIndexChanged += new EventHandler(comboBox20_SelectedIndexChanged);
            comboBox21.SelectedIndexChanged += new EventHandler(comboBox21_SelectedIndexChanged);
            pictureBox10.MouseUp += new MouseEventHandler(pictureBox10_MouseUp);
            // This handler is attached to MouseDown, so it runs when the button is pressed, not
            // when it is released.
            dataGridView7.MouseDown += new MouseEventHandler(dataGridView7_MouseUp);
            // For each of the eight channels A to H, label149 and label151 share
            // ViewKanal_MouseUp, and it runs on MouseDown.
            label149A.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label151A.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label149B.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label151B.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label149C.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label151C.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label149D.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label151D.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label149E.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label151E.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label149F.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label151F.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label149G.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label151G.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label149H.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            label151H.MouseDown += new MouseEventHandler(ViewKanal_MouseUp);
            comboBox24.SelectedIndexChanged += new EventHandler(comboBox24_SelectedIndexChanged);
            comboBox25.SelectedIndexChanged += new EventHandler(comboBox25_SelectedIndexChanged);

            dataGridView1.CellMouseMove += new DataGridViewCellMouseEventHandler(dataGridView1_CellMouseMove);
            dataGridView1.CellMouseLeave += new DataGridViewCellEventHandler(dataGridView1_CellMouseLeave);
            dataGridView6.SelectionChanged += new EventHandler(dataGridView6_SelectedIndexChanged);
            // The labels, check boxes and text boxes inside groupBox20 to groupBox23 forward their
            // clicks to their box's handler. textBox71 and label122 go to groupBox23, and
            // textBox70 goes to groupBox21.
            groupBox20.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            label120.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            label119.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            label117.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            label118.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            checkBox21.MouseClick += new MouseEventHandler(groupBox23_MouseClick);
            label137.MouseClick += new MouseEventHandler(groupBox23_MouseClick);
            groupBox23.MouseClick += new MouseEventHandler(groupBox23_MouseClick);
            groupBox21.MouseClick += new MouseEventHandler(groupBox21_MouseClick);
            checkBox22.MouseClick += new MouseEventHandler(groupBox21_MouseClick);
            label138.MouseClick += new MouseEventHandler(groupBox21_MouseClick);
            label121.MouseClick += new MouseEventHandler(groupBox21_MouseClick);
            groupBox22.MouseClick += new MouseEventHandler(groupBox22_MouseClick);
            textBox77.MouseClick += new MouseEventHandler(groupBox22_MouseClick);
            label136.MouseClick += new MouseEventHandler(groupBox22_MouseClick);
            textBox76.MouseClick += new MouseEventHandler(groupBox22_MouseClick);
            label135.MouseClick += new MouseEventHandler(groupBox22_MouseClick);
            label122.MouseClick += new MouseEventHandler(groupBox23_MouseClick);
            textBox70.MouseClick += new MouseEventHandler(groupBox21_MouseClick);
            textBox71.MouseClick += new MouseEventHandler(groupBox23_MouseClick);
            textBox67.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            textBox66.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            textBox65.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            textBox64.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            textBox68.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            textBox69.MouseClick += new MouseEventHandler(groupBox20_MouseClick);
            // The five picture boxes refresh their tooltips from the current grid row on every
            // mouse move, so a tip always reflects the row selected at that moment.
            pictureBox13.MouseMove += new MouseEventHandler(pictureBox13MouseMove);
            pictureBox14.MouseMove += new MouseEventHandler(pictureBox14MouseMove);
            pictureBox15.MouseMove += new MouseEventHandler(pictureBox15MouseMove);
            pictureBox16.MouseMove += new MouseEventHandler(pictureBox16MouseMove);
            pictureBox17.MouseMove += new MouseEventHandler(pictureBox17MouseMove);

            textBox71.KeyPress += new KeyPressEventHandler(CheckKeys1);

            // The media player's PlayStateChange event is wired to player_PlayStateChange.
            axWindowsMediaPlayer1.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.player_PlayStateChange);
        }

        /// <summary>
        /// Cell 11 holds two-character codes laid side by side, one per picture box: pictureBox13
        /// reads characters 0 and 1, pictureBox14 reads 2 and 3, pictureBox15 reads 4 and 5, and
        /// pictureBox16 reads 6 and 7. The code "04" gives the closed-zone text and any other code
        /// gives the open-zone text. For example, "04010402" makes 13 and 15 closed and 14 and 16
        /// open.
        /// </summary>
        private void pictureBox13MouseMove(object sender, MouseEventArgs e)
        {
            // CurrentRow is null when the grid has no rows or no selection; there is no tip then.
            if (dataGridView1.CurrentRow == null) return;
            // Convert.ToString returns an empty string for a null or DBNull cell, so the empty
            // check below also covers a cell with no value.
            string tt = Convert.ToString(dataGridView1.CurrentRow.Cells[11].Value);

            if (tt != "")
            {
                // A non-empty cell shorter than two characters makes Substring throw
                // ArgumentOutOfRangeException; the later boxes need at least 4, 6 and 8
                // characters.
                string toolStr = tt.Substring(0, 2);

                if (toolStr == "04")
                {
                    toolTip1.SetToolTip(this.pictureBox13, "Bu Bölge Durumu KAPALI");
                }
                else
                {
                    toolTip1.SetToolTip(this.pictureBox13, "Bu Bölge Durumu AÇIK");
                }
            }
        }
        /// <summary>
        /// This handler works the same way as pictureBox13MouseMove, but it reads the second code,
        /// characters 2 and 3 of cell 11.
        /// </summary>
        private void pictureBox14MouseMove(object sender, MouseEventArgs e)
        {
            if (dataGridView1.CurrentRow == null) return;
            string tt = Convert.ToString(dataGridView1.CurrentRow.Cells[11].Value);

            if (tt != "")
            {
                // For example, with "04010402" this slice is "01", so the tooltip shows the open
                // text.
                string toolStr = tt.Substring(2, 2);

                if (toolStr == "04")
                {
                    toolTip1.SetToolTip(this.pictureBox14, "Bu Bölge Durumu KAPALI");
                }
                else
                {
                    toolTip1.SetToolTip(this.pictureBox14, "Bu Bölge Durumu AÇIK");
                }
            }
        }

        /// <summary>
        /// This handler reads the third code, characters 4 and 5, so the cell text must be at least
        /// 6 characters long.
        /// </summary>
        private void pictureBox15MouseMove(object sender, MouseEventArgs e)
        {
            if (dataGridView1.CurrentRow == null) return;
            string tt = Convert.ToString(dataGridView1.CurrentRow.Cells[11].Value);

            if (tt != "")
            {
                string toolStr = tt.Substring(4, 2);

                if (toolStr == "04")
                {
                    toolTip1.SetToolTip(this.pictureBox15, "Bu Bölge Durumu KAPALI");

                }
                else
                {
                    toolTip1.SetToolTip(this.pictureBox15, "Bu Bölge Durumu AÇIK");
                }
            }
        }

        /// <summary>
        /// This handler reads the fourth code, characters 6 and 7; a value of 8 or more characters
        /// is needed, or Substring throws.
        /// </summary>
        private void pictureBox16MouseMove(object sender, MouseEventArgs e)
        {
            if (dataGridView1.CurrentRow == null) return;
            string tt = Convert.ToString(dataGridView1.CurrentRow.Cells[11].Value);

            if (tt != "")
            {
                string toolStr = tt.Substring(6, 2);

                if (toolStr == "04")
                {
                    toolTip1.SetToolTip(this.pictureBox16, "Bu Bölge Durumu KAPALI");
                }
                else
                {
                    toolTip1.SetToolTip(this.pictureBox16, "Bu Bölge Durumu AÇIK");
                }
            }
        }

        /// <summary>
        /// Unlike the four zone boxes, this one reads cell 12 as a whole. Only the exact text "0"
        /// gives the not-armed tooltip, and any other non-empty value, such as "1" or "2", gives
        /// the armed tooltip.
        /// </summary>
        private void pictureBox17MouseMove(object sender, MouseEventArgs e)
        {
            if (dataGridView1.CurrentRow == null) return;
            string tt = Convert.ToString(dataGridView1.CurrentRow.Cells[12].Value);
            // An empty or null cell leaves the previous tooltip in place instead of clearing it.
            if (tt != "")
            {
                if (tt == "0")
                {
                    toolTip1.SetToolTip(this.pictureBox17, "Alarm Kurulu Değil ❎");
                }
                else
                {
                    toolTip1.SetToolTip(this.pictureBox17, "Alarm Kurulu ✅");
                }
            }
        }

        /// <summary>
        /// The four group-box handlers do nothing while checkBox1 is unticked. Once it is ticked, a
        /// click paints the chosen box LightGreen and sets the other three to Transparent, so at
        /// most one box is highlighted at a time.
        /// </summary>
        private void groupBox20_MouseClick(object sender, MouseEventArgs e)
        {
            if (checkBox1.Checked == false)
            {
                return;

            }
            else
            {
                groupBox20.BackColor = Color.LightGreen;
                groupBox23.BackColor = Color.Transparent;
                groupBox21.BackColor = Color.Transparent;
                groupBox22.BackColor = Color.Transparent;
                // textBox71 is masked with '*' whenever groupBox20, groupBox21 or groupBox22 is
                // chosen, and shown in plain text only when groupBox23 is chosen.
                textBox71.PasswordChar = '*';
            }
        }
        private void groupBox23_MouseClick(object sender, MouseEventArgs e)
        {
            if (checkBox1.Checked == false)
            {
                return;

            }
            else
            {
                groupBox20.BackColor = Color.Transparent;
                groupBox23.BackColor = Color.LightGreen;
                groupBox21.BackColor = Color.Transparent;
                groupBox22.BackColor = Color.Transparent;
                // The character '\0' turns masking off, so textBox71's text becomes readable.
                // Because textBox71 forwards its clicks here, clicking the box itself reveals its
                // content.
                textBox71.PasswordChar = '\0';
                // From this point checkBox21 toggles when it is clicked; none of these four
                // handlers turns AutoCheck back off.
                checkBox21.AutoCheck = true;
            }
        }
        private void groupBox21_MouseClick(object sender, MouseEventArgs e)
        {
            if (checkBox1.Checked == false)
            {
                return;

            }
            else
            {
                groupBox20.BackColor = Color.Transparent;
                groupBox23.BackColor = Color.Transparent;
                groupBox21.BackColor = Color.LightGreen;
                groupBox22.BackColor = Color.Transparent;
                textBox71.PasswordChar = '*';
                // This enables click toggling for checkBox22 in the same way as checkBox21 in
                // groupBox23_MouseClick.
                checkBox22.AutoCheck = true;
            }
        }
        private void groupBox22_MouseClick(object sender, MouseEventArgs e)
        {
            if (checkBox1.Checked == false)
            {
                return;
            }
            else
            {
                groupBox20.BackColor = Color.Transparent;
                groupBox23.BackColor = Color.Transparent;
                groupBox21.BackColor = Color.Transparent;
                groupBox22.BackColor = Color.LightGreen;
                textBox71.PasswordChar = '*';
            }
        }

        private void dataGridView1_CellMouseLeave(object sender, EventArgs e)
        {
            // Cursor.Current only changes the cursor until Windows next sets it, so the hand
            // cursor is set again on every cell mouse move.
            Cursor.Current = Cursors.Default; // Normal imleç
        }

        /// <summary>
        /// The cursor becomes a hand over any part of the grid, including headers. For data rows,
        /// the tooltip is chosen by priority: a row painted Red first, then a row painted
        /// OrangeRed, then column 2, then no custom tip.
        /// </summary>
        private void dataGridView1_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            Cursor.Current = Cursors.Hand;
            // A RowIndex of -1 is the column header row; it has no Rows entry, so the method
            // returns before indexing.
            if (e.RowIndex == -1)
                return;
            // Color equality also compares whether the colour is a named colour, so this test only
            // matches rows set to Color.Red, not to Color.FromArgb(255, 0, 0).
            if (dataGridView1.Rows[e.RowIndex].DefaultCellStyle.BackColor == Color.Red)
            {
                toolTip1.SetToolTip(this.dataGridView1, "Bu cihaz portu kullanımda olduğundan çalışmaz.\nAyarlar kısmından cihazın port numarasını değiştiriniz.");
                // The grid's own cell tooltips are switched off while a custom tip is shown, so
                // the two do not appear together. The final branch clears the custom text and
                // switches them back on.
                dataGridView1.ShowCellToolTips = false;
            }

            else if (dataGridView1.Rows[e.RowIndex].DefaultCellStyle.BackColor == Color.OrangeRed)
            {
                toolTip1.SetToolTip(this.dataGridView1, "Bu cihazda alarm var !");
                dataGridView1.ShowCellToolTips = false;
            }
            else if (e.ColumnIndex == 2)
            {
                toolTip1.SetToolTip(this.dataGridView1, "Ping Gönder");
                dataGridView1.ShowCellToolTips = false;
            }
            else
            {
                toolTip1.SetToolTip(this.dataGridView1, "");
                dataGridView1.ShowCellToolTips = true;
            }
        }

        /// <summary>
        /// Lays out channel A inside label147A, which acts as its frame. label148A runs along the
        /// top, label153A sits flush with the bottom, and label149A and label151A sit side by side
        /// between them, each with a small square label in its bottom-right corner. Lsize sets how
        /// small those squares are, Fsize sets their font, Fsize2 sets the font of the two main
        /// labels, and UpDownL sets the font of the top and bottom labels.
        /// </summary>
        private void Kanal1GoruntuAyarla(int Lsize, int Fsize, int Fsize2, int UpDownL)
        {
            label147A.Left = 12;
            label148A.Left = label147A.Left;
            label148A.Width = label147A.Width;
            label148A.Top = label147A.Top;

            // Each main label takes half of the frame width minus 36 pixels: a 12-pixel inset at
            // each side and a 12-pixel gap between them. For a frame width of 300 starting at 12,
            // each is 132 wide, label149A spans 24 to 156 and label151A spans 168 to 300. Integer
            // division drops one pixel when the width minus 36 is odd.
            label149A.Left = label147A.Left + 12;
            label149A.Width = label147A.Width - 36;
            label149A.Width /= 2;

            label149A.Top = label148A.Bottom + 12;
            // This height ends label149A 12 pixels above label153A. It uses label153A's current
            // height, and that label is placed at the frame bottom on the next lines.
            label149A.Height = label147A.Bottom - (label148A.Bottom + 24 + label153A.Height);

            label153A.Left = label148A.Left;
            label153A.Top = label147A.Bottom - label153A.Height;
            label153A.Width = label148A.Width;

            // The corner square's side is label149A's width divided by Lsize; for example, 132 / 4
            // gives 33. An Lsize of 0 throws DivideByZeroException.
            label150A.Width = label149A.Width / Lsize;
            label150A.Height = label150A.Width;
            label150A.Left = label149A.Right - label150A.Width;
            label150A.Top = label149A.Bottom - label150A.Height;

            // label151A copies label149A's size and top, and label152A copies label150A's size, so
            // the two halves always match.
            label151A.Width = label149A.Width;
            label151A.Height = label149A.Height;
            label151A.Top = label149A.Top;
            label151A.Left = label149A.Right + 12;

            label152A.Width = label150A.Width;
            label152A.Height = label152A.Width;
            label152A.Left = label151A.Right - label152A.Width;
            label152A.Top = label151A.Bottom - label152A.Height;

            label150A.Font = new System.Drawing.Font("Verdana", Fsize, FontStyle.Bold);
            label152A.Font = new System.Drawing.Font("Verdana", Fsize, FontStyle.Bold);

            label149A.Font = new System.Drawing.Font("Verdana", Fsize2, FontStyle.Bold);
            label151A.Font = new System.Drawing.Font("Verdana", Fsize2, FontStyle.Bold);
            // The Fsize2 value is kept in Temp1Font so it can be read after this method returns.
            Temp1Font = Fsize2;
            // The method hides all seven labels of channels B to H. It sets nothing visible for
            // channel A, so A's labels must already be visible for this layout to show.
            label147B.Visible = false;
            label148B.Visible = false;
            label149B.Visible = false;
            label150B.Visible = false;
            label151B.Visible = false;
            label152B.Visible = false;
            label153B.Visible = false;

            label147C.Visible = false;
            label148C.Visible = false;
            label149C.Visible = false;
            label150C.Visible = false;
            label151C.Visible = false;
            label152C.Visible = false;
            label153C.Visible = false;

            label147D.Visible = false;
            label148D.Visible = false;
            label149D.Visible = false;
            label150D.Visible = false;
            label151D.Visible = false;
            label152D.Visible = false;
            label153D.Visible = false;

            label147E.Visible = false;
            label148E.Visible = false;
            label149E.Visible = false;
            label150E.Visible = false;
            label151E.Visible = false;
            label152E.Visible = false;
            label153E.Visible = false;

            label147F.Visible = false;
            label148F.Visible = false;
            label149F.Visible = false;
            label150F.Visible = false;
            label151F.Visible = false;
            label152F.Visible = false;
            label153F.Visible = false;

            label147G.Visible = false;
            label148G.Visible = false;
            label149G.Visible = false;
            label150G.Visible = false;
            label151G.Visible = false;
            label152G.Visible = false;
            label153G.Visible = false;

            label147H.Visible = false;
            label148H.Visible = false;
            label149H.Visible = false;
            label150H.Visible = false;
            label151H.Visible = false;
            label152H.Visible = false;
            label153H.Visible = false;

            // The top and bottom fonts change after their positions were computed, so the layout
            // above uses the sizes these labels had before this call.
            label148A.Font = new System.Drawing.Font("Verdana", UpDownL, FontStyle.Regular);
            label153A.Font = new System.Drawing.Font("Verdana", UpDownL, FontStyle.Regular);
            // Both main labels are cleared here, so after this call they show no text until it is
            // set again.
            label149A.Text = "";
            label151A.Text = "";

            // The current default colours are applied, which replaces any colour these two labels
            // had before, including an alarm colour.
            label149A.BackColor = TempBackColor;
            label149A.ForeColor = TempForeColor;

            label151A.BackColor = HumBackColor;
            label151A.ForeColor = HumForeColor;
        }
    }
}
