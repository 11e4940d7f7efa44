/*
 * Handles settings changes, grid selections and live readings on the main form for temperature and
 * humidity devices. The comboBox18 and comboBox1 handlers save the selected index, as text, into
 * every row of TempHumParameter. They then change in-memory timing: ConnectionTimeout, or timer1
 * and SaveInterval. The grid selection handlers reset or refill detail panels and pick which group
 * boxes are visible from the device-type text. ClearPages returns every detail control to its
 * empty state. CheckViewKanal writes one channel's readings into one of eight label sets, A to H,
 * applying normal colors first and then any alarm colors on top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.Net.Security;


namespace deneme
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Saves the chosen index, not the item text, into the TimeOut column of every
		/// TempHumParameter row (the UPDATE has no WHERE clause), then derives the in-memory
		/// timeout from the same index.
		/// </summary>
		private void comboBox18_SelectedIndexChanged(object sender, EventArgs e)
		{
			int CToCTimeOut = comboBox18.SelectedIndex;
			SqlConnection connection = new SqlConnection(ConnectionStr);
			string Sql = "Update TempHumParameter set TimeOut=@TimeOut";

			SqlCommand command = new SqlCommand(Sql, connection);

			command.Parameters.Add("@TimeOut", System.Data.SqlDbType.NVarChar).Value = Convert.ToString(CToCTimeOut);
			connection.Open();
			command.ExecuteNonQuery();
			connection.Close();
			connection.Dispose();
			command.Dispose();
			// Runs after the connection is disposed, so every pooled connection is dropped and the
			// next Open makes a new physical connection.
			SqlConnection.ClearAllPools();
			// ConnectionTimeout is 1000 plus 500 per index step: index 0 gives 1000 and index 3
			// gives 1000 + 1500 = 2500. An index of -1 (no selection) gives 500.
			ConnectionTimeout = 1000;
			ConnectionTimeout += (comboBox18.SelectedIndex * 500);
		}

		/// <summary>
		/// Saves the chosen index into the TimeInterval column of every TempHumParameter row, then
		/// sets timer1 to index + 3 seconds, so index 0 gives 3000 ms and index 2 gives 5000 ms.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			int TimeInterval = comboBox1.SelectedIndex;
			SqlConnection connection = new SqlConnection(ConnectionStr);
			string Sql = "Update TempHumParameter set TimeInterval=@TimeInterval";

			SqlCommand command = new SqlCommand(Sql, connection);

			command.Parameters.Add("@TimeInterval", System.Data.SqlDbType.NVarChar).Value = Convert.ToString(TimeInterval);
			connection.Open();
			command.ExecuteNonQuery();
			connection.Close();
			connection.Dispose();
			command.Dispose();
			SqlConnection.ClearAllPools();
			// The timer is disabled before its interval changes and enabled afterwards. That way
			// the new period counts from now. SaveInterval keeps the same millisecond value.
			timer1.Enabled = false;
			// TimeInterval is reused here: it changes from a list index into milliseconds. An
			// index of -1 would give (−1 + 3) × 1000 = 2000.
			TimeInterval = TimeInterval + 3;
			TimeInterval = TimeInterval * 1000;
			timer1.Interval = TimeInterval;
			SaveInterval = TimeInterval;
			timer1.Enabled = true;
		}

		/// <summary>
		/// Puts every detail control back to its empty state. Texts are emptied, combo boxes get no
		/// selection, check boxes are unchecked, time labels show "xx:xx" and the four on/off
		/// buttons turn red with the caption "Aç". Picture boxes 5 to 8 get the no_1_ image, grid 4
		/// is emptied and its columns are resized. comboBox1 and comboBox18 are not touched, so
		/// their database-writing handlers do not run from here.
		/// </summary>
		private void ClearPages()
		{
			textBox79.Text = "";
			label6.Text = "";
			label2.Text = "";
			textBox1.Text = "";
			textBox2.Text = "";
			textBox3.Text = "";
			textBox4.Text = "";

			// A SelectedIndex of -1 removes the selection. If the index actually changes, any
			// SelectedIndexChanged handler wired to these combos will still fire.
			comboBox2.SelectedIndex = -1;
			comboBox3.SelectedIndex = -1;

			label15.Text = "";
			label16.Text = "";
			textBox9.Text = "";
			textBox10.Text = "";
			textBox11.Text = "";
			textBox12.Text = "";

			comboBox4.SelectedIndex = -1;
			comboBox5.SelectedIndex = -1;
			comboBox6.SelectedIndex = -1;
			comboBox7.SelectedIndex = -1;

			checkBox2.Checked = false;
			checkBox3.Checked = false;
			checkBox4.Checked = false;
			checkBox5.Checked = false;

			label20.Text = "xx:xx";
			label22.Text = "xx:xx";
			label21.Text = "xx:xx";
			label23.Text = "xx:xx";

			button10.BackColor = Color.Red;
			button10.Text = "Aç";
			button11.BackColor = Color.Red;
			button11.Text = "Aç";
			button13.BackColor = Color.Red;
			button13.Text = "Aç";
			button12.BackColor = Color.Red;
			button12.Text = "Aç";

			textBox5.Text = "";
			textBox6.Text = "";
			textBox7.Text = "";
			textBox8.Text = "";
			textBox13.Text = "";
			textBox14.Text = "";
			label24.Text = "";
			label25.Text = "";
			label24.BackColor = Color.LightSkyBlue;
			label25.BackColor = Color.LightSkyBlue;

			comboBox11.SelectedIndex = -1;
			comboBox13.SelectedIndex = -1;
			comboBox14.SelectedIndex = -1;

			textBox15.Text = "";
			textBox18.Text = "";
			textBox17.Text = "";
			textBox19.Text = "";
			textBox21.Text = "";
			textBox20.Text = "";

			comboBox15.SelectedIndex = -1;
			comboBox16.SelectedIndex = -1;

			// These check boxes lose both their caption (here) and their checked state (below).
			checkBox6.Text = "";
			checkBox7.Text = "";
			checkBox8.Text = "";
			checkBox9.Text = "";

			checkBox6.Checked = false;
			checkBox7.Checked = false;
			checkBox8.Checked = false;
			checkBox9.Checked = false;

			checkBox10.Checked = false;
			checkBox15.Checked = false;

			textBox24.Text = "";
			textBox23.Text = "";
			textBox25.Text = "";
			textBox22.Text = "";
			textBox26.Text = "";

			checkBox11.Text = "";
			checkBox12.Text = "";

			textBox27.Text = "";

			checkBox11.Checked = false;
			checkBox12.Checked = false;
			checkBox13.Checked = false;
			checkBox14.Checked = false;

			textBox28.Text = "";
			textBox29.Text = "";
			textBox30.Text = "";
			textBox31.Text = "";

			label54.Text = "";

			// Picture boxes 3 and 4 are left blank, with their tooltips emptied too. Boxes 5 to 8
			// below get an image instead.
			pictureBox3.BackgroundImage = null;
			toolTip1.SetToolTip(pictureBox3, "");
			pictureBox4.BackgroundImage = null;
			toolTip1.SetToolTip(pictureBox4, "");

			textBox32.Text = "";
			textBox33.Text = "";
			textBox35.Text = "";
			textBox34.Text = "";
			textBox36.Text = "";
			textBox37.Text = "";

			label78.Text = "";
			label77.Text = "";
			label58.Text = "";
			label57.Text = "";
			label59.Text = "";
			label60.Text = "";

			// Each picture box gets its own new Bitmap built from the no_1_ resource, so the four
			// boxes do not share one image object.
			pictureBox5.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.no_1_);
			pictureBox6.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.no_1_);
			pictureBox7.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.no_1_);
			pictureBox8.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.no_1_);

			textBox38.Text = "";
			textBox39.Text = "";
			textBox40.Text = "";
			textBox41.Text = "";

			button19.Text = "";
			button19.BackColor = Color.Silver;

			textBox42.Text = "";

			label82.Text = "";
			textBox49.Text = "";
			textBox48.Text = "";
			label84.Text = "";

			comboBox19.SelectedIndex = -1;

			// Also hidden by the dataGridView1 selection handler whenever a row is picked.
			button20.Visible = false;

			// Clearing removes rows only. The six columns stay, which is why the indexes 0 to 5
			// below are still valid.
			dataGridView4.Rows.Clear();

			label142.Text = "";
			
			// Each of the six columns gets 12.8 % of the grid width. A 750-pixel grid gives
			// 7.5 * 12.8 = 96, for each of the six columns.
			float Width = (dataGridView4.Width / 100f) * 12.8f;
			// The cast drops the fraction: a 760-pixel grid gives 97.28, which becomes 97.
			dataGridView4.Columns[0].Width = (int)Width;
			dataGridView4.Columns[1].Width = (int)Width;
			dataGridView4.Columns[2].Width = (int)Width;
			dataGridView4.Columns[3].Width = (int)Width;
			dataGridView4.Columns[4].Width = (int)Width;
			dataGridView4.Columns[5].Width = (int)Width;
		}

		/// <summary>
		/// Shows how many rows are selected in grid 7, after the "Seçilen " prefix, as the title of
		/// groupBox18.
		/// </summary>
		private void dataGridView7_SelectedIndexChanged(object sender, EventArgs e)
		{
			groupBox18.Text = "Seçilen " + dataGridView7.SelectedRows.Count.ToString();
		}

		/// <summary>
		/// A new grid-6 selection throws away the grid-7 rows, hides pictureBox10 and puts button28
		/// back to its chart image and tooltip.
		/// </summary>
		private void dataGridView6_SelectedIndexChanged(object sender, EventArgs e)
		{
			dataGridView7.Rows.Clear();
			pictureBox10.Visible = false;
			button28.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.grafik);
			toolTip1.SetToolTip(button28, "Raporu Grafik Olarak Göster");
		}

		/// <summary>
		/// Reads many cells from CurrentRow, so the whole body only runs when the grid has rows.
		/// </summary>
		private void dataGridView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (dataGridView1.Rows.Count > 0)
			{
				// Cell 9 is read as text. A null value gives an empty string through
				// Convert.ToString, which then takes the plain " / " branch below.
				string hata = Convert.ToString(Convert.ToString(dataGridView1.CurrentRow.Cells[9].Value));
				if (hata !="")
				{
					hata = ":" + hata + " / ";
				}
				else
				{
					hata = " / ";
				}
				// Builds the header from cells 0, 1, 9 and 6. For example, cells "3", "Depo", ""
				// and "TH-02 Serisi" give "3 Depo / TH-02 Serisi". With cell 9 set to "E1", it
				// becomes "3 Depo:E1 / TH-02 Serisi".
				label7.Text= Convert.ToString(dataGridView1.CurrentRow.Cells[0].Value) + " "+ Convert.ToString(dataGridView1.CurrentRow.Cells[1].Value)+hata+ Convert.ToString(dataGridView1.CurrentRow.Cells[6].Value);
				dataGridView3.Rows.Clear();
				label55.Text = "";
				label55.BackColor = Color.Gainsboro;
				// The arguments go in the order cell 1, cell 3, cell 0. This is not the order of
				// the columns.
				WriteDataResultWA7(Convert.ToString(dataGridView1.CurrentRow.Cells[1].Value),Convert.ToString(dataGridView1.CurrentRow.Cells[3].Value),Convert.ToString(dataGridView1.CurrentRow.Cells[0].Value));
				// Cell 6 holds the device-type text that chooses the panel layout below.
				string DeviceType = Convert.ToString(dataGridView1.CurrentRow.Cells[6].Value);
				checkBox1.Checked = false;
				button20.Visible = false;
				// These clicks run before the layout branch. PerformClick only raises Click when
				// the button can be selected (visible and enabled). So while an earlier TH-03 or
				// TH-02 selection has left button7 or button8 hidden, these calls do nothing.
				if (Mainpage)
				{
					button7.PerformClick();
				}
				if (ReportPage)
				{
					button8.PerformClick();
				}
				// Matches the exact type text. TH-03 shows groupBox11, TH-02 shows groupBox19 and
				// runs ClearTH02, and any other text shows groupBox2 along with button7 and
				// button8.
				if (DeviceType == "TH-03 Serisi")
				{
					groupBox2.Visible = false;
					groupBox11.Visible = true;
					button7.Visible = false;
					button8.Visible = false;
					groupBox19.Visible = false;
					// Puts button6 to the left of button7 with a 5-pixel gap: button7 at Left 400
					// and Width 90 gives 400 − 95 = 305. button7 is used for this even though it
					// was just hidden.
					button6.Left = button7.Left - (button7.Width+5);
				}
				else if (DeviceType == "TH-02 Serisi")
				{
					groupBox11.Visible = false;
					groupBox2.Visible = false;
					groupBox19.Visible = true;
					button7.Visible = false;
					button8.Visible = false;
					ClearTH02();
					// For TH-02 the anchor is button9 instead of button7, with the same 5-pixel
					// gap.
					button6.Left = button9.Left - (button9.Width+5);
				}
				else
				{
					groupBox2.Visible = true;
					groupBox11.Visible = false;
					button7.Visible = true;
					button8.Visible = true;
					groupBox19.Visible = false;
					button6.Left = button7.Left - (button7.Width+5);
				}
				// Dims the form to 70 % opacity and starts timer4 with a 1 ms interval, the
				// smallest interval a WinForms Timer accepts.
				timer4.Interval = 1;
				this.Opacity = 0.70;
				timer4.Enabled = true;
			}
		}


		/// <summary>
		/// Copies one channel's readings into label set A to H, chosen by KanalNo "1" to "8". Any
		/// other KanalNo changes nothing. Labels 149, 151 and 153 get the temperature, the humidity
		/// and the event text.
		/// </summary>
		private void CheckViewKanal(bool IsıAlarmBit,bool NemAlarmBit,string InsTempString,string InsHumString,string dEventTempMem,string dEventHumMem,string ViewCh, string TempHumZoneName,string DeviceName,string DeviceType,string KanalNo)
		{
			// ViewCh must contain at least one '/'. Without it, Split returns a single part and
			// the method returns without touching any label. Only the first part is compared
			// below.
			string[] CheckCh = ViewCh.Split('/');
			if (CheckCh.Length > 1)
			{
				// For every device type except TH-03, the device name replaces the zone name as
				// the value to match.
				if (DeviceType != "TH-03 Serisi")
				{
					TempHumZoneName = DeviceName;
				}
				// The comparison is exact and case-sensitive. Only CheckCh[0] is trimmed: with
				// ViewCh "Depo 1 / 3", a device named "Depo 1" matches, but a name with a trailing
				// space would not.
				if (TempHumZoneName == Convert.ToString(CheckCh[0]).Trim())
				{
					// This channel-1 block is the pattern for all eight blocks. They differ only
					// in the label suffix (A to H) and the font field (Temp1Font to Temp8Font).
					if (KanalNo == "1")
					{
						label149A.Text = InsTempString;
						label151A.Text = InsHumString;
						label153A.Text = dEventTempMem;
						// The two sensor-missing texts get half the usual font size: a Temp1Font
						// of 40 gives 20. Both labels also get alarm colors, whatever the alarm
						// bits say. The non-short-circuit | gives the same result as || here.
						if (InsTempString == "Sensör\r\nYok !" | InsTempString == "Arayüz\r\nYok !")
						{
							label149A.Font = new System.Drawing.Font("Verdana", Temp1Font/2, System.Drawing.FontStyle.Bold);
							label149A.BackColor = TempAlarmBackColor;
							label151A.BackColor = HumAlarmBackColor;
							label149A.ForeColor = TempAlarmForeColor;
							label151A.ForeColor = HumAlarmForeColor;
						}
						else
						{
							label149A.Font = new System.Drawing.Font("Verdana", Temp1Font, System.Drawing.FontStyle.Bold);
							label149A.BackColor = TempBackColor;
							label151A.BackColor = HumBackColor;
							label149A.ForeColor = TempForeColor;
							label151A.ForeColor = HumForeColor;
						}

						// Joins the event texts. Temperature "A" and humidity "B" give "A | B". An
						// empty temperature text with "B" gives just "B". An empty humidity text
						// leaves the temperature text alone.
						if (dEventHumMem != "")
						{
							if (dEventTempMem != "")
							{
								label153A.Text += " | " + dEventHumMem;
							}
							else
							{
								label153A.Text += dEventHumMem;
							}
						}

						// The alarm bits are checked after the normal colors are set, so they
						// override them. Each bit recolors only its own label: temperature for
						// label149A, humidity for label151A.
						if (IsıAlarmBit == true)
						{
							label149A.BackColor = TempAlarmBackColor;
							label149A.ForeColor = TempAlarmForeColor;
						}
						if (NemAlarmBit == true)
						{
							label151A.BackColor = HumAlarmBackColor;
							label151A.ForeColor = HumAlarmForeColor;
						}
					}

					// Channel 2 works the same way as channel 1, using the B labels and Temp2Font.
					if (KanalNo == "2")
					{
						label149B.Text = InsTempString;
						label151B.Text = InsHumString;
						label153B.Text = dEventTempMem;
						if (InsTempString == "Sensör\r\nYok !" | InsTempString == "Arayüz\r\nYok !")
						{
							label149B.Font = new System.Drawing.Font("Verdana", Temp2Font/2, System.Drawing.FontStyle.Bold);
							label149B.BackColor = TempAlarmBackColor;
							label151B.BackColor = HumAlarmBackColor;
							label149B.ForeColor = TempAlarmForeColor;
							label151B.ForeColor = HumAlarmForeColor;
						}
						else
						{
							label149B.Font = new System.Drawing.Font("Verdana", Temp2Font, System.Drawing.FontStyle.Bold);
							label149B.BackColor = TempBackColor;
							label151B.BackColor = HumBackColor;
							label149B.ForeColor = TempForeColor;
							label151B.ForeColor = HumForeColor;
						}

						if (dEventHumMem != "")
						{
							if (dEventTempMem != "")
							{
								label153B.Text += " | " + dEventHumMem;
							}
							else
							{
								label153B.Text += dEventHumMem;
							}
						}

						if (IsıAlarmBit == true)
						{
							label149B.BackColor = TempAlarmBackColor;
							label149B.ForeColor = TempAlarmForeColor;
						}
						if (NemAlarmBit == true)
						{
							label151B.BackColor = HumAlarmBackColor;
							label151B.ForeColor = HumAlarmForeColor;
						}
					}

					// Channel 3 works the same way, using the C labels and Temp3Font.
					if (KanalNo == "3")
					{
						label149C.Text = InsTempString;
						label151C.Text = InsHumString;
						label153C.Text = dEventTempMem;
						if (InsTempString == "Sensör\r\nYok !" | InsTempString == "Arayüz\r\nYok !")
						{
							label149C.Font = new System.Drawing.Font("Verdana", Temp3Font/2, System.Drawing.FontStyle.Bold);
							label149C.BackColor = TempAlarmBackColor;
							label151C.BackColor = HumAlarmBackColor;
							label149C.ForeColor = TempAlarmForeColor;
							label151C.ForeColor = HumAlarmForeColor;
						}
						else
						{
							label149C.Font = new System.Drawing.Font("Verdana", Temp3Font, System.Drawing.FontStyle.Bold);
							label149C.BackColor = TempBackColor;
							label151C.BackColor = HumBackColor;
							label149C.ForeColor = TempForeColor;
							label151C.ForeColor = HumForeColor;
						}

						if (dEventHumMem != "")
						{
							if (dEventTempMem != "")
							{
								label153C.Text += " | " + dEventHumMem;
							}
							else
							{
								label153C.Text += dEventHumMem;
							}
						}

						if (IsıAlarmBit == true)
						{
							label149C.BackColor = TempAlarmBackColor;
							label149C.ForeColor = TempAlarmForeColor;
						}
						if (NemAlarmBit == true)
						{
							label151C.BackColor = HumAlarmBackColor;
							label151C.ForeColor = HumAlarmForeColor;
						}
					}

					// Channel 4 works the same way, using the D labels and Temp4Font.
					if (KanalNo == "4")
					{
						label149D.Text = InsTempString;
						label151D.Text = InsHumString;
						label153D.Text = dEventTempMem;
						if (InsTempString == "Sensör\r\nYok !" | InsTempString == "Arayüz\r\nYok !")
						{
							label149D.Font = new System.Drawing.Font("Verdana", Temp4Font/2, System.Drawing.FontStyle.Bold);
							label149D.BackColor = TempAlarmBackColor;
							label151D.BackColor = HumAlarmBackColor;
							label149D.ForeColor = TempAlarmForeColor;
							label151D.ForeColor = HumAlarmForeColor;
						}
						else
						{
							label149D.Font = new System.Drawing.Font("Verdana", Temp4Font, System.Drawing.FontStyle.Bold);
							label149D.BackColor = TempBackColor;
							label151D.BackColor = HumBackColor;
							label149D.ForeColor = TempForeColor;
							label151D.ForeColor = HumForeColor;
						}

						if (dEventHumMem != "")
						{
							if (dEventTempMem != "")
							{
								label153D.Text += " | " + dEventHumMem;
							}
							else
							{
								label153D.Text += dEventHumMem;
							}
						}

						if (IsıAlarmBit == true)
						{
							label149D.BackColor = TempAlarmBackColor;
							label149D.ForeColor = TempAlarmForeColor;
						}
						if (NemAlarmBit == true)
						{
							label151D.BackColor = HumAlarmBackColor;
							label151D.ForeColor = HumAlarmForeColor;
						}
					}

					// Channel 5 works the same way, using the E labels and Temp5Font.
					if (KanalNo == "5")
					{
						label149E.Text = InsTempString;
						label151E.Text = InsHumString;
						label153E.Text = dEventTempMem;
						if (InsTempString == "Sensör\r\nYok !" | InsTempString == "Arayüz\r\nYok !")
						{
							label149E.Font = new System.Drawing.Font("Verdana", Temp5Font/2, System.Drawing.FontStyle.Bold);
							label149E.BackColor = TempAlarmBackColor;
							label151E.BackColor = HumAlarmBackColor;
							label149E.ForeColor = TempAlarmForeColor;
							label151E.ForeColor = HumAlarmForeColor;
						}
						else
						{
							label149E.Font = new System.Drawing.Font("Verdana", Temp5Font, System.Drawing.FontStyle.Bold);
							label149E.BackColor = TempBackColor;
							label151E.BackColor = HumBackColor;
							label149E.ForeColor = TempForeColor;
							label151E.ForeColor = HumForeColor;
						}

						if (dEventHumMem != "")
						{
							if (dEventTempMem != "")
							{
								label153E.Text += " | " + dEventHumMem;
							}
							else
							{
								label153E.Text += dEventHumMem;
							}
						}

						if (IsıAlarmBit == true)
						{
							label149E.BackColor = TempAlarmBackColor;
							label149E.ForeColor = TempAlarmForeColor;
						}
						if (NemAlarmBit == true)
						{
							label151E.BackColor = HumAlarmBackColor;
							label151E.ForeColor = HumAlarmForeColor;
						}
					}

					// Channel 6 works the same way, using the F labels and Temp6Font.
					if (KanalNo == "6")
					{
						label149F.Text = InsTempString;
						label151F.Text = InsHumString;
						label153F.Text = dEventTempMem;
						if (InsTempString == "Sensör\r\nYok !" | InsTempString == "Arayüz\r\nYok !")
						{
							label149F.Font = new System.Drawing.Font("Verdana", Temp6Font/2, System.Drawing.FontStyle.Bold);
							label149F.BackColor = TempAlarmBackColor;
							label151F.BackColor = HumAlarmBackColor;
							label149F.ForeColor = TempAlarmForeColor;
							label151F.ForeColor = HumAlarmForeColor;
						}
						else
						{
							label149F.Font = new System.Drawing.Font("Verdana", Temp6Font, System.Drawing.FontStyle.Bold);
							label149F.BackColor = TempBackColor;
							label151F.BackColor = HumBackColor;
							label149F.ForeColor = TempForeColor;
							label151F.ForeColor = HumForeColor;
						}

						if (dEventHumMem != "")
						{
							if (dEventTempMem != "")
							{
								label153F.Text += " | " + dEventHumMem;
							}
							else
							{
								label153F.Text += dEventHumMem;
							}
						}

						if (IsıAlarmBit == true)
						{
							label149F.BackColor = TempAlarmBackColor;
							label149F.ForeColor = TempAlarmForeColor;
						}
						if (NemAlarmBit == true)
						{
							label151F.BackColor = HumAlarmBackColor;
							label151F.ForeColor = HumAlarmForeColor;
						}
					}

					// Channel 7 works the same way, using the G labels and Temp7Font.
					if (KanalNo == "7")
					{
						label149G.Text = InsTempString;
						label151G.Text = InsHumString;
						label153G.Text = dEventTempMem;
						if (InsTempString == "Sensör\r\nYok !" | InsTempString == "Arayüz\r\nYok !")
						{
							label149G.Font = new System.Drawing.Font("Verdana", Temp7Font/2, System.Drawing.FontStyle.Bold);
							label149G.BackColor = TempAlarmBackColor;
							label151G.BackColor = HumAlarmBackColor;
							label149G.ForeColor = TempAlarmForeColor;
							label151G.ForeColor = HumAlarmForeColor;
						}
						else
						{
							label149G.Font = new System.Drawing.Font("Verdana", Temp7Font, System.Drawing.FontStyle.Bold);
							label149G.BackColor = TempBackColor;
							label151G.BackColor = HumBackColor;
							label149G.ForeColor = TempForeColor;
							label151G.ForeColor = HumForeColor;
						}

						if (dEventHumMem != "")
						{
							if (dEventTempMem != "")
							{
								label153G.Text += " | " + dEventHumMem;
							}
							else
							{
								label153G.Text += dEventHumMem;
							}
						}

						if (IsıAlarmBit == true)
						{
							label149G.BackColor = TempAlarmBackColor;
							label149G.ForeColor = TempAlarmForeColor;
						}
						if (NemAlarmBit == true)
						{
							label151G.BackColor = HumAlarmBackColor;
							label151G.ForeColor = HumAlarmForeColor;
						}
					}

					// Channel 8 works the same way, using the H labels and Temp8Font. It is the
					// last KanalNo value checked.
					if (KanalNo == "8")
					{
						label149H.Text = InsTempString;
						label151H.Text = InsHumString;
						label153H.Text = dEventTempMem;
						if (InsTempString == "Sensör\r\nYok !" | InsTempString == "Arayüz\r\nYok !")
						{
							label149H.Font = new System.Drawing.Font("Verdana", Temp8Font/2, System.Drawing.FontStyle.Bold);
							label149H.BackColor = TempAlarmBackColor;
							label151H.BackColor = HumAlarmBackColor;
							label149H.ForeColor = TempAlarmForeColor;
							label151H.ForeColor = HumAlarmForeColor;
						}
						else
						{
							label149H.Font = new System.Drawing.Font("Verdana", Temp8Font, System.Drawing.FontStyle.Bold);
							label149H.BackColor = TempBackColor;
							label151H.BackColor = HumBackColor;
							label149H.ForeColor = TempForeColor;
							label151H.ForeColor = HumForeColor;
						}

						if (dEventHumMem != "")
						{
							if (dEventTempMem != "")
							{
								label153H.Text += " | " + dEventHumMem;
							}
							else
							{
								label153H.Text += dEventHumMem;
							}
						}

						// As in every block, the alarm colors come last so they win over the
						// normal colors set just above.
						if (IsıAlarmBit == true)
						{
							label149H.BackColor = TempAlarmBackColor;
							label149H.ForeColor = TempAlarmForeColor;
						}
						if (NemAlarmBit == true)
						{
							label151H.BackColor = HumAlarmBackColor;
							label151H.ForeColor = HumAlarmForeColor;
						}
					}
				}
			}
		}
	}
}
