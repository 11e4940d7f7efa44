// Stand-in for the Windows Media Player ActiveX control (AxWMPLib / WMPLib), which has no Mono build.
// Only the members the program calls: URL, Ctlcontrols.play()/stop() and PlayStateChange.
// It plays nothing audible: play() reports "playing" (3), then "ended" (8) after a short while,
// as the real player does when a sound file reaches its end; stop() reports "stopped" (1).
using System;
using System.Windows.Forms;

namespace WMPLib
{
    public class WMPControls
    {
        private readonly AxWMPLib.AxWindowsMediaPlayer player;
        internal WMPControls(AxWMPLib.AxWindowsMediaPlayer player) { this.player = player; }
        public void play() { player.Play(); }
        public void stop() { player.Stop(); }
    }
}

namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;
        public _WMPOCXEvents_PlayStateChangeEvent(int newState) { this.newState = newState; }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class AxWindowsMediaPlayer : Control
    {
        private readonly Timer endTimer = new Timer { Interval = 1000 };
        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public string URL { get; set; } = "";
        public WMPLib.WMPControls Ctlcontrols { get; }
        /// <summary>The state last reported: 1 stopped, 3 playing, 8 ended.</summary>
        public int playState { get; private set; }

        public AxWindowsMediaPlayer()
        {
            Ctlcontrols = new WMPLib.WMPControls(this);
            endTimer.Tick += (s, e) => { endTimer.Stop(); Raise(8); };
        }

        internal void Play()
        {
            if (string.IsNullOrEmpty(URL) || !System.IO.File.Exists(URL)) return;
            Raise(3);
            endTimer.Start();
        }

        internal void Stop()
        {
            endTimer.Stop();
            Raise(1);
        }

        private void Raise(int state)
        {
            playState = state;
            PlayStateChange?.Invoke(this, new _WMPOCXEvents_PlayStateChangeEvent(state));
        }
    }
}
