using System;
using System.Windows.Forms;

namespace deneme
{
    public partial class Form1 : Form
    {
        // The number and the text SendSmsServer sends when SmsCommand is "Send".
        string SmsGsm = "";
        string SmsText = "";

        /// <summary>
        /// A click on the siren icon mutes the siren (cancelsiren icon) while the alarm lasts; a
        /// second click lets it sound again. The timer resets it when no row is in alarm.
        /// </summary>
        private void pictureBox24_Click(object sender, EventArgs e)
        {
            CancelSiren = !CancelSiren;
            if (CancelSiren == true)
            {
                axWindowsMediaPlayer1.Ctlcontrols.stop();
                AlarmVoiceStart = false;
                pictureBox24.Image = IXRENEX.Properties.Resources.cancelsiren;
            }
            else
            {
                pictureBox24.Image = IXRENEX.Properties.Resources.siran;
            }
        }
    }
}
