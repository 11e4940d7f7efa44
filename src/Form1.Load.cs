/*
 * Startup handler for the main window. It stops a second running copy, then sizes and places
 * nearly every control from the primary screen size and fills the combo boxes and grid combo
 * columns. It then finds the local database server instance in the registry, reads or writes the
 * connection string file, and checks that the database answers. If it does not, it offers to
 * create the database with its tables and one default parameter row. The layout is one long chain
 * in which many positions are read from controls placed earlier in the same method, so the order
 * of steps matters. The shared fields StartUpBit, AnaFormVeritabaniAdi, ConnectionStr and
 * MailConfirmWith are set here for the rest of the form.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Net.Mail;
using System.Net.Sockets;

namespace deneme
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs once when the form loads. Every failure branch calls Close and returns at once, so
        /// no later step runs. Each later step assumes that all earlier ones have completed.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Counts the running processes whose name matches the entry assembly's file name
            // without its extension, and this process is one of them. With "deneme.exe" running
            // twice, both report the name "deneme" and dup is 2. The match is by file name only,
            // so a renamed copy is not counted and an unrelated program with the same name is.
            int dup = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Count();
            // More than one match means another instance is already running. This instance shuts
            // itself down and leaves the first one running.
            if (dup > 1)
            {
                // Turns off the two timers and the Network component before the message box opens.
                // Their events therefore cannot fire while the modal box is shown or while the
                // form closes.
                timer6.Enabled = false;
                Network.Enabled = false;
                TimerMailSms.Enabled = false;
                MessageBox.Show("Programın Bir Kopyası Çalışıyor !", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Close inside Load ends the form. The return is still needed so that none of the
                // layout, registry or database work below runs for the rejected instance.
                Close();
                return;
            }

            // Set only after the single-instance check has passed, so a rejected copy never marks
            // itself as started.
            StartUpBit = true;

            // Height comes from the full screen bounds, not the working area. Subtracting 48
            // pixels leaves a band free at the bottom, e.g. a 1080-pixel screen gives a 1032-pixel
            // form.
            this.Height = Screen.PrimaryScreen.Bounds.Height;
            this.Height -= 48;

            this.Width = Screen.PrimaryScreen.Bounds.Width;
            this.Left = 0;
            this.Top = 0;

            // The tab control fills the whole form. Almost every size below comes from
            // tabControl1, dataGridView1 or dataGridView2, so changing this line moves everything
            // else.
            tabControl1.Width = this.Width;
            tabControl1.Height = this.Height;

            // With owner drawing, tab headers are painted only by tabControl1_DrawItem. The
            // handler is attached here and not in the designer, so it exists only once Load has
            // run.
            tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabControl1.DrawItem += new DrawItemEventHandler(tabControl1_DrawItem);

            // Anchors pictureBox2 10 pixels from the form's right edge and places pictureBox12
            // directly to its left with no gap.
            pictureBox2.Left = this.Right - (pictureBox2.Width + 10);
            pictureBox12.Left = pictureBox2.Left - pictureBox12.Width;

            // Right-aligns dataGridView1 15 pixels inside the tab control. The centring of label4
            // below depends on this Left value.
            dataGridView1.Left = tabControl1.Right - (dataGridView1.Width + 15);

            // Gen is one float scratch value, reused for almost every calculation in this method.
            // Here it centres label4 in the free space left of dataGridView1: with the grid at
            // x=1200, the tab at 0 and label4 400 wide, Gen = (1200 - 400) / 2 = 400.
            float Gen = dataGridView1.Left - tabControl1.Left;
            Gen = Gen - label4.Width;
            Gen = Gen / 2;
            label4.Left = (int)Gen;

            // label4's Top is a third of the distance from label3's bottom to the form's bottom,
            // measured as an absolute value and not as an offset. With Bottom 1032 and
            // label3.Bottom 132, Top = 900 / 3 = 300.
            Gen = this.Bottom - label3.Bottom;
            Gen = Gen / 3;
            label4.Top = (int)Gen;

            dataGridView2.Width = this.Width - 20;
            // Clearing rows first means no existing cell values are checked against the new combo
            // column's item list when the column is swapped in.
            dataGridView2.Rows.Clear();
            // Replaces the designer's column 3 with a combo column at the same index, so the
            // column count and the indices of the later columns stay the same. A combo cell
            // accepts only values that appear in its Items list, and any other value raises the
            // grid's DataError event.
            dataGridView2.Columns.RemoveAt(3);
            DataGridViewComboBoxColumn dgv3 = new DataGridViewComboBoxColumn();
            dgv3.Items.Add("Yok");
            dgv3.Items.Add("Dakikada Bir");
            dgv3.Items.Add("15 Dakikada Bir");
            dgv3.Items.Add("30 Dakikada Bir");
            dgv3.Items.Add("45 Dakikada Bir");
            dgv3.Items.Add("Her Saat Başı");
            dgv3.Items.Add("6 Saatte Bir");
            dgv3.Items.Add("12 Saatte Bir");
            dgv3.Items.Add("18 Saatte Bir");
            dgv3.Items.Add("24 Saatte Bir");
            dgv3.HeaderText = "Kayıt Araliği";
            // The entries run from none, through every minute, to every 24 hours. Their order is
            // the order the user sees, and a stored value must match one entry's text exactly.
            dataGridView2.Columns.Insert(3, dgv3);

            // Because the column-3 swap kept the count, index 5 still points to the original sixth
            // column. The same remove-then-insert pattern makes it a device-model combo column.
            dataGridView2.Columns.RemoveAt(5);
            DataGridViewComboBoxColumn dgv5 = new DataGridViewComboBoxColumn();
            dgv5.Items.Add("WA-7");
            dgv5.Items.Add("TH-02 Serisi");
            dgv5.Items.Add("TH-03 Serisi");
            dgv5.HeaderText = "Cihaz Modeli";
            dataGridView2.Columns.Insert(5, dgv5);

            // Places label1 to the left of pictureBox12 by 110% of its own width, which leaves a
            // gap of one tenth of label1's width.
            Gen = label1.Width * 1.1f;
            label1.Left = pictureBox12.Left - (int)Gen;

            // Right-aligns comboBox1 with dataGridView2 and stretches label5 up to 20 pixels
            // before it. label5 is narrowed again further down, once comboBox18 is placed.
            comboBox1.Left = dataGridView2.Right - comboBox1.Width;
            label5.Width = comboBox1.Left - (label5.Left + 20);

            comboBox25.Left = label1.Left + 5;

            // First width for the two name columns: about 29.5% of the grid each, e.g. 1900 /
            // 3.3905 ≈ 560. Both are computed again near the end of the method, after
            // dataGridView2 gets its final width.
            Gen = dataGridView2.Width / 3.3905f;
            dataGridView2.Columns[0].Width = (int)Gen;
            dataGridView2.Columns[1].Width = (int)Gen;

            // dataGridView2 first reaches down to 3.05 button heights above the tab page's bottom.
            // With tabPage3.Bottom 980 and a 30-pixel button, 91.5 is truncated to 91 and the
            // height becomes 889.
            Gen = button1.Height * 3.05f;
            dataGridView2.Height = tabPage3.Bottom - (int)Gen;

            // dataGridView1 takes its height from dataGridView2's bottom before dataGridView2 is
            // shrunk. Swapping these two steps would make dataGridView1 short.
            dataGridView1.Height = dataGridView2.Bottom;
            // Shrinks dataGridView2 to just under a third of that height: 889 / 3.25 ≈ 273.5,
            // truncated to 273, minus 1 gives 272. This frees room for dataGridView5 and the group
            // boxes placed under it.
            Gen = dataGridView2.Height / 3.25f;
            dataGridView2.Height = (int)Gen - 1;

            dataGridView2.ColumnHeadersDefaultCellStyle.BackColor = Color.LightBlue;
            dataGridView2.ColumnHeadersDefaultCellStyle.ForeColor = Color.DimGray;
            // Header BackColor and ForeColor take effect only when EnableHeadersVisualStyles is
            // false. Otherwise the system theme paints the headers. The same pair of settings is
            // repeated for each grid below.
            dataGridView2.EnableHeadersVisualStyles = false;
            dataGridView2.ColumnHeadersHeight = 50;
            dataGridView1.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
            dataGridView1.EnableHeadersVisualStyles = false;
            dataGridView1.ColumnHeadersHeight = 50;

            // Dividing by 2.01 rather than 2 keeps the two columns together slightly narrower than
            // the grid, e.g. 600 / 2.01 ≈ 298 each, 596 in total.
            Gen = dataGridView1.Width / 2.01f;
            dataGridView1.Columns[0].Width = (int)Gen;
            dataGridView1.Columns[1].Width = (int)Gen;

            dataGridView6.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
            dataGridView6.EnableHeadersVisualStyles = false;
            dataGridView6.ColumnHeadersHeight = 50;
            // dataGridView6 is sized from dataGridView1: 50 pixels narrower and 12 pixels shorter.
            // Its height is set again near the end of the method to match dataGridView7.
            dataGridView6.Width = dataGridView1.Width - 50;
            dataGridView6.Height = dataGridView1.Height - 12;
            Gen = dataGridView6.Width / 2.01f;
            dataGridView6.Columns[0].Width = (int)Gen;
            dataGridView6.Columns[1].Width = (int)Gen;

            // dataGridView7 starts 8 pixels right of dataGridView6 and ends 8 pixels short of
            // dataGridView1's right edge. button25 sits right-aligned 2 pixels past
            // dataGridView7's right edge.
            dataGridView7.Left = dataGridView6.Right + 8;
            dataGridView7.Width = dataGridView1.Right - (dataGridView6.Width + 16);
            button25.Left = dataGridView7.Right + 2 - button25.Width;
            dataGridView7.Height = dataGridView6.Bottom - (dataGridView7.Top - 1);
            dataGridView7.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
            dataGridView7.EnableHeadersVisualStyles = false;
            dataGridView7.ColumnHeadersHeight = 50;

            // Each of the seven columns gets a seventh of the width plus a fixed adjustment. The
            // adjustments add up to -3, so with a width of 700 the columns are 105, 100, 100, 110,
            // 110, 105 and 67, a total of 697.
            Gen = dataGridView7.Width / 7f;
            dataGridView7.Columns[0].Width = (int)Gen + 5;
            dataGridView7.Columns[1].Width = (int)Gen;
            dataGridView7.Columns[2].Width = (int)Gen;
            dataGridView7.Columns[3].Width = (int)Gen + 10;
            dataGridView7.Columns[4].Width = (int)Gen + 10;
            dataGridView7.Columns[5].Width = (int)Gen + 5;
            dataGridView7.Columns[6].Width = (int)Gen - 33;

            // groupBox17 fills the space between dataGridView7's left edge and groupBox18, with
            // 8-pixel gaps. These filter controls are placed again near the end of the method, and
            // those later values are the ones that stay.
            groupBox17.Left = dataGridView7.Left;
            groupBox18.Left = button25.Left - (groupBox18.Width + 8);
            groupBox17.Width = groupBox18.Left - (dataGridView7.Left + 8);
            // The space right of checkBox17, less 24 pixels, is split into thirds. The date
            // pickers in the first column get two thirds and those in the second get one third
            // less 20. For example, 324 gives Gen 100, widths 200 and 80.
            Gen = groupBox17.Width - (checkBox17.Right + 7);
            Gen = Gen - 24;
            Gen = Gen / 3;
            dateTimePicker8.Left = checkBox17.Right + 8;
            dateTimePicker8.Width = (int)Gen * 2;
            dateTimePicker7.Left = dateTimePicker8.Right + 8;
            dateTimePicker7.Width = (int)Gen - 20;
            dateTimePicker6.Left = dateTimePicker8.Left;
            dateTimePicker6.Width = dateTimePicker8.Width;
            dateTimePicker5.Left = dateTimePicker7.Left;
            dateTimePicker5.Width = dateTimePicker7.Width;
            comboBox22.Left = dateTimePicker6.Left;
            comboBox22.Width = dateTimePicker6.Width;
            checkBox19.Left = dateTimePicker5.Right + 12;
            checkBox20.Left = checkBox19.Left;

            label7.Left = tabPage1.Left + 2;
            label7.Width = dataGridView1.Left - 10;

            // Lines the four buttons up on dataGridView1's bottom edge, spaced leftwards by 110%
            // of button7's width. Their Top and Left are overwritten further down, so only those
            // later values reach the screen.
            button9.Top = dataGridView1.Bottom - button9.Height;
            button7.Top = button9.Top;
            button8.Top = button9.Top;
            button6.Top = button9.Top;
            Gen = button7.Width * 1.1f;
            button8.Left = button9.Left - (int)Gen;
            button7.Left = button8.Left - (int)Gen;
            button6.Left = button7.Left - (int)Gen;

            // groupBox2 spans label7's area, and its height stops just above the button row.
            groupBox2.Width = label7.Right - 8;
            groupBox2.Height = button8.Top - (button8.Height - 5);
            groupBox2.Left = label7.Left;

            // groupBox2.Right / 4 is an integer division done before the value reaches Gen, so any
            // remainder is dropped. With Right 1002 this gives 250 - 10 = 240. label6 and label2
            // are then 240 wide, and groupBox1 is 480.
            Gen = groupBox2.Right / 4;
            Gen -= 10;

            label6.Width = (int)Gen;
            label2.Width = (int)Gen;
            groupBox1.Width = (int)Gen * 2;

            // Places label6, label2 and groupBox1 side by side with 10-pixel gaps. The lower group
            // boxes copy these Left and Width values, which gives four aligned columns.
            label2.Left = label6.Right + 10;
            groupBox1.Left = label2.Right + 10;

            // The space right of label8 inside groupBox1 is divided by 2.8 to give two equal text
            // box widths. textBox2 is then right-aligned 10 pixels inside the group, using
            // coordinates relative to the group.
            Gen = groupBox1.Width - label8.Right;
            Gen /= 2.8f;

            textBox1.Width = (int)Gen;
            textBox2.Width = (int)Gen;

            textBox2.Left = groupBox1.Width - (textBox2.Width + 10);
            textBox4.Left = textBox1.Left;
            textBox3.Left = textBox2.Left;
            textBox4.Width = textBox1.Width;
            textBox3.Width = textBox2.Width;

            // comboBox2 and comboBox3 span from the left edge of textBox4 to the right edge of
            // textBox3, the full width of both text box columns.
            comboBox2.Width = textBox3.Right - textBox4.Left;
            comboBox3.Width = comboBox2.Width;

            groupBox8.Width = groupBox1.Width;
            groupBox8.Left = groupBox1.Left;
            groupBox7.Width = groupBox1.Width;
            groupBox7.Left = groupBox1.Left;

            groupBox4.Width = label6.Width;
            groupBox4.Left = label6.Left;
            groupBox3.Width = label2.Width;
            groupBox3.Left = label2.Left;

            groupBox6.Width = label6.Width;
            groupBox6.Left = label6.Left;
            groupBox5.Width = label2.Width;
            groupBox5.Left = label2.Left;

            // The height from groupBox1's bottom to groupBox2's bottom is divided by 2.15, giving
            // two stacked rows of boxes with some space left over. groupBox4 keeps its designer
            // Top, and every other box in the grid copies either its Top or the Top of the box
            // stacked under it.
            Gen = groupBox2.Bottom - groupBox1.Bottom;
            Gen /= 2.15f;
            groupBox4.Height = (int)Gen;
            groupBox6.Top = groupBox4.Bottom;
            groupBox6.Height = groupBox4.Height;
            groupBox3.Height = groupBox4.Height;
            groupBox5.Height = groupBox4.Height;
            groupBox3.Top = groupBox4.Top;
            groupBox5.Top = groupBox6.Top;
            groupBox8.Top = groupBox3.Top;
            groupBox7.Top = groupBox5.Top;
            groupBox8.Height = groupBox3.Height;
            groupBox7.Height = groupBox3.Height;

            // Each text box gets the width of its own group box. The same textBox-to-groupBox
            // pairing is used again when the buttons below are sized.
            textBox5.Width = groupBox4.Width;
            textBox6.Width = groupBox3.Width;
            textBox7.Width = groupBox6.Width;
            textBox8.Width = groupBox5.Width;

            label9.Width = label6.Width;
            label9.Left = label6.Left;
            label10.Width = label2.Width;
            label10.Left = label2.Left;

            checkBox1.Left = groupBox2.Left;
            // A temporary position for checkBox1; it is moved next to groupBox1 further down.
            checkBox1.Top = button9.Top + (button9.Height / 3);

            // First pass at the inner layout of groupBox4. The gap is a quarter of the space
            // between textBox5 and button10. Heights are worked out again further down with a more
            // exact formula, and that later pass sets the final Top values.
            label14.Left = textBox5.Left + 5;
            button10.Top = groupBox4.Height - button10.Height;
            button10.Width = textBox5.Width;
            button10.Left = textBox5.Left;
            Gen = button10.Top - (textBox5.Bottom + 15);
            Gen = Gen / 4;
            label14.Top = textBox5.Bottom + (int)Gen;
            checkBox2.Top = label14.Bottom + (int)Gen;

            textBox9.Left = label14.Right;
            textBox9.Top = label14.Top - (textBox9.Height / 5);
            comboBox4.Top = textBox9.Top;
            comboBox4.Left = textBox9.Right + 5;

            // comboBox4 fills the rest of groupBox4 to the right of textBox9, leaving a 12-pixel
            // margin. The matching combo boxes in the other three boxes copy this width.
            comboBox4.Width = groupBox4.Width - (textBox9.Right + 12);
            label15.Width = label9.Width;

            label16.Width = label9.Width;
            label16.Left = label10.Left;

            // label20 is right-aligned with comboBox4, overhanging by 5 pixels, and sits 3 pixels
            // above checkBox2's row. label21, label22 and label23 follow the same rule in the
            // sibling boxes.
            label20.Left = comboBox4.Right - (label20.Width - 5);
            label20.Top = checkBox2.Top - 3;

            // Buttons 11, 12 and 13 take the width and Left of the text box in their own group,
            // and all share button10's Top so the four buttons line up.
            button11.Width = textBox6.Width;
            button11.Left = textBox6.Left;
            button11.Top = button10.Top;

            button12.Width = textBox8.Width;
            button12.Left = textBox8.Left;
            button12.Top = button10.Top;

            button13.Width = textBox7.Width;
            button13.Left = textBox7.Left;
            button13.Top = button10.Top;

            label7.Width = label2.Right;

            // Moves the button row from the bottom of dataGridView1 to its top. This replaces the
            // Top values set earlier.
            button9.Top = dataGridView1.Top;
            button7.Top = button9.Top;
            button8.Top = button9.Top;
            button6.Top = button9.Top;

            // The sibling boxes get the same inner layout as groupBox4 by copying Left and Top
            // values. Those values are relative to each control's own parent, so the copies line
            // up only when each control sits in the matching group box.
            checkBox2.Left = label14.Left;
            label17.Left = textBox6.Left + 5;
            checkBox3.Left = label17.Left;
            label17.Top = label14.Top;
            checkBox3.Top = checkBox2.Top;

            textBox10.Top = textBox9.Top;
            comboBox5.Top = comboBox4.Top;
            textBox10.Left = label17.Right;
            comboBox5.Left = textBox10.Right + 5;
            comboBox5.Width = comboBox4.Width;

            label18.Left = label14.Left;
            checkBox4.Left = checkBox2.Left;
            textBox11.Left = textBox9.Left;
            textBox11.Top = textBox9.Top;
            label18.Top = label14.Top;
            checkBox4.Top = checkBox2.Top;

            comboBox6.Left = comboBox4.Left;
            comboBox6.Top = comboBox4.Top;
            comboBox6.Width = comboBox4.Width;

            label19.Left = label17.Left;
            label19.Top = label17.Top;
            checkBox5.Top = checkBox3.Top;
            checkBox5.Left = checkBox3.Left;
            textBox12.Left = textBox10.Left;
            textBox12.Top = textBox10.Top;
            comboBox7.Width = comboBox5.Width;
            comboBox7.Left = comboBox5.Left;
            comboBox7.Top = comboBox5.Top;

            label21.Left = comboBox6.Right - (label21.Width - 5);
            label21.Top = checkBox4.Top - 3;
            label22.Left = comboBox5.Right - (label22.Width - 5);
            label22.Top = checkBox3.Top - 3;
            label23.Left = comboBox7.Right - (label23.Width - 5);
            label23.Top = checkBox5.Top - 3;

            // Final horizontal placement of the button row. button9 ends at groupBox2's inner
            // width, and each button to its left is button7's width plus 5 pixels further left.
            button9.Left = groupBox2.Width - button9.Width;
            button8.Left = button9.Left - (button7.Width + 5);
            button7.Left = button8.Left - (button7.Width + 5);
            button6.Left = button7.Left - (button7.Width + 5);
            checkBox1.Left = groupBox1.Left + 10;
            checkBox1.Top = label7.Top + 5;
            // groupBox2 ends 1.05 button heights above dataGridView1's bottom.
            Gen = button6.Height * 1.05f;
            groupBox2.Height = dataGridView1.Height - (int)Gen;

            // textBox13 takes half of groupBox8, and label24 fills most of the other half, 2
            // pixels short.
            textBox13.Width = (groupBox8.Width / 2);
            label24.Left = textBox13.Right;
            label24.Width = textBox13.Width - 2;

            // groupBox9 takes exactly groupBox2's rectangle. groupBox10, groupBox11 and groupBox19
            // below do the same, so all these panels share one area on screen.
            groupBox9.Width = groupBox2.Width;
            groupBox9.Left = groupBox2.Left;
            groupBox9.Top = groupBox2.Top;
            groupBox9.Height = groupBox2.Height;

            // First spacing for the three label rows under textBox13. It is replaced further down
            // by a formula that subtracts the label heights.
            Gen = groupBox8.Height - textBox13.Bottom;
            Gen /= 6.6f;
            label31.Left = label14.Left;
            label27.Left = label31.Left;
            label28.Left = label31.Left;
            label31.Top = textBox13.Bottom + (int)Gen;
            label27.Top = label31.Bottom + (int)Gen;
            label28.Top = label27.Bottom + (int)Gen;

            comboBox9.Top = label31.Top - 5;
            comboBox10.Top = label27.Top - 5;
            comboBox11.Top = label28.Top - 5;
            comboBox9.Left = textBox2.Left;
            comboBox9.Width = textBox2.Width;
            comboBox10.Left = textBox2.Left;
            comboBox10.Width = textBox2.Width;
            comboBox11.Left = textBox2.Left;
            comboBox11.Width = textBox2.Width;


            textBox14.Width = (groupBox7.Width / 2);
            label25.Left = textBox14.Right;
            label25.Width = textBox14.Width;

            label30.Left = label31.Left;
            label26.Left = label27.Left;
            label29.Left = label28.Left;
            label30.Top = label31.Top;
            label26.Top = label27.Top;
            label29.Top = label28.Top;

            comboBox8.Top = comboBox9.Top;
            comboBox12.Top = comboBox10.Top;
            comboBox13.Top = comboBox11.Top;
            comboBox8.Left = comboBox9.Left;
            comboBox8.Width = comboBox9.Width;
            comboBox12.Left = comboBox10.Left;
            comboBox12.Width = comboBox10.Width;
            comboBox13.Left = comboBox11.Left;
            comboBox13.Width = comboBox11.Width;

            // The combo box positions computed just above are overwritten here. The final Left and
            // Width of comboBox8 through comboBox13 all come from comboBox3.
            comboBox8.Width = comboBox3.Width;
            comboBox12.Width = comboBox3.Width;
            comboBox13.Width = comboBox3.Width;
            comboBox8.Left = comboBox3.Left;
            comboBox12.Left = comboBox3.Left;
            comboBox13.Left = comboBox3.Left;

            comboBox9.Width = comboBox3.Width;
            comboBox10.Width = comboBox3.Width;
            comboBox11.Width = comboBox3.Width;
            comboBox9.Left = comboBox3.Left;
            comboBox10.Left = comboBox3.Left;
            comboBox11.Left = comboBox3.Left;

            groupBox10.Width = groupBox9.Width;
            groupBox10.Left = groupBox9.Left;
            groupBox10.Height = groupBox9.Height;
            groupBox10.Top = groupBox9.Top;

            label50.Left = checkBox1.Left;
            label50.Top = label7.Top;
            label50.Width = button7.Left - (label50.Left + 10);

            // The position of each entry is its SelectedIndex: 0 means none, then 6, 12 and 24
            // hours.
            comboBox3.Items.Add("Yok");
            comboBox3.Items.Add("6 Saat");
            comboBox3.Items.Add("12 Saat");
            comboBox3.Items.Add("24 Saat");

            comboBox8.Items.Add("Digital");
            comboBox8.Items.Add("Analog");
            comboBox9.Items.Add("Digital");
            comboBox9.Items.Add("Analog");

            // Builds voltage threshold captions from the integers 1 to 49 by placing a decimal
            // point before the last digit. For example, 5 becomes "0.5 V >", 23 becomes "2.3 V >"
            // and 10 becomes "1.0 V >". This covers 0.1 to 4.9 in steps of 0.1, with no 0.0 or 5.0
            // entry.
            for (int i = 1; i < 50; i++)
            {
                string itemText = Convert.ToString(i);
                if (itemText.Length < 2)
                {
                    itemText = "0." + Convert.ToString(i) + " V >";
                    comboBox12.Items.Add(itemText);
                }
                else
                {
                    itemText = Convert.ToString(i);
                    itemText = itemText.Substring(0, 1) + "." + itemText.Substring(1, 1) + " V >";
                    comboBox12.Items.Add(itemText);
                }
            }

            // Adds the matching "<" captions to the same combo box. comboBox12 therefore ends up
            // with 98 entries: indices 0–48 are ">" from 0.1 to 4.9, and indices 49–97 are "<"
            // over the same range.
            for (int i = 1; i < 50; i++)
            {
                string itemText = Convert.ToString(i);
                if (itemText.Length < 2)
                {
                    itemText = "0." + Convert.ToString(i) + " V <";
                    comboBox12.Items.Add(itemText);
                }
                else
                {
                    itemText = Convert.ToString(i);
                    itemText = itemText.Substring(0, 1) + "." + itemText.Substring(1, 1) + " V <";
                    comboBox12.Items.Add(itemText);
                }
            }

            // The same pair of loops fills comboBox10, so comboBox10 and comboBox12 have identical
            // lists and the same index means the same threshold in both.
            for (int i = 1; i < 50; i++)
            {
                string itemText = Convert.ToString(i);
                if (itemText.Length < 2)
                {
                    itemText = "0." + Convert.ToString(i) + " V >";
                    comboBox10.Items.Add(itemText);
                }
                else
                {
                    itemText = Convert.ToString(i);
                    itemText = itemText.Substring(0, 1) + "." + itemText.Substring(1, 1) + " V >";
                    comboBox10.Items.Add(itemText);
                }
            }

            for (int i = 1; i < 50; i++)
            {
                string itemText = Convert.ToString(i);
                if (itemText.Length < 2)
                {
                    itemText = "0." + Convert.ToString(i) + " V <";
                    comboBox10.Items.Add(itemText);
                }
                else
                {
                    itemText = Convert.ToString(i);
                    itemText = itemText.Substring(0, 1) + "." + itemText.Substring(1, 1) + " V <";
                    comboBox10.Items.Add(itemText);
                }
            }

            // Four identical unit lists for the four time fields. Index 0 is none, followed by
            // seconds, minutes, hours and days. An index read from one box therefore means the
            // same unit in the other three.
            comboBox4.Items.Add("Yok");
            comboBox4.Items.Add("Saniye");
            comboBox4.Items.Add("Dakika");
            comboBox4.Items.Add("Saat");
            comboBox4.Items.Add("Gün");

            comboBox5.Items.Add("Yok");
            comboBox5.Items.Add("Saniye");
            comboBox5.Items.Add("Dakika");
            comboBox5.Items.Add("Saat");
            comboBox5.Items.Add("Gün");

            comboBox6.Items.Add("Yok");
            comboBox6.Items.Add("Saniye");
            comboBox6.Items.Add("Dakika");
            comboBox6.Items.Add("Saat");
            comboBox6.Items.Add("Gün");

            comboBox7.Items.Add("Yok");
            comboBox7.Items.Add("Saniye");
            comboBox7.Items.Add("Dakika");
            comboBox7.Items.Add("Saat");
            comboBox7.Items.Add("Gün");

            // Index n means a polling interval of n + 3 seconds, from 3 s at index 0 to 15 s at
            // index 12, e.g. index 7 is 10 s. The taller drop-down shows the whole list without
            // scrolling.
            comboBox1.Items.Add("Veri çekme aralığı 3 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 4 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 5 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 6 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 7 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 8 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 9 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 10 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 11 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 12 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 13 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 14 Sn.");
            comboBox1.Items.Add("Veri çekme aralığı 15 Sn.");
            comboBox1.DropDownHeight = 400;

            // Preset time server host names. The combo box can still hold other text if its style
            // allows editing.
            comboBox15.Items.Add("time.windows.com");
            comboBox15.Items.Add("time.nist.gov");
            comboBox15.Items.Add("time.a.nist.gov");
            comboBox15.Items.Add("time.b.nist.gov");

            // label36 starts at the horizontal middle of groupBox9 and rises 38 pixels above the
            // group's top, and label37 sits 10 pixels to its right.
            label36.Top = groupBox9.Top - 38;
            label36.Height = groupBox9.Height;
            label36.Left = groupBox9.Width / 2;
            label37.Left = label36.Right + 10;
            // Space for ten rows below label37, minus ten label heights, spread over 9.5 gaps.
            // With height 700, label37.Bottom 100 and 20-pixel labels: (600 - 200) / 9.5 ≈ 42
            // pixels per gap.
            Gen = groupBox9.Height - label37.Bottom;
            Gen = Gen - label32.Height * 10;
            Gen = Gen / 9.5f;
            label42.Left = label37.Left;
            label43.Left = label37.Left;
            label44.Left = label37.Left;
            label45.Left = label37.Left;
            label46.Left = label37.Left;
            label47.Left = label37.Left;
            label48.Left = label37.Left;
            label49.Left = label37.Left;

            // The rows are stacked one under another, each Top taken from the previous row's
            // Bottom. The checkBox13/checkBox14 pair takes one row of its own, and
            // checkBox11/checkBox12 share label44's row.
            label42.Top = label37.Bottom + (int)Gen;
            label43.Top = label42.Bottom + (int)Gen;
            label44.Top = label43.Bottom + (int)Gen;
            checkBox13.Top = label44.Bottom + (int)Gen;
            checkBox14.Top = checkBox13.Top;
            label45.Top = checkBox14.Bottom + (int)Gen;
            label46.Top = label45.Bottom + (int)Gen;
            label47.Top = label46.Bottom + (int)Gen;
            label48.Top = label47.Bottom + (int)Gen;
            label49.Top = label48.Bottom + (int)Gen;
            checkBox11.Top = label44.Top;
            checkBox12.Top = checkBox11.Top;

            // The input column starts 40 pixels right of label37 and stops 20 pixels inside
            // groupBox9. Each text box sits 3 pixels above its label so their text lines up.
            textBox22.Left = label37.Right + 40;
            textBox22.Width = groupBox9.Width - (textBox22.Left + 20);
            textBox26.Left = textBox22.Left;
            textBox26.Width = textBox22.Width;
            textBox26.Top = label42.Top - 3;
            textBox27.Left = textBox22.Left;
            textBox27.Width = textBox22.Width;
            textBox27.Top = label43.Top - 3;

            checkBox11.Left = textBox27.Left;
            checkBox12.Left = checkBox11.Right + 15;
            checkBox13.Left = textBox27.Left;
            checkBox14.Left = checkBox12.Left;

            textBox28.Left = textBox22.Left;
            textBox28.Width = textBox22.Width;
            textBox28.Top = label45.Top - 3;

            textBox29.Left = textBox22.Left;
            textBox29.Width = textBox22.Width;
            textBox29.Top = label46.Top - 3;

            textBox30.Left = textBox22.Left;
            textBox30.Width = textBox22.Width;
            textBox30.Top = label47.Top - 3;

            textBox31.Left = textBox22.Left;
            textBox31.Width = textBox22.Width;
            textBox31.Top = label48.Top - 3;

            // label54 uses the input column's width less room for pictureBox4, which is placed to
            // its right further down.
            label54.Left = textBox22.Left;
            label54.Width = textBox22.Width - (pictureBox4.Width + 10);
            label54.Top = label49.Top - 3;

            label32.Top = label37.Top;
            label33.Top = label42.Top;
            label34.Top = label43.Top;
            label35.Top = label44.Top;

            label38.Top = checkBox13.Top;
            label39.Top = label45.Top;
            label40.Top = label48.Top;
            label41.Top = label49.Top;

            // textBox25 is 5 pixels narrower than textBox31. textBox24 gets about two thirds of
            // that width and textBox23 about 31% (1 / 3.25), and the two are placed side by side 8
            // pixels apart.
            textBox25.Top = label54.Top;
            textBox25.Width = textBox31.Width - 5;

            Gen = textBox25.Width / 1.5f;
            textBox24.Width = (int)Gen;

            Gen = textBox25.Width / 3.25f;
            textBox23.Width = (int)Gen;

            // A temporary Left for comboBox14, used only so textBox24 and textBox23 can be placed
            // from it. comboBox14 itself is moved to textBox25's Left further down.
            comboBox14.Left = label8.Right + 50;
            textBox24.Left = comboBox14.Left;
            textBox23.Left = textBox24.Right + 8;

            textBox24.Top = textBox31.Top;
            textBox23.Top = textBox31.Top;

            textBox25.Left = comboBox14.Left;
            comboBox15.Left = comboBox14.Left;
            checkBox6.Left = textBox25.Left;
            checkBox7.Left = checkBox6.Right + 15;
            checkBox8.Left = checkBox6.Left;
            checkBox9.Left = checkBox7.Left;
            checkBox10.Left = checkBox6.Left;

            // checkBox15 is right-aligned with textBox23, and checkBox9 and checkBox7 then copy
            // its Left. This replaces the earlier placement of checkBox7 beside checkBox6.
            checkBox15.Left = textBox23.Right - checkBox15.Width;
            checkBox9.Left = checkBox15.Left;
            checkBox7.Left = checkBox9.Left;

            checkBox6.Top = label39.Top;
            checkBox7.Top = checkBox6.Top;
            checkBox8.Top = textBox29.Top + 3;
            checkBox9.Top = checkBox8.Top;
            checkBox10.Top = textBox30.Top + 3;
            checkBox15.Top = checkBox10.Top;

            comboBox15.Width = textBox25.Width;
            comboBox15.Top = label38.Top - 2;

            comboBox16.Top = checkBox8.Top;
            comboBox16.Left = label39.Left;

            // The text boxes in the upper part of this panel copy the two-column layout worked out
            // for textBox24 and textBox23.
            textBox21.Left = textBox24.Left;
            textBox20.Left = textBox23.Left;
            textBox21.Width = textBox24.Width;
            textBox20.Width = textBox23.Width;
            textBox21.Top = checkBox11.Top - 3;
            textBox20.Top = checkBox11.Top - 3;

            textBox19.Left = textBox25.Left;
            textBox19.Width = textBox25.Width;
            textBox19.Top = label34.Top - 3;

            textBox18.Left = textBox24.Left;
            textBox18.Width = textBox24.Width;
            textBox18.Top = label33.Top - 3;

            textBox17.Left = textBox23.Left;
            textBox17.Width = textBox23.Width;
            textBox17.Top = label33.Top - 3;

            textBox16.Left = textBox23.Left;
            textBox16.Width = textBox23.Width;
            textBox16.Top = label32.Top - 3;

            // textBox15 has textBox23's width but is right-aligned with textBox18. This gives a
            // narrow box at the end of the first column.
            textBox15.Width = textBox23.Width;
            textBox15.Left = textBox18.Right - textBox15.Width;
            textBox15.Top = label32.Top - 3;

            comboBox14.Top = textBox15.Top;
            comboBox14.Left = textBox25.Left;
            comboBox14.Width = textBox15.Width + 10;

            // Log filter categories, with index 0 meaning all. Setting SelectedIndex here raises
            // SelectedIndexChanged if a handler is attached, and that happens while the form is
            // still loading.
            comboBox17.Items.Add("Tümü");
            comboBox17.Items.Add("İşlemler");
            comboBox17.Items.Add("Çıkışlar");
            comboBox17.Items.Add("Girişler");
            comboBox17.Items.Add("E-Posta");
            comboBox17.Items.Add("Isı");
            comboBox17.SelectedIndex = 0;

            label51.Top = label32.Top - 10;
            label52.Top = label51.Top;
            label53.Top = label51.Top;
            // The width right of label51 gives comboBox17 a quarter of it and each date picker
            // about 40% (1 / 2.52). The three controls are laid out with 20-pixel gaps, and labels
            // 51–53 sit above them as captions.
            Gen = groupBox10.Right - label51.Right;
            Gen = Gen / 4;
            comboBox17.Width = (int)Gen;

            Gen = groupBox10.Right - label51.Right;
            Gen = Gen / 2.52f;
            dateTimePicker1.Width = (int)Gen;
            dateTimePicker2.Width = (int)Gen;
            comboBox17.Top = comboBox14.Top + 20;
            dateTimePicker1.Top = comboBox17.Top;
            dateTimePicker2.Top = dateTimePicker1.Top;
            dateTimePicker1.Left = comboBox17.Right + 20;
            dateTimePicker2.Left = dateTimePicker1.Right + 20;
            label51.Left = comboBox17.Left;
            label52.Left = dateTimePicker1.Left;
            label53.Left = dateTimePicker2.Left;

            // The five buttons are laid out leftwards from 17 pixels inside groupBox10's right
            // edge. Each step is button16's width plus 5, so all five must have the same width to
            // stay evenly spaced.
            button16.Left = groupBox10.Right - (button16.Width + 17);
            button15.Left = button16.Left - (button16.Width + 5);
            button14.Left = button15.Left - (button16.Width + 5);

            button17.Left = button14.Left - (button16.Width + 5);
            button18.Left = button17.Left - (button16.Width + 5);

            button16.Top = groupBox10.Height - (button16.Height + 10);
            button15.Top = button16.Top;
            button14.Top = button16.Top;
            button17.Top = button16.Top;
            button18.Top = button17.Top;

            dataGridView3.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
            dataGridView3.EnableHeadersVisualStyles = false;
            dataGridView3.ColumnHeadersHeight = 50;
            // dataGridView3 fills the space from comboBox17 across to dateTimePicker2 and down to
            // 12 pixels above the button row. The column widths are 1:2:1; dividing by 4.01 keeps
            // the total just under the grid width, e.g. 802 gives 200, 400 and 200.
            dataGridView3.Left = comboBox17.Left - 2;
            dataGridView3.Top = comboBox17.Bottom + 13;
            dataGridView3.Width = dateTimePicker2.Right - dataGridView3.Left;
            dataGridView3.Height = button17.Top - (dataGridView3.Top + 12);
            Gen = dataGridView3.Width;
            Gen /= 4.01f;
            dataGridView3.Columns[0].Width = (int)Gen;
            dataGridView3.Columns[1].Width = (int)Gen * 2;
            dataGridView3.Columns[2].Width = (int)Gen;

            // Final vertical layout for groupBox4. The box height minus the four stacked controls
            // is split into three gaps. With height 200 and control heights 30, 20, 20 and 25,
            // each gap is 105 / 3 = 35 pixels.
            Gen = groupBox4.Height;
            Gen -= button10.Height;
            Gen -= checkBox2.Height;
            Gen -= label14.Height;
            Gen -= textBox5.Height;
            Gen /= 3;
            label14.Top = textBox5.Bottom + (int)Gen;
            textBox9.Top = label14.Top - 3;
            comboBox4.Top = textBox9.Top;
            checkBox2.Top = label14.Bottom + (int)Gen;
            label20.Top = checkBox2.Top - 3;

            // Copies the new Top values into the other three boxes. Each row copies from the box
            // before it, so groupBox4's values must already be set.
            label17.Top = label14.Top;
            textBox10.Top = textBox9.Top;
            comboBox5.Top = comboBox4.Top;
            checkBox3.Top = checkBox2.Top;
            label22.Top = label20.Top;

            label18.Top = label17.Top;
            textBox11.Top = textBox10.Top;
            comboBox6.Top = comboBox5.Top;
            checkBox4.Top = checkBox3.Top;
            label21.Top = label22.Top;

            label19.Top = label18.Top;
            textBox12.Top = textBox11.Top;
            comboBox7.Top = comboBox6.Top;
            checkBox5.Top = checkBox4.Top;
            label23.Top = label21.Top;

            // Final spacing under textBox13: the remaining height less three label heights, split
            // into four gaps. Each combo box sits 3 pixels above its label.
            Gen = groupBox8.Height - textBox13.Bottom;
            Gen -= label31.Height;
            Gen -= label27.Height;
            Gen -= label28.Height;
            Gen /= 4;
            label31.Top = textBox13.Bottom + (int)Gen;
            label27.Top = label31.Bottom + (int)Gen;
            label28.Top = label27.Bottom + (int)Gen;
            comboBox9.Top = label31.Top - 3;
            comboBox10.Top = label27.Top - 3;
            comboBox11.Top = label28.Top - 3;

            // comboBox18 goes 10 pixels left of comboBox1 in the same row, and label5 is shortened
            // to end 10 pixels before it. This replaces the earlier label5 width that was based on
            // comboBox1.
            comboBox18.Top = comboBox1.Top;
            comboBox18.Left = comboBox1.Left - (comboBox18.Width + 10);
            label5.Width = comboBox18.Left - (label5.Left + 10);

            // Index n means a timeout of 1.0 + 0.5·n seconds, from 1.0 s at index 0 to 9.5 s at
            // index 17, e.g. index 4 is 3.0 s.
            comboBox18.Items.Add("Zaman aşımı 1.0 Sn.");
            comboBox18.Items.Add("Zaman aşımı 1.5 Sn.");
            comboBox18.Items.Add("Zaman aşımı 2.0 Sn.");
            comboBox18.Items.Add("Zaman aşımı 2.5 Sn.");
            comboBox18.Items.Add("Zaman aşımı 3.0 Sn.");
            comboBox18.Items.Add("Zaman aşımı 3.5 Sn.");
            comboBox18.Items.Add("Zaman aşımı 4.0 Sn.");
            comboBox18.Items.Add("Zaman aşımı 4.5 Sn.");
            comboBox18.Items.Add("Zaman aşımı 5.0 Sn.");
            comboBox18.Items.Add("Zaman aşımı 5.5 Sn.");
            comboBox18.Items.Add("Zaman aşımı 6.0 Sn.");
            comboBox18.Items.Add("Zaman aşımı 6.5 Sn.");
            comboBox18.Items.Add("Zaman aşımı 7.0 Sn.");
            comboBox18.Items.Add("Zaman aşımı 7.5 Sn.");
            comboBox18.Items.Add("Zaman aşımı 8.0 Sn.");
            comboBox18.Items.Add("Zaman aşımı 8.5 Sn.");
            comboBox18.Items.Add("Zaman aşımı 9.0 Sn.");
            comboBox18.Items.Add("Zaman aşımı 9.5 Sn.");

            // checkBox14 is right-aligned with textBox28, and checkBox12 copies its Left so the
            // two right-hand check boxes form a column.
            checkBox14.Left = textBox28.Right - checkBox14.Width;
            checkBox12.Left = checkBox14.Left;

            label55.Left = dataGridView3.Left;
            label55.Top = button17.Top + 3;
            label55.Width = label7.Width;

            pictureBox3.Left = label44.Left;
            pictureBox3.Top = checkBox13.Top - 12;
            pictureBox4.Left = label54.Right + 10;
            pictureBox4.Top = label54.Top - (pictureBox4.Height / 4);

            // groupBox11 and groupBox19 take groupBox2's rectangle, like groupBox9 and groupBox10
            // did.
            groupBox11.Top = groupBox2.Top;
            groupBox11.Left = groupBox2.Left;
            groupBox11.Width = groupBox2.Width;
            groupBox11.Height = groupBox2.Height;

            groupBox19.Top = groupBox11.Top;
            groupBox19.Left = groupBox11.Left;
            groupBox19.Width = groupBox11.Width;
            groupBox19.Height = groupBox11.Height;

            // Builds a two-column layout of text boxes in groupBox11. Each text box has a caption
            // label 5 pixels above it and a label of label6's size directly below it. The second
            // column starts at label2's Left.
            textBox32.Left = label9.Left;
            textBox32.Top = label9.Top;
            textBox32.Width = label9.Right - 6;

            label78.Left = textBox32.Left;
            label78.Top = textBox32.Bottom;
            label78.Width = label6.Width;
            label78.Height = label6.Height;

            label77.Left = label2.Left;
            label77.Top = label78.Top;
            label77.Width = label78.Width;
            label77.Height = label78.Height;

            textBox33.Left = label77.Left;
            textBox33.Top = textBox32.Top;
            textBox33.Width = textBox32.Width;
            textBox33.Height = textBox32.Height;

            textBox35.Left = textBox32.Left;
            textBox35.Top = label78.Bottom + 10;
            textBox35.Width = textBox32.Width;
            textBox35.Height = textBox32.Height;

            label58.Left = label78.Left;
            label58.Top = textBox35.Bottom;
            label58.Width = label78.Width;
            label58.Height = label78.Height;

            textBox34.Left = textBox33.Left;
            textBox34.Top = textBox35.Top;
            textBox34.Width = textBox32.Width;
            textBox35.Height = textBox32.Height;

            label57.Left = label77.Left;
            label57.Top = label58.Top;
            label57.Width = label78.Width;
            label57.Height = label78.Height;

            textBox36.Left = textBox35.Left;
            textBox36.Top = label58.Bottom + 10;
            textBox36.Width = textBox32.Width;
            textBox36.Height = textBox32.Height;

            label59.Left = label58.Left;
            label59.Top = textBox36.Bottom;
            label59.Width = label78.Width;
            label59.Height = label78.Height;

            textBox37.Left = textBox34.Left;
            textBox37.Top = textBox36.Top;
            textBox37.Width = textBox32.Width;
            textBox37.Height = textBox32.Height;

            label60.Left = label57.Left;
            label60.Top = label59.Top;
            label60.Width = label78.Width;
            label60.Height = label78.Height;

            // Small 30×30 labels are pinned to the bottom-right corner of each display label.
            // Their Left and Top are taken from that label's Right and Bottom, so the display
            // label must be sized first.
            label61.Width = 30;
            label61.Height = 30;
            label61.Left = label78.Right - label61.Width;
            label61.Top = label78.Bottom - label61.Height;

            label62.Width = 30;
            label62.Height = 30;
            label62.Left = label77.Right - label62.Width;
            label62.Top = label77.Bottom - label62.Height;

            label63.Left = textBox32.Left;
            label63.Top = textBox32.Top - 5;
            label63.Width = textBox32.Width;
            label64.Left = textBox33.Left;
            label64.Top = textBox33.Top - 5;
            label64.Width = textBox32.Width;

            label66.Left = textBox35.Left;
            label66.Top = textBox35.Top - 5;
            label66.Width = textBox35.Width;
            label65.Left = textBox34.Left;
            label65.Top = textBox34.Top - 5;
            label65.Width = textBox34.Width;

            label68.Left = textBox36.Left;
            label68.Top = textBox36.Top - 5;
            label68.Width = textBox36.Width;
            label67.Left = textBox37.Left;
            label67.Top = textBox37.Top - 5;
            label67.Width = textBox37.Width;

            label69.Width = 30;
            label69.Height = 30;
            label69.Left = label58.Right - label69.Width;
            label69.Top = label58.Bottom - label69.Height;

            label71.Width = 30;
            label71.Height = 30;
            label71.Left = label57.Right - label71.Width;
            label71.Top = label57.Bottom - label71.Height;

            label70.Width = 30;
            label70.Height = 30;
            label70.Left = label59.Right - label70.Width;
            label70.Top = label59.Bottom - label70.Height;

            label72.Width = 30;
            label72.Height = 30;
            label72.Left = label60.Right - label72.Width;
            label72.Top = label60.Bottom - label72.Height;

            // label73 and label74 form a second block to the right, each 35 pixels narrower than
            // label63. A 26-pixel picture box sits right after each, and text boxes are placed 5
            // pixels below the labels.
            label73.Width = label63.Width - 35;
            label73.Height = label63.Height;
            label73.Left = label64.Right + 8;
            label73.Top = label63.Top;
            textBox38.Left = label73.Left;
            textBox38.Width = label73.Width;
            textBox38.Top = label73.Top + 5;

            pictureBox5.Left = label73.Right;
            pictureBox5.Width = 26;
            pictureBox5.Height = 26;
            pictureBox5.Top = label73.Top;

            label74.Width = label73.Width;
            label74.Height = label73.Height;
            label74.Left = pictureBox5.Right + 8;
            label74.Top = label73.Top;
            textBox39.Left = label74.Left;
            textBox39.Width = textBox38.Width;
            textBox39.Top = label74.Top + 5;

            pictureBox6.Left = label74.Right;
            pictureBox6.Width = pictureBox5.Width;
            pictureBox6.Height = pictureBox5.Height;
            pictureBox6.Top = pictureBox5.Top;

            // button19 is placed 10 pixels above label77's bottom. label75 then sits between
            // label73 and button19, at the free space less one button height, divided by 1.6.
            button19.Left = label73.Left - 2;
            button19.Top = label77.Bottom - (button19.Height + 10);
            button19.Width = label73.Width;
            pictureBox9.Top = button19.Top + 3;

            label75.Width = label73.Width;
            label75.Height = label73.Height;
            label75.Left = label73.Left;
            Gen = button19.Top - label73.Bottom;
            Gen -= button19.Height;
            Gen /= 1.6f;
            label75.Top = label73.Bottom + (int)Gen;
            textBox40.Left = textBox38.Left;
            textBox40.Width = textBox38.Width;
            textBox40.Top = label75.Top + 5;

            pictureBox7.Left = pictureBox5.Left;
            pictureBox7.Width = pictureBox5.Width;
            pictureBox7.Height = pictureBox5.Height;
            pictureBox7.Top = label75.Top;
            pictureBox9.Left = pictureBox7.Left;

            label76.Width = label74.Width;
            label76.Height = label74.Height;
            label76.Left = label74.Left;
            label76.Top = label75.Top;
            textBox41.Left = textBox39.Left;
            textBox41.Width = textBox39.Width;
            textBox41.Top = textBox40.Top;
            textBox41.Height = textBox40.Height;

            pictureBox8.Left = pictureBox6.Left;
            pictureBox8.Width = pictureBox5.Width;
            pictureBox8.Height = pictureBox5.Height;
            pictureBox8.Top = pictureBox7.Top;

            // groupBox12 spans from label73 to pictureBox6's right edge, and vertically from 10
            // pixels above label66 down to label60's bottom.
            groupBox12.Left = label73.Left;
            groupBox12.Width = pictureBox6.Right - label73.Left;
            groupBox12.Top = label66.Top - 10;
            groupBox12.Height = label60.Bottom - groupBox12.Top;

            label80.Left = 10;
            label80.Top = 20;

            label79.Left = 10;
            label79.Width = label73.Width + 15;
            label79.Top = label80.Bottom + 5;

            label82.Width = label79.Width;
            label82.Top = label79.Top;
            // Positions inside groupBox12 are relative to the group. label82 is right-aligned 10
            // pixels inside it, and label81 shares that Left.
            label82.Left = groupBox12.Width - (label82.Width + 10);

            label81.Left = label82.Left;
            label81.Top = label80.Top;

            textBox42.Left = label79.Left;
            textBox42.Top = label79.Top + 5;
            textBox42.Width = label79.Width;

            textBox43.Left = label82.Left;
            textBox43.Top = textBox42.Top;
            // textBox43 gets two parts out of 3.4 of textBox42's width, and the single part
            // divided by 0.7 sizes comboBox19. For example, 340 gives a part of 100, so textBox43
            // is 200 and comboBox19 is about 142. comboBox19's width and Left are reset further
            // down to match label88 and label87.
            Gen = textBox42.Width / 3.4f;
            textBox43.Width = (int)Gen * 2;

            Gen /= 0.7f;
            comboBox19.Width = (int)Gen;
            comboBox19.Left = textBox43.Right;
            comboBox19.Top = textBox43.Top - 5;

            // The first three entries are commands, followed by 256 minute values. A minute value
            // m is at index m + 3, e.g. index 13 is "10 Dk.".
            comboBox19.Items.Add("İndir");
            comboBox19.Items.Add("Sil");
            comboBox19.Items.Add("Format");
            for (int i = 0; i < 256; i++)
            {
                comboBox19.Items.Add(i.ToString() + " Dk.");
            }

            // label86 is anchored 10 pixels above groupBox12's bottom. label85 and label83 stack
            // above it, and textBox45 sits 5 pixels below label86.
            label86.Top = groupBox12.Height - (label86.Height + 10);
            label86.Left = label79.Left;
            label86.Width = label79.Width;

            label85.Left = label80.Left;
            label85.Top = label86.Top - (label85.Height + 5);

            label83.Top = label85.Top;
            label83.Left = label81.Left;

            label84.Left = label82.Left;
            label84.Top = label86.Top;
            label84.Width = label82.Width;

            textBox45.Left = textBox42.Left;
            textBox45.Width = textBox42.Width;
            textBox45.Top = label86.Top + 5;

            // label84 moves onto textBox43's column with half of textBox45's width, and label142
            // takes the other half beside it.
            label84.Left = textBox43.Left;
            label84.Width = textBox45.Width / 2;

            label142.Left = label84.Right;
            label142.Width = label84.Width;
            label142.Top = label84.Top;

            label95.Left = label142.Right - label95.Width;
            label95.Top = label83.Top;

            // The height between label79 and label85, less two heights each of label89 and
            // label90, is divided by 4.6 to get the gap used for the middle rows of groupBox12.
            Gen = label85.Top - label79.Bottom;
            Gen -= label89.Height * 2;
            Gen -= label90.Height * 2;
            Gen /= 4.6f;
            label89.Left = label80.Left;
            label89.Top = label79.Bottom + (int)Gen;

            label90.Left = label79.Left;
            label90.Top = label89.Bottom + 5;
            label90.Width = label79.Width;

            label88.Left = label82.Left;
            label88.Width = label82.Width;
            label88.Top = label90.Top;

            checkBox23.Top = label89.Top;
            checkBox23.Left = label81.Left - 2;

            label93.Left = label80.Left;
            label93.Top = label90.Bottom + (int)Gen;
            label91.Left = checkBox23.Left;
            label91.Top = label93.Top;

            label94.Left = label90.Left;
            label94.Width = label90.Width;
            label94.Top = label93.Bottom + (int)Gen;
            textBox49.Left = textBox42.Left;
            textBox49.Top = label94.Top + 5;
            textBox49.Width = label88.Width;

            label92.Left = label88.Left;
            label92.Width = label88.Width;
            label92.Top = label94.Top;

            textBox48.Left = label88.Left;
            textBox48.Top = textBox49.Top;
            textBox48.Width = label88.Width;

            // dataGridView4 sits 5 pixels below groupBox12 and spans from label78's column to
            // groupBox12's right edge. Its height is the rest of groupBox11 below label59, less 65
            // pixels.
            dataGridView4.Top = groupBox12.Bottom + 5;
            dataGridView4.Left = label78.Left;
            dataGridView4.Width = groupBox12.Right - label59.Left;
            Gen = groupBox11.Bottom - label59.Bottom;
            Gen -= 65;
            dataGridView4.Height = (int)Gen;
            dataGridView4.ColumnHeadersDefaultCellStyle.BackColor = Color.LightSteelBlue;
            dataGridView4.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            dataGridView4.ColumnHeadersDefaultCellStyle.Font = new Font("Verdana", 10);
            dataGridView4.DefaultCellStyle.Font = new Font("Verdana", 10, FontStyle.Bold);
            dataGridView4.EnableHeadersVisualStyles = false;
            dataGridView4.ColumnHeadersHeight = 40;

            // dataGridView4.Width / 100 is an integer division, so the remainder is dropped before
            // the percentage is applied. A 1050-pixel grid gives 10 × 12.8 = 128 per column, not
            // 134.4. The shares are six columns at 12.8%, one at 6% and one at 17.4% plus 3
            // pixels, a nominal total of 100.2%.
            Gen = dataGridView4.Width / 100 * 12.8f;
            dataGridView4.Columns[0].Width = (int)Gen;
            dataGridView4.Columns[1].Width = (int)Gen;
            dataGridView4.Columns[2].Width = (int)Gen;
            dataGridView4.Columns[3].Width = (int)Gen;
            dataGridView4.Columns[4].Width = (int)Gen;
            dataGridView4.Columns[5].Width = (int)Gen;
            Gen = dataGridView4.Width / 100 * 6f;
            dataGridView4.Columns[6].Width = (int)Gen;
            Gen = dataGridView4.Width / 100 * 17.4f;
            dataGridView4.Columns[7].Width = (int)Gen + 3;

            // label56 goes 10 pixels left of label1, on the same row.
            label56.Left = label1.Left - (label56.Width + 10);
            label56.Top = label1.Top;

            dateTimePicker3.Left = label90.Left;
            dateTimePicker3.Top = label90.Top;

            dateTimePicker4.Left = dateTimePicker3.Right;
            dateTimePicker4.Top = dateTimePicker3.Top;

            // textBox33 gets two parts out of 3.6 of label64's width, and textBox47 gets 1.6 parts
            // right beside it. With label64 at 360 this gives 200 and 160. textBox34/textBox50 and
            // textBox37/textBox51 copy this split.
            Gen = label64.Width / 3.6f;
            textBox33.Width = (int)Gen * 2;
            Gen *= 1.6f;
            textBox47.Top = textBox33.Top;
            textBox47.Left = textBox33.Right;
            textBox47.Width = (int)Gen;
            textBox34.Width = textBox33.Width;
            textBox50.Width = textBox47.Width;
            textBox50.Left = textBox47.Left;
            textBox50.Top = textBox34.Top;
            textBox37.Width = textBox34.Width;
            textBox51.Width = textBox50.Width;
            textBox51.Left = textBox50.Left;
            textBox51.Top = textBox37.Top;

            // button20 takes button8's place in the button row.
            button20.Top = button9.Top;
            button20.Left = button8.Left;

            // dataGridView5 sits 7 pixels under dataGridView2 with the same Left and width.
            dataGridView5.Left = dataGridView2.Left;
            dataGridView5.Top = dataGridView2.Bottom + 7;
            dataGridView5.Width = dataGridView2.Width;

            dataGridView5.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
            dataGridView5.ColumnHeadersDefaultCellStyle.ForeColor = Color.DimGray;
            dataGridView5.EnableHeadersVisualStyles = false;
            dataGridView5.ColumnHeadersHeight = 50;

            // The first four columns are replaced by combo columns that all offer the same five
            // actions, from none to mail and SMS. Removing and inserting at the same index keeps
            // the column numbers used below.
            dataGridView5.Columns.RemoveAt(0);
            DataGridViewComboBoxColumn dgv27 = new DataGridViewComboBoxColumn();
            dgv27.Items.Add("İşlem Yok");
            dgv27.Items.Add("Veritabanına Kaydet");
            dgv27.Items.Add("E-Posta Gönder");
            dgv27.Items.Add("Sms Gönder");
            dgv27.Items.Add("E-Posta ve Sms Gönder");
            dgv27.HeaderText = "Genel\r\nAlarmlar";
            dataGridView5.Columns.Insert(0, dgv27);

            dataGridView5.Columns.RemoveAt(1);
            DataGridViewComboBoxColumn dgv28 = new DataGridViewComboBoxColumn();
            dgv28.Items.Add("İşlem Yok");
            dgv28.Items.Add("Veritabanına Kaydet");
            dgv28.Items.Add("E-Posta Gönder");
            dgv28.Items.Add("Sms Gönder");
            dgv28.Items.Add("E-Posta ve Sms Gönder");
            dgv28.HeaderText = "Bölge\r\nHareketleri";
            dataGridView5.Columns.Insert(1, dgv28);

            dataGridView5.Columns.RemoveAt(2);
            DataGridViewComboBoxColumn dgv29 = new DataGridViewComboBoxColumn();
            dgv29.Items.Add("İşlem Yok");
            dgv29.Items.Add("Veritabanına Kaydet");
            dgv29.Items.Add("E-Posta Gönder");
            dgv29.Items.Add("Sms Gönder");
            dgv29.Items.Add("E-Posta ve Sms Gönder");
            dgv29.HeaderText = "Elektrik Olayları";
            dataGridView5.Columns.Insert(2, dgv29);

            dataGridView5.Columns.RemoveAt(3);
            DataGridViewComboBoxColumn dgv210 = new DataGridViewComboBoxColumn();
            dgv210.Items.Add("İşlem Yok");
            dgv210.Items.Add("Veritabanına Kaydet");
            dgv210.Items.Add("E-Posta Gönder");
            dgv210.Items.Add("Sms Gönder");
            dgv210.Items.Add("E-Posta ve Sms Gönder");
            dgv210.HeaderText = "Alarm\r\nKur / İptal";
            dataGridView5.Columns.Insert(3, dgv210);

            // The widths are based on a 7.6th of the grid plus fixed offsets. The "+65" and "-100"
            // offsets assume a wide grid: below about 760 pixels the columns with -100 would get
            // zero or negative widths, which DataGridView does not accept.
            Gen = dataGridView5.Width / 7.6f;
            dataGridView5.Columns[0].Width = (int)Gen + 65;
            dataGridView5.Columns[1].Width = (int)Gen + 65;
            dataGridView5.Columns[3].Width = (int)Gen + 65;
            dataGridView5.Columns[4].Width = (int)Gen - 100;
            dataGridView5.Columns[5].Width = (int)Gen - 100;

            dataGridView5.Columns[6].Width = (int)Gen - 85;
            dataGridView5.Columns[10].Width = (int)Gen - 50;
            dataGridView5.Columns[11].Width = (int)Gen - 50;
            dataGridView5.Columns[12].Width = (int)Gen - 60;
            // Column 2 is built like the others but hidden, so it keeps its index and value
            // without being shown.
            dataGridView5.Columns[2].Visible = false;

            // Adds the single row this grid shows and fills its last three cells with button
            // captions. The height 82 fits the 50-pixel header and the 30-pixel row plus 2 pixels.
            dataGridView5.Rows.Add();
            dataGridView5.Rows[dataGridView5.Rows.Count - 1].Cells[10].Value = "Yedekle";
            dataGridView5.Rows[dataGridView5.Rows.Count - 1].Cells[11].Value = "Geri Yükle";
            dataGridView5.Rows[dataGridView5.Rows.Count - 1].Cells[12].Value = "Kaldır";

            DataGridViewRow rw = dataGridView5.Rows[0];
            rw.Height = 30;
            dataGridView5.Height = 82;

            // groupBox13 is almost half of dataGridView5's width. Gen is then reused for the
            // height: the rest of groupBox11 below groupBox13, divided by 1.3.
            Gen = dataGridView5.Width / 2.02f;

            groupBox13.Left = dataGridView5.Left + 2;
            groupBox13.Top = dataGridView5.Bottom + 2;
            groupBox13.Width = (int)Gen;
            Gen = groupBox11.Bottom - groupBox13.Top;
            Gen /= 1.3f;
            groupBox13.Height = (int)Gen;


            groupBox14.Left = groupBox13.Right + 10;
            groupBox14.Top = groupBox13.Top;
            // This width is the height value held in Gen. It is replaced with groupBox13's width a
            // few steps further down.
            groupBox14.Width = (int)Gen;
            groupBox14.Height = groupBox13.Height;

            groupBox15.Top = groupBox13.Bottom + 2;
            groupBox15.Width = groupBox13.Width;
            groupBox15.Left = groupBox13.Left;

            // Five label rows in groupBox13: the height less five label heights, divided into six
            // equal gaps, with the first row 5 pixels lower.
            Gen = groupBox13.Height;
            Gen -= label100.Height * 5;
            Gen /= 6;
            label96.Top = (int)Gen + 5;
            label97.Top = label96.Bottom + (int)Gen;
            label98.Top = label97.Bottom + (int)Gen;
            label99.Top = label98.Bottom + (int)Gen;
            label100.Top = label99.Bottom + (int)Gen;

            textBox53.Top = label96.Top - 3;
            textBox54.Top = label97.Top - 3;
            checkBox16.Top = label98.Top;
            textBox55.Top = checkBox16.Top - 3;
            textBox56.Top = label99.Top - 3;
            textBox57.Top = label100.Top - 3;

            // The text boxes stretch from textBox53's Left to 30 pixels inside groupBox13's right
            // edge.
            Gen = groupBox13.Right - textBox53.Left - 30;
            textBox53.Width = (int)Gen;
            textBox54.Width = textBox53.Width;
            textBox56.Width = textBox53.Width;

            // textBox57 takes two thirds and button24 one third less 5. Both are resized again
            // from comboBox20 and textBox61 a little further down.
            Gen = textBox53.Width / 3;
            textBox57.Width = (int)Gen * 2;
            button24.Left = textBox57.Right + 8;
            button24.Top = textBox57.Top - 2;
            button24.Width = (int)Gen - 5;
            button24.Height = 30;

            textBox55.Width = textBox53.Width / 2;
            textBox55.Left = textBox54.Right - textBox55.Width;

            // comboBox20 gets two parts out of 3.5 of textBox53's width, and textBox61 about 42%
            // (1 / 2.4) beside it. The boxes in groupBox14 copy this split.
            Gen = textBox53.Width / 3.5f;
            comboBox20.Width = (int)Gen * 2;
            textBox61.Left = comboBox20.Right + 8;
            textBox61.Top = comboBox20.Top;
            Gen = textBox53.Width / 2.4f;
            textBox61.Width = (int)Gen;

            // groupBox14 gets groupBox13's width here, replacing the height-based value set above.
            // groupBox16 copies it and groupBox15's Top and height.
            groupBox14.Width = groupBox13.Width;
            groupBox16.Left = groupBox14.Left;
            groupBox16.Top = groupBox15.Top;
            groupBox16.Width = groupBox14.Width;
            groupBox16.Height = groupBox15.Height;

            comboBox21.Width = comboBox20.Width;
            textBox62.Left = textBox61.Left;
            textBox62.Top = textBox61.Top;
            textBox62.Width = textBox61.Width;

            label103.Top = label96.Top;
            label104.Top = label97.Top;
            label105.Top = label98.Top;
            label106.Top = label99.Top;
            label107.Top = label100.Top;

            // button23 and textBox78 share the same 30-pixel height and the same rectangle.
            // textBox78's Left and width are changed again near the end of the method.
            button23.Height = 30;
            textBox78.Height = 30;

            textBox58.Top = textBox53.Top;
            textBox59.Top = textBox54.Top;
            textBox60.Top = textBox55.Top;
            button23.Top = textBox56.Top - 2;
            textBox78.Top = textBox57.Top - 2;

            textBox58.Width = textBox53.Width;
            textBox59.Width = textBox54.Width;
            textBox60.Width = textBox54.Width;
            button23.Width = textBox56.Width + 5;
            textBox78.Width = textBox56.Width + 5;

            button23.Left = textBox60.Left - 2;
            textBox78.Left = textBox60.Left - 2;

            textBox55.Width = textBox61.Width;
            textBox55.Left = textBox61.Left;

            textBox57.Width = comboBox20.Width;
            button24.Width = textBox61.Width;
            button24.Left = textBox61.Left;

            // Event filter categories, with index 0 meaning all events. As with comboBox17,
            // setting SelectedIndex here can raise a change handler during load.
            comboBox22.Items.Add("Tüm Olaylar");
            comboBox22.Items.Add("Bölge Hareketleri");
            comboBox22.Items.Add("Elektrik Hareketleri");
            comboBox22.Items.Add("Isı Nem Olayları");
            comboBox22.Items.Add("Isı Nem Alarmı");
            comboBox22.Items.Add("Isı Nem Alarm Düzelmesi");
            comboBox22.Items.Add("Alarm Kurma / İptal");
            comboBox22.Items.Add("Periyodik Ölçümler");
            comboBox22.Items.Add("Cihaz Hafizası");
            comboBox22.Items.Add("Alarm Giden Mail");
            comboBox22.Items.Add("Alarm Giden Sms");
            comboBox22.SelectedIndex = 0;

            comboBox24.Items.Add("Isı");
            comboBox24.Items.Add("Nem");
            comboBox24.SelectedIndex = 0;

            pictureBox11.Left = label1.Right - pictureBox11.Width;

            // Each label in this block copies the full rectangle of an earlier label, so the two
            // lie exactly on top of each other.
            label114.Left = label9.Left;
            label114.Top = label9.Top;
            label114.Width = label9.Width;
            label114.Height = label9.Height;

            label116.Left = label6.Left;
            label116.Top = label6.Top;
            label116.Width = label6.Width;
            label116.Height = label6.Height;

            label112.Left = label15.Left;
            label112.Top = label15.Top;
            label112.Width = label15.Width;
            label112.Height = label15.Height;

            label113.Left = label10.Left;
            label113.Top = label10.Top;
            label113.Width = label10.Width;
            label113.Height = label10.Height;

            label115.Left = label2.Left;
            label115.Top = label2.Top;
            label115.Width = label2.Width;
            label115.Height = label2.Height;

            label111.Left = label16.Left;
            label111.Top = label16.Top;
            label111.Width = label16.Width;
            label111.Height = label16.Height;

            // groupBox20 to groupBox24 and textBox64 to textBox69 copy the rectangles of the
            // controls laid out earlier, forming a second set of panels in the same places.
            groupBox20.Left = groupBox1.Left;
            groupBox20.Top = groupBox1.Top;
            groupBox20.Width = groupBox1.Width;
            groupBox20.Height = groupBox1.Height;

            textBox67.Left = textBox1.Left;
            textBox67.Top = textBox1.Top;
            textBox67.Width = textBox1.Width;
            textBox67.Height = textBox1.Height;

            textBox66.Left = textBox2.Left;
            textBox66.Top = textBox2.Top;
            textBox66.Width = textBox2.Width;
            textBox66.Height = textBox2.Height;

            textBox65.Left = textBox4.Left;
            textBox65.Top = textBox4.Top;
            textBox65.Width = textBox4.Width;
            textBox65.Height = textBox4.Height;

            textBox64.Left = textBox3.Left;
            textBox64.Top = textBox3.Top;
            textBox64.Width = textBox3.Width;
            textBox64.Height = textBox3.Height;

            textBox68.Left = comboBox2.Left;
            textBox68.Top = comboBox2.Top;
            textBox68.Width = comboBox2.Width;
            textBox68.Height = comboBox2.Height;

            textBox68.Left = comboBox2.Left;
            textBox68.Top = comboBox2.Top;
            textBox68.Width = comboBox2.Width;
            textBox68.Height = comboBox2.Height;

            textBox69.Left = comboBox3.Left;
            textBox69.Top = comboBox3.Top;
            textBox69.Width = comboBox2.Width;
            textBox69.Height = comboBox3.Height;

            groupBox21.Left = groupBox4.Left;
            groupBox21.Top = groupBox4.Top;
            groupBox21.Width = groupBox4.Width;
            groupBox21.Height = groupBox4.Height;

            groupBox22.Left = groupBox3.Left;
            groupBox22.Top = groupBox3.Top;
            groupBox22.Width = groupBox3.Width;
            groupBox22.Height = groupBox3.Height;

            groupBox23.Left = groupBox6.Left;
            groupBox23.Top = groupBox6.Top;
            groupBox23.Width = groupBox6.Width;
            groupBox23.Height = groupBox6.Height;

            groupBox24.Left = groupBox5.Left;
            groupBox24.Top = groupBox5.Top;
            groupBox24.Width = groupBox5.Width;
            groupBox24.Height = groupBox5.Height;

            groupBox25.Top = groupBox21.Top;
            groupBox25.Left = groupBox20.Left;
            groupBox25.Width = groupBox20.Width;
            groupBox25.Height = groupBox24.Bottom - groupBox22.Top;

            // The gap in groupBox21 is the space below label121, less two label heights, halved.
            // textBox70 and textBox71 fill the box less 22 pixels.
            Gen = groupBox21.Height - label121.Bottom;
            Gen -= label121.Height * 2;
            Gen /= 2;

            textBox70.Left = label121.Left + 2;
            textBox70.Top = label121.Bottom + (int)Gen;
            textBox70.Width = groupBox21.Width - 22;

            textBox71.Left = textBox70.Left;
            textBox71.Top = label122.Bottom + (int)Gen;
            textBox71.Width = textBox70.Width;

            label126.Width = textBox70.Width;
            label126.Top = textBox70.Top;
            label126.Left = label123.Left + 2;

            label127.Width = label126.Width;
            label127.Left = label126.Left;
            label127.Top = textBox71.Top;

            // The four label/text box pairs in groupBox25 take its width less 16, and button31
            // takes half of that.
            Gen = groupBox25.Width;
            Gen -= 16;
            label128.Width = (int)Gen;
            textBox72.Width = (int)Gen;
            label129.Width = (int)Gen;
            textBox73.Width = (int)Gen;
            label130.Width = (int)Gen;
            textBox74.Width = (int)Gen;
            label131.Width = (int)Gen;
            textBox75.Width = (int)Gen;
            button31.Width = (int)Gen / 2;

            label128.Left = 8;
            textBox72.Left = 8;
            label128.Top = label125.Bottom + 20;
            textBox72.Top = label128.Top + 5;

            // Four rows and a button share the height below label128. The remaining space less
            // four label heights is split into five gaps, and each text box sits 5 pixels below
            // its label.
            Gen = groupBox25.Height - label128.Bottom;
            Gen -= label128.Height * 4;
            Gen /= 5;

            label129.Left = label128.Left;
            textBox73.Left = textBox72.Left;
            label129.Top = label128.Bottom + (int)Gen;
            textBox73.Top = label129.Top + 5;

            label130.Left = label128.Left;
            textBox74.Left = textBox73.Left;
            label130.Top = label129.Bottom + (int)Gen;
            textBox74.Top = label130.Top + 5;

            label131.Left = label128.Left;
            textBox75.Left = textBox74.Left;
            label131.Top = label130.Bottom + (int)Gen;
            textBox75.Top = label131.Top + 5;

            button31.Left = label128.Left;
            button31.Top = label131.Bottom + (int)Gen;

            pictureBox18.Top = label125.Top - 5;

            label133.Height = 28;
            label133.Left = label76.Left;
            label133.Width = label76.Width + pictureBox9.Width;
            label133.Top = button19.Top + 2;
            label133.Height = label76.Height;

            label134.Height = 28;
            label134.Left = button31.Right + 8;
            label134.Top = button31.Top + 2;
            label134.Width = button31.Width - 10;

            // Each picture box takes pictureBox5's 26-pixel size. The label beside it is shortened
            // by the same amount, so the label and picture together keep the original width.
            pictureBox13.Width = pictureBox5.Width;
            pictureBox13.Height = pictureBox5.Height;
            label128.Width -= pictureBox13.Width;
            pictureBox13.Left = label128.Right;
            pictureBox13.Top = label128.Top;

            pictureBox14.Width = pictureBox5.Width;
            pictureBox14.Height = pictureBox5.Height;
            label129.Width -= pictureBox14.Width;
            pictureBox14.Left = label129.Right;
            pictureBox14.Top = label129.Top;

            pictureBox15.Width = pictureBox5.Width;
            pictureBox15.Height = pictureBox5.Height;
            label130.Width -= pictureBox15.Width;
            pictureBox15.Left = label130.Right;
            pictureBox15.Top = label130.Top;

            pictureBox16.Width = pictureBox5.Width;
            pictureBox16.Height = pictureBox5.Height;
            label131.Width -= pictureBox16.Width;
            pictureBox16.Left = label131.Right;
            pictureBox16.Top = label131.Top;

            pictureBox17.Width = pictureBox5.Width;
            pictureBox17.Height = pictureBox5.Height;
            button31.Width -= pictureBox17.Width;
            pictureBox17.Left = button31.Right;
            pictureBox17.Top = label134.Top + 1;

            // Rebuilds the vertical layout of groupBox24. label127 is fixed 10 pixels under
            // label124, label123 comes one and a third gaps lower, and label126 is placed 10
            // pixels under label123. The text boxes then follow the labels.
            Gen = groupBox24.Height - label124.Bottom;
            Gen -= label127.Height * 2;
            Gen /= 4;

            label127.Top = label124.Bottom + 10;
            label126.Top = label127.Bottom + (int)Gen;
            label123.Top = label127.Bottom + (int)Gen + (int)Gen / 3;
            label126.Top = label123.Bottom + 10;
            textBox76.Top = textBox71.Top;
            textBox76.Left = textBox71.Left;
            textBox76.Width = textBox71.Width;
            label136.Top = label123.Top;
            label136.Left = label135.Left;
            textBox77.Top = label126.Top;
            textBox77.Left = textBox76.Left;
            textBox76.Top = label127.Top;
            textBox77.Width = textBox76.Width;

            textBox71.Top = textBox76.Top;
            checkBox21.Left = label122.Left;
            checkBox21.Top = label136.Top;
            label137.Top = label126.Top;
            label137.Width = label126.Width;
            label137.Left = label126.Left;
            textBox70.Top = textBox71.Top;
            checkBox22.Left = checkBox21.Left;
            checkBox22.Top = checkBox21.Top;
            label138.Left = label137.Left;
            label138.Top = label137.Top;
            label138.Width = label137.Width;

            checkBox24.Top = checkBox23.Top;
            // Halving label88 and taking 2 pixels off makes room for label87 beside it. label92,
            // textBox48, label86, textBox45, label84, label82 and comboBox19 then take this
            // narrower width.
            label88.Width /= 2;
            label88.Width -= 2;
            checkBox24.Left = label88.Right + 15;
            label87.Left = label88.Right + 4;
            label87.Top = label88.Top;
            label87.Width = label88.Width;
            label92.Width = label88.Width;
            textBox48.Width = label92.Width;
            label139.Left = label87.Left;
            label139.Width = label87.Width;
            label139.Top = label92.Top;

            label140.Left = label95.Left;
            label140.Top = label91.Top;

            pictureBox18.Left = pictureBox14.Left;

            // label133 is shortened by pictureBox19's width so the picture fits at its right end,
            // on the row of pictureBox9.
            label133.Width -= pictureBox19.Width;
            pictureBox19.Top = pictureBox9.Top - 1;
            pictureBox19.Left = label133.Right;

            checkBox25.Top = label89.Top;
            checkBox25.Left = label89.Right + 5;

            label86.Width = label88.Width;
            textBox45.Width = label86.Width;
            label84.Width = label88.Width;

            label132.Left = checkBox25.Left + 10;
            label132.Top = label83.Top;

            label141.Width = label88.Width;
            label141.Left = textBox49.Right - label141.Width;
            label141.Top = label86.Top;

            label84.Top = label141.Top;
            label82.Width = label88.Width;
            comboBox19.Width = label88.Width;
            comboBox19.Left = label87.Left;

            label143.Top = label81.Top;
            label143.Left = label140.Left;

            // label64, label65 and label67 are set to the text box widths below them, and label144
            // to label146 sit right after them as captions for the second column.
            label64.Width = textBox33.Width;
            label144.Width = textBox47.Width;
            label144.Left = label64.Right;
            label144.Top = label64.Top;

            label65.Width = label64.Width;
            label145.Width = textBox50.Width;
            label145.Left = label65.Right;
            label145.Top = label65.Top;

            label67.Width = label64.Width;
            label146.Width = textBox51.Width;
            label146.Left = label67.Right;
            label146.Top = label67.Top;

            // Clears the designer text of these sixteen labels, so they show nothing until other
            // code fills them.
            label148A.Text = "";
            label153A.Text = "";
            label148B.Text = "";
            label153B.Text = "";
            label148C.Text = "";
            label153C.Text = "";
            label148D.Text = "";
            label153D.Text = "";
            label148E.Text = "";
            label153E.Text = "";
            label148F.Text = "";
            label153F.Text = "";
            label148G.Text = "";
            label153G.Text = "";
            label148H.Text = "";
            label153H.Text = "";

            // dataGridView2 gets its final width from button2's Left to comboBox18's right edge,
            // and the column widths are computed again. With a width of 1300: columns 0 and 1 ≈
            // 383, column 2 = 1300 / 13 = 100 (an integer division), column 3 ≈ 232 and column 5 =
            // 200.
            Gen = comboBox18.Right - button2.Left;
            dataGridView2.Width = (int)Gen;
            Gen = dataGridView2.Width / 3.3905f;
            dataGridView2.Columns[0].Width = (int)Gen;
            dataGridView2.Columns[1].Width = (int)Gen;
            dataGridView2.Columns[2].Width = dataGridView2.Width / 13;
            Gen = dataGridView2.Width / 5.5900f;
            dataGridView2.Columns[3].Width = (int)Gen;
            Gen = dataGridView2.Width / 6.5f;
            dataGridView2.Columns[5].Width = (int)Gen;

            // groupBox26 sits in comboBox1's column beside dataGridView2 and is 8 pixels taller
            // than the grid.
            groupBox26.Left = comboBox1.Left;
            groupBox26.Top = dataGridView2.Top - 8;
            groupBox26.Height = dataGridView2.Height + 8;
            groupBox26.Width = comboBox1.Width - 3;

            // The group height less button32's height and a fixed 106 pixels is split into nine
            // parts. textBox52 starts four parts down, and each following row is one part lower.
            Gen = groupBox26.Height - button32.Height;
            Gen -= 106;
            Gen /= 9;
            textBox52.Top = (int)Gen * 4;
            button32.Top = textBox52.Bottom + (int)Gen;
            textBox44.Top = button32.Bottom + (int)Gen;
            textBox46.Top = textBox44.Bottom + (int)Gen;
            label154.Top = textBox46.Bottom + (int)Gen;

            label148.Top = textBox52.Top + 5;
            label149.Top = button32.Top + 5;
            label152.Top = textBox44.Top + 4;
            label151.Top = textBox46.Top + 3;
            label153.Top = label154.Top + 3;

            // The controls in groupBox26 stretch from 15 pixels past label149 to the group's right
            // edge.
            Gen = groupBox26.Width - (label149.Right + 15);
            textBox52.Width = (int)Gen;
            button32.Width = (int)Gen;
            textBox44.Width = (int)Gen;
            textBox46.Width = (int)Gen;
            label154.Width = (int)Gen;
            // MailConfirmWith keeps textBox53's final width for use outside this method.
            MailConfirmWith = textBox53.Width;

            // label147 covers dataGridView7 exactly, and webBrowser1 sits inside it with a
            // 10-pixel margin.
            label147.Width = dataGridView7.Width;
            label147.Left = dataGridView7.Left;
            label147.Height = dataGridView7.Height;
            label147.Top = dataGridView7.Top;

            webBrowser1.Width = label147.Width - 20;
            webBrowser1.Left = label147.Left + 10;
            webBrowser1.Height = label147.Height - 20;
            webBrowser1.Top = label147.Top + 10;

            textBox78.Left = textBox60.Left;
            textBox78.Width = textBox60.Width;

            label150.Width = 30;
            label150.Height = 30;
            label155.Width = 30;
            label155.Height = 30;
            label157.Width = 30;
            label157.Height = 30;
            label156.Width = 30;
            label156.Height = 30;

            // The small corner labels are pinned to the bottom-right of label6, label2, label116
            // and label115.
            label150.Top = label6.Bottom - label150.Height;
            label150.Left = label6.Right - label150.Width;
            label155.Top = label2.Bottom - label155.Height;
            label155.Left = label2.Right - label155.Width;

            textBox79.Width = label9.Width;
            textBox79.Left = label9.Left;

            label157.Top = label116.Bottom - label157.Height;
            label157.Left = label116.Right - label157.Width;
            label156.Top = label115.Bottom - label156.Height;
            label156.Left = label115.Right - label156.Width;

            textBox80.Width = label114.Width;
            textBox80.Left = label114.Left;

            comboBox26.Top = comboBox22.Top;
            comboBox26.Width = dateTimePicker5.Width;
            comboBox26.Left = dateTimePicker5.Left;

            // Final heights: dataGridView7 ends 3 pixels above dataGridView1's bottom, and
            // dataGridView6 matches it. label147 and webBrowser1 are resized below because they
            // copied the older height.
            dataGridView7.Height = dataGridView1.Bottom - (dataGridView7.Top + 3);
            dataGridView6.Height = dataGridView7.Height;

            groupBox17.Left = dataGridView6.Left;
            // groupBox17 is rebuilt to leave 200 pixels before groupBox18 for groupBox27. What
            // remains after checkBox17 and 32 pixels is split in two for the combo boxes and date
            // pickers.
            groupBox17.Width = groupBox18.Left - (groupBox17.Left + 6 + 200);
            Gen = groupBox17.Width - (checkBox17.Width + 32);
            Gen /= 2;
            comboBox22.Width = (int)Gen;
            comboBox26.Width = (int)Gen;
            comboBox26.Left = comboBox22.Right + 8;
            dateTimePicker6.Width = comboBox22.Width;
            dateTimePicker8.Width = dateTimePicker6.Width;

            dateTimePicker5.Left = dateTimePicker6.Right + 8;
            dateTimePicker7.Left = dateTimePicker8.Right + 8;
            textBox63.Width = comboBox24.Right - 5;

            // The second filter column starts just past the check boxes, and each date picker
            // stretches to comboBox26's right edge. These values replace the filter layout
            // computed earlier.
            checkBox19.Left = comboBox26.Left + 2;
            checkBox20.Left = comboBox26.Left + 2;
            dateTimePicker5.Left = checkBox19.Right + 8;
            dateTimePicker7.Left = checkBox20.Right + 8;
            checkBox19.Top = checkBox17.Top;
            checkBox20.Top = checkBox18.Top;
            dateTimePicker5.Width = comboBox26.Right - dateTimePicker5.Left;
            dateTimePicker7.Width = dateTimePicker5.Width;

            // Resyncs the overlay and browser with dataGridView7's new height, which changed after
            // they were first sized.
            label147.Height = dataGridView7.Height;
            label147.Top = dataGridView7.Top;
            webBrowser1.Height = label147.Height - 20;

            pictureBox22.Top = pictureBox1.Top;
            pictureBox23.Top = pictureBox22.Top;

            pictureBox22.Left = label3.Right;
            pictureBox23.Left = pictureBox22.Right + 2;
            pictureBox24.Top = pictureBox23.Top;
            pictureBox24.Left = pictureBox23.Right + 5;

            // groupBox27 fills the 200-pixel space left between groupBox17 and groupBox18. Its
            // date pickers line up with the rows of dateTimePicker6 and dateTimePicker8.
            groupBox27.Top = groupBox17.Top;
            groupBox27.Left = groupBox17.Right + 8;
            groupBox27.Width = groupBox18.Left - (groupBox17.Right + 16);
            dateTimePicker9.Top = dateTimePicker6.Top;
            dateTimePicker10.Top = dateTimePicker8.Top;
            label109.Top = label108.Top;
            checkBox26.Top = label109.Top + 2;
            checkBox26.Left = dateTimePicker9.Left;
            dateTimePicker9.Width = groupBox27.Width - 20;
            dateTimePicker10.Width = dateTimePicker9.Width;


            // button22 and progressBar1 take comboBox25's place, so the three controls share one
            // rectangle.
            button22.Width = comboBox25.Width;
            button22.Top = comboBox25.Top - 3;
            button22.Left = comboBox25.Left;
            progressBar1.Width = comboBox25.Width;
            progressBar1.Top = comboBox25.Top;
            progressBar1.Left = comboBox25.Left;

            String FilePathX64 = @"C:\Program Files (x86)\Microsoft SQL Server\MSSQL.1\MSSQL\Data";

            // label154 shows "64 Bit" if this exact folder exists and "32 Bit" otherwise. Nothing
            // else is checked.
            if (System.IO.Directory.Exists(FilePathX64))
            {
                label154.Text = "64 Bit";
            }
            else
            {
                label154.Text = "32 Bit";
            }

            // Lists every printer installed on the machine by name. If there are none, the combo
            // box stays empty.
            foreach (String printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                comboBox23.Items.Add(printerName);

            }

            try
            {
                // RegistryKey.OpenSubKey returns null for a missing key, and calling ToString on
                // null throws. A missing database server key therefore ends in the outer catch,
                // which shows an error and closes the form.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey regSQLServer = regKey.OpenSubKey("Software\\Microsoft");

                string da = regSQLServer.OpenSubKey("Microsoft SQL Server").ToString();

                if (da == "")
                {
                    da = regSQLServer.OpenSubKey("MSSQL.1").ToString();
                }

                // Opens the server key again and looks for a "SQLEXPRESS" subkey. If it exists,
                // the instance is the named one on the local machine. If it does not, ToString on
                // null throws and the inner catch picks the default local instance ".".
                regSQLServer = regKey.OpenSubKey("Software\\Microsoft\\Microsoft SQL Server");
                try
                {
                    da = regSQLServer.OpenSubKey("SQLEXPRESS").ToString();
                    AnaFormVeritabaniAdi = ".\\SQLEXPRESS";
                }
                catch
                {
                    AnaFormVeritabaniAdi = ".";
                }
            }
            catch
            {
                MessageBox.Show("Sql Server 2005 Çalıştırılamadı !!!\r\nLütfen Programı Yönetici Olarak Çalıştırın.", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            try
            {
                bool DevamMiKoyulsun = false;
                try
                {
                    // The connection string lives in ConnectionString.txt next to the executable.
                    // If the file is missing, a string is built from the instance name chosen
                    // above and written out. GetBytes does not add a byte-order mark, so the file
                    // holds plain UTF-8 text.
                    string fileName = Application.StartupPath + "\\ConnectionString.txt";

                    if (!File.Exists(fileName))
                    {
                        using (FileStream fs = File.Create(fileName))
                        {
                            ConnectionStr = @"Server=" + AnaFormVeritabaniAdi + ";Database=EGSTEMPHUM;Integrated Security=SSPI;user=sa;connection timeout=15;Asynchronous Processing=True";
                            byte[] data = new UTF8Encoding(true).GetBytes(ConnectionStr);
                            fs.Write(data, 0, data.Length);
                        }
                    }
                    else
                    {
                        // Only the first line of an existing file is read. Any later lines are
                        // ignored, and an empty file gives a null ConnectionStr.
                        StreamReader sr = new StreamReader(fileName);
                        ConnectionStr = sr.ReadLine();
                        sr.Close();
                    }

                    // A probe query against TempHumDevice. Fill opens and closes the connection
                    // itself, so success alone proves that the server, database and table are all
                    // reachable, and only then is DevamMiKoyulsun set.
                    string ara = "Select DevicePort From TempHumDevice";
                    SqlConnection conn = new SqlConnection(ConnectionStr);
                    SqlCommand cmd = new SqlCommand(ara, conn);
                    SqlDataAdapter da = new SqlDataAdapter();
                    da.SelectCommand = cmd;
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    DevamMiKoyulsun = true;
                }
                catch (Exception x)
                {
                    string Hata = x.Message;
                    // Looks for the localized text of an unsupported connection-string keyword
                    // error. Such an error is shown and the form closes. Any other failure falls
                    // through to the offer to create a new database. The match works only when the
                    // runtime reports its messages in Turkish.
                    int AranacakDeger = Hata.IndexOf("Anahtar sözcük desteklenmiyor:");

                    if (AranacakDeger != -1)
                    {
                        MessageBox.Show(Hata, "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                        return;
                    }
                }

                if (DevamMiKoyulsun == false)
                {
                    if (MessageBox.Show("VERİTABANINA ULAŞILAMADI !!!\r\nProgram Boş ve Yeni Bir Veritabanı Oluşturmaya Çalışacak ?", "Isı Nem Takip Sistemi", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        // Removes the database name so the connection goes to the server's default
                        // database, where CREATE DATABASE can run. The removal works only if the
                        // file contains "Database=EGSTEMPHUM;" written exactly that way.
                        string VeritabaniOlustur = ConnectionStr.Replace("Database=EGSTEMPHUM;", "").Trim();
                        using (SqlConnection myConn = new SqlConnection(VeritabaniOlustur))
                        {
                            myConn.Open();
                            SqlCommand myCommand = myConn.CreateCommand();
                            string OlustrulacakDB = "CREATE DATABASE EGSTEMPHUM";
                            myCommand.CommandText = OlustrulacakDB;
                            myCommand.ExecuteNonQuery();
                            myConn.Close();
                        }

                        // A fixed three-second pause between creating the database and first
                        // opening it by name. No check confirms that the database is ready.
                        Thread.Sleep(3000);

                        // Each table is created on its own connection. If any step throws, control
                        // jumps to the outer catch and the tables already created stay behind. A
                        // later start whose probe finds TempHumDevice skips creation entirely.
                        using (SqlConnection myConn = new SqlConnection(ConnectionStr))
                        {
                            myConn.Open();
                            SqlCommand myCommand = myConn.CreateCommand();
                            // Device table: a name, IP, port and record interval stored as text,
                            // per-device alarm and zone flags as bits, eight channel view
                            // settings, and zone and user names.
                            string OlustrulacakDB = "CREATE TABLE TempHumDevice (RecNo bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,";
                            OlustrulacakDB += " DeviceName NVARCHAR(MAX), DeviceIp NVARCHAR(MAX), DevicePort NVARCHAR(MAX), DataRecord NVARCHAR(MAX),";
                            OlustrulacakDB += " DeviceType NVARCHAR(MAX), TiefAlarStopStart bit, ZoneStopStart1 bit, ZoneStopStart2 bit, ZoneStopStart3 bit, ZoneStopStart4 bit, TempAlarmStopStart bit, HumAlarmStopStart bit, TempAlarmStopStart2 bit, HumAlarmStopStart2 bit, TempAlarmStopStart3 bit, HumAlarmStopStart3 bit,";
                            OlustrulacakDB += " ViewCh1 NVARCHAR(MAX), ViewCh2 NVARCHAR(MAX), ViewCh3 NVARCHAR(MAX), ViewCh4 NVARCHAR(MAX), ViewCh5 NVARCHAR(MAX), ViewCh6 NVARCHAR(MAX), ViewCh7 NVARCHAR(MAX), ViewCh8 NVARCHAR(MAX), Zone1Name  NVARCHAR(MAX), Zone2Name  NVARCHAR(MAX), Zone3Name  NVARCHAR(MAX), Zone4Name  NVARCHAR(MAX),";
                            OlustrulacakDB += " User1Name  NVARCHAR(MAX), User2Name  NVARCHAR(MAX), User3Name  NVARCHAR(MAX), User4Name  NVARCHAR(MAX), User5Name  NVARCHAR(MAX),";
                            OlustrulacakDB += " User6Name  NVARCHAR(MAX), User7Name  NVARCHAR(MAX), User8Name  NVARCHAR(MAX), User9Name  NVARCHAR(MAX), User10Name  NVARCHAR(MAX),";
                            OlustrulacakDB += " TempHumZoneName1 NVARCHAR(MAX), TempHumZoneName2 NVARCHAR(MAX), TempHumZoneName3 NVARCHAR(MAX), AutoSetClock bit)";
                            myCommand.CommandText = OlustrulacakDB;
                            myCommand.ExecuteNonQuery();
                            myConn.Close();
                        }

                        using (SqlConnection myConn = new SqlConnection(ConnectionStr))
                        {
                            myConn.Open();
                            SqlCommand myCommand = myConn.CreateCommand();
                            // Log of outgoing mail and SMS messages, with a sent flag and a
                            // timestamp for each.
                            string OlustrulacakDB = "CREATE TABLE SentMailSms (RecNo bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, MailDeviceIP NVARCHAR(MAX), MailDeviceName NVARCHAR(MAX), MailDeviceCh NVARCHAR(MAX), MailSubject NVARCHAR(MAX), MailBody NVARCHAR(MAX), MailAddress NVARCHAR(MAX), MailSms bit, MailDate datetime, SentOrNot bit)";
                            myCommand.CommandText = OlustrulacakDB;
                            myCommand.ExecuteNonQuery();
                            myConn.Close();
                        }

                        using (SqlConnection myConn = new SqlConnection(ConnectionStr))
                        {
                            myConn.Open();
                            SqlCommand myCommand = myConn.CreateCommand();
                            // Event log holding temperature and humidity readings with their
                            // stored values, the event, operator, channel, alarm text and date.
                            string OlustrulacakDB = "CREATE TABLE TempHumEvent (RecNo bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, EventDeviceIP NVARCHAR(MAX), EventDeviceName NVARCHAR(MAX), EventTemp NVARCHAR(MAX), EventTempMem NVARCHAR(MAX), EventHum NVARCHAR(MAX), EventHumMem NVARCHAR(MAX), EventName NVARCHAR(MAX), EventOperator NVARCHAR(MAX), EventChannel NVARCHAR(MAX), EventAlarm NVARCHAR(MAX), Eventdate datetime)";
                            myCommand.CommandText = OlustrulacakDB;
                            myCommand.ExecuteNonQuery();
                            myConn.Close();
                        }

                        using (SqlConnection myConn = new SqlConnection(ConnectionStr))
                        {
                            myConn.Open();
                            SqlCommand myCommand = myConn.CreateCommand();
                            // Holds mail account settings. A MailSms bit and a Confirm bit
                            // separate the rows.
                            string OlustrulacakDB = "CREATE TABLE MailSmsParameter (RecNo bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, MailAccount NVARCHAR(MAX), MailSmtp NVARCHAR(MAX), Ssl bit, MailPort NVARCHAR(MAX), MailPassword NVARCHAR(MAX), SenderName NVARCHAR(MAX), MailSms bit, Confirm bit) ";
                            myCommand.CommandText = OlustrulacakDB;
                            myCommand.ExecuteNonQuery();
                            myConn.Close();
                        }

                        using (SqlConnection myConn = new SqlConnection(ConnectionStr))
                        {
                            myConn.Open();
                            SqlCommand myCommand = myConn.CreateCommand();
                            string OlustrulacakDB = "CREATE TABLE MailSmsRecipients (RecNo bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, AddessNo NVARCHAR(MAX), AddressName NVARCHAR(MAX), MailSms bit) ";
                            myCommand.CommandText = OlustrulacakDB;
                            myCommand.ExecuteNonQuery();
                            myConn.Close();
                        }

                        using (SqlConnection myConn = new SqlConnection(ConnectionStr))
                        {
                            myConn.Open();
                            SqlCommand myCommand = myConn.CreateCommand();
                            // A single-row settings table: polling interval, timeout, the action
                            // chosen for each alarm category, sound switches, the display colour
                            // names for each label, and database port and password fields.
                            string OlustrulacakDB = "CREATE TABLE TempHumParameter (RecNo bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, TimeInterval NVARCHAR(MAX), TimeOut NVARCHAR(MAX), GeneralAlarm NVARCHAR(MAX), ZoneAction NVARCHAR(MAX), ElectricAction NVARCHAR(MAX), AlarmSet NVARCHAR(MAX), AlarmVoice bit, ZoneVoice bit, ElektricVoice bit, AlarmVoiceWay NVARCHAR(MAX), ZoneVoiceWay NVARCHAR(MAX), ElektricVoiceWay NVARCHAR(MAX), ViewKanal NVARCHAR(MAX),";
                            OlustrulacakDB += "LowerBody NVARCHAR(MAX), TopLabel NVARCHAR(MAX), TopLabelFColor NVARCHAR(MAX), BottomLabel NVARCHAR(MAX), BottomLabelFColor NVARCHAR(MAX),";
                            OlustrulacakDB += " TempLabel NVARCHAR(MAX), TempLabellFColor NVARCHAR(MAX), CLabel NVARCHAR(MAX), CLabelFColor NVARCHAR(MAX),";
                            OlustrulacakDB += " HumLabel NVARCHAR(MAX), HumLabelFColor NVARCHAR(MAX), HLable NVARCHAR(MAX), HLableFColor NVARCHAR(MAX),";
                            OlustrulacakDB += " TempAlarmLabel NVARCHAR(MAX), TempAlarmLabelFColor NVARCHAR(MAX), HumAlarmLabel NVARCHAR(MAX), HumAlarmLabelFColor NVARCHAR(MAX), SqlPort NVARCHAR(MAX), SqlPsw NVARCHAR(MAX), Versiyon NVARCHAR(MAX))";
                            myCommand.CommandText = OlustrulacakDB;
                            myCommand.ExecuteNonQuery();
                            myConn.Close();
                        }

                        // Inserts the default settings row, so code reading TempHumParameter finds
                        // one row on a fresh database.
                        SqlConnection SqlBaglantisi = new SqlConnection(ConnectionStr);

                        string InsertPc = "Insert Into TempHumParameter (GeneralAlarm, ZoneAction, ElectricAction, AlarmSet, AlarmVoice, ZoneVoice, ElektricVoice, TimeInterval, TimeOut, ViewKanal,";
                        InsertPc += " LowerBody, TopLabel, TopLabelFColor, BottomLabel, BottomLabelFColor, TempLabel, TempLabellFColor, CLabel, CLabelFColor,";
                        InsertPc += " HumLabel, HumLabelFColor, HLable, HLableFColor, TempAlarmLabel, TempAlarmLabelFColor, HumAlarmLabel, HumAlarmLabelFColor, SqlPort, SqlPsw, Versiyon) values ";
                        InsertPc += " (@GeneralAlarm, @ZoneAction, @ElectricAction, @AlarmSet, @AlarmVoice, @ZoneVoice, @ElektricVoice, @TimeInterval, @TimeOut, @ViewKanal,";
                        InsertPc += " @LowerBody, @TopLabel, @TopLabelFColor, @BottomLabel, @BottomLabelFColor, @TempLabel, @TempLabellFColor, @CLabel, @CLabelFColor,";
                        InsertPc += " @HumLabel, @HumLabelFColor, @HLable, @HLableFColor, @TempAlarmLabel, @TempAlarmLabelFColor, @HumAlarmLabel, @HumAlarmLabelFColor, @SqlPort, @SqlPsw, @Versiyon)";
                        SqlCommand KomutNesnesi = new SqlCommand(InsertPc, SqlBaglantisi);
                        // "İşlem Yok" is the first entry in each action combo column built above,
                        // so these stored values match an allowed cell value exactly.
                        KomutNesnesi.Parameters.Add("@GeneralAlarm", System.Data.SqlDbType.NVarChar).Value = "İşlem Yok";
                        KomutNesnesi.Parameters.Add("@ZoneAction", System.Data.SqlDbType.NVarChar).Value = "İşlem Yok";
                        KomutNesnesi.Parameters.Add("@ElectricAction", System.Data.SqlDbType.NVarChar).Value = "İşlem Yok";
                        KomutNesnesi.Parameters.Add("@AlarmSet", System.Data.SqlDbType.NVarChar).Value = "İşlem Yok";
                        KomutNesnesi.Parameters.Add("@AlarmVoice", System.Data.SqlDbType.Bit).Value = false;
                        KomutNesnesi.Parameters.Add("@ZoneVoice", System.Data.SqlDbType.Bit).Value = false;
                        KomutNesnesi.Parameters.Add("@ElektricVoice", System.Data.SqlDbType.Bit).Value = false;
                        // Interval and timeout start as "0", and ViewKanal as "1".
                        KomutNesnesi.Parameters.Add("@TimeInterval", System.Data.SqlDbType.NVarChar).Value = "0";
                        KomutNesnesi.Parameters.Add("@TimeOut", System.Data.SqlDbType.NVarChar).Value = "0";
                        KomutNesnesi.Parameters.Add("@ViewKanal", System.Data.SqlDbType.NVarChar).Value = "1";
                        // Colours are stored as colour names in text columns.
                        KomutNesnesi.Parameters.Add("@LowerBody", System.Data.SqlDbType.NVarChar).Value = "Black";
                        KomutNesnesi.Parameters.Add("@TopLabel", System.Data.SqlDbType.NVarChar).Value = "DimGray";
                        KomutNesnesi.Parameters.Add("@TopLabelFColor", System.Data.SqlDbType.NVarChar).Value = "White";
                        KomutNesnesi.Parameters.Add("@BottomLabel", System.Data.SqlDbType.NVarChar).Value = "DimGray";
                        KomutNesnesi.Parameters.Add("@BottomLabelFColor", System.Data.SqlDbType.NVarChar).Value = "White";
                        KomutNesnesi.Parameters.Add("@TempLabel", System.Data.SqlDbType.NVarChar).Value = "Cyan";
                        KomutNesnesi.Parameters.Add("@TempLabellFColor", System.Data.SqlDbType.NVarChar).Value = "Navy";
                        KomutNesnesi.Parameters.Add("@CLabel", System.Data.SqlDbType.NVarChar).Value = "Navy";
                        KomutNesnesi.Parameters.Add("@CLabelFColor", System.Data.SqlDbType.NVarChar).Value = "White";
                        KomutNesnesi.Parameters.Add("@HumLabel", System.Data.SqlDbType.NVarChar).Value = "Cyan";
                        KomutNesnesi.Parameters.Add("@HumLabelFColor", System.Data.SqlDbType.NVarChar).Value = "Navy";
                        KomutNesnesi.Parameters.Add("@HLable", System.Data.SqlDbType.NVarChar).Value = "Navy";
                        KomutNesnesi.Parameters.Add("@HLableFColor", System.Data.SqlDbType.NVarChar).Value = "White";
                        KomutNesnesi.Parameters.Add("@TempAlarmLabel", System.Data.SqlDbType.NVarChar).Value = "Red";
                        KomutNesnesi.Parameters.Add("@TempAlarmLabelFColor", System.Data.SqlDbType.NVarChar).Value = "White";
                        KomutNesnesi.Parameters.Add("@HumAlarmLabel", System.Data.SqlDbType.NVarChar).Value = "Red";
                        KomutNesnesi.Parameters.Add("@HumAlarmLabelFColor", System.Data.SqlDbType.NVarChar).Value = "White";
                        KomutNesnesi.Parameters.Add("@SqlPort", System.Data.SqlDbType.NVarChar).Value = "1341";
                        KomutNesnesi.Parameters.Add("@SqlPsw", System.Data.SqlDbType.NVarChar).Value = "<default-password>";
                        KomutNesnesi.Parameters.Add("@Versiyon", System.Data.SqlDbType.NVarChar).Value = "1.0";

                        SqlBaglantisi.Open();
                        KomutNesnesi.ExecuteNonQuery();
                        SqlBaglantisi.Close();
                        SqlBaglantisi.Dispose();
                        KomutNesnesi.Dispose();
                        // Empties every connection pool after setup, so the next connection opened
                        // is a new one and not a pooled connection from the creation steps.
                        SqlConnection.ClearAllPools();
                    }
                    else
                    {
                        // Choosing Cancel closes the form without creating anything.
                        Close();
                        return;
                    }
                }
            }
            catch
            {
                // Catches any failure from reading or writing the connection file, opening the
                // server, or creating objects, then shows the error and closes the form.
                MessageBox.Show("VERİTABANI OLUŞTURULAMADI !!!\r\nProgramı Yönetici Olarak Çalıştırıp Tekrar Deneyiniz.", "Isı Nem Takip Sistemi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // Runs only once the database has been reached or created. Every path that fails has
            // already returned.
            SqlAutoCloseOff();
            // Setting the index to -1 and then 0 makes sure the first tab's selection change fires
            // even when index 0 was already selected.
            tabControl1.SelectedIndex = -1;
            tabControl1.SelectedIndex = 0;

            // NetworkAddressChanged is raised on a thread-pool thread, not the UI thread, so
            // AddressChangedCallback cannot update controls directly.
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(AddressChangedCallback);

            // The form is shown at 70% opacity, with timer4 set to the shortest interval and
            // started last, after all layout and database work is done.
            timer4.Interval = 1;
            Opacity = 0.7;
            timer4.Enabled = true;

            // If TempDownload.exe is missing next to the executable, it is downloaded in the
            // background. DownloadFileAsync returns at once, and no completion or error handler is
            // attached, so the load finishes without waiting.
            String FileName = Application.StartupPath + "\\TempDownload.exe";
            if (!File.Exists(FileName))
            {
                using (WebClient client2 = new WebClient())
                {
                    client2.DownloadFileAsync(new Uri("https://downloads.example/program/TempDownload.exe"), System.Windows.Forms.Application.StartupPath + @"\TempDownload.exe");
                }
            }

            // The same background download is used for ConnectionString.txt when that file is
            // missing.
            FileName = Application.StartupPath + "\\ConnectionString.txt";
            if (!File.Exists(FileName))
            {
                using (WebClient client3 = new WebClient())
                {
                    client3.DownloadFileAsync(new Uri("https://downloads.example/program/ConnectionString.txt"), System.Windows.Forms.Application.StartupPath + @"\ConnectionString.txt");
                }
            }
        }
    }
}
