// A stand-in for the TH-03 (TH-03ETH) device, built from the program's own parser (Form1.Th03Reply.cs
// WriteDataResultTH03ETH) and command builders (Form1.Th03Settings.cs, Form1.Th03Reply.cs R5 clock, Form1.Reports.cs).
// Listens on <ip>:<port>, ip a loopback address; each poll is one TCP connection: request, one reply, close.
//   Request: nothing (or anything without STX) = plain poll; command = STX code [CR payload] ETX.
//   Reply:   UTF-8, one line: fields separated by CR, ended by LF (Frame below); memory records
//            (fields 34 on) go out in one poll reply each: those made later, in the next one;
//            a command gets "M\rİşlem Onaylandı &#10003;\n" or "M\rHatalı İşlem &#10007;\n".
// Commands: R0 arm/disarm, R3 MAC (XX-XX-XX-XX-XX-XX), R5 clock (dd.MM.yyyy HH:mm:ss), R7 master
//   password (4 digits), R8 IP (a loopback one moves the listener), R9 port (4 digits), EA 0|1, EB 0|1,
//   and the channel limits H1-H3 "low/high" humidity (the payload SetHumValue builds) and T1-T3 "low/high" temperature;
//   an empty H/T payload clears the limits. The H/T codes are this stand-in's choice: the program's
//   callers of SetHumValue (textBox47/50/51 handlers) are missing, so it never says which code it uses.
// Options / stdin: ip 127.0.0.3 (default 127.0.0.1), port N, clock-offset S, ch1..ch3 21,0/40|none,
//   ch1-temp-limits 10,0/30,0|none, ch1-hum-limits 30/70|none (ch2-, ch3- likewise), zones 04040404, power 0|1, iface 0|1|2,
//   mac 00-1A-2B-3C-4D-5F, password 1234, ea 0|1, eb 0|1, show.
using System;
using System.Collections.Generic;

class Th03 : Device
{
    class Ch { public bool On = true; public double T; public int H; public double[] TL, HL; }
    readonly Ch[] ch = new Ch[3];
    string mac = "00-1A-2B-3C-4D-5F", password = "1234", iface = "1", power = "1", zones = "04040404";
    string ip = "127.0.0.1", ea = "0", eb = "0", user = "20";
    bool armed, caught;                             // caught: an intrusion seen while armed, kept until disarmed
    DateTime armingUntil;
    string lastAlarms = "000";
    int recCount;
    readonly List<string> recs = new List<string>();   // not yet reported

    public Th03()
    {
        Port = 5002;
        for (int i = 0; i < 3; i++)
            ch[i] = new Ch { T = 21 + i, H = 40 + 5 * i, TL = new double[] { 10, 30 }, HL = new double[] { 30, 70 } };
    }

    public override void Start()
    {
        // Four records from the start-up readings, reported with the first poll.
        for (int m = 60; m > 0; m -= 15) Record(Clock.AddMinutes(-m));
        lastAlarms = Alarms();
        base.Start();
    }

    public override bool Set(string key, string val)
    {
        if (key.Length >= 3 && key.StartsWith("ch") && key[2] >= '1' && key[2] <= '3')
        {
            Ch c = ch[key[2] - '1'];
            string what = key.Substring(3);
            if (what == "" && val == "none") c.On = false;
            else if (what == "")
            {
                string[] p = val.Split('/');
                if (p.Length != 2) throw U.Bad("want temp/hum, e.g. 21,0/40");
                c.T = Math.Round(U.Num(p[0]), 1); c.H = U.Int(p[1], 0, 100); c.On = true;
            }
            else if (what == "-temp-limits") c.TL = U.Range(val, -40, 125);
            else if (what == "-hum-limits") c.HL = U.Range(val, 0, 100);
            else return false;
            U.Log("SET " + key + " " + Show(c, what));
            Changed();
            return true;
        }
        switch (key)
        {
            case "zones": if (!U.Match(val, "^[0-9A-F]{8}$")) throw U.Bad("want 8 hex digits, 04 = closed"); zones = val; break;
            case "power": power = U.Bit(val) ? "1" : "0"; break;
            case "iface": if (val != "0" && val != "1" && val != "2") throw U.Bad("want 0 (none), 1 (ok), 2 (flash error)"); iface = val; break;
            case "mac": if (!U.Match(val, "^([0-9A-Fa-f]{2}-){5}[0-9A-Fa-f]{2}$")) throw U.Bad("want XX-XX-XX-XX-XX-XX"); mac = val.ToUpperInvariant(); break;
            case "password": if (!U.Match(val, @"^\d{4}$")) throw U.Bad("want 4 digits"); password = val; break;
            case "ea": ea = U.Bit(val) ? "1" : "0"; break;
            case "eb": eb = U.Bit(val) ? "1" : "0"; break;
            case "ip": base.Set(key, val); ip = val; return true;
            default: return base.Set(key, val);
        }
        U.Log("SET " + key + " " + val);
        return true;
    }

    static string Show(Ch c, string what)
    {
        if (what == "-temp-limits") return U.Lim(c.TL, U.F1);
        if (what == "-hum-limits") return U.Lim(c.HL, U.F0);
        return c.On ? U.F1(c.T) + "/" + c.H : "none";
    }

    /// <summary>Per channel "1" when a reading is outside its limits (field 26).</summary>
    string Alarms()
    {
        string s = "";
        foreach (Ch c in ch) s += c.On && (U.Arrow(c.T, c.TL) != "" || U.Arrow(c.H, c.HL) != "") ? "1" : "0";
        return s;
    }

    /// <summary>A reading changed: keep a memory record, as the device does on every change.</summary>
    void Changed()
    {
        if (Started) Record(Clock);
        lastAlarms = Alarms();
    }

    /// <summary>Memory record: T1*H1*T2*H2*T3*H3*alarm*dd.MM.yyyy HH:mm:ss, values "reading (low / high)".</summary>
    void Record(DateTime when)
    {
        var parts = new List<string>();
        foreach (Ch c in ch)
        {
            parts.Add(!c.On ? "Sens&#246;r Yok !" : U.F1(c.T) + (c.TL == null ? "" : " (" + U.F1(c.TL[0]) + " / " + U.F1(c.TL[1]) + ")"));
            parts.Add(!c.On ? "---" : c.H + (c.HL == null ? "" : " (" + U.F0(c.HL[0]) + " / " + U.F0(c.HL[1]) + ")"));
        }
        parts.Add(Alarms().Contains("1") ? "Alarm" : "Normal");
        parts.Add(when.ToString("dd.MM.yyyy HH:mm:ss", U.Inv));
        recs.Add(string.Join("*", parts));
        recCount++;
        if (recs.Count > 8) recs.RemoveAt(0);    // keeps the reply near 1 KB
    }

    /// <summary>Channel field sHHtthh: sign '+', '-' or '?' (no sensor), whole degrees, tenths, humidity, in hex.</summary>
    static string Hex(Ch c)
    {
        if (!c.On) return "?000000";
        int tenths = (int)Math.Round(Math.Abs(c.T) * 10);
        return (c.T < 0 ? "-" : "+") + (tenths / 10).ToString("X2") + (tenths % 10).ToString("X2") + c.H.ToString("X2");
    }
    /// <summary>Temperature limit as 3 digits + tenth: 25,5 → "0255", -5,5 → "-055".</summary>
    static string Lim4(double v)
    {
        int t = (int)Math.Round(v * 10);
        return t < 0 ? "-" + (-t).ToString("D3") : t.ToString("D4");
    }

    protected override string Status()
    {
        DateTime now = Clock;
        if (Alarms() != lastAlarms) Changed();
        bool arming = armed && now < armingUntil;
        bool open = zones != "04040404";
        if (armed && !arming && open) caught = true;
        var f = new List<string> { "TH-03ETH", mac, password, iface };
        foreach (Ch c in ch) f.Add(Hex(c));
        f.Add(now.ToString("ddMMyyHHmmss", U.Inv));                                           // 7
        foreach (Ch c in ch)                                                                   // 8-19
        {
            f.Add(c.TL == null ? "" : Lim4(c.TL[0])); f.Add(c.TL == null ? "" : Lim4(c.TL[1]));
            f.Add(c.HL == null ? "FF" : U.F0(c.HL[0])); f.Add(c.HL == null ? "FF" : U.F0(c.HL[1]));
        }
        f.Add(power); f.Add("0"); f.Add("0");                                                  // 20-22
        f.Add((arming ? "1" : "0") + (armed && !arming && open ? "1" : "0") + (armed ? "1" : "0") + (caught ? "1" : "0")); // 23
        f.Add(zones); f.Add(user); f.Add(Alarms()); f.Add(ea); f.Add("0");                      // 24-28
        f.Add("0F"); f.Add(recCount.ToString("X4")); f.Add(Port.ToString("X4")); f.Add(eb); f.Add("0"); // 29-33
        f.AddRange(recs);                                                                      // 34+
        return string.Join("\r", f) + "\n";
    }

    protected override bool Complete(byte[] b, int n) { return n > 0 && b[n - 1] == 3; }

    protected override byte[] Reply(byte[] req)
    {
        bool utf8;
        string t = U.Dec(req, out utf8);
        int s = t.IndexOf('\x02');
        if (s < 0)
        {
            U.Log(req.Length == 0 ? "REQ poll" : "REQ poll " + U.Esc(t));
            string st = Status();
            recs.Clear();                       // a record is reported once
            return U.Out(st);
        }
        U.Log("CMD " + U.Esc(t));
        if (!utf8) U.Log("WARN request is not valid UTF-8");
        int e = t.IndexOf('\x03', s);
        string err;
        try { err = e < 0 ? "no ETX" : Apply(t.Substring(s + 1, e - s - 1)); }
        catch (FormatException x) { err = x.Message; }
        if (err != null) U.Log("REJECT " + err);
        return U.Out(err == null ? "M\rİşlem Onaylandı &#10003;\n" : "M\rHatalı İşlem &#10007;\n");
    }

    /// <summary>Applies "code" or "code CR payload"; returns why it was refused, or null.</summary>
    string Apply(string body)
    {
        if (body == "R0")
        {
            if (armed) { armed = caught = false; user = "20"; U.Log("SET disarmed"); return null; }
            if (zones != "04040404" && ea != "1") return "zones open (" + zones + ") and EA off: cannot arm";
            armed = true; armingUntil = Clock.AddSeconds(10); user = "50";   // 0x50 'P': the PC ("Bilgisayar")
            U.Log("SET armed (arming for 10 s)");
            return null;
        }
        if (body.Length < 3 || body[2] != '\r') return "unknown or malformed command '" + U.Esc(body) + "'";
        string code = body.Substring(0, 2), v = body.Substring(3);
        switch (code)
        {
            case "R3":
                if (!U.Match(v, "^([0-9A-Fa-f]{2}-){5}[0-9A-Fa-f]{2}$")) return "bad MAC '" + v + "'";
                mac = v.ToUpperInvariant(); U.Log("SET mac " + mac); return null;
            case "R5":
                DateTime when;
                if (!DateTime.TryParseExact(v, "dd.MM.yyyy HH:mm:ss", U.Inv, System.Globalization.DateTimeStyles.None, out when))
                    return "bad clock '" + v + "'";
                ClockOffset = (when - DateTime.Now).TotalSeconds;
                U.Log("SET clock " + v); return null;
            case "R7":
                if (!U.Match(v, @"^\d{4}$")) return "password must be 4 digits: '" + v + "'";
                password = v; U.Log("SET password " + v); return null;
            case "R8":
                if (!U.IsIp(v)) return "bad IP '" + v + "'";
                ip = v;
                if (U.IsLoopback(v)) Ip = v;
                U.Log("SET ip " + v + " (listening on " + Ip + ")"); return null;
            case "R9":
                if (!U.Match(v, @"^\d{4}$") || v == "0000") return "port must be 4 digits: '" + v + "'";
                Port = int.Parse(v); U.Log("SET port " + Port); return null;
            case "EA":
            case "EB":
                if (v != "0" && v != "1") return code + " wants 0 or 1: '" + v + "'";
                if (code == "EA") ea = v; else eb = v;
                U.Log("SET " + code.ToLowerInvariant() + " " + v); return null;
        }
        if ((code[0] == 'H' || code[0] == 'T') && code[1] >= '1' && code[1] <= '3')
        {
            Ch c = ch[code[1] - '1'];
            double[] r = code[0] == 'H' ? U.Range(v, 0, 100) : U.Range(v, -40, 125);
            if (code[0] == 'H' && r != null && (r[0] % 1 != 0 || r[1] % 1 != 0)) return "humidity limits must be whole numbers";
            if (code[0] == 'H') c.HL = r; else c.TL = r;
            U.Log("SET ch" + code[1] + (code[0] == 'H' ? "-hum-limits " + U.Lim(c.HL, U.F0) : "-temp-limits " + U.Lim(c.TL, U.F1)));
            Changed();
            return null;
        }
        return "unknown command " + code;
    }
}
