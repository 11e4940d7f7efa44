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
        /// A press on the chart closes it, as the second click of button28 does.
        /// </summary>
        private void pictureBox10_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBox10.Visible = false;
            button28.BackgroundImage = new Bitmap(IXRENEX.Properties.Resources.grafik);
            toolTip1.SetToolTip(button28, "Raporu Grafik Olarak Göster");
        }

        /// <summary>
        /// The chart and the mail take only the selected rows; a right press selects them all.
        /// </summary>
        private void dataGridView7_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                dataGridView7.SelectAll();
        }

        /// <summary>
        /// A press on a view's reading (label149X/151X, X = A-H is view 1-8) gives that view the
        /// next device, or for a TH-03 the next zone, in TempHumDevice order. ViewChN of that device
        /// becomes "Name / IP" and is cleared on every other device; CheckViewKanal then fills the
        /// view with that name's readings.
        /// </summary>
        private void ViewKanal_MouseUp(object sender, MouseEventArgs e)
        {
            string Kanal = ((Control)sender).Name.Substring(8, 1);
            string Column = "ViewCh" + (Kanal[0] - 'A' + 1).ToString();
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("Select * From TempHumDevice order by RecNo", new SqlConnection(ConnectionStr)));
            DataTable dt = new DataTable();
            da.Fill(dt);
            DataTable Views = new DataTable();
            Views.Columns.Add("RecNo");
            Views.Columns.Add("View");
            int Current = -1;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string[] Names = { dt.Rows[i]["DeviceName"].ToString() };
                if (dt.Rows[i]["DeviceType"].ToString() == "TH-03 Serisi")
                    Names = new string[] { dt.Rows[i]["TempHumZoneName1"].ToString(), dt.Rows[i]["TempHumZoneName2"].ToString(), dt.Rows[i]["TempHumZoneName3"].ToString() };
                foreach (string Name in Names)
                {
                    string View = Name + " / " + dt.Rows[i]["DeviceIp"].ToString();
                    if (dt.Rows[i][Column].ToString() == View)
                        Current = Views.Rows.Count;
                    Views.Rows.Add(dt.Rows[i]["RecNo"], View);
                }
            }
            if (Views.Rows.Count == 0)
                return;
            DataRow Next = Views.Rows[(Current + 1) % Views.Rows.Count];
            SqlConnection db = new SqlConnection(ConnectionStr);
            SqlCommand cmd = new SqlCommand("Update TempHumDevice set " + Column + "='' ; Update TempHumDevice set " + Column + "=@ViewCh where RecNo=@RecNo", db);
            cmd.Parameters.Add("@ViewCh", SqlDbType.NVarChar).Value = Next["View"].ToString();
            cmd.Parameters.Add("@RecNo", SqlDbType.BigInt).Value = Convert.ToInt64(Next["RecNo"]);
            db.Open();
            cmd.ExecuteNonQuery();
            db.Close();
            db.Dispose();
            cmd.Dispose();
            SqlConnection.ClearAllPools();
            ((Label)tabPage2.Controls["label148" + Kanal]).Text = Next["View"].ToString();
            tabPage2.Controls["label149" + Kanal].Text = "";
            tabPage2.Controls["label151" + Kanal].Text = "";
            tabPage2.Controls["label153" + Kanal].Text = "";
        }
    }
}
