using System;
using System.Drawing;
using System.Windows.Forms;

namespace deneme
{
    partial class Form1
    {
        private void SqlAutoCloseOff()
        {
            using (System.Data.SqlClient.SqlConnection sqlconn = new System.Data.SqlClient.SqlConnection(ConnectionStr))
            {
                sqlconn.Open();
                System.Data.SqlClient.SqlCommand sqlcmd = sqlconn.CreateCommand();
                sqlcmd.CommandText = "ALTER DATABASE EGSTEMPHUM SET AUTO_CLOSE OFF";
                sqlcmd.ExecuteNonQuery();
                sqlconn.Close();
            }
        }
        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            Rectangle RecBounds = this.tabControl1.ClientRectangle;
            StringFormat stringFormat = new StringFormat
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            SolidBrush c1 = new SolidBrush(Color.LightGray);
            e.Graphics.FillRectangle(c1, RecBounds);
            SolidBrush valueBrush;
            SolidBrush fillBrush2;
            Font font = e.Font;
            Brush foreBrush = new SolidBrush(Color.ForestGreen);
            TabPage tabPage = this.tabControl1.TabPages[e.Index];
            Rectangle rectangle = this.tabControl1.GetTabRect(e.Index);
            Bitmap image = IXRENEX.Properties.Resources.OK_1_;
            for (int i = 0; i < this.tabControl1.TabPages.Count; i++)
            {
                bool flag = this.tabControl1.SelectedIndex == i;
                Rectangle bounds = this.tabControl1.GetTabRect(i);
                RectangleF layoutR = this.tabControl1.GetTabRect(i);
                if (flag)
                {
                    e.Graphics.FillRectangle(foreBrush, bounds);
                    fillBrush2 = new SolidBrush(Color.White);
                    e.Graphics.DrawString(this.tabControl1.TabPages[i].Text, font, fillBrush2, layoutR, stringFormat);
                    e.Graphics.DrawImage(image, rectangle.X + 3, rectangle.Y + 1);
                }
                else
                {
                    valueBrush = new SolidBrush(Color.DimGray);
                    e.Graphics.DrawString(this.tabControl1.TabPages[i].Text, font, valueBrush, layoutR, stringFormat);
                }
            }
        }
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void pictureBox12_Click(object sender, EventArgs e)
        {
            base.WindowState = FormWindowState.Minimized;
        }
        private void button2_Click(object sender, EventArgs e)
        {
            if (groupBox14.BackColor == Color.LightBlue)
            {
                if (textBox58.Text == "")
                {
                    this.textBox58.ReadOnly = false;
                    this.textBox59.ReadOnly = false;
                    this.textBox60.ReadOnly = false;
                    this.textBox60.PasswordChar = new char();
                    this.textBox59.PasswordChar = new char();
                }
            }
            else if (groupBox13.BackColor == Color.LightBlue)
            {
                if (textBox53.Text == "")
                {
                    this.textBox53.ReadOnly = false;
                    this.textBox54.ReadOnly = false;
                    this.textBox55.ReadOnly = false;
                    this.textBox56.ReadOnly = false;
                    this.textBox57.ReadOnly = false;
                    this.checkBox16.AutoCheck = true;
                    this.textBox56.PasswordChar = new char();
                }
            }
            else if (groupBox15.BackColor == Color.LightBlue)
            {
                this.comboBox20.DropDownStyle = ComboBoxStyle.DropDown;
                this.comboBox20.Text = "";
                this.textBox61.ReadOnly = false;
                this.textBox61.Text = "";
            }
            else if (groupBox16.BackColor == Color.LightBlue)
            {
                this.comboBox21.DropDownStyle = ComboBoxStyle.DropDown;
                this.comboBox21.Text = "";
                this.textBox62.ReadOnly = false;
                this.textBox62.Text = "";
            }
            else if (dataGridView2.ColumnHeadersDefaultCellStyle.BackColor == Color.LightBlue)
            {
                for (int i = 0; i < this.dataGridView2.Rows.Count; i++)
                {
                    if (this.dataGridView2.Rows[i].DefaultCellStyle.BackColor == Color.LightPink)
                    {
                        return;
                    }
                }
                this.button3.Enabled = false;
                this.button5.Enabled = false;
                bool flag = false;
                if (this.dataGridView2.RowCount > 0)
                {
                    Color backColor = this.dataGridView2.Rows[this.dataGridView2.Rows.Count - 1].DefaultCellStyle.BackColor;
                    if (backColor != Color.LightGreen)
                    {
                        flag = true;
                    }
                }
                else
                {
                    flag = true;
                }
                if (flag)
                {
                    this.dataGridView2.Rows.Add();
                    this.dataGridView2.Rows[this.dataGridView2.Rows.Count - 1].Cells[0].Value = "";
                    this.dataGridView2.Rows[this.dataGridView2.Rows.Count - 1].Cells[1].Value = "";
                    this.dataGridView2.Rows[this.dataGridView2.Rows.Count - 1].Cells[2].Value = "";
                    this.dataGridView2.Rows[this.dataGridView2.Rows.Count - 1].DefaultCellStyle.BackColor = Color.LightGreen;
                    this.dataGridView2.Rows[this.dataGridView2.Rows.Count - 1].ReadOnly = false;
                    DataGridViewRow dataGridViewRow = this.dataGridView2.Rows[this.dataGridView2.Rows.Count - 1];
                    dataGridViewRow.Height = 30;
                    this.dataGridView2.FirstDisplayedScrollingRowIndex = this.dataGridView2.Rows.Count - 1;
                }
                if (this.dataGridView2.Rows.Count > 4)
                {
                    float num = (float)this.dataGridView2.Width / 3.5f;
                    this.dataGridView2.Columns[0].Width = (int)num;
                    this.dataGridView2.Columns[1].Width = (int)num;
                    return;
                }
                float num2 = (float)this.dataGridView2.Width / 3.3905f;
                this.dataGridView2.Columns[0].Width = (int)num2;
                this.dataGridView2.Columns[1].Width = (int)num2;
            }
        }
        private void button4_Click(object sender, EventArgs e)
        {
            this.button2.Enabled = true;
            this.button3.Enabled = true;
            this.button5.Enabled = true;
            LoadParameter();
        }
    }
}
