using System;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Thread body started by timer1_Tick for the row in IpNo/Port: connects, sends the pending
        /// command (or nothing, a plain poll), reads the reply until the device closes and leaves
        /// it in DeviceData ("HATA" on any failure). The whole exchange stays inside
        /// ConnectionTimeout, and under timer5's 5 s, so timer5 never frees the next poll early.
        /// </summary>
        private void ConnectDevice()
        {
            string Command = CommandDevice;             //Gönderilecek Komut Bir Kez Gönderilir
            CommandDevice = "";
            bool LineReply = TH_03ETH;                  //TH-03 Cevabı LF İle Biter
            TH_03ETH = false;
            string Data = "";
            DateTime Finish = DateTime.Now.AddMilliseconds(Math.Min(ConnectionTimeout, 4500));
            try
            {
                using (TcpClient Client = new TcpClient())
                {
                    IAsyncResult Connect = Client.BeginConnect(IpNo, Convert.ToInt32(Port), null, null);
                    if (!Connect.AsyncWaitHandle.WaitOne(Math.Max(1, (int)(Finish - DateTime.Now).TotalMilliseconds)))
                    {
                        throw new TimeoutException();
                    }
                    Client.EndConnect(Connect);
                    NetworkStream Stream = Client.GetStream();
                    if (Command != "")
                    {
                        byte[] SendData = Encoding.GetEncoding("iso-8859-9").GetBytes(Command);
                        Stream.Write(SendData, 0, SendData.Length);
                    }
                    else
                    {
                        Client.Client.Shutdown(SocketShutdown.Send);     //Standart Sorgu
                    }
                    MemoryStream Received = new MemoryStream();
                    byte[] Buffer = new byte[4096];
                    while (true)
                    {
                        int Wait = (int)(Finish - DateTime.Now).TotalMilliseconds;
                        if (Wait <= 0 || !Client.Client.Poll(Wait * 1000, SelectMode.SelectRead))
                        {
                            throw new TimeoutException();
                        }
                        int Count = Stream.Read(Buffer, 0, Buffer.Length);
                        if (Count == 0)
                        {
                            break;
                        }
                        Received.Write(Buffer, 0, Count);
                        if (LineReply && Buffer[Count - 1] == 10)
                        {
                            break;
                        }
                    }
                    Data = Encoding.UTF8.GetString(Received.ToArray());
                }
            }
            catch
            {
                Data = "";
            }
            if (Data == "")
            {
                Data = "HATA";
            }
            DeviceData = Data;
            ConnectFinish = false;
        }

        /// <summary>
        /// Called after a command is put in CommandDevice: timer1 sends it on its next 500 ms tick.
        /// Outside a pass a pass is started here, as timer1_Tick would, so the user's interval is
        /// kept in SaveInterval and restored when the pass ends.
        /// </summary>
        private void SetTimer()
        {
            if (StartConnect == false)
            {
                StartConnect = true;
                SaveInterval = timer1.Interval;  //İsteme Aralığını Kaydet
                DeviceData = "";
                WhichRow = 0;
            }
            timer1.Enabled = false;
            timer1.Interval = 500;
            timer1.Enabled = true;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormIsClosed = true;
            NetworkChange.NetworkAddressChanged -= new NetworkAddressChangedEventHandler(AddressChangedCallback);
            CloseListener();
        }

        /// <summary>
        /// Runs on a pool thread when an address of the PC changes: the TH-02 listeners are opened
        /// again on the UI thread, as after a lost connection (Ex_Come).
        /// </summary>
        private void AddressChangedCallback(object sender, EventArgs e)
        {
            NetworkStatusChange = true;
            if (!FormIsClosed)
            {
                this.BeginInvoke(new StringSubPointer(Ex_Come), new object[] { "" });
            }
        }

        private void DataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != 2)      //Ping Gönder
            {
                return;
            }
            PingAddress = Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells[1].Value);
            try
            {
                PingReply Reply = new Ping().Send(PingAddress, ConnectionTimeout);
                if (Reply.Status == IPStatus.Success)
                {
                    MessageBox.Show(PingAddress + " Adresinden Cevap Alındı.\r\nSüre : " + Reply.RoundtripTime.ToString() + " ms", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            catch
            {
            }
            MessageBox.Show(PingAddress + " Adresinden Cevap Alınamadı !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
