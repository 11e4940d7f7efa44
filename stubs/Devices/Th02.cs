// A stand-in for the TH-02 device, built from the program's own code (Form1.Th02Listener.cs ListenTh02 / TH02_Come,
// Form1.DeviceCommands.cs button6_Click, Form1.Reports.cs button31 / checkBox21 / checkBox22).
// The TH-02 connects to the program's TcpListener (--connect host:port) from its own loopback address
// (--ip, default 127.0.0.1: the program tells TH-02s apart by it), sends a frame every
// --interval seconds and reads the program's answer after each one; it reconnects when dropped.
//   Frame:   UTF-8, fields separated by CR, with a trailing CR (Frame below).
//   Answers (ASCII, as the program writes them): "CHPS:" + 4 digits; "TPHU:" + 12 chars (low temp 4,
//            high temp 4 — eight spaces for none —, low hum 2, high hum 2 — "FFFF" for none);
//            "IPREC:" + 12 IP digits + 2 raw port bytes (high, low; a loopback IP becomes --ip);
//            "MACRC:" + 6 raw bytes;
//            "PCALR" (arm/disarm); "BUZZR:0|1" (keypad sound); "FORCE:0|1" (arm with open zones).
// Options / stdin: ip 127.0.0.4, connect host:port, interval S, temp 23,5, hum 40, temp-limits 10,0/30,0|none,
//   hum-limits 30/70|none, zones 04040404, power 0|1, mac 001A2B3C4D60, password 1234, show.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class Th02 : Device
{
    string host = "127.0.0.1", ip = "127.0.0.1", mac = "001A2B3C4D60", password = "1234", power = "1", zones = "04040404", user = "20";
    double temp = 23.5, interval = 3;
    int hum = 40;
    double[] tl = { 10, 30 }, hl = { 30, 70 };
    bool armed, caught, force, buzzer = true, reconnect;
    DateTime armingUntil;

    public Th02() { Port = 5003; }

    public override bool Set(string key, string val)
    {
        switch (key)
        {
            case "connect":
                int c = val.LastIndexOf(':');
                if (c <= 0) throw U.Bad("want host:port");
                Port = U.Int(val.Substring(c + 1), 1, 65535); host = val.Substring(0, c); reconnect = true;
                break;
            case "interval": interval = U.Num(val); if (interval < 0.2) throw U.Bad("too short"); break;
            case "temp": temp = Math.Round(U.Num(val), 1); if (temp <= -100 || temp >= 1000) throw U.Bad("out of range"); break;
            case "hum": hum = U.Int(val, 0, 99); break;
            case "temp-limits": tl = U.Range(val, -40, 125); val = U.Lim(tl, U.F1); break;
            case "hum-limits": var r = U.Range(val, 0, 99); if (r != null && (r[0] % 1 != 0 || r[1] % 1 != 0)) throw U.Bad("whole numbers"); hl = r; val = U.Lim(hl, U.F0); break;
            case "zones": if (!U.Match(val, "^[0-9A-F]{8}$")) throw U.Bad("want 8 hex digits, 04 = closed"); zones = val; break;
            case "power": power = U.Bit(val) ? "1" : "0"; break;
            case "mac": if (!U.Match(val, "^[0-9A-Fa-f]{12}$")) throw U.Bad("want 12 hex digits"); mac = val.ToUpperInvariant(); break;
            case "password": if (!U.Match(val, @"^\d{4}$")) throw U.Bad("want 4 digits"); password = val; break;
            case "port": return false;   // use connect
            case "ip": base.Set(key, val); ip = val; reconnect = true; return true;
            default: return base.Set(key, val);
        }
        U.Log("SET " + key + " " + val);
        return true;
    }

    /// <summary>Temperature as 3 digits + tenth, as TH02_Come reads it: 23,5 → "0235", -5,3 → "-053".</summary>
    static string T4(double v)
    {
        int t = (int)Math.Round(v * 10);
        return t < 0 ? "-" + (-t).ToString("D3") : t.ToString("D4");
    }

    protected override string Status()
    {
        bool arming = armed && Clock < armingUntil, open = zones != "04040404";
        if (armed && !arming && open) caught = true;
        bool alarm = U.Arrow(temp, tl) != "" || U.Arrow(hum, hl) != "";
        var f = new[]
        {
            "TH-02ETH", mac, password, T4(temp), hum.ToString("D2"),                          // 0-4
            tl == null ? "    " : T4(tl[0]), tl == null ? "    " : T4(tl[1]),                 // 5-6
            hl == null ? "FF" : hl[0].ToString("00"), hl == null ? "FF" : hl[1].ToString("00"), // 7-8
            power, alarm ? "1" : "0", "0", "0", "0", "0",                                   // 9-14
            arming ? "1" : "0", caught ? "1" : "0", armed ? "1" : "0", "0",                  // 15-18
            zones, user, "0", force ? "1" : "0", buzzer ? "1" : "0"                          // 19-23
        };
        return string.Join("\r", f) + "\r";
    }

    protected override bool Complete(byte[] b, int n) { return true; }
    protected override byte[] Reply(byte[] req) { return new byte[0]; }

    public override void Start() { new Thread(Run) { IsBackground = true }.Start(); }

    void Run()
    {
        var buf = new byte[1024];
        while (true)
        {
            string h, from; int p;
            lock (Gate) { h = host; p = Port; from = Ip; reconnect = false; }
            try
            {
                using (var c = new TcpClient(new IPEndPoint(IPAddress.Parse(from), 0)))
                {
                    c.Connect(h, p);
                    U.Log("CONNECT " + h + ":" + p + " from " + from);
                    Socket sk = c.Client;
                    while (!reconnect)
                    {
                        string fr;
                        lock (Gate) fr = Status();
                        sk.Send(U.Utf8.GetBytes(fr));
                        U.Log("FRAME " + U.Esc(fr));
                        DateTime due = DateTime.Now.AddSeconds(interval);
                        int ms;
                        while (!reconnect && (ms = (int)(due - DateTime.Now).TotalMilliseconds) > 0)
                        {
                            if (!sk.Poll(ms * 1000, SelectMode.SelectRead)) continue;
                            int n = sk.Receive(buf);
                            if (n == 0) throw new IOException("closed by the program");
                            lock (Gate) Answer(buf, n);
                        }
                    }
                    U.Log("DISCONNECT " + h + ":" + p + " (moving)");
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException)
            {
                U.Log("DISCONNECTED " + h + ":" + p + " " + e.Message);
                Thread.Sleep(2000);
            }
        }
    }

    /// <summary>Handles the program's answer bytes; several answers in one read are taken in turn.</summary>
    void Answer(byte[] b, int n)
    {
        int i = 0;
        while (i < n)
        {
            string a = Encoding.ASCII.GetString(b, i, Math.Min(6, n - i));
            // TPHU: takes the rest: a 3-digit humidity makes it longer than 17 (Form1.DeviceCommands.cs button6_Click).
            int len = Math.Min(n - i, a.StartsWith("CHPS:") ? 9 : a.StartsWith("IPREC:") ? 20 : a.StartsWith("MACRC:") ? 12
                    : a.StartsWith("PCALR") ? 5 : a.StartsWith("BUZZR:") || a.StartsWith("FORCE:") ? 7 : n - i);
            U.Log("CMD " + U.EscBytes(b, i, len));
            string err;
            try { err = Apply(b, i, len); }
            catch (FormatException e) { err = e.Message; }
            if (err != null) U.Log("REJECT " + err);
            i += len;
        }
    }

    string Apply(byte[] b, int off, int len)
    {
        string s = Encoding.ASCII.GetString(b, off, len);
        if (s.StartsWith("CHPS:"))
        {
            if (!U.Match(s.Substring(5), @"^\d{4}$")) return "password must be 4 digits";
            password = s.Substring(5); U.Log("SET password " + password); return null;
        }
        if (s.StartsWith("TPHU:"))
        {
            string d = s.Substring(5);
            if (d.Length != 12) return "TPHU: wants 12 characters, got " + d.Length;
            double[] t = null, hh = null;
            if (d.Substring(0, 8) != "        ")
            {
                t = new[] { TempOf(d.Substring(0, 4)), TempOf(d.Substring(4, 4)) };
                if (t[0] >= t[1] || t[0] < -40 || t[1] > 125) return "temperature limits out of order or range";
            }
            if (d.Substring(8) != "FFFF")
            {
                hh = new double[] { U.Int(d.Substring(8, 2), 0, 99), U.Int(d.Substring(10, 2), 0, 99) };
                if (hh[0] >= hh[1]) return "humidity limits out of order";
            }
            tl = t; hl = hh;
            U.Log("SET temp-limits " + U.Lim(tl, U.F1) + " hum-limits " + U.Lim(hl, U.F0));
            return null;
        }
        if (s.StartsWith("IPREC:"))
        {
            if (len != 20 || !U.Match(s.Substring(6, 12), @"^\d{12}$")) return "IPREC: wants 12 digits + 2 port bytes";
            string newIp = "";
            for (int k = 0; k < 4; k++) newIp += (k > 0 ? "." : "") + int.Parse(s.Substring(6 + 3 * k, 3));
            int port = b[off + 18] * 256 + b[off + 19];
            if (!U.IsIp(newIp) || port == 0) return "bad IP or port";
            ip = newIp; Port = port; reconnect = true;
            if (U.IsLoopback(ip)) Ip = ip;
            U.Log("SET ip-port " + ip + " " + port + " (reconnecting to " + host + ":" + port + ")");
            return null;
        }
        if (s.StartsWith("MACRC:"))
        {
            if (len != 12) return "MACRC: wants 6 bytes";
            mac = BitConverter.ToString(b, off + 6, 6).Replace("-", "");
            U.Log("SET mac " + mac); return null;
        }
        if (s == "PCALR")
        {
            if (armed) { armed = caught = false; user = "20"; U.Log("SET disarmed"); return null; }
            if (zones != "04040404" && !force) return "zones open (" + zones + ") and FORCE off: cannot arm";
            armed = true; armingUntil = Clock.AddSeconds(10); user = "50";   // "50" - 0x1E = 20: the PC ("Bilgisayar")
            U.Log("SET armed (arming for 10 s)"); return null;
        }
        if (s == "BUZZR:0" || s == "BUZZR:1") { buzzer = s[6] == '1'; U.Log("SET buzzer " + s[6]); return null; }
        if (s == "FORCE:0" || s == "FORCE:1") { force = s[6] == '1'; U.Log("SET force " + s[6]); return null; }
        return "unknown answer";
    }

    static double TempOf(string s)
    {
        int whole = U.Int(s.Substring(0, 3), -99, 999), tenth = U.Int(s.Substring(3, 1), 0, 9);
        return s[0] == '-' ? whole - tenth / 10.0 : whole + tenth / 10.0;
    }
}
