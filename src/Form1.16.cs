using System;
using System.Drawing;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        private void ConnectDevice()
        {
        }

        private void SetTimer()
        {
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void AddressChangedCallback(object sender, EventArgs e)
        {
        }

        private void DataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }
    }
}
