/*
 * Turns a device channel's temperature and humidity alarm bits into stored state, event rows, and
 * mail and Sms notices, and runs the timer that handles mail delivery, the siren and a version
 * check. AlarmStartStopDatabase compares the new bits with the stored ones, writes them through
 * SetResetAlarm, logs each start or clear through InsertEventMemory, and hands the last event to
 * MailPreparation. That method queues one DgMail row per mail recipient and sends each Sms at once
 * through SendSmsServer. TimerMailSms_Tick sends the queued rows one at a time on a worker thread
 * and logs each result through InsertSentMailSms. The two sides communicate through shared flag
 * and message fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs on a worker thread and talks to the form only through the flags below. The timer
        /// reads them on the UI thread, and the account boxes are read there too.
        /// </summary>
        private void SendMailServer()
        {
            // Everything is inside the try: an empty or non-numeric port, a malformed address or
            // an SMTP failure each set MailSendError. No exception leaves this worker thread.
            try
            {
                // The locals start empty because C# needs them definitely assigned. The Invoke
                // delegate below fills them.
                string Sender = "", Host = "", SmtpPort = "", Password = "", SenderName = "";
                bool Ssl = false;
                // Invoke blocks until the delegate has run on the UI thread, so every local holds
                // the control's value before the client is built.
                Invoke((MethodInvoker)delegate { Sender = textBox53.Text; Host = textBox54.Text; SmtpPort = textBox55.Text; Password = textBox56.Text; SenderName = textBox57.Text; Ssl = checkBox16.Checked; });
                // Convert.ToInt16 throws for an empty string, for text that is not a number, or
                // for a value above 32767, and the catch handles it. For example, "587" becomes
                // 587.
                SmtpClient smtpClient = new SmtpClient(Host, Convert.ToInt16(SmtpPort));
                smtpClient.UseDefaultCredentials = false;
                NetworkCredential basicCredential = new NetworkCredential(Sender, Password);
                smtpClient.Credentials = basicCredential;
                MailAddress fromAddress = new MailAddress(Sender, SenderName);
                // The recipient's address is also used as its display name. The timer sets
                // SendMailAddress, SendMailSunject and SendMailContent from the head DgMail row
                // before it starts this thread.
                MailAddress toAddress = new MailAddress(SendMailAddress, SendMailAddress);
                MailMessage message = new MailMessage(fromAddress, toAddress);
                message.Subject = SendMailSunject;
                message.SubjectEncoding = Encoding.UTF8;
                message.Body = SendMailContent;
                message.BodyEncoding = Encoding.UTF8;
                // The body is the greeting and the HTML table that MailPreparation built, so it is
                // marked as HTML.
                message.IsBodyHtml = true;
                smtpClient.EnableSsl = Ssl;
                // Send is synchronous. The worker thread waits here until the server accepts the
                // message or the client raises an error.
                smtpClient.Send(message);
                message.Dispose();
                smtpClient.Dispose();
                // The result flag is set before MailSendStart is cleared. If the order were
                // reversed, a tick between the two writes could see no send running and no result,
                // and start the same row again.
                MailSendOkay = true;
                MailSendStart = false;
            }
            catch
            {
                // Same order as the success path: the error flag comes first, then MailSendStart
                // is released for the timer.
                MailSendError = true;
                MailSendStart = false;
            }
        }

        /// <summary>
        /// Writes the current temperature and humidity alarm bits into the two columns named by
        /// TempKanal and HumKanal. The target is the TempHumDevice row that matches both the IP and
        /// the name.
        /// </summary>
        private void SetResetAlarm(string DName, string DIp, bool IsıAlarmBit, bool NemAlarmBit, string TempKanal, string HumKanal)
        {
            string UpdateCommand = "";

            // Column names cannot be parameters, so they are spliced into brackets. Doubling any
            // "]" keeps the name inside the quoting: "T]1" becomes [T]]1]. The values and the row
            // filter stay parameterized.
            UpdateCommand = "Update TempHumDevice set [" + TempKanal.Replace("]", "]]") + "]=@TempAlarm, [" + HumKanal.Replace("]", "]]") + "]=@HumAlarm where (DeviceIp=@DeviceIp and DeviceName=@DeviceName)";
            SqlConnection db = new SqlConnection(ConnectionStr);
            SqlCommand cmd = new SqlCommand(UpdateCommand, db);
            cmd.Parameters.Add("@TempAlarm", SqlDbType.Bit).Value = IsıAlarmBit;
            cmd.Parameters.Add("@HumAlarm", SqlDbType.Bit).Value = NemAlarmBit;
            cmd.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = DIp;
            cmd.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DName;
            // Nothing here catches errors, so a failed open or update propagates to
            // AlarmStartStopDatabase. If no row matches, nothing is updated and no error is
            // raised.
            db.Open();
            cmd.ExecuteNonQuery();
            db.Close();
            db.Dispose();
            cmd.Dispose();
            // ClearAllPools empties every connection pool, so the next Open anywhere in the
            // program creates a new physical connection.
            SqlConnection.ClearAllPools();
        }

        /// <summary>
        /// Prm layout: 0 device name, 1 IP, 2 temperature, 3 humidity, 4 temperature range, 5
        /// humidity range, 6 event name, 7 channel. The array needs at least eight entries, or
        /// indexing throws before anything is written.
        /// </summary>
        private void  InsertEventMemory(string[] Prm)
        {
            SqlConnection db = new SqlConnection(ConnectionStr);
            string InsertCommand = "Insert Into TempHumEvent (EventDeviceIP,EventDeviceName,EventTemp,EventHum,EventTempMem,EventHumMem,EventName,EventOperator,EventChannel,Eventdate) values (@EventDeviceIP,@EventDeviceName,@EventTemp,@EventHum,@EventTempMem,@EventHumMem,@EventName,@EventOperator,@EventChannel,@Eventdate)";
            SqlCommand cmd = new SqlCommand(InsertCommand, db);
            cmd.Parameters.Add("@EventDeviceIP", SqlDbType.NVarChar).Value = Prm[1];
            cmd.Parameters.Add("@EventDeviceName", SqlDbType.NVarChar).Value = Prm[0];
            cmd.Parameters.Add("@EventTemp", SqlDbType.NVarChar).Value = Prm[2];
            cmd.Parameters.Add("@EventHum", SqlDbType.NVarChar).Value = Prm[3];
            cmd.Parameters.Add("@EventTempMem", SqlDbType.NVarChar).Value = Prm[4];
            cmd.Parameters.Add("@EventHumMem", SqlDbType.NVarChar).Value = Prm[5];
            cmd.Parameters.Add("@EventName", SqlDbType.NVarChar).Value = Prm[6];
            // The operator column gets the same fixed string for every event this method writes.
            // The date is the local time of the insert.
            cmd.Parameters.Add("@EventOperator", SqlDbType.NVarChar).Value = "Bilgisayar";
            cmd.Parameters.Add("@EventChannel", SqlDbType.NVarChar).Value = Prm[7];
            cmd.Parameters.Add("@Eventdate", SqlDbType.DateTime).Value = System.DateTime.Now;
            db.Open();
            cmd.ExecuteNonQuery();
            db.Close();
            db.Dispose();
            cmd.Dispose();
            SqlConnection.ClearAllPools();
        }

        /// <summary>
        /// Detects alarm edges for one channel: it reads the stored bits, decides start or clear
        /// for each quantity, stores the new bits, logs each edge, and then, depending on
        /// GeneralAlarm, notifies recipients. TempLowHigh and HumLowHigh are the arrow markers that
        /// MailPreparation renders.
        /// </summary>
        private void AlarmStartStopDatabase(string TempLowHigh, string HumLowHigh, string DName, string DIp, string EventTemp, string EventHum, string EventTempMem, string EventHumMem, bool IsıAlarmBit, bool NemAlarmBit, string TempKanal, string HumKanal, string KanalName)
        {
            bool StartIsı = false;
            bool StopIsı = false;
            bool StartHum = false;
            bool StopHum = false;

            // A null name or IP is sent as an empty string, so the parameter always carries a
            // value. An empty string matches only rows stored with an empty value.
            string SelectCommand = "Select * From TempHumDevice where (DeviceName=@DeviceName and DeviceIp=@DeviceIp)"; 
            SqlConnection db = new SqlConnection(ConnectionStr);
            SqlCommand cmd = new SqlCommand(SelectCommand, db);
            cmd.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DName ?? "";
            cmd.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = DIp ?? "";
            SqlDataAdapter adapter = new SqlDataAdapter();
            adapter.SelectCommand = cmd;
            DataTable table = new DataTable();
            adapter.Fill(table);

            bool tmpIsı = false;
            bool tmpNem = false;
            // Only the first matching row is read. If no row matches, both stored bits count as
            // false: an active alarm then becomes a start, and a cleared one produces no event.
            // The channel columns must hold non-NULL values, because Convert.ToBoolean throws on
            // DBNull.
            if (table.Rows.Count > 0)
            {
                tmpIsı = Convert.ToBoolean(table.Rows[0][TempKanal]);
                tmpNem = Convert.ToBoolean(table.Rows[0][HumKanal]);
            }

            // Edge table for each quantity: new true with stored false is a start, new false with
            // stored true is a clear, and equal bits do nothing. For example, stored temperature
            // true and new temperature false sets only StopIsı.
            if (IsıAlarmBit == true)
            {
                if (tmpIsı == false)
                {
                    StartIsı = true;
                }
            }
            else
            {
                if (tmpIsı == true)
                {
                    StopIsı = true;
                }
            }

            // Humidity uses the same rules independently, so one call can yield a temperature edge
            // and a humidity edge together.
            if (NemAlarmBit == true)
            {
                if (tmpNem == false)
                {
                    StartHum = true;
                }
            }
            else
            {
                if (tmpNem == true)
                {
                    StopHum = true;
                }
            }

            // The new bits are stored on every call, whether or not anything changed, so the next
            // call compares against these values. If this throws, no event or notice follows.
            SetResetAlarm(DName, DIp, IsıAlarmBit, NemAlarmBit, TempKanal, HumKanal);
            //*************MEMORY EVENT*************//

            if (GeneralAlarm != "")
            {
                // The same array is reused for every insert. Only slot 6 changes, and it stays
                // empty unless an edge is found.
                string[] prm = new string[8];
                prm[0] = DName;
                prm[1] = DIp;
                prm[2] = EventTemp;
                prm[3] = EventHum;
                prm[4] = EventTempMem;
                prm[5] = EventHumMem;
                prm[6] = "";
                prm[7] = KanalName;

                // At most two events are logged, because a start and a clear of the same quantity
                // exclude each other. They are written in this order, so slot 6 ends with the last
                // one. For example, a temperature start plus a humidity clear logs two rows, and
                // the notice uses "Nem alarm düzelmesi".
                if (StartIsı == true)
                {
                    prm[6] = "Isı alarm"; 
                    InsertEventMemory(prm);
                }

                if (StopIsı == true)
                {
                    prm[6] = "Isı alarm düzelmesi"; 
                    InsertEventMemory(prm);
                }

                if (StartHum == true)
                {
                    prm[6] = "Nem alarm"; 
                    InsertEventMemory(prm);
                }

                if (StopHum == true)
                {
                    prm[6] = "Nem alarm düzelmesi"; 
                    InsertEventMemory(prm);
                }



                // A non-empty slot 6 means at least one edge was logged. With the "Veritabanına
                // Kaydet" setting the work ends here. Any other non-empty setting reaches
                // MailPreparation, which acts only on its exact mail and Sms values.
                if (prm[6] != "")
                {
                    if (GeneralAlarm != "Veritabanına Kaydet")
                    {
                        MailPreparation(prm, TempLowHigh, HumLowHigh, DName, DIp, KanalName, GeneralAlarm);
                    }
                }

            }
        }

        /// <summary>
        /// Builds one HTML body for the event, queues a DgMail row for each mail recipient, and
        /// sends each Sms synchronously. It rewrites Prm[2] and Prm[4] in place, so the caller's
        /// array changes too.
        /// </summary>
        private void MailPreparation(string[] Prm, string TempLowHigh, string HumLowHigh ,string MailDeviceName, string MailDeviceIP, string MailDeviceCh, string GeneralAlarm)
        {
            // The arrow markers become HTML entities so the body survives any encoding. An empty
            // marker becomes &nbsp;, which the checks below also read as "this value is not out of
            // range".
            if (TempLowHigh == "⇧") { TempLowHigh = "&#8679;"; }
            if (TempLowHigh == "⇩") { TempLowHigh = "&#8681;"; }
            if (HumLowHigh == "⇧") { HumLowHigh = "&#8679;"; }
            if (HumLowHigh == "⇩") { HumLowHigh = "&#8681;"; }
            if (TempLowHigh=="")   { TempLowHigh = "&nbsp;"; }
            if (HumLowHigh == "") { HumLowHigh = "&nbsp;"; }

            // The degree sign in the temperature reading and the temperature range becomes a
            // numeric character reference for the HTML. Prm[3] and Prm[5] are left unchanged. The
            // Sms text later turns Prm[2] back.
            Prm[2] = Prm[2].Replace("º", "&#186");
            Prm[4] = Prm[4].Replace("º", "&#186");

            // The body is two 450-pixel tables: a dark header cell with the event name, then rows
            // of label, colon, value and marker cell. It is built once and shared by all mail
            // recipients, and each one gets only a greeting prepended.
            string txt = "<table cellpadding = \"0\" cellspacing = \"0\" width = \"450\" border = \"0\">" + Environment.NewLine;
            txt = txt + "<tr>" + Environment.NewLine;
            txt = txt + "<td style = \"background:#666666; color:#FFFFFF; font-weight:bold; text-align:center; font-size:20px\" height = \"40\" scope = \"col\"> " + Prm[6] + " </td>" + Environment.NewLine;
            txt = txt + "</tr>" + Environment.NewLine;
            txt = txt + "</table>" + Environment.NewLine;
            txt = txt + "<table cellpadding = \"0\" cellspacing = \"0\" width = \"450\" border = \"0\">" + Environment.NewLine;
            txt = txt + "<tr>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-left:1px solid  #999999; text-align:left\" width = \"200\" height = \"30\"scope = \"col\"> &nbsp; Cihaz İsmi </td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:center; font-weight:bold\" width = \"10\" height = \"30\"scope = \"col\">:</td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:left; font-weight:bold\" width = \"220\" height = \"30\" scope = \"col\"> &nbsp; " + Prm[0] + " </td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-right:1px solid  #999999; text-align:center; font-weight:bold\" width = \"20\" height = \"30\"scope = \"col\"> &nbsp;</td>" + Environment.NewLine;
            txt = txt + "</tr>" + Environment.NewLine;
            txt = txt + "<tr>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-left:1px solid  #999999; text-align:left\" width = \"200\" height = \"30\"scope = \"col\" > &nbsp; Bölge İsmi </td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:center; font-weight:bold\" width = \"10\" height = \"30\"scope = \"col\">:</td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:left; font-weight:bold\" width = \"220\" height = \"30\" scope = \"col\"> &nbsp; " + Prm[7] + " </ td >" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-right:1px solid  #999999; text-align:center; font-weight:bold\" width = \"20\" height = \"30\"scope = \"col\" > &nbsp;</td> " + Environment.NewLine;
            txt = txt + "</tr>" + Environment.NewLine;
            txt = txt + "<tr>" + Environment.NewLine;


             // A real marker paints the whole temperature row red with white text and shows the
             // arrow in the fourth cell. &nbsp; leaves the row plain, with an empty-looking marker
             // cell.
             if (TempLowHigh != "&nbsp;")
             {
                 txt = txt + "<td style = \"background:#FF0000; color:#FFFFFF; font-weight:bold; border-bottom:1px solid  #999999; border-left:1px solid  #999999; text-align:left\" width = \"200\" height = \"30\"scope = \"col\"> &nbsp; Anlık Isı</td>" + Environment.NewLine;
                 txt = txt + "<td style = \"background:#FF0000; color:#FFFFFF; font-weight:bold; border-bottom:1px solid  #999999; text-align:center; font-weight:bold\" width = \"10\" height = \"30\"scope = \"col\">:</td>" + Environment.NewLine;
                 txt = txt + "<td style = \"background:#FF0000; color:#FFFFFF; border-bottom:1px solid  #999999; text-align:left; font-weight:bold\" width = \"220\" height = \"30\" scope = \"col\"> &nbsp; " + Prm[2] + " </td>  " + Environment.NewLine;
                 txt = txt + "<td style = \"background:#FF0000; color:#FFFFFF; border-bottom:1px solid  #999999; border-right:1px solid  #999999; text-align:center; font-weight:bold\" width = \"20\" height = \"30\"scope = \"col\"> " + TempLowHigh + " </td> " + Environment.NewLine;
             }
             else
             {
                 txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-left:1px solid  #999999; text-align:left\" width = \"200\" height = \"30\"scope = \"col\"> &nbsp; Anlık Isı</td>" + Environment.NewLine;
                 txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:center; font-weight:bold\" width = \"10\" height = \"30\"scope = \"col\">:</td>" + Environment.NewLine;
                 txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:left; font-weight:bold\" width = \"220\" height = \"30\" scope = \"col\"> &nbsp; " + Prm[2] + " </td>  " + Environment.NewLine;
                 txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-right:1px solid  #999999; text-align:center; font-weight:bold\" width = \"20\" height = \"30\"scope = \"col\"> " + TempLowHigh + " </td> " + Environment.NewLine;
             }

            txt = txt + "</tr>" + Environment.NewLine;
            txt = txt + "<tr>" + Environment.NewLine;

            // Humidity is judged on its own marker, so both rows can be red even when the event
            // name refers to only one quantity.
            if (HumLowHigh != "&nbsp;")
            {
                txt = txt + "<td style = \"background:#FF0000; color:#FFFFFF; font-weight:bold; border-bottom:1px solid  #999999; border-left:1px solid  #999999; text-align:left\" width = \"200\" height = \"30\"scope = \"col\"> &nbsp; Anlık Nem </td>" + Environment.NewLine;
                txt = txt + "<td style = \"background:#FF0000; color:#FFFFFF; font-weight:bold; border-bottom:1px solid  #999999; text-align:center; font-weight:bold\" width = \"10\" height = \"30\"scope = \"col\">:</td>" + Environment.NewLine;
                txt = txt + "<td style = \"background:#FF0000; color:#FFFFFF; border-bottom:1px solid  #999999; text-align:left; font-weight:bold\" width = \"220\" height = \"30\" scope = \"col\"> &nbsp; " + Prm[3] + " </td>" + Environment.NewLine;
                txt = txt + "<td style = \"background:#FF0000; color:#FFFFFF; border-bottom:1px solid  #999999; border-right:1px solid  #999999; text-align:center; font-weight:bold\" width = \"20\" height = \"30\"scope = \"col\"> " + HumLowHigh + " </td>" + Environment.NewLine;
            }
            else
            {
                txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-left:1px solid  #999999; text-align:left\" width = \"200\" height = \"30\"scope = \"col\"> &nbsp; Anlık Nem </td>" + Environment.NewLine;
                txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:center; font-weight:bold\" width = \"10\" height = \"30\"scope = \"col\">:</td>" + Environment.NewLine;
                txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:left; font-weight:bold\" width = \"220\" height = \"30\" scope = \"col\"> &nbsp; " + Prm[3] + " </td>" + Environment.NewLine;
                txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-right:1px solid  #999999; text-align:center; font-weight:bold\" width = \"20\" height = \"30\"scope = \"col\"> " + HumLowHigh + " </td>" + Environment.NewLine;
            }
            txt = txt + "</tr>" + Environment.NewLine;
            txt = txt + "<tr>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-left:1px solid  #999999; text-align:left\" width = \"200\" height = \"30\"scope = \"col\"> &nbsp; Isı Aralık Değerleri </td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:center; font-weight:bold\" width = \"10\" height = \"30\"scope = \"col\">:</td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:left; font-weight:bold\" width = \"220\" height = \"30\" scope = \"col\"> &nbsp; " + Prm[4] + " </td> " + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-right:1px solid  #999999; text-align:center; font-weight:bold\" width = \"20\" height = \"30\"scope = \"col\"> &nbsp;</td>" + Environment.NewLine;
            txt = txt + "</tr>" + Environment.NewLine;
            txt = txt + "<tr>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-left:1px solid  #999999; text-align:left\" width = \"200\" height = \"30\"scope = \"col\"> &nbsp; Nem Aralık Değerleri </td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:center; font-weight:bold\" width = \"10\" height = \"30\"scope = \"col\">:</td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; text-align:left; font-weight:bold\" width = \"220\" height = \"30\" scope = \"col\"> &nbsp; " + Prm[5] + " </td>" + Environment.NewLine;
            txt = txt + "<td style = \"border-bottom:1px solid  #999999; border-right:1px solid  #999999; text-align:center; font-weight:bold\" width = \"20\" height = \"30\"scope = \"col\"> &nbsp;</td>" + Environment.NewLine;
            txt = txt + "</tr>" + Environment.NewLine;
            txt = txt + "</table>" + Environment.NewLine;

            // Mail recipients are the MailSmsRecipients rows whose MailSms is false. Fill opens
            // and closes the connection itself, and the query runs even when the setting sends no
            // mail.
            string SelectCommand1 = "Select * From MailSmsRecipients where MailSms='" + "False" + "'";
            SqlConnection db1 = new SqlConnection(ConnectionStr);
            SqlCommand cmd1 = new SqlCommand(SelectCommand1, db1);
            SqlDataAdapter adapter1 = new SqlDataAdapter();
            adapter1.SelectCommand = cmd1;
            DataTable table1 = new DataTable();
            adapter1.Fill(table1);
            //************************************************//
            System.DateTime dt1 = DateTime.Now;
            // Mail is queued only for these two exact setting values, and only while the sender
            // box is read-only and not empty. Otherwise no DgMail row and no mail log row are
            // created.
            if ((GeneralAlarm== "E-Posta ve Sms Gönder") || (GeneralAlarm== "E-Posta Gönder"))
            {

                if (textBox53.ReadOnly == true)
                {
                    if (textBox53.Text != "")
                    {
                        // Each recipient gets one DgMail row: cell 0 address, 1 greeting plus
                        // body, 2 subject, 3 device name, 4 IP, 5 channel. TimerMailSms_Tick reads
                        // cells back by these indices, so the layout must match there.
                        for (int i = 0; i < table1.Rows.Count; i++)
                        {
                            string MailAddress = table1.Rows[i]["AddessNo"].ToString();
                            string MailAddonName = table1.Rows[i]["AddressName"].ToString();

                            dt1.AddSeconds(i);
                            // The time in the greeting and the subject is dt1 formatted with the
                            // current culture.
                            string greeting = "<br>Sayın " + MailAddonName + "<br>" + Convert.ToString(dt1) + " <br> <br>";
                            
                            string SubjectSend = Prm[6] + " " + Convert.ToString(dt1);
                            DgMail.Rows.Add();
                            DgMail.Rows[DgMail.Rows.Count - 1].Cells[0].Value = MailAddress;
                            DgMail.Rows[DgMail.Rows.Count - 1].Cells[1].Value = greeting + txt;
                            DgMail.Rows[DgMail.Rows.Count - 1].Cells[2].Value = SubjectSend;
                            DgMail.Rows[DgMail.Rows.Count - 1].Cells[3].Value = MailDeviceName;
                            DgMail.Rows[DgMail.Rows.Count - 1].Cells[4].Value = MailDeviceIP;
                            DgMail.Rows[DgMail.Rows.Count - 1].Cells[5].Value = MailDeviceCh;
                        }
                    }
                }
            }

            //******* SMS**********//
            if ((GeneralAlarm == "E-Posta ve Sms Gönder") || (GeneralAlarm == "Sms Gönder"))
            {
                // Sms is sent at once through the gateway (SendSmsServer waits at most 3 s) to
                // each Sms recipient and logged in SentMailSms with MailSms true, SentOrNot from
                // the gateway's answer.
                if (textBox58.ReadOnly == true)
                {
                    if (textBox58.Text != "")
                    {
                        // The recipient list is read inside the loop's guard, so no query runs
                        // when the gateway box is editable or empty.
                        string SelectCommand2 = "Select * From MailSmsRecipients where MailSms=@MailSms";
                        SqlConnection db2 = new SqlConnection(ConnectionStr);
                        SqlCommand cmd2 = new SqlCommand(SelectCommand2, db2);
                        cmd2.Parameters.Add("@MailSms", SqlDbType.Bit).Value = true;
                        SqlDataAdapter adapter2 = new SqlDataAdapter();
                        adapter2.SelectCommand = cmd2;
                        DataTable table2 = new DataTable();
                        adapter2.Fill(table2);
                        // For each recipient the shared fields are set and the flags cleared
                        // before the synchronous call. SendSmsServer reads SmsGsm, SmsText and
                        // SmsCommand, and sets exactly one of the flags, or neither when its guard
                        // skips.
                        for (int i = 0; i < table2.Rows.Count; i++)
                        {
                            SmsGsm = table2.Rows[i]["AddessNo"].ToString();
                            // The Sms is plain text: event name, time, device, channel,
                            // temperature with the degree sign restored, and humidity, separated
                            // by single spaces.
                            SmsText = Prm[6] + " " + Convert.ToString(dt1) + " " + MailDeviceName + " " + MailDeviceCh + " " + Prm[2].Replace("&#186", "º") + " " + Prm[3];
                            SmsSendOkay = false;
                            SmsSendError = false;
                            SmsCommand = "Send";
                            SendSmsServer();

                            // SentOrNot is SmsSendOkay as this send left it. It is true only when
                            // the gateway's reply contained "msgid=".
                            InsertSentMailSms(MailDeviceIP, MailDeviceName, MailDeviceCh, Prm[6] + " " + Convert.ToString(dt1), SmsText, SmsGsm, true, SmsSendOkay);
                        }
                    }
                }
            }
        }

        // Logs one mail (MailSms false) or Sms (MailSms true) in SentMailSms.
        private void InsertSentMailSms(object MailDeviceIP, object MailDeviceName, object MailDeviceCh, object MailSubject, object MailBody, object MailAddress, bool MailSms, bool SentOrNot)
        {
            // The arguments are typed object, so the timer can pass DataGridView cell values
            // straight through. MailPreparation passes strings.
            SqlConnection db = new SqlConnection(ConnectionStr);
            string InsertCommand = "Insert Into SentMailSms (MailDeviceIP,MailDeviceName,MailDeviceCh,MailSubject,MailBody,MailAddress,MailSms,MailDate,SentOrNot) values (@MailDeviceIP,@MailDeviceName,@MailDeviceCh,@MailSubject,@MailBody,@MailAddress,@MailSms,@MailDate,@SentOrNot)";
            SqlCommand cmd = new SqlCommand(InsertCommand, db);
            cmd.Parameters.Add("@MailDeviceIP", SqlDbType.NVarChar).Value = MailDeviceIP;
            cmd.Parameters.Add("@MailDeviceName", SqlDbType.NVarChar).Value = MailDeviceName;
            cmd.Parameters.Add("@MailDeviceCh", SqlDbType.NVarChar).Value = MailDeviceCh;
            cmd.Parameters.Add("@MailSubject", SqlDbType.NVarChar).Value = MailSubject;
            cmd.Parameters.Add("@MailBody", SqlDbType.NVarChar).Value = MailBody;
            cmd.Parameters.Add("@MailAddress", SqlDbType.NVarChar).Value = MailAddress;
            cmd.Parameters.Add("@MailSms", SqlDbType.Bit).Value = MailSms;
            cmd.Parameters.Add("@MailDate", SqlDbType.DateTime).Value = System.DateTime.Now;
            cmd.Parameters.Add("@SentOrNot", SqlDbType.Bit).Value = SentOrNot;
            db.Open();
            cmd.ExecuteNonQuery();
            db.Close();
            db.Dispose();
            cmd.Dispose();
            SqlConnection.ClearAllPools();
        }

        /// <summary>
        /// Asks the gateway for the remaining credit on the UI thread, so the form waits for the
        /// exchange. textBox78 is cleared here and refilled by the timer from SmsPcs.
        /// </summary>
        private void button23_Click(object sender, EventArgs e)
        {
            SmsCommand = "Credit";
            textBox78.Text = ""; 
            SendSmsServer();
        }

        /// <summary>
        /// Does nothing unless the gateway host box is read-only and not empty. It opens TCP port
        /// 80 on that host, writes a raw HTTP GET for the current SmsCommand, and reads the reply
        /// until the server closes the connection. It then sets SmsSendOkay or SmsSendError.
        /// </summary>
        private void SendSmsServer()
        {
            if (textBox58.ReadOnly==true)
            {
                if (textBox58.Text!="")
                {
                    try
                    {
                        TcpClient Client = new TcpClient();
                        // These limits apply to each socket send and receive, not to Connect. A
                        // reply that stalls longer than 3 s makes ReadToEnd throw, and the catch
                        // sets SmsSendError.
                        Client.SendTimeout = 3000;   //Timeout
                        Client.ReceiveTimeout = 3000; //Timeout
                        Client.Connect(textBox58.Text, 80);
                        System.IO.StreamWriter Writer = new System.IO.StreamWriter(Client.GetStream());
                        System.IO.StreamReader Reader = new System.IO.StreamReader(Client.GetStream());

                        if (SmsCommand == "Credit")
                        {

                            Writer.Write("GET /api_http/");
                            Writer.Write("querycredit.asp?");
                            // Escaping keeps reserved characters from breaking the query: a
                            // password "a&b" is sent as "a%26b".
                            Writer.Write("user=" + Uri.EscapeDataString(textBox59.Text) + "&"); //Telekom bilgileri
                            Writer.Write("password=" + Uri.EscapeDataString(textBox60.Text)); //Telekom bilgileri
                            // The request line is written in pieces. The blank line after Host
                            // ends the headers, and ReadToEnd then waits until the server closes
                            // the connection, which Connection: close asks it to do.
                            Writer.Write(" HTTP/1.1\r\n");
                            Writer.Write("Connection: close\r\n");
                            Writer.Write("Host: www.postaguvercini.com\r\n\r\n");
                            Writer.Write(" \r\n");
                            Writer.Flush();


                            // Sunucudan cevabı string olarak döndürür
                            string Snc = Reader.ReadToEnd();
                            // The credit is the run of digits right after "credit=". For example,
                            // "...credit=1250\r\n" gives SmsPcs "1250". Without the key the whole
                            // reply is scanned, and it starts with "H", so SmsPcs ends empty.
                            int Prm = Snc.IndexOf("credit=");
                            if (Prm != -1)
                            {
                                Snc = Snc.Substring(Prm + 7, Snc.Length - (Prm + 7));
                            }
                            // Each character is converted alone. A digit is appended, and the
                            // first non-digit makes Convert.ToUInt16 throw, which ends the scan.
                            // If the exchange itself fails, SmsPcs keeps its previous value.
                            SmsPcs = "";
                            for (int i = 0; i < Snc.Length;i++ )
                            {
                                try
                                { 
                                    UInt16 SomeNum = Convert.ToUInt16(Snc[i].ToString());
                                    SmsPcs += SomeNum.ToString();
                                }
                                catch
                                {
                                    break;
                                }
                            }

                        }
                        else
                        {
                            if (SmsCommand == "Send")
                            {
                                Writer.Write("GET /api_http/");
                                Writer.Write("sendsms.asp?");
                                Writer.Write("user=" + Uri.EscapeDataString(textBox59.Text) + "&"); //Telekom bilgileri
                                Writer.Write("password=" + Uri.EscapeDataString(textBox60.Text) + "&"); //Telekom bilgileri
                                Writer.Write("gsm=" + SmsGsm + "&");
                                // Uri.EscapeDataString encodes the text as UTF-8: spaces become
                                // %20 and "º" becomes %C2%BA.
                                Writer.Write("text=" + Uri.EscapeDataString(SmsText));
                                Writer.Write(" HTTP/1.1\r\n");
                                Writer.Write("Connection: close\r\n");
                                Writer.Write("Host: www.postaguvercini.com\r\n\r\n");
                                Writer.Write(" \r\n");
                                Writer.Flush();

                                // "OK msgid=..." is a sent Sms; "ERR ..." (account, credit,
                                // number) is not, and goes to the catch as an error.
                                string Snc = Reader.ReadToEnd();
                                // The client is closed before throwing, because the catch below
                                // does not close it.
                                if (Snc.IndexOf("msgid=") == -1)
                                {
                                    Client.Close();
                                    throw new Exception(Snc);
                                }
                            }
                        }
                        // A credit query reaches here whenever any reply was read, even one
                        // without "credit=". For that command the flag means only that the gateway
                        // answered.
                        Client.Close();
                        SmsSendOkay = true;
                    }
                    catch (Exception)
                    {
                       SmsSendError = true;
                    }
                }
            }
            // SmsCommand is cleared on every path, including a skipped guard, so each caller must
            // set it again before the next call.
            SmsCommand = "";
        }

        /// <summary>
        /// Does four jobs in order each tick: the hourly version download, the siren, the display
        /// of Sms results, and one step of the mail queue.
        /// </summary>
        private void TimerMailSms_Tick(object sender, EventArgs e)
        {

            int minut = DateTime.Now.Minute;
            // StartDownload latches at the first tick in minute 0 and is released at the first
            // tick in any other minute. That gives at most one download per hour, provided a tick
            // falls in minute 0.
            if (minut == 0)
            {
                if (StartDownload == false)
                {
                    StartDownload = true;
                    // The file goes to BackUp under the startup folder, which is created if
                    // missing, and any earlier copy is overwritten. TxtDownLoadComplete handles
                    // the result.
                    using (WebClient wc = new WebClient())
                    {
                        wc.DownloadFileCompleted += TxtDownLoadComplete;
                        wc.DownloadProgressChanged += wc_DownloadProgressChanged;
                        Directory.CreateDirectory(Application.StartupPath + @"\BackUp");
                        wc.DownloadFileAsync(new System.Uri("https://updates.example/program/TH-ALL.txt"), Application.StartupPath + @"\BackUp\TH-ALL.txt");
                    }
                }
            }
            else
            {
                StartDownload = false;
            }

            bool alarmFound = false;
            // Alarm presence comes from dataGridView1's row colors: any one row painted OrangeRed
            // counts.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if (dataGridView1.Rows[i].DefaultCellStyle.BackColor == Color.OrangeRed)
                {
                    alarmFound = true;
                    break;
                }
            }

            if (alarmFound == true)
            {
                // The sound starts only when enabled and not cancelled. AlarmVoiceStart stops a
                // restart on every tick, and player_PlayStateChange clears it at the end of the
                // media, so the sound repeats while an alarm row remains.
                if (AlarmVoiceEnable == true)
                {
                    pictureBox24.Visible = true;
                    if (CancelSiren == false)
                    {
                        if (AlarmVoiceStart == false)
                        {
                            AlarmVoiceStart = true;
                            axWindowsMediaPlayer1.URL = AlarmVoiceFile;
                            axWindowsMediaPlayer1.Ctlcontrols.play();
                        }
                    }
                }
            }
            else
            {
                // With no alarm row, the cancel state and siren image are reset, so the next alarm
                // sounds again. The player is stopped and the icon hidden.
                AlarmVoiceStart = false;
                if (CancelSiren == true)
                {
                    CancelSiren = false;
                    pictureBox24.Image = IXRENEX.Properties.Resources.siran;
                }
                axWindowsMediaPlayer1.Ctlcontrols.stop();
                pictureBox24.Visible = false;
            }





            // The last SMS request's result confirms the SMS account (MailSmsParameter, MailSms false), and the
            // credit is shown in textBox78. Alarm SMS are logged in SentMailSms by MailPreparation.
            if (SmsSendOkay == true)
            {
                textBox78.Text = SmsPcs;
                SmsSendOkay = false;
                UpdateConfirmMail(false, true);
            }

            // The flags left by the last alarm Sms in MailPreparation land here as well as the
            // credit query's. Each flag is cleared as it is handled.
            if (SmsSendError == true)
            {
                textBox78.Text = SmsPcs;
                SmsSendError = false;
                UpdateConfirmMail(false, false);
            }



            // The mail queue advances one head row at a time and needs at least two ticks per
            // mail. One tick starts SendMailServer; a later tick, after a result flag appears,
            // logs and removes the row. Three queued recipients therefore take six or more ticks.
            if ((DgMail.Rows.Count > 0))
            {
                if (MailSendStart == false)
                {
                    if ((MailSendOkay == true) || (MailSendError == true))
                    {
                        bool sentOrNOt = false;

                        if (MailSendOkay == true)
                        {
                            sentOrNOt = true;
                        }

                        MailSendOkay = false;
                        MailSendError = false;

                        // The cell indices map back to IP, name, channel, subject, body and
                        // address, with MailSms false. The flags are cleared before this insert,
                        // so if it throws, the row stays at the head and the next tick sends it
                        // again.
                        InsertSentMailSms(DgMail.Rows[0].Cells[4].Value, DgMail.Rows[0].Cells[3].Value, DgMail.Rows[0].Cells[5].Value, DgMail.Rows[0].Cells[2].Value, DgMail.Rows[0].Cells[1].Value, DgMail.Rows[0].Cells[0].Value, false, sentOrNOt);
                        DgMail.Rows.Remove(DgMail.Rows[0]);
                    }
                    else
                    {

                        // The head row is copied into the fields SendMailServer reads.
                        // MailSendStart is set before the thread starts, so the next tick does not
                        // start a second send.
                        SendMailAddress = Convert.ToString(DgMail.Rows[0].Cells[0].Value);
                        SendMailContent = Convert.ToString(DgMail.Rows[0].Cells[1].Value);
                        SendMailSunject = Convert.ToString(DgMail.Rows[0].Cells[2].Value);
                        MailSendStart = true;
                        // The thread is a foreground thread, so the process stays alive until the
                        // current send returns.
                        Thread MailSendThread = new Thread(SendMailServer);
                        MailSendThread.Start();
                    }
                }
            }
        }


        /// <summary>
        /// Only the media-ended state matters here: it clears AlarmVoiceStart so the timer can
        /// start the siren again while an alarm row remains. Every other state is ignored.
        /// </summary>
        private void player_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
        {

            switch (e.newState)
            {
                case 0:        //Undefined

                    break;

                case 1:        //Stopped

                    break;

                case 2:        //Paused

                    break;

                case 3:        //Playing

                    break;

                case 4:        //ScanForward

                    break;

                case 5:        //ScanReverse

                    break;

                case 6:        //Buffering

                    break;

                case 7:        //Waiting

                    break;

                case 8:        //MediaEnded
                    AlarmVoiceStart = false;
                    break;
                case 9:       //Transitioning

                    break;

                case 10:        //Ready

                    break;

                case 11:        //Reconnecting

                    break;

                case 12:        //Last

                    break;

                default:        //If none of the above, Do Nothing

                    break;
            }
        }

    }

        partial class Form1
    {

        private void wc_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, which matches a progress bar with the default
            // range.
            progressBar1.Value = e.ProgressPercentage;

        }
        /// <summary>
        /// Reads the downloaded file, takes its first line, and shows button22 when the text after
        /// the first colon differs from ProgramVersiyon. e.Error and e.Cancelled are not consulted,
        /// so a file left by an earlier download is read if present.
        /// </summary>
        private void TxtDownLoadComplete(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
            string CsvFilePath = Application.StartupPath + @"\BackUp\TH-ALL.txt";
            if (File.Exists(CsvFilePath))
            {
                System.IO.StreamReader f = new System.IO.StreamReader(CsvFilePath);
                DownLoadTxt = f.ReadToEnd();
                f.Close();

                // The split uses Environment.NewLine, which is "\r\n" on Windows. A file with bare
                // "\n" line ends stays one piece, and the colon split then runs over the whole
                // text.
                string[] separator = new string[] { Environment.NewLine };
                string[] Prm = DownLoadTxt.Split(separator, StringSplitOptions.None);
                Prm = Prm[0].Split(':');
                // For a first line "A:2.1", Prm[1] is "2.1" after Trim. A line with no colon gives
                // one part and changes nothing, and with "a:b:c" only "b" is compared.
                if (Prm.Length > 1 && ProgramVersiyon != Prm[1].Trim())
                {
                     button22.Visible = true;
                }
            }
        }
    }
}
