using System;
using System.Drawing;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        private void textBox32_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox33_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox34_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox35_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox36_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox37_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox38_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox39_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox40_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox41_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox47_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox50_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox51_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox79_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox80_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void textBox33_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void textBox34_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void textBox37_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void textBox47_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void textBox50_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void textBox51_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void textBox45_MouseClick(object sender, MouseEventArgs e)
        {
        }
    }
}
