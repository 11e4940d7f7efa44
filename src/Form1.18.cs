using System;
using System.Drawing;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        private void pictureBox10_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void dataGridView7_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void ViewKanal_MouseUp(object sender, MouseEventArgs e)
        {
        }
    }
}
