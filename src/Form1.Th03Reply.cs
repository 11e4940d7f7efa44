/*
 * Turns one text reply from a three-channel temperature and humidity device into screen, grid and
 * database updates for the device at grid row TableRow. The reply is split into fields, and any
 * fields from index 34 on are treated as stored records: each is shown in dataGridView4 and
 * inserted into TempHumEvent unless already there. A first field of "M" is handled as a settings
 * acknowledgement. It completes or drops the IP and port changes flagged by TH03ipChanged and
 * TH03portChanged, taking the new values from textBox49 and textBox48. Any other reply is decoded
 * channel by channel. It colours the device row, feeds CheckViewKanal and AlarmStartStopDatabase,
 * may queue a clock command in grid cell 16, and refreshes the detail panel when the row is the
 * current one and checkBox1 is unchecked. Every database step looks up TempHumDevice or
 * TempHumEvent by device name and IP, so the grid, the parameters and the table must agree on
 * those keys.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Data.SqlClient;
using System.ServiceProcess;
using Microsoft.Win32;
using IXRENEX.Properties;
using System.Runtime.InteropServices.ComTypes;
using System.Data;
using WMPLib;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Parses one status reply from a TH-03ETH-style device and updates the grids, labels and
        /// database for the device in TableRow. The reply is a CR/LF-separated list of fields read
        /// by fixed position, so every index used below assumes the device's field order. A shorter
        /// reply throws IndexOutOfRangeException, and nothing here catches it.
        /// </summary>
        private void WriteDataResultTH03ETH(string DeviceName, string IPnumber, string Result, int TableRow)
        {
            // Only the first LF-separated line is kept. Its fields are separated by CR, so a reply
            // sent with bare LF separators would produce a single field.
            string[] res = Result.Split('\n');
            // Split always returns at least one element, so res[0] exists even for an empty
            // Result. An empty reply becomes one empty field, skips the record and "M" branches,
            // and throws at the first res[23] read in the status branch.
            res = res[0].Split('\r');

            // A reply whose first field names the TH-02ETH type is skipped entirely. This routine
            // reads only the TH-03 field layout.
            if (res[0] == "TH-02ETH")
            {
                // Nothing is updated for this reply, so the row colour, grid cells and detail
                // panel keep whatever the previous reply left there.
                return;
            }


            // The IP, type and name come from the grid row, not from the reply. deviceIp is later
            // compared with IPnumber to decide whether this device is the one shown in the detail
            // panel.
            string ss2 = Convert.ToString(dataGridView1.Rows[TableRow].Cells[1].Value);
            string DevType = Convert.ToString(dataGridView1.Rows[TableRow].Cells[9].Value);
            // DevName and deviceIp come from the grid row and key the TempHumDevice lookup and the
            // alarm records of the status branch. The stored-record branch uses the DeviceName and
            // IPnumber parameters instead, so both pairs must name the same device for the two
            // branches to touch the same database rows.
            string DevName = Convert.ToString(dataGridView1.Rows[TableRow].Cells[0].Value);
            // Trim removes any spaces around the cell text, so they cannot throw off the SQL
            // equality match.
            string deviceIp = ss2.Trim();

            // Fields from index 34 onward are records held in device memory, one record per field.
            // The loop is skipped when the reply has 35 or fewer fields.
            if (res.Length > 34)
            {
                // One width is shared by the first six columns of dataGridView4. It is assigned
                // only after the record loop, from the grid's width at that moment.
                float labwidth;

                // Each memory record is shown in dataGridView4 whether or not it was already
                // stored. The database insert only happens when no event with the same IP, name
                // and date exists.
                for (int i = 34; i < res.Length; i++)
                {
                    // Records are handled one at a time and independently. A failure on one record
                    // stops the method, but rows already added to dataGridView4 and events already
                    // inserted for earlier records stay.
                    string q = res[i];

                    // The device sends HTML numeric entities, which are turned back into the
                    // degree sign and ö before the record is split and shown.
                    q = q.Replace("&#186;","º");
                    // Only these two entities are converted. Any other numeric entity in a record
                    // stays as literal text in the grid cells and in the stored event.
                    q = q.Replace("&#246;", "ö");
                    
                    
                    // Only the two ends of the whole record are trimmed. Parts 6 and 7 are later
                    // used without their own Trim, so spaces next to their '*' separators stay in
                    // the text shown and stored.
                    q = q.Trim();

                    // A record holds '*'-separated parts. Parts 0 to 5 are temperature and
                    // humidity for three channels, part 6 is the alarm text and part 7 is the
                    // timestamp. At least 8 parts are required, or the indexing below throws.
                    string[] histData = q.Split('*');

                    // Fill opens and closes a closed connection by itself, so con9 is never opened
                    // here. A new connection object is created for every record.
                    SqlConnection con9 = new SqlConnection(ConnectionStr);
                    SqlCommand com9;
                    // A match on IP, name and date alone counts the record as stored, whatever the
                    // channel. One existing event at that date is therefore enough to skip all
                    // three channel inserts for the record.
                    com9 = new SqlCommand("Select * From TempHumEvent where (EventDeviceIP=@EventDeviceIP and EventDeviceName=@EventDeviceName and  Eventdate=@Eventdate)", con9);
                    SqlDataAdapter sda9 = new SqlDataAdapter();


                    // An unparseable timestamp falls back to DateTime.Now. That record then gets a
                    // fresh date on each poll, so the duplicate check cannot find it and it can be
                    // inserted again on every reply.
                    string recordDate = Convert.ToString(histData[7]);

                    DateTime da1;
                    try
                    {
                        // DateTime.Parse reads the text with the current culture, so the record's
                        // date layout must be one that culture accepts. Otherwise the fallback
                        // below applies.
                        da1 = DateTime.Parse(recordDate);
                    }
                    catch
                    {
                        da1 = DateTime.Now;
                    }


                    // Typed parameters match the date as a DateTime value, not as text. Records
                    // that differ only in time below the DateTime column precision would be
                    // treated as duplicates.
                    com9.Parameters.Add("@EventDeviceIP", SqlDbType.NVarChar).Value = IPnumber;
                    com9.Parameters.Add("@EventDeviceName", SqlDbType.NVarChar).Value = DeviceName;
                    com9.Parameters.Add("@Eventdate", SqlDbType.DateTime).Value = da1;


                    sda9.SelectCommand = com9;
                    DataTable dbdataset9 = new DataTable();
                    // Only the row count of dbdataset9 is used later. Zero means the record is
                    // new, and it is inserted after it has been shown.
                    sda9.Fill(dbdataset9);


                    // The values below are written into the last row of dataGridView4, which is
                    // taken to be the one just added. Nothing in this method clears dataGridView4,
                    // so rows from earlier replies remain, and a record repeated in every reply is
                    // shown again each time.
                    dataGridView4.Rows.Add();

                    // Each value has the form "reading (limit)". Only the part before '(' goes
                    // into the grid; the limit is read separately in the insert branch.
                    string[] recordParts = histData[0].Split('(');
                    // Cells 0 to 5 follow the part order: channel 1 temperature and humidity, then
                    // channel 2, then channel 3. A part without '(' is shown whole, trimmed.
                    dataGridView4.Rows[dataGridView4.Rows.Count - 1].Cells[0].Value = recordParts[0].Trim();
                    recordParts = histData[1].Split('(');
                    dataGridView4.Rows[dataGridView4.Rows.Count - 1].Cells[1].Value = recordParts[0].Trim();
                    recordParts = histData[2].Split('(');
                    dataGridView4.Rows[dataGridView4.Rows.Count - 1].Cells[2].Value = recordParts[0].Trim();
                    recordParts = histData[3].Split('(');
                    dataGridView4.Rows[dataGridView4.Rows.Count - 1].Cells[3].Value = recordParts[0].Trim();
                    recordParts = histData[4].Split('(');
                    dataGridView4.Rows[dataGridView4.Rows.Count - 1].Cells[4].Value = recordParts[0].Trim();
                    recordParts = histData[5].Split('(');
                    dataGridView4.Rows[dataGridView4.Rows.Count - 1].Cells[5].Value = recordParts[0].Trim();
                    // The alarm text is shown exactly as received, without the split or trim
                    // applied to the readings.
                    dataGridView4.Rows[dataGridView4.Rows.Count - 1].Cells[6].Value = histData[6];
                    // Column 7 shows the first 16 characters of the timestamp, and column 8 keeps
                    // the full text. A timestamp shorter than 16 characters throws
                    // ArgumentOutOfRangeException.
                    dataGridView4.Rows[dataGridView4.Rows.Count - 1].Cells[7].Value = histData[7].Substring(0,16);
                    // Cell 8 keeps the complete timestamp text, including anything after the 16th
                    // character that cell 7 cuts off.
                    dataGridView4.Rows[dataGridView4.Rows.Count - 1].Cells[8].Value = histData[7];

                    DataGridViewRow row22 = dataGridView4.Rows[dataGridView4.Rows.Count - 1];
                    // Each record row gets a fixed height of 30 px, whatever the grid's default
                    // row height is.
                    row22.Height = 30;

                    // Reached only for a record not yet in TempHumEvent. The device row supplies
                    // the zone name for each channel.
                    if (dbdataset9.Rows.Count == 0)
                    {
                        // The device row is read again for every new record, inside the record
                        // loop, rather than once per reply.
                        SqlConnection con12 = new SqlConnection(ConnectionStr);
                        SqlCommand com12;
                        // The device is found by the IPnumber and DeviceName parameters, the same
                        // keys the insert below writes. It is not found by the grid cells that the
                        // status branch uses.
                        com12 = new SqlCommand("Select * From TempHumDevice where (DeviceIp=@DeviceIp and DeviceName=@DeviceName)", con12);
                        SqlDataAdapter sda12 = new SqlDataAdapter();

                        com12.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = IPnumber;
                        com12.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DeviceName;

                        sda12.SelectCommand = com12;
                        DataTable dbdataset12 = new DataTable();
                        sda12.Fill(dbdataset12);

                        // These five values hold the current channel only. Each branch below sets
                        // all five afresh, so a channel without a limit does not inherit the
                        // previous channel's limit text.
                        string recordZone = "";
                        string recordTemp = "";
                        string recordHum = "";
                        string recordTempLimit = "";
                        string recordHumLimit = "";

                        // One insert per channel, j = 0..2. Channel j uses parts 2j and 2j+1 and
                        // zone name TempHumZoneName(j+1).
                        for (int j = 0; j < 3; j++)
                        {
                            if (j == 0)
                            {
                                // Rows[0] assumes the device is registered in TempHumDevice. If no
                                // row matches, this throws, and it does so after the grid row has
                                // already been added.
                                recordZone = dbdataset12.Rows[0]["TempHumZoneName1"].ToString();
                                recordParts = histData[0].Split('(');
                                recordTemp = recordParts[0].Trim();
                                recordTempLimit = "";
                                // The text inside the parentheses is the stored limit, saved with
                                // its unit. Example: "23,4 (25,0)" gives recordTemp "23,4" and recordTempLimit
                                // "25,0 ºC". A value without parentheses leaves the limit empty.
                                if (recordParts.Length > 1)
                                {
                                    recordParts = recordParts[1].Split(')');
                                    recordTempLimit = recordParts[0].Trim() + " ºC";
                                }
                                // Humidity follows the same rule with the " %Rh" unit. Example:
                                // "45 (60)" gives recordHum "45" and recordHumLimit "60 %Rh".
                                recordParts = histData[1].Split('(');
                                recordHum = recordParts[0].Trim();
                                recordHumLimit = "";
                                if (recordParts.Length > 1)
                                {
                                    recordParts = recordParts[1].Split(')');
                                    recordHumLimit = recordParts[0].Trim() + " %Rh";
                                }
                            }
                            // Channel 2 reads parts 2 and 3 with the same parsing as channel 1.
                            if (j == 1)
                            {
                                recordZone = dbdataset12.Rows[0]["TempHumZoneName2"].ToString();
                                recordParts = histData[2].Split('(');
                                recordTemp = recordParts[0].Trim();
                                recordTempLimit = "";
                                if (recordParts.Length > 1)
                                {
                                    recordParts = recordParts[1].Split(')');
                                    recordTempLimit = recordParts[0].Trim() + " ºC";
                                }
                                recordParts = histData[3].Split('(');
                                recordHum = recordParts[0].Trim();
                                recordHumLimit = "";
                                if (recordParts.Length > 1)
                                {
                                    recordParts = recordParts[1].Split(')');
                                    recordHumLimit = recordParts[0].Trim() + " %Rh";
                                }
                            }
                            // Channel 3 reads parts 4 and 5 with the same parsing as channel 1.
                            if (j == 2)
                            {
                                recordZone = dbdataset12.Rows[0]["TempHumZoneName3"].ToString();
                                recordParts = histData[4].Split('(');
                                recordTemp = recordParts[0].Trim();
                                recordTempLimit = "";
                                if (recordParts.Length > 1)
                                {
                                    recordParts = recordParts[1].Split(')');
                                    recordTempLimit = recordParts[0].Trim() + " ºC";
                                }
                                recordParts = histData[5].Split('(');
                                recordHum = recordParts[0].Trim();
                                recordHumLimit = "";
                                if (recordParts.Length > 1)
                                {
                                    recordParts = recordParts[1].Split(')');
                                    recordHumLimit = recordParts[0].Trim() + " %Rh";
                                }
                            }

                            // A channel whose reading is the no-sensor text is not stored. Only
                            // the temperature part is checked.
                            if (recordTemp != "Sensör Yok !")
                            {
                                // Each stored channel becomes one row carrying the record's date
                                // da1. A record can therefore produce up to three TempHumEvent
                                // rows sharing the same IP, name and date, and any one of them
                                // makes the duplicate check above succeed on the next reply.
                                string sqlCon5 = "Insert Into TempHumEvent (EventDeviceIP,EventDeviceName,EventTemp,EventHum,EventTempMem,EventHumMem,EventName,EventOperator,EventChannel,EventAlarm,Eventdate) " +
                                 "values (@EventDeviceIP,@EventDeviceName,@EventTemp,@EventHum,@EventTempMem,@EventHumMem,@EventName,@EventOperator,@EventChannel,@EventAlarm,@Eventdate)";

                                // ExecuteNonQuery needs an open connection, so con5 is opened
                                // explicitly here, unlike the lookups that Fill opens itself.
                                SqlConnection con5 = new SqlConnection(ConnectionStr);
                                SqlCommand com5;
                                com5 = new SqlCommand(sqlCon5, con5);

                                com5.Parameters.Add("@EventDeviceIP", SqlDbType.NVarChar).Value = IPnumber;
                                com5.Parameters.Add("@EventDeviceName", SqlDbType.NVarChar).Value = DeviceName;
                                // Readings and limits are stored as the same text that is shown,
                                // with the decimal comma and the unit suffix kept rather than
                                // converted to numbers.
                                com5.Parameters.Add("@EventTemp", SqlDbType.NVarChar).Value = recordTemp;
                                com5.Parameters.Add("@EventHum", SqlDbType.NVarChar).Value = recordHum;
                                com5.Parameters.Add("@EventTempMem", SqlDbType.NVarChar).Value = recordTempLimit;
                                com5.Parameters.Add("@EventHumMem", SqlDbType.NVarChar).Value = recordHumLimit;
                                // EventName and EventOperator are the same constant texts for
                                // every event this branch writes, so rows written from device
                                // memory can be selected by EventName.
                                com5.Parameters.Add("@EventName", SqlDbType.NVarChar).Value = "Cihaz Hafızası";
                                com5.Parameters.Add("@EventOperator", SqlDbType.NVarChar).Value = "Bilgisayar";
                                // EventChannel receives the zone name read from TempHumDevice
                                // rather than a channel number. The stored label is the name the
                                // zone had when the record was first inserted.
                                com5.Parameters.Add("@EventChannel", SqlDbType.NVarChar).Value = recordZone;
                                // The record's one alarm text is stored with each of its channel
                                // rows.
                                com5.Parameters.Add("@EventAlarm", SqlDbType.NVarChar).Value = histData[6];
                                // The date is the parsed record time da1, the same typed value
                                // used in the duplicate lookup, so the stored event and the next
                                // lookup compare as equal DateTime values.
                                com5.Parameters.Add("@Eventdate", SqlDbType.DateTime).Value = da1;
                                con5.Open();
                                com5.ExecuteNonQuery();
                                con5.Close();
                                con5.Dispose();
                                com5.Dispose();
                                // Clearing all pools after every insert closes every pooled
                                // connection in the process. The next query must then open a new
                                // physical connection.
                                SqlConnection.ClearAllPools();
                            }
                        }
                    }
                }

                // Column widths are a percentage of the grid width. Integer division runs first,
                // so a 1000 px wide grid gives 10 * 12.5 = 125 px. The slightly narrower share for
                // more than 4 rows leaves room for the vertical scrollbar.
                if(dataGridView4.Rows.Count > 4)
                {
                    labwidth=dataGridView4.Width / 100 * 12.5F;
                }
                else
                {
                    labwidth = dataGridView4.Width / 100 * 12.8F;
                }
                // The cast truncates. Example: a 950 px grid gives 950 / 100 = 9, then 9 * 12.5 =
                // 112.5, stored as 112. Columns 6 to 8 keep the widths they already had.
                dataGridView4.Columns[0].Width = (int)labwidth;
                dataGridView4.Columns[1].Width = (int)labwidth;
                dataGridView4.Columns[2].Width = (int)labwidth;
                dataGridView4.Columns[3].Width = (int)labwidth;
                dataGridView4.Columns[4].Width = (int)labwidth;
                dataGridView4.Columns[5].Width = (int)labwidth;
                // The count covers every row in dataGridView4, including rows added by earlier
                // replies, and is followed by the " Ad." suffix.
                label142.Text = Convert.ToString(dataGridView4.RowCount) + " Ad.";
            }



            // A first field of "M" marks a reply to a settings command rather than a status reply.
            // It confirms or rejects the change and carries no readings.
            if (res[0] == "M")
            {

                // The pending port change is saved only once the device has confirmed it; a
                // rejection drops both pending changes. The flag is cleared first so the change is
                // applied only once. Both updates locate the row by the old IP still held in the
                // grid cell.
                if (res[1] != "İşlem Onaylandı &#10003;") { TH03portChanged = false; TH03ipChanged = false; }
                if (TH03portChanged == true)
                {
                    TH03portChanged = false;

                    string sqlCon5 = "";

                    // Only the port column changes, and the row is matched by the IP and name
                    // still in grid cells 1 and 0. textBox48 is also rewritten from each status
                    // reply of the current row while checkBox1 is unchecked, so the value saved
                    // here is whatever that box holds when the confirmation arrives.
                    sqlCon5 = "Update TempHumDevice set DevicePort=@DevicePort where (DeviceIp=@DeviceIpOld and DeviceName=@DeviceName)";
                    SqlConnection con5 = new SqlConnection(ConnectionStr);
                    SqlCommand com5;
                    com5 = new SqlCommand(sqlCon5, con5);

                    // The new port is written to grid cell 9. The DevType read at the top of the
                    // method also comes from cell 9, so that cell serves as both.
                    com5.Parameters.Add("@DevicePort", SqlDbType.NVarChar).Value = textBox48.Text;
                    com5.Parameters.Add("@DeviceIpOld", SqlDbType.NVarChar).Value = dataGridView1.Rows[TableRow].Cells[1].Value;
                    com5.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = dataGridView1.Rows[TableRow].Cells[0].Value;
                    con5.Open();
                    com5.ExecuteNonQuery();
                    con5.Close();
                    con5.Dispose();
                    com5.Dispose();
                    SqlConnection.ClearAllPools();

                    // Clearing cell 3 forces the row's status to be redrawn on the next poll.
                    // Reselecting cell 0 refreshes the detail panel.
                    dataGridView1.Rows[TableRow].Cells[9].Value = textBox48.Text;
                    dataGridView1.Rows[TableRow].Cells[3].Value = "";

                    // indexr is the index of the row at TableRow, so it equals TableRow. Selecting
                    // its first cell after ClearSelection leaves exactly that one cell selected.
                    int indexr = dataGridView1.Rows[TableRow].Index;
                    dataGridView1.ClearSelection();
                    dataGridView1.Rows[indexr].Cells[0].Selected = true;
                }

                // This must run after the port update. Both updates use the IP still in grid cell
                // 1 as the old value, and this block replaces it.
                if (TH03ipChanged == true)
                {
                    TH03ipChanged = false;

                    string sqlCon5 = "";

                    sqlCon5 = "Update TempHumDevice set DeviceIp=@DeviceIp where (DeviceIp=@DeviceIpOld and DeviceName=@DeviceName)";
                    SqlConnection con5 = new SqlConnection(ConnectionStr);
                    SqlCommand com5;
                    com5 = new SqlCommand(sqlCon5, con5);

                    // textBox49 is overwritten with IPnumber by each status reply of the current
                    // row while checkBox1 is unchecked. The new IP must still be in that box when
                    // the confirmation arrives.
                    com5.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = textBox49.Text;
                    com5.Parameters.Add("@DeviceIpOld", SqlDbType.NVarChar).Value = dataGridView1.Rows[TableRow].Cells[1].Value;
                    com5.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = dataGridView1.Rows[TableRow].Cells[0].Value;
                    con5.Open();
                    com5.ExecuteNonQuery();
                    con5.Close();
                    con5.Dispose();
                    com5.Dispose();
                    SqlConnection.ClearAllPools();


                    // From here on the grid holds the new IP, so on later replies the status
                    // branch's TempHumDevice lookup by cell 1 matches the updated row.
                    dataGridView1.Rows[TableRow].Cells[1].Value = textBox49.Text;
                    dataGridView1.Rows[TableRow].Cells[3].Value = "";

                    int indexr = dataGridView1.Rows[TableRow].Index;
                    dataGridView1.ClearSelection();
                    dataGridView1.Rows[indexr].Cells[0].Selected = true;
                }

                // res[1] is compared with the exact text, including the HTML check-mark and cross
                // entities. Any other wording is ignored, with no message and no timer.
                if (res[1] == "İşlem Onaylandı &#10003;")
                {
                    // The label shows the confirmation wording without the HTML entity the device
                    // appended.
                    label56.Text = "İşlem Onaylandı";
                    label56.Visible = true;
                    label56.Image = new System.Drawing.Bitmap(Resources.OK_1_);
                    label56.BackColor = System.Drawing.Color.DarkGreen;
                    label56.BringToFront();
                    timer3.Enabled = true;
                    // checkBox1 is unchecked on either outcome, which lets the next status reply
                    // refresh the detail panel again.
                    checkBox1.Checked = false;
                }

                // A rejection has already cleared both pending flags above, so only the message
                // remains to be shown here.
                if (res[1] == "Hatalı İşlem &#10007;")
                {
                    label56.Text = "Hatalı İşlem";
                    label56.Visible = true;
                    label56.Image = new System.Drawing.Bitmap(Resources._1147);
                    label56.BackColor = System.Drawing.Color.OrangeRed;
                    label56.BringToFront();
                    timer3.Enabled = true;
                    checkBox1.Checked = false;
                }

            }
            else
            {
                // res[23] holds single-character flags. Position 3 feeds the row colour and the
                // "Var"/"Yok" label.
                string bst = res[23].Substring(3, 1);

                // The device row is read fresh on every status reply, keyed by the name and IP in
                // the grid row. Its zone names, view settings, user names and clock option feed
                // everything below.
                SqlConnection con00 = new SqlConnection(ConnectionStr);
                SqlCommand com00;
                com00 = new SqlCommand("Select * From TempHumDevice where (DeviceName=@DeviceName and DeviceIp=@DeviceIp)", con00);
                com00.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = DevName;
                com00.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = deviceIp;
                SqlDataAdapter sda00 = new SqlDataAdapter();

                sda00.SelectCommand = com00;
                DataTable dbdataset00 = new DataTable();
                sda00.Fill(dbdataset00);
                
                // A device that is not in TempHumDevice is ignored. Every later lookup relies on
                // Rows[0] existing.
                if (dbdataset00.Rows.Count == 0)
                {
                    // Returning here leaves the row colour, the views, the alarm records and the
                    // detail panel as the previous reply left them, though any stored records
                    // above have already been shown.
                    return;
                }


                // The non-bitwise | evaluates every operand, so res[26] needs at least 3
                // characters and bst must already be read. The row turns red when any channel flag
                // in res[26] or the res[23] flag is "1".
                if (res[26].Substring(0, 1) == "1" | res[26].Substring(1, 1) == "1" | res[26].Substring(2, 1) == "1" | bst == "1")
                {
                    dataGridView1.Rows[TableRow].DefaultCellStyle.BackColor = System.Drawing.Color.OrangeRed;
                }
                else
                {
                    // Both branches set the colour, so each status reply that reaches this point
                    // replaces the previous row colour.
                    dataGridView1.Rows[TableRow].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                }

                // The channel 1 field is read by position. Character 0 is a sign or status marker
                // ('?' means no sensor, '-' means negative). Characters 1-2 are the whole degrees
                // in hex, 3-4 the fraction in hex, and 5-6 the humidity in hex. Example: "+190532"
                // gives 25,5 ºC and 50 %Rh.
                string sad1 = res[4].Substring(0, 1);
                double numtemp1a = Convert.ToInt32(res[4].Substring(1, 2), 16);
                // The fraction byte is written after the comma as a plain decimal number. Example:
                // fraction "05" gives "25,5", while "0A" gives "25,10", which parses back as 25.1.
                double numtemp2a = Convert.ToInt32(res[4].Substring(3, 2), 16);
                string tempStr1 = (sad1 == "-" ? "-" : "") + Convert.ToString(numtemp1a) + "," + Convert.ToString(numtemp2a);
                double tempVal1 = Convert.ToDouble(tempStr1);

                // Humidity is a whole number in hex. Example: "32" gives 50. It is compared as an
                // int against the double limits below.
                int numhum1 = Convert.ToInt32(res[4].Substring(5, 2), 16);
                string humStr1 = Convert.ToString(numhum1);

                // Defaults of 0 and empty text stand when the matching limit field is absent. The
                // temp1Mem and hum1Mem flags record whether limits were parsed, and the checks
                // below rely on them rather than on the zero values.
                double minTemp1 = 0;
                double minTempFrac1 = 0;
                string minTemp = "";

                double maxTemp1 = 0;
                double maxTempFrac1 = 0;
                string maxTemp = "";

                double alarmMax1 = 0;
                double alarmMin1 = 0;

                bool alarmMaxTemp = false;
                bool alarmMinHum = false;

                string TempArrow2 = "";
                string HumArrow = "";
                string TempArrow = "";

                string TempLimits = "";
                string HumLimits = "";

                bool temp1Mem = false;
                bool hum1Mem = false;


                // An empty res[8] means the channel has no stored temperature limits. The limits
                // use four decimal digits: three whole digits and one tenth. Example: "0255" gives
                // "25,5" and 25.5.
                if (res[8].Trim() != "")
                {
                    // A leading minus inside the first three characters is kept, so "-050" gives
                    // "-5,0". Leading zeros vanish because the whole part passes through a number
                    // first.
                    minTemp1 = Convert.ToDouble(res[8].Substring(0, 3));
                    minTempFrac1 = Convert.ToDouble(res[8].Substring(3, 1));
                    minTemp = Convert.ToString(minTemp1) + "," + Convert.ToString(minTempFrac1);
                    minTemp1 = Convert.ToDouble(minTemp);


                    // res[9] is expected to be filled whenever res[8] is, and an empty or shorter
                    // res[9] makes Substring throw. Example: res[8] "0180" and res[9] "0255" give
                    // the text "18,0 / 25,5 ºC".
                    maxTemp1 = Convert.ToDouble(res[9].Substring(0, 3));
                    maxTempFrac1 = Convert.ToDouble(res[9].Substring(3, 1));
                    maxTemp = Convert.ToString(maxTemp1) + "," + Convert.ToString(maxTempFrac1);
                    maxTemp1 = Convert.ToDouble(maxTemp);

                    TempLimits = minTemp + " / " + maxTemp + " ºC";
                    temp1Mem = true;
                }



                // "FF" in res[10] means no humidity limits. The text is parsed as decimal, not
                // hex, with res[10] shown first and res[11] second.
                if (res[10].Trim() != "FF")
                {
                    alarmMax1 = Convert.ToDouble(res[10]);
                    alarmMin1 = Convert.ToDouble(res[11]);

                    HumLimits = alarmMax1.ToString() + " / " + alarmMin1.ToString() + " %Rh";
                    hum1Mem = true;
                }

                // Alarm checks run only when this channel's flag in res[26] is "1". With the flag
                // off, readings outside the limits are not flagged.
                if (res[26].Substring(0, 1) == "1")
                {

                    if (temp1Mem)
                    {
                        // Both limits are strict, so a reading equal to a limit raises no alarm.
                        // Example with limits 18,0 / 25,5: 25,5 gives none, 25,6 gives ⇧ and 17,9
                        // gives ⇩. High and low share the one alarmMaxTemp flag, and only the
                        // arrow tells them apart.
                        if (tempVal1 > maxTemp1)
                        {
                            alarmMaxTemp = true;
                            TempArrow = "⇧";
                        }
                        else if (tempVal1 < minTemp1)
                        {
                            alarmMaxTemp = true;
                            TempArrow = "⇩";
                        }
                    }

                    // Example with res[10] "30" and res[11] "60": humidity 65 gives ⇧, 25 gives ⇩,
                    // and 30 or 60 gives no alarm.
                    if (hum1Mem)
                    {
                        // Humidity counts as high above res[11] (alarmMin1) and low below res[10]
                        // (alarmMax1). The names are swapped relative to how they are used, and
                        // the limit text shows res[10] / res[11].
                        if (numhum1 > alarmMin1)
                        {
                            alarmMinHum = true;
                            HumArrow = "⇧";
                        }
                        else if (numhum1 < alarmMax1)
                        {
                            alarmMinHum = true;
                            HumArrow = "⇩";
                        }
                    }

                }

                // No sensor ('?') and no interface (res[3] == "0") both clear the arrows and alarm
                // flags. They do this after the checks so the placeholder text always wins.
                if (sad1 == "?")
                {
                    // Both placeholders are two-line texts joined by CR/LF. humStr1 becomes "---",
                    // so no humidity number is passed on.
                    tempStr1 = "Sensör\r\nYok !";
                    humStr1 = "---";
                    TempArrow = "";
                    HumArrow = "";
                    alarmMaxTemp = false;
                    alarmMinHum = false;
                }


                // This is checked after the '?' case, so when both apply the "Arayüz" text is the
                // one passed on.
                if (res[3] == "0")
                {
                    tempStr1 = "Arayüz\r\nYok !";
                    humStr1 = "---";
                    TempArrow = "";
                    HumArrow = "";
                    alarmMaxTemp = false;
                    alarmMinHum = false;
                }



                // The per-channel views are updated only on the second tab. View 1 is always sent.
                // Views 2-8 are sent only when their font setting is non-zero.
                if (tabControl1.SelectedIndex == 1)
                {
                    // All views for channel 1 pass TempHumZoneName1 and the matching ViewChN
                    // column. The channel number is passed as the last argument.
                    CheckViewKanal(alarmMaxTemp, alarmMinHum, tempStr1 + TempArrow, humStr1 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh1"].ToString(), dbdataset00.Rows[0]["TempHumZoneName1"].ToString(),
                        dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "1");
                    if (Temp2Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp, alarmMinHum, tempStr1 + TempArrow, humStr1 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh2"].ToString(), dbdataset00.Rows[0]["TempHumZoneName1"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "2");
                    }
                    if (Temp3Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp, alarmMinHum, tempStr1 + TempArrow, humStr1 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh3"].ToString(), dbdataset00.Rows[0]["TempHumZoneName1"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "3");
                    }
                    if (Temp4Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp, alarmMinHum, tempStr1 + TempArrow, humStr1 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh4"].ToString(), dbdataset00.Rows[0]["TempHumZoneName1"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "4");
                    }
                    if (Temp5Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp, alarmMinHum, tempStr1 + TempArrow, humStr1 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh5"].ToString(), dbdataset00.Rows[0]["TempHumZoneName1"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "5");
                    }
                    if (Temp6Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp, alarmMinHum, tempStr1 + TempArrow, humStr1 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh6"].ToString(), dbdataset00.Rows[0]["TempHumZoneName1"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "6");
                    }
                    if (Temp7Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp, alarmMinHum, tempStr1 + TempArrow, humStr1 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh7"].ToString(), dbdataset00.Rows[0]["TempHumZoneName1"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "7");
                    }
                    if (Temp8Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp, alarmMinHum, tempStr1 + TempArrow, humStr1 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh8"].ToString(), dbdataset00.Rows[0]["TempHumZoneName1"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "8");
                    }
                }

                // Alarm start/stop is recorded only when a sensor is present. The two column names
                // select which stored alarm state this channel updates.
                if (sad1 != "?")
                {
                    // With res[3] "0" but no '?' marker this still runs, with both alarm flags
                    // false, empty arrows and the "Arayüz" placeholder as the reading text. The
                    // units are appended here, so a placeholder also gets " ºC".
                    AlarmStartStopDatabase(TempArrow, HumArrow, DevName, deviceIp, tempStr1 + " ºC", humStr1 + " %Rh", TempLimits, HumLimits, alarmMaxTemp, alarmMinHum, "TempAlarmStopStart", "HumAlarmStopStart", dbdataset00.Rows[0]["TempHumZoneName1"].ToString());
                }





                // Channel 2 repeats the channel 1 decoding using res[5], limits res[12]-res[15]
                // and flag position 1 of res[26]. The temperature arrow is kept in TempArrow2.
                string sad2 = res[5].Substring(0, 1);
                double numtemp1b = Convert.ToInt32(res[5].Substring(1, 2), 16);
                double numtemp2b = Convert.ToInt32(res[5].Substring(3, 2), 16);
                string tempStr2 = (sad2 == "-" ? "-" : "") + Convert.ToString(numtemp1b) + "," + Convert.ToString(numtemp2b);
                double tempVal2 = Convert.ToDouble(tempStr2);

                int numhum2 = Convert.ToInt32(res[5].Substring(5, 2), 16);
                string humStr2 = Convert.ToString(numhum2);


                double minTemp12 = 0;
                double minTemp22 = 0;
                string minTemp2 = "";

                double maxTemp12 = 0;
                double maxTemp22 = 0;
                string maxTemp2 = "";

                double alarmMax12 = 0;
                double alarmMin12 = 0;

                bool alarmMaxTemp2 = false;
                bool alarmMinHum2 = false;
                bool hum2Mem = false;
                bool temp2Mem2 = false;

                // The shared label strings are reset so channel 1's limits cannot carry over when
                // channel 2 has none.
                HumArrow = "";
                TempLimits = "";
                HumLimits = "";


                // Channel 2 uses the same four-digit limit format as channel 1, read from res[12]
                // and res[13]. res[13] must be filled whenever res[12] is.
                if (res[12].Trim() != "")
                {
                    minTemp12 = Convert.ToDouble(res[12].Substring(0, 3));
                    minTemp22 = Convert.ToDouble(res[12].Substring(3, 1));
                    minTemp2 = Convert.ToString(minTemp12) + "," + Convert.ToString(minTemp22);
                    minTemp12 = Convert.ToDouble(minTemp2);


                    maxTemp12 = Convert.ToDouble(res[13].Substring(0, 3));
                    maxTemp22 = Convert.ToDouble(res[13].Substring(3, 1));
                    maxTemp2 = Convert.ToString(maxTemp12) + "," + Convert.ToString(maxTemp22);
                    maxTemp12 = Convert.ToDouble(maxTemp2);

                    temp2Mem2 = true;
                    TempLimits = minTemp2 + " / " + maxTemp2 + " ºC";
                }


                // Channel 2's humidity limits follow channel 1: "FF" in res[14] means none, and
                // otherwise res[14] and res[15] must both parse.
                if (res[14].Trim() != "FF")
                {
                    alarmMax12 = Convert.ToDouble(res[14]);
                    alarmMin12 = Convert.ToDouble(res[15]);

                    HumLimits = alarmMax12.ToString() + " / " + alarmMin12.ToString() + " %Rh";
                    hum2Mem = true;
                }

                // Only flag position 1 enables these checks. With it off, channel 2 gets no arrows
                // even when channel 1's flag is on.
                if (res[26].Substring(1, 1) == "1")
                {
                    if (temp2Mem2)
                    {
                        if (tempVal2 > maxTemp12)
                        {
                            alarmMaxTemp2 = true;
                            TempArrow2 = "⇧";
                        }
                        else if (tempVal2 < minTemp12)
                        {
                            alarmMaxTemp2 = true;
                            TempArrow2 = "⇩";
                        }
                    }

                    if (hum2Mem)
                    {
                        // These are the same strict comparisons as for channel 1: above res[15]
                        // counts as high and below res[14] as low.
                        if (numhum2 > alarmMin12)
                        {
                            alarmMinHum2 = true;
                            HumArrow = "⇧";
                        }
                        else if (numhum2 < alarmMax12)
                        {
                            alarmMinHum2 = true;
                            HumArrow = "⇩";
                        }
                    }
                }

                // The '?' and res[3] checks clear TempArrow2, not TempArrow, because channel 2
                // keeps its temperature arrow there.
                if (sad2 == "?")
                {
                    tempStr2 = "Sensör\r\nYok !";
                    humStr2 = "---";
                    TempArrow2 = "";
                    HumArrow = "";

                    alarmMaxTemp2 = false;
                    alarmMinHum2 = false;
                }

                if (res[3] == "0")
                {
                    tempStr2 = "Arayüz\r\nYok !";
                    humStr2 = "---";
                    TempArrow2 = "";
                    HumArrow = "";
                    alarmMaxTemp2 = false;
                    alarmMinHum2 = false;
                }

                if (tabControl1.SelectedIndex == 1)
                {
                    // Channel 2's views use the same ViewChN columns as channel 1 but
                    // TempHumZoneName2, so within a view the three channel calls differ only in
                    // zone name, flags and values.
                    CheckViewKanal(alarmMaxTemp2, alarmMinHum2, tempStr2 + TempArrow2, humStr2 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh1"].ToString(), dbdataset00.Rows[0]["TempHumZoneName2"].ToString(),
                        dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "1");
                    if (Temp2Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp2, alarmMinHum2, tempStr2 + TempArrow2, humStr2 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh2"].ToString(), dbdataset00.Rows[0]["TempHumZoneName2"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "2");
                    }
                    if (Temp3Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp2, alarmMinHum2, tempStr2 + TempArrow2, humStr2 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh3"].ToString(), dbdataset00.Rows[0]["TempHumZoneName2"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "3");
                    }
                    if (Temp4Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp2, alarmMinHum2, tempStr2 + TempArrow2, humStr2 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh4"].ToString(), dbdataset00.Rows[0]["TempHumZoneName2"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "4");
                    }
                    if (Temp5Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp2, alarmMinHum2, tempStr2 + TempArrow2, humStr2 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh5"].ToString(), dbdataset00.Rows[0]["TempHumZoneName2"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "5");
                    }
                    if (Temp6Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp2, alarmMinHum2, tempStr2 + TempArrow2, humStr2 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh6"].ToString(), dbdataset00.Rows[0]["TempHumZoneName2"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "6");
                    }
                    if (Temp7Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp2, alarmMinHum2, tempStr2 + TempArrow2, humStr2 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh7"].ToString(), dbdataset00.Rows[0]["TempHumZoneName2"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "7");
                    }
                    if (Temp8Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp2, alarmMinHum2, tempStr2 + TempArrow2, humStr2 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh8"].ToString(), dbdataset00.Rows[0]["TempHumZoneName2"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "8");
                    }
                }

                if (sad2 != "?")
                {
                    // Channel 2 passes its own column names, ending in 2, and its own zone name.
                    AlarmStartStopDatabase(TempArrow2, HumArrow, DevName, deviceIp, tempStr2 + " ºC", humStr2 + " %Rh", TempLimits, HumLimits, alarmMaxTemp2, alarmMinHum2, "TempAlarmStopStart2", "HumAlarmStopStart2", dbdataset00.Rows[0]["TempHumZoneName2"].ToString());
                }



                // Channel 3 uses res[6], limits res[16]-res[19] and flag position 2 of res[26]. It
                // reuses TempArrow, which is cleared first.
                string sad3 = res[6].Substring(0, 1);
                double numtemp1c = Convert.ToInt32(res[6].Substring(1, 2), 16);
                double numtemp2c = Convert.ToInt32(res[6].Substring(3, 2), 16);
                string tempStr3 = (sad3 == "-" ? "-" : "") + Convert.ToString(numtemp1c) + "," + Convert.ToString(numtemp2c);
                double tempVal3 = Convert.ToDouble(tempStr3);

                int numhum3 = Convert.ToInt32(res[6].Substring(5, 2), 16);
                string humStr3 = Convert.ToString(numhum3);

                double minTemp13 = 0;
                double minTemp23 = 0;
                string minTemp3 = "";

                double maxTemp13 = 0;
                double maxTemp23 = 0;
                string maxTemp3 = "";

                double alarmMax13 = 0;
                double alarmMin13 = 0;

                bool alarmMaxTemp3 = false;
                bool alarmMinHum3 = false;
                bool temp3Mem = false;
                bool hum3Mem = false;

                // All four shared texts are cleared, not only TempArrow, so channel 2's humidity
                // arrow and limit texts cannot reach channel 3's views or alarm record.
                TempArrow = "";
                HumArrow = "";
                TempLimits = "";
                HumLimits = "";


                // Channel 3's limits are res[16] and res[17] for temperature and res[18] and
                // res[19] for humidity, with the same empty and "FF" markers.
                if (res[16].Trim() != "")
                {
                    minTemp13 = Convert.ToDouble(res[16].Substring(0, 3));
                    minTemp23 = Convert.ToDouble(res[16].Substring(3, 1));
                    minTemp3 = Convert.ToString(minTemp13) + "," + Convert.ToString(minTemp23);
                    minTemp13 = Convert.ToDouble(minTemp3);


                    maxTemp13 = Convert.ToDouble(res[17].Substring(0, 3));
                    maxTemp23 = Convert.ToDouble(res[17].Substring(3, 1));
                    maxTemp3 = Convert.ToString(maxTemp13) + "," + Convert.ToString(maxTemp23);
                    maxTemp13 = Convert.ToDouble(maxTemp3);

                    TempLimits = minTemp3 + " / " + maxTemp3 + " ºC";
                    temp3Mem = true;
                }



                if (res[18].Trim() != "FF")
                {
                    alarmMax13 = Convert.ToDouble(res[18]);
                    alarmMin13 = Convert.ToDouble(res[19]);

                    HumLimits = alarmMax13.ToString() + " / " + alarmMin13.ToString() + " %Rh";
                    hum3Mem = true;
                }

                // Flag position 2 enables channel 3's checks, and the comparisons match the other
                // channels.
                if (res[26].Substring(2, 1) == "1")
                {
                    if (temp3Mem)
                    {
                        if (tempVal3 > maxTemp13)
                        {
                            alarmMaxTemp3 = true;
                            TempArrow = "⇧";
                        }
                        else if (tempVal3 < minTemp13)
                        {
                            alarmMaxTemp3 = true;
                            TempArrow = "⇩";
                        }
                    }

                    if (hum3Mem)
                    {
                        if (numhum3 > alarmMin13)
                        {
                            alarmMinHum3 = true;
                            HumArrow = "⇧";
                        }
                        else if (numhum3 < alarmMax13)
                        {
                            alarmMinHum3 = true;
                            HumArrow = "⇩";
                        }
                    }

                }

                if (sad3 == "?")
                {
                    tempStr3 = "Sensör\r\nYok !";
                    humStr3 = "---";
                    TempArrow = "";
                    HumArrow = "";
                    alarmMaxTemp3 = false;
                    alarmMinHum3 = false;
                }

                if (res[3] == "0")
                {
                    tempStr3 = "Arayüz\r\nYok !";
                    humStr3 = "---";
                    TempArrow = "";
                    HumArrow = "";
                    alarmMaxTemp3 = false;
                    alarmMinHum3 = false;
                }


                if (tabControl1.SelectedIndex == 1)
                {
                    // Channel 3's view calls mirror the other two, passing TempHumZoneName3.
                    CheckViewKanal(alarmMaxTemp3, alarmMinHum3, tempStr3 + TempArrow, humStr3 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh1"].ToString(), dbdataset00.Rows[0]["TempHumZoneName3"].ToString(),
                        dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "1");
                    if (Temp2Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp3, alarmMinHum3, tempStr3 + TempArrow, humStr3 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh2"].ToString(), dbdataset00.Rows[0]["TempHumZoneName3"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "2");
                    }
                    if (Temp3Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp3, alarmMinHum3, tempStr3 + TempArrow, humStr3 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh3"].ToString(), dbdataset00.Rows[0]["TempHumZoneName3"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "3");
                    }
                    if (Temp4Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp3, alarmMinHum3, tempStr3 + TempArrow, humStr3 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh4"].ToString(), dbdataset00.Rows[0]["TempHumZoneName3"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "4");
                    }
                    if (Temp5Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp3, alarmMinHum3, tempStr3 + TempArrow, humStr3 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh5"].ToString(), dbdataset00.Rows[0]["TempHumZoneName3"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "5");
                    }
                    if (Temp6Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp3, alarmMinHum3, tempStr3 + TempArrow, humStr3 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh6"].ToString(), dbdataset00.Rows[0]["TempHumZoneName3"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "6");
                    }
                    if (Temp7Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp3, alarmMinHum3, tempStr3 + TempArrow, humStr3 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh7"].ToString(), dbdataset00.Rows[0]["TempHumZoneName3"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "7");
                    }
                    if (Temp8Font != 0)
                    {
                        CheckViewKanal(alarmMaxTemp3, alarmMinHum3, tempStr3 + TempArrow, humStr3 + HumArrow, TempLimits, HumLimits, dbdataset00.Rows[0]["ViewCh8"].ToString(), dbdataset00.Rows[0]["TempHumZoneName3"].ToString(),
                            dbdataset00.Rows[0]["DeviceName"].ToString(), dbdataset00.Rows[0]["DeviceType"].ToString(), "8");
                    }
                }

                if (sad3 != "?")
                {
                    // This is the last alarm record of the reply. Within one reply the channels
                    // are written in order 1, 2, 3.
                    AlarmStartStopDatabase(TempArrow, HumArrow, DevName, deviceIp, tempStr3 + " ºC", humStr3 + " %Rh", TempLimits, HumLimits, alarmMaxTemp3, alarmMinHum3, "TempAlarmStopStart3", "HumAlarmStopStart3", dbdataset00.Rows[0]["TempHumZoneName3"].ToString());
                }

                // AutoSetClock is parsed as "True"/"False" text. A NULL value becomes an empty
                // string, and Convert.ToBoolean throws on it.
                bool autoTimeSet = Convert.ToBoolean(dbdataset00.Rows[0]["AutoSetClock"].ToString());

                // res[7] holds the device clock as ddMMyyHHmmss with a two-digit year that is
                // taken to mean 20yy. An invalid date makes the DateTime constructor throw.
                string day1 = res[7].Substring(0, 2);
                string month1 = res[7].Substring(2, 2);
                // Since "20" is always prefixed, only years 2000 to 2099 can be represented.
                string year1 = "20" + res[7].Substring(4, 2);
                // Example: characters 6 to 11 "143005" give 14:30:05. Each two-digit piece goes
                // through Convert.ToInt16, which throws on anything but digits.
                string hour1 = res[7].Substring(6, 2);
                string min1 = res[7].Substring(8, 2);
                string sec1 = res[7].Substring(10, 2);

                int iday1 = Convert.ToInt16(day1);
                int imonth1 = Convert.ToInt16(month1);
                int iyear1 = Convert.ToInt16(year1);

                int ihour1 = Convert.ToInt16(hour1);
                int imin1 = Convert.ToInt16(min1);
                int isec1 = Convert.ToInt16(sec1);

                DateTime dateTHdevice = new DateTime(iyear1, imonth1, iday1, ihour1, imin1, isec1);


                if (autoTimeSet)
                {
                    // A device clock behind or ahead of the PC counts as drift. Seconds never
                    // exceed 59, so that check never fires, and the threshold is effectively one
                    // whole minute.
                    TimeSpan xtimespan = (DateTime.Now - dateTHdevice).Duration();
                    // Example: a device 45 s off gives Minutes 0 and Hours 0, so no command is
                    // built, while 90 s gives Minutes 1 and a command. A gap of exactly two days
                    // has Hours and Minutes 0, so only the Days check catches it.
                    bool changeTH3Time = false;
                    if (xtimespan.Hours > 0)
                    {
                        changeTH3Time = true;
                    }
                    if (xtimespan.Minutes > 0)
                    {
                        changeTH3Time = true;
                    }
                    if (xtimespan.Days > 0)
                    {
                        changeTH3Time = true;
                    }
                    if (xtimespan.Seconds > 60)
                    {
                        changeTH3Time = true;
                    }


                    if (changeTH3Time)
                    {
                        // The clock command is framed as byte 2, "R5", CR, the payload from
                        // SetTH03Clock, then byte 3. It is built with the iso-8859-9 encoding.
                        string str1 = SetTH03Clock(DateTime.Now, DateTime.Now);

                        // iso-8859-9 is a single-byte encoding, so each one-byte array decoded
                        // here becomes exactly one character of the command string.
                        Encoding ec1 = Encoding.GetEncoding("iso-8859-9");
                        string str2 = ec1.GetString(new byte[] { 2 });

                        str2 += "R5";

                        str2 += ec1.GetString(new byte[] { 13 });
                        str2 += str1;
                        str2 += ec1.GetString(new byte[] { 3 });

                        // The framed command is stored in grid cell 16 rather than sent from here.
                        dataGridView1.Rows[TableRow].Cells[16].Value = str2;
                    }
                }


                // The detail panel is refreshed only for the device selected in the grid. It is
                // also skipped while checkBox1 is checked, so fields being edited are not
                // overwritten.
                if (TableRow == dataGridView1.CurrentRow.Index)
                {
                    if (!checkBox1.Checked)
                    {
                        // checkBox25 mirrors the stored AutoSetClock option, not anything in the
                        // reply.
                        checkBox25.Checked = autoTimeSet;

                        // res[1] and res[2] are shown as received, without decoding.
                        textBox42.Text = res[1];
                        textBox45.Text = res[2];
                        // An invalid date or time leaves the pickers unchanged instead of aborting
                        // the refresh.
                        try
                        {
                            // The constructor for dateTHdevice has already thrown on an invalid
                            // clock, so this catch mainly covers a value outside a picker's
                            // MinDate to MaxDate range. The time picker gets a fixed date, so only
                            // its time part carries the device time.
                            dateTimePicker3.Value = new DateTime(Convert.ToInt32(year1), Convert.ToInt32(month1), Convert.ToInt32(day1));
                            dateTimePicker4.Value = new DateTime(1900, 1, 1, Convert.ToInt32(hour1), Convert.ToInt32(min1), Convert.ToInt32(sec1));
                        }
                        catch
                        {

                        }

                        // The IP box is filled from the IPnumber parameter, not from the grid
                        // cell. The IP update after a confirmed settings reply reads this box.
                        textBox49.Text = IPnumber;

                        // res[31] is the port in hex. Example: "1F90" gives 8080.
                        if (res[31].Trim() != "")
                        {
                            int port1 = Convert.ToInt32(res[31], 16);
                            textBox48.Text = Convert.ToString(port1);
                        }
                        else
                        {
                            // An empty port field clears the box.
                            textBox48.Text = "";
                        }


                        string rr2 = res[24];
                        // In this method, grid cells 10, 11, 12, 14 and 15 are written only for
                        // the current row while checkBox1 is unchecked, so the same cells of other
                        // rows keep whatever they held before.
                        dataGridView1.Rows[TableRow].Cells[11].Value = rr2;

                        // res[24] holds four two-character status codes, one per zone. "04" shows
                        // OK and any other code shows the failure image. The field needs at least
                        // 8 characters.
                        string G1Cevap = rr2.Substring(0, 2);

                        // Example: "04040104" shows OK on pictureBox5, pictureBox6 and pictureBox8
                        // and the failure image on pictureBox7.
                        if (G1Cevap == "04")
                        {
                            pictureBox5.BackgroundImage = new System.Drawing.Bitmap(Resources.OK_1_);
                        }
                        else
                        {
                            pictureBox5.BackgroundImage = new System.Drawing.Bitmap(Resources.no_1_);
                        }

                        G1Cevap = rr2.Substring(2, 2);

                        if (G1Cevap == "04")
                        {
                            pictureBox6.BackgroundImage = new System.Drawing.Bitmap(Resources.OK_1_);
                        }
                        else
                        {
                            pictureBox6.BackgroundImage = new System.Drawing.Bitmap(Resources.no_1_);
                        }

                        G1Cevap = rr2.Substring(4, 2);

                        if (G1Cevap == "04")
                        {
                            pictureBox7.BackgroundImage = new System.Drawing.Bitmap(Resources.OK_1_);
                        }
                        else
                        {
                            pictureBox7.BackgroundImage = new System.Drawing.Bitmap(Resources.no_1_);
                        }

                        G1Cevap = rr2.Substring(6, 2);

                        if (G1Cevap == "04")
                        {
                            pictureBox8.BackgroundImage = new System.Drawing.Bitmap(Resources.OK_1_);
                        }
                        else
                        {
                            pictureBox8.BackgroundImage = new System.Drawing.Bitmap(Resources.no_1_);
                        }


                        string rr1 = res[25];
                        string rr1_2 = res[27];
                        string rr1_3 = res[32];

                        // The first three characters of res[23] are separate flags. Character 0
                        // sets the "Alarm Kuruluyor !" text, character 1 the "Alarm Algılandı !"
                        // text, and character 2 the button19 state, while character 3 was read
                        // earlier as bst.
                        string binaryArr00 = res[23].Substring(0, 1);
                        string binaryArr01 = res[23].Substring(1, 1);
                        string binaryArr02 = res[23].Substring(2, 1);

                        string rr4 = res[20];

                        dataGridView1.Rows[TableRow].Cells[10].Value = rr1_2;
                        // Cells 12 and 15 both receive character 2 of res[23], and cell 14
                        // receives character 0.
                        dataGridView1.Rows[TableRow].Cells[12].Value = binaryArr02;
                        dataGridView1.Rows[TableRow].Cells[14].Value = binaryArr00;
                        dataGridView1.Rows[TableRow].Cells[15].Value = binaryArr02;

                        // The counter is two hex bytes, high byte first. Example: "0102" gives
                        // 1*256 + 2 = 258.
                        string rr3 = res[30].Substring(0, 2);
                        int sayici1 = Convert.ToInt32(rr3, 16) * 256;
                        rr3 = res[30].Substring(2, 2);
                        sayici1 = sayici1 + Convert.ToInt32(rr3, 16);


                        // res[29] is a single hex value shown in label82 with " Dk.". Example:
                        // "0F" gives "15 Dk.".
                        int sayici2 = Convert.ToInt32(res[29], 16);

                        label82.Text = sayici2.ToString() + " Dk.";


                        label139.Text = Convert.ToString(sayici1);

                        // res[25] is a character code in hex. 0x20 (space) means no user is shown.
                        // Otherwise ASCII digits '1'-'9' select User1-9, and '0' selects User10.
                        // Any other code shows "Bilgisayar".
                        int alarmUsernameNumber = Convert.ToInt32(rr1, 16);

                        // Examples: "31" gives 49 - 48 = 1 and User1Name, "30" gives 0, which is
                        // mapped to User10Name, and "41" gives 17, which shows "Bilgisayar".
                        if (alarmUsernameNumber != 32)
                        {
                            alarmUsernameNumber = alarmUsernameNumber - 48;
                            if (alarmUsernameNumber < 10)
                            {
                                if (alarmUsernameNumber == 0)
                                {
                                    alarmUsernameNumber = 10;
                                }
                                // The column name is built from the number, so TempHumDevice needs
                                // columns User1Name to User10Name for the lookup to succeed.
                                string sqluserName = "User" + alarmUsernameNumber.ToString() + "Name";
                                label133.Text = dbdataset00.Rows[0][sqluserName].ToString();
                            }
                            else
                            {
                                label133.Text = "Bilgisayar";
                            }
                        }
                        else
                        {
                            label133.Text = "";
                        }

                        // res[27] drives checkBox23 and res[32] drives checkBox24. Any value other
                        // than "1" unchecks them.
                        if (rr1_2 == "1")
                        {
                            checkBox23.Checked = true;
                        }
                        else
                        {
                            checkBox23.Checked = false;
                        }

                        if (rr1_3 == "1")
                        {
                            checkBox24.Checked = true;
                        }
                        else
                        {
                            checkBox24.Checked = false;
                        }

                        if (binaryArr02 == "1")
                        {
                            button19.Text = "Alarmı İptal Et";
                            button19.BackColor = System.Drawing.Color.LightGreen;
                            pictureBox9.BackgroundImage = new System.Drawing.Bitmap(Resources.noentry);
                        }
                        else
                        {
                            button19.Text = "Alarmı Kur";
                            button19.BackColor = System.Drawing.Color.OrangeRed;
                            pictureBox9.BackgroundImage = new System.Drawing.Bitmap(Resources.no_1_);
                        }

                        // res[20] of "1" shows "Elektrik", and any other value, including an empty
                        // field, shows "Batarya".
                        if (rr4 == "1")
                        {
                            label84.BackColor = System.Drawing.Color.YellowGreen;
                            label84.Text = "Elektrik";
                        }
                        else
                        {
                            label84.BackColor = System.Drawing.Color.LightPink;
                            label84.Text = "Batarya";
                        }

                        // The arming and detected flags are applied after the user name, so they
                        // override label133. Detected wins when both are set.
                        if (binaryArr00 == "1")
                        {
                            label133.Text = "Alarm Kuruluyor !";
                        }

                        if (binaryArr01 == "1")
                        {
                            label133.Text = "Alarm Algılandı !";
                        }

                        if (bst == "1")
                        {
                            label141.Text = "Var";
                            label141.BackColor = System.Drawing.Color.LightPink;
                        }
                        else
                        {
                            label141.Text = "Yok";
                            label141.BackColor = System.Drawing.Color.YellowGreen;
                        }

                        // Zone names are reloaded from TempHumDevice on every refresh, so text
                        // typed into these boxes is overwritten unless checkBox1 is checked.
                        textBox32.Text = dbdataset00.Rows[0]["TempHumZoneName1"].ToString();
                        textBox35.Text = dbdataset00.Rows[0]["TempHumZoneName2"].ToString();
                        textBox36.Text = dbdataset00.Rows[0]["TempHumZoneName3"].ToString();

                        textBox38.Text = dbdataset00.Rows[0]["Zone1Name"].ToString();
                        textBox39.Text = dbdataset00.Rows[0]["Zone2Name"].ToString();
                        textBox40.Text = dbdataset00.Rows[0]["Zone3Name"].ToString();
                        textBox41.Text = dbdataset00.Rows[0]["Zone4Name"].ToString();

                        // The detail boxes show the same limit values as the views but without
                        // spaces, and with dash placeholders when no limits are stored.
                        if (res[8].Trim() != "")
                        {
                            textBox33.Text = minTemp + "/" + maxTemp + "ºC";
                        }
                        else
                        {
                            textBox33.Text = "---,-/---,-ºC";
                        }

                        if (res[10].Trim() != "FF")
                        {
                            textBox47.Text = alarmMax1.ToString() + "/" + alarmMin1.ToString() + "%Rh";
                        }
                        else
                        {
                            textBox47.Text = "--/--%Rh";
                        }

                        // tempStr1 may still hold the two-line placeholder. The checks below
                        // replace it with the one-line form, so the equality tests on label78.Text
                        // can match it.
                        label78.Text = tempStr1;
                        label77.Text = Convert.ToString(numhum1);

                        // button20 is hidden on every refresh and shown again only while res[3] is
                        // "2".
                        button20.Visible = false;

                        if (res[3] == "2")
                        {
                            button20.Visible = true;
                        }
                        if (res[3] == "0")
                        {
                            label78.Text = "Arayüz Yok !";
                        }
                        else if (sad1 == "?")
                        {
                            label78.Text = "Sensör Yok !";
                        }

                        // Any text longer than 4 characters gets the smaller font so it fits. The
                        // placeholder texts get an orange or red background. A short reading keeps
                        // the largest font.
                        if (label78.Text.Length > 4)
                        {
                            // Examples: "25,5" has 4 characters and keeps font 30, while "-25,5"
                            // or "25,10" has 5 and gets 24.
                            if (label78.Text == "Sensör Yok !" | label78.Text == "Arayüz Yok !")
                            {
                                label78.Font = new Font("Verdana", 18, FontStyle.Bold);
                                label77.Font = new Font("Verdana", 18, FontStyle.Bold);
                                label78.BackColor = System.Drawing.Color.Orange;
                                label77.BackColor = System.Drawing.Color.Orange;
                                // The humidity label is reset to "---" here as well, so it matches
                                // the placeholder.
                                label77.Text = "---";
                                if (label78.Text == "Arayüz Yok !")
                                {
                                    label78.BackColor = System.Drawing.Color.Red;
                                    label77.BackColor = System.Drawing.Color.Red;
                                }
                            }
                            else
                            {
                                label78.Font = new Font("Verdana", 24, FontStyle.Bold);
                                label77.Font = new Font("Verdana", 24, FontStyle.Bold);
                                label78.BackColor = System.Drawing.Color.Cyan;
                                label77.BackColor = System.Drawing.Color.Cyan;
                            }
                        }
                        else
                        {
                            label78.Font = new Font("Verdana", 30, FontStyle.Bold);
                            label77.Font = new Font("Verdana", 30, FontStyle.Bold);
                            label78.BackColor = System.Drawing.Color.Cyan;
                            label77.BackColor = System.Drawing.Color.Cyan;
                        }



                        // The detail panel repeats the same limit checks independently of the
                        // flags computed above. Both paths must change together.
                        if (res[26].Substring(0, 1) == "1")
                        {
                            // The arrow is appended after the font was chosen, so "25,5⇧" keeps
                            // the font picked for "25,5".
                            if (temp1Mem)
                            {
                                if (tempVal1 > maxTemp1)
                                {
                                    label78.BackColor = System.Drawing.Color.Red;
                                    label78.Text += "⇧";
                                }
                                else if (tempVal1 < minTemp1)
                                {
                                    label78.BackColor = System.Drawing.Color.Red;
                                    label78.Text += "⇩";
                                }
                            }

                            if (hum1Mem)
                            {
                                if (numhum1 > alarmMin1)
                                {
                                    label77.BackColor = System.Drawing.Color.Red;
                                    label77.Text += "⇧";
                                }
                                else if (numhum1 < alarmMax1)
                                {
                                    label77.BackColor = System.Drawing.Color.Red;
                                    label77.Text += "⇩";
                                }
                            }
                        }

                        // Channel 2's detail boxes follow the channel 1 layout, with res[12] and
                        // res[14] as the presence tests.
                        if (res[12].Trim() != "")
                        {
                            textBox34.Text = minTemp2 + "/" + maxTemp2 + "ºC";
                        }
                        else
                        {
                            textBox34.Text = "---,-/---,-ºC";
                        }

                        if (res[14].Trim() != "FF")
                        {
                            textBox50.Text = alarmMax12.ToString() + "/" + alarmMin12.ToString() + "%Rh";
                        }
                        else
                        {
                            textBox50.Text = "--/--%Rh";
                        }

                        // label58 and label57 take channel 2's temperature and humidity, with the
                        // same placeholder, font and colour rules as label78 and label77.
                        label58.Text = tempStr2;
                        label57.Text = Convert.ToString(numhum2);

                        if (res[3] == "0")
                        {
                            label58.Text = "Arayüz Yok !";
                        }
                        else if (sad2 == "?")
                        {
                            label58.Text = "Sensör Yok !";
                        }

                        if (label58.Text.Length > 4)
                        {
                            if (label58.Text == "Sensör Yok !" | label58.Text == "Arayüz Yok !")
                            {
                                label58.Font = new Font("Verdana", 18, FontStyle.Bold);
                                label57.Font = new Font("Verdana", 18, FontStyle.Bold);
                                label58.BackColor = System.Drawing.Color.Orange;
                                label57.BackColor = System.Drawing.Color.Orange;
                                label57.Text = "---";
                                if (label58.Text == "Arayüz Yok !")
                                {
                                    label58.BackColor = System.Drawing.Color.Red;
                                    label57.BackColor = System.Drawing.Color.Red;
                                }
                            }
                            else
                            {
                                label58.Font = new Font("Verdana", 24, FontStyle.Bold);
                                label57.Font = new Font("Verdana", 24, FontStyle.Bold);
                                label58.BackColor = System.Drawing.Color.Cyan;
                                label57.BackColor = System.Drawing.Color.Cyan;
                            }
                        }
                        else
                        {
                            label58.Font = new Font("Verdana", 30, FontStyle.Bold);
                            label57.Font = new Font("Verdana", 30, FontStyle.Bold);
                            label58.BackColor = System.Drawing.Color.Cyan;
                            label57.BackColor = System.Drawing.Color.Cyan;
                        }



                        // Channel 2's detail checks use flag position 1 and the same strict
                        // comparisons.
                        if (res[26].Substring(1, 1) == "1")
                        {
                            if (temp2Mem2)
                            {
                                if (tempVal2 > maxTemp12)
                                {
                                    label58.BackColor = System.Drawing.Color.Red;
                                    label58.Text += "⇧";
                                }
                                else if (tempVal2 < minTemp12)
                                {
                                    label58.BackColor = System.Drawing.Color.Red;
                                    label58.Text += "⇩";
                                }
                            }

                            if (hum2Mem)
                            {
                                if (numhum2 > alarmMin12)
                                {
                                    label57.BackColor = System.Drawing.Color.Red;
                                    label57.Text += "⇧";
                                }
                                else if (numhum2 < alarmMax12)
                                {
                                    label57.BackColor = System.Drawing.Color.Red;
                                    label57.Text += "⇩";
                                }
                            }
                        }

                        // Channel 3's boxes use res[16] and res[18] as presence tests.
                        if (res[16].Trim() != "")
                        {
                            textBox37.Text = minTemp3 + "/" + maxTemp3 + "ºC";
                        }
                        else
                        {
                            textBox37.Text = "---,-/---,-ºC";
                        }


                        if (res[18].Trim() != "FF")
                        {
                            textBox51.Text = alarmMax13.ToString() + "/" + alarmMin13.ToString() + "%Rh";
                        }
                        else
                        {
                            textBox51.Text = "--/--%Rh";
                        }

                        // For channel 3 the temperature goes to label59 and the humidity to
                        // label60.
                        label59.Text = tempStr3;
                        label60.Text = Convert.ToString(numhum3);

                        if (res[3] == "0")
                        {
                            label59.Text = "Arayüz Yok !";
                        }
                        else if (sad3 == "?")
                        {
                            label59.Text = "Sensör Yok !";
                        }

                        if (label59.Text.Length > 4)
                        {
                            if (label59.Text == "Sensör Yok !" | label59.Text == "Arayüz Yok !")
                            {
                                label59.Font = new Font("Verdana", 18, FontStyle.Bold);
                                label60.Font = new Font("Verdana", 18, FontStyle.Bold);
                                label59.BackColor = System.Drawing.Color.Orange;
                                label60.BackColor = System.Drawing.Color.Orange;
                                label60.Text = "---";
                                if (label59.Text == "Arayüz Yok !")
                                {
                                    label59.BackColor = System.Drawing.Color.Red;
                                    label60.BackColor = System.Drawing.Color.Red;
                                }
                            }
                            else
                            {
                                label59.Font = new Font("Verdana", 24, FontStyle.Bold);
                                label60.Font = new Font("Verdana", 24, FontStyle.Bold);
                                label59.BackColor = System.Drawing.Color.Cyan;
                                label60.BackColor = System.Drawing.Color.Cyan;
                            }
                        }
                        else
                        {
                            label59.Font = new Font("Verdana", 30, FontStyle.Bold);
                            label60.Font = new Font("Verdana", 30, FontStyle.Bold);
                            label59.BackColor = System.Drawing.Color.Cyan;
                            label60.BackColor = System.Drawing.Color.Cyan;
                        }



                        // Flag position 2 gates this last set of checks, which ends the detail
                        // refresh.
                        if (res[26].Substring(2, 1) == "1")
                        {
                            if (temp3Mem)
                            {
                                if (tempVal3 > maxTemp13)
                                {
                                    label59.BackColor = System.Drawing.Color.Red;
                                    label59.Text += "⇧";
                                }
                                else if (tempVal3 < minTemp13)
                                {
                                    label59.BackColor = System.Drawing.Color.Red;
                                    label59.Text += "⇩";
                                }
                            }

                            if (hum3Mem)
                            {
                                if (numhum3 > alarmMin13)
                                {
                                    label60.BackColor = System.Drawing.Color.Red;
                                    label60.Text += "⇧";
                                }
                                else if (numhum3 < alarmMax13)
                                {
                                    label60.BackColor = System.Drawing.Color.Red;
                                    label60.Text += "⇩";
                                }
                            }
                        }
                    }

                }
            }

        }
    }
}
