using System;
using System.Drawing;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        private void LoadParameter()
        {
        }

        private void groupBox13_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void groupBox14_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void groupBox15_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void groupBox16_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void groupBox26_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void dataGridView2_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void dataGridView5_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void groupBox2_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
