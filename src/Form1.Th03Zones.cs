/*
 * Handles the edit gestures on the temperature/humidity zone boxes: a double-click, or Enter in a
 * value box, either saves a zone name for the device selected in dataGridView1 or passes a T or H
 * value, with the text of that zone's name box, on to SetHumValue. Zone names go only to the
 * TempHumDevice table, and only while checkBox1 is checked and the user confirms the prompt. The
 * KeyUp handlers call the double-click handlers directly, so Enter and double-click take the same
 * path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// textBox32 is the zone 1 name box: its text is saved to TempHumZoneName1 here and is also
        /// passed with the T1 and H1 values.
        /// </summary>
        private void textBox32_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveZoneName("TempHumZoneName1", textBox32);
        }

        private void textBox33_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // SetHumValue sondaki üç karakterlik birimi atar: "ºC" iki karakter olduğundan bir boşluk eklenir
            SetHumValue("T1", textBox33.Text + " ", textBox32.Text);
        }

        private void textBox34_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Zone 2 pairs the value in textBox34 with the name in textBox35, the box saved to
            // TempHumZoneName2, and adds the same padding space as T1.
            SetHumValue("T2", textBox34.Text + " ", textBox35.Text);
        }

        private void textBox35_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveZoneName("TempHumZoneName2", textBox35);
        }

        private void textBox36_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveZoneName("TempHumZoneName3", textBox36);
        }

        private void textBox37_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SetHumValue("T3", textBox37.Text + " ", textBox36.Text);
        }

        private void textBox38_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveZoneName("Zone1Name", textBox38);
        }

        private void textBox39_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveZoneName("Zone2Name", textBox39);
        }

        private void textBox40_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveZoneName("Zone3Name", textBox40);
        }

        private void textBox41_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveZoneName("Zone4Name", textBox41);
        }

        private void textBox47_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Humidity values are passed without the extra space that the T handlers append.
            SetHumValue("H1", textBox47.Text, textBox32.Text);
        }

        private void textBox50_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SetHumValue("H2", textBox50.Text, textBox35.Text);
        }

        private void textBox51_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SetHumValue("H3", textBox51.Text, textBox36.Text);
        }

        private void textBox79_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveZoneName("TempHumZoneName1", textBox79);
        }

        private void textBox80_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveZoneName("TempHumZoneName1", textBox80);
        }

        private void textBox33_KeyUp(object sender, KeyEventArgs e)
        {
            // e is passed as null, which is harmless because the double-click handlers never read
            // their MouseEventArgs; only Enter triggers the save, and other keys are ignored.
            if (e.KeyCode == Keys.Enter) { textBox33_MouseDoubleClick(sender, null); }
        }

        private void textBox34_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { textBox34_MouseDoubleClick(sender, null); }
        }

        private void textBox37_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { textBox37_MouseDoubleClick(sender, null); }
        }

        private void textBox47_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { textBox47_MouseDoubleClick(sender, null); }
        }

        private void textBox50_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { textBox50_MouseDoubleClick(sender, null); }
        }

        private void textBox51_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { textBox51_MouseDoubleClick(sender, null); }
        }

        private void textBox45_MouseClick(object sender, MouseEventArgs e)
        {
            // Düzenleme modunda master şifre açık görünür
            if (checkBox1.Checked) { textBox45.PasswordChar = '\0'; }
        }

        // Bölge isimleri cihaza gönderilmez, seçili cihazın TempHumDevice satırına kaydedilir
        private void SaveZoneName(string ZoneColumn, TextBox ZoneBox)
        {
            // Outside edit mode (checkBox1 unchecked) a double-click shows no prompt and writes
            // nothing.
            if (checkBox1.Checked == false) { return; }
            // Cancel leaves the database unchanged; only OK runs the update.
            if (MessageBox.Show("Bölge İsmi Kayıt Edilecek ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                SqlConnection con = new SqlConnection(ConnectionStr);
                // The column name cannot be an SQL parameter, so it is concatenated into the text;
                // every caller passes a fixed column literal, and the typed-in name and the row
                // keys go through parameters.
                SqlCommand KomutNesnesi = new SqlCommand("Update TempHumDevice set " + ZoneColumn + "=@ZoneName where (DeviceIp=@DeviceIp and DeviceName=@DeviceName)", con);
                KomutNesnesi.Parameters.Add("@ZoneName", SqlDbType.NVarChar).Value = ZoneBox.Text;
                // The device row is matched on the grid's current row, with cell 1 as DeviceIp and
                // cell 0 as DeviceName; if no row matches, the update changes nothing and no
                // message is shown.
                KomutNesnesi.Parameters.Add("@DeviceIp", SqlDbType.NVarChar).Value = Convert.ToString(dataGridView1.CurrentRow.Cells[1].Value);
                KomutNesnesi.Parameters.Add("@DeviceName", SqlDbType.NVarChar).Value = Convert.ToString(dataGridView1.CurrentRow.Cells[0].Value);
                con.Open();
                KomutNesnesi.ExecuteNonQuery();
                con.Close();
                con.Dispose();
                KomutNesnesi.Dispose();
                // ClearAllPools empties every connection pool, so the next Open builds a new
                // physical connection instead of reusing a pooled one.
                SqlConnection.ClearAllPools();
            }
        }
    }
}
