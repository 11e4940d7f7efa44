// A stand-in for the WA-7 device, built from the program's own parser (Form1.Wa7Reply.cs WriteDataResultWA7,
// Form1.Polling.cs timer1_Tick) and command builders (Form1.EditAndWa7Pages/Wa7Settings/DeviceCommands/Polling.cs).
// Listens on <ip>:<port>, ip a loopback address; each poll is one TCP connection: request, one reply, close.
//   Request: nothing (or anything not starting GS=/MS=/OC=/SM=/MF=) = plain poll.
//            Commands: fields separated by 'þ' = bytes C3 BE (the program's iso-8859-9 string "Ã¾"
//            sent byte for byte), ending in "þ0".
//   Reply:   UTF-8, 77 'þ'-separated fields (Frame below); field 46 = "1" confirmed / "2" rejected
//            for a command, "0" for a plain poll. SM= gets "X" + (date þ text þ)* instead.
// Options / stdin: port N, clock-offset S, temp 23,5|none, hum 45, temp-limits 10,0/30,0|none,
//   hum-limits 30/70|none, ip 127.0.0.2 (listen address and the IP in field 34; default 127.0.0.1),
//   mac 00:1A:2B:3C:4D:5E, in1 0|1, in2 0|1, show.
// GS=b sets field 34 and the port; the listener moves with them (to a non-loopback IP: port only).
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Wa7 answers each poll or command from 77 stored fields in F, together with the readings, input
/// states, four passwords and a list of at most 20 records, where the oldest record is dropped
/// first. Every reply is built by Frame, which first runs Update. Update turns the readings and
/// limits into alarm flags and records each change of a flag. Frame then fills the computed fields
/// in a copy of F. Complete counts separators per command head, so that Reply parses a command only
/// once all of its bytes have arrived. Reply passes the command to Gs, Ms or Oc, or clears the
/// records for MF=. A FormatException from any of these steps turns the answer in field 46 into
/// "2". An SM= command is answered with a record listing instead of a frame.
/// </summary>
class Wa7 : Device
{
    const char S = 'þ';
    static readonly string[] Days = { "Pz", "Pt", "Sa", "Ça", "Pe", "Cu", "Ct" };
    // Stored fields, by frame index; 21, 23, 24, 26, 27, 30, 35, 37, 46-50, 57, 75 are computed in Frame().
    readonly string[] F = new string[77];
    readonly string[] pw = { "1234", "1234", "1234", "1234" };
    double? temp = 23.5;
    double hum = 45;
    bool in1, in2, tAlarm, hAlarm;
    readonly List<KeyValuePair<DateTime, string>> recs = new List<KeyValuePair<DateTime, string>>();

    public Wa7()
    {
        Port = 5001;
        for (int i = 0; i < F.Length; i++) F[i] = "0";     // selections, flags, output states
        for (int k = 0; k < 4; k++) { F[4 + 5 * k] = "Çıkış " + (k + 1); F[63 + k] = ""; }
        F[0] = "WA-7"; F[28] = "10,0"; F[29] = "30,0"; F[31] = "30"; F[32] = "70"; F[33] = "";
        F[23] = "1"; F[26] = "1";                           // kept 1-based as MS= sends them (see Ms)
        F[34] = "127.0.0.1"; F[36] = "00:1A:2B:3C:4D:5E"; F[38] = "+03:00";
        F[39] = "smtp.ornek.com"; F[40] = "587"; F[41] = ""; F[42] = ""; F[44] = "Isı Nem Alarmı"; F[45] = "";
        F[54] = "Giriş 1"; F[55] = "Giriş 2";
        F[58] = "admin"; F[59] = "cihaz"; F[60] = "firma"; F[61] = "kullanici"; F[62] = "111111111111000000";
        F[71] = F[72] = F[73] = F[74] = F[76] = "";
    }

    public override void Start()
    {
        // A few records from the start-up readings, as the device's own periodic memory.
        for (int m = 45; m > 0; m -= 15)
        {
            if (temp.HasValue) Rec(Clock.AddMinutes(-m), "Periyodik Kayıt " + TempText() + " ℃ Cihaz");
            Rec(Clock.AddMinutes(-m), "Periyodik Kayıt " + U.F0(hum) + " % Rh Cihaz");
        }
        base.Start();
        lock (Gate) Update();
    }

    public override bool Set(string key, string val)
    {
        switch (key)
        {
            case "temp": temp = val == "none" ? (double?)null : U.Num(val); U.Log("SET temp " + (temp.HasValue ? TempText() : "none")); break;
            case "hum": hum = U.Num(val); U.Log("SET hum " + U.F0(hum)); break;
            case "temp-limits": SetLimits(28, U.Range(val, -40, 125), U.F1, "temp-limits"); break;
            case "hum-limits": SetLimits(31, U.Range(val, 0, 100), U.F0, "hum-limits"); break;
            case "ip": base.Set(key, val); F[34] = val; break;
            case "mac": F[36] = Mac(val); U.Log("SET mac " + F[36]); break;
            case "in1": in1 = U.Bit(val); U.Log("SET in1 " + (in1 ? 1 : 0)); break;
            case "in2": in2 = U.Bit(val); U.Log("SET in2 " + (in2 ? 1 : 0)); break;
            default: return base.Set(key, val);
        }
        Update();
        return true;
    }

    string TempText() { return temp.HasValue ? U.F1(temp.Value) : ""; }
    double[] Lim(int i) { return F[i] == "" ? null : new[] { U.Num(F[i]), U.Num(F[i + 1]) }; }
    void SetLimits(int i, double[] r, Func<double, string> f, string what)
    {
        F[i] = r == null ? "" : f(r[0]);
        F[i + 1] = r == null ? "" : f(r[1]);
        U.Log("SET " + what + " " + U.Lim(r, f));
    }
    static string Mac(string s)
    {
        if (!U.Match(s, "^([0-9A-Fa-f]{2}:){5}[0-9A-Fa-f]{2}$")) throw U.Bad("MAC must be XX:XX:XX:XX:XX:XX: '" + s + "'");
        return s.ToUpperInvariant();
    }

    void Rec(DateTime when, string text)
    {
        recs.Add(new KeyValuePair<DateTime, string>(when, text));
        if (recs.Count > 20) recs.RemoveAt(0);
    }

    /// <summary>Alarm state from readings and limits; a change is written to the device records.</summary>
    void Update()
    {
        double[] tl = Lim(28), hl = Lim(31);
        bool ta = temp.HasValue && U.Arrow(temp.Value, tl) != "";
        bool ha = U.Arrow(hum, hl) != "";
        if (!Started) ta = ha = false;               // start-up alarms are recorded once Start() runs
        if (ta != tAlarm) Rec(Clock, (ta ? "Isı Alarmı " : "Isı Normal ") + TempText() + " ℃ Cihaz");
        if (ha != hAlarm) Rec(Clock, (ha ? "Nem Alarmı " : "Nem Normal ") + U.F0(hum) + " % Rh Cihaz");
        tAlarm = ta;
        hAlarm = ha;
    }

    protected override string Status() { return Frame("0"); }

    string Frame(string answer)
    {
        Update();
        var f = (string[])F.Clone();
        f[21] = in1 ? "Açık" : "Kapalı"; f[47] = in1 ? "1" : "0";
        f[24] = in2 ? "Açık" : "Kapalı"; f[48] = in2 ? "1" : "0";
        f[23] = (int.Parse(F[23]) - 1).ToString();
        f[26] = (int.Parse(F[26]) - 1).ToString();
        f[27] = temp.HasValue ? TempText() + U.Arrow(temp.Value, Lim(28)) : "";
        f[30] = U.F0(hum) + U.Arrow(hum, Lim(31));
        f[35] = Port.ToString("D4");
        DateTime c = Clock;
        f[37] = c.ToString("dd.MM.yyyy", U.Inv) + " " + Days[(int)c.DayOfWeek] + " " + c.ToString("HH:mm:ss", U.Inv);
        f[46] = answer;
        f[49] = tAlarm ? "1" : "0";
        f[50] = hAlarm ? "1" : "0";
        f[57] = F[45].Contains("@") ? "O" : "E";
        f[75] = F[71].Trim() != "" ? "O" : "E";
        return string.Join(S.ToString(), f);
    }

    protected override bool Complete(byte[] b, int n)
    {
        // Every command ends in separator + "0"; the field count guards against a split "GS=þ0".
        if (n < 6 || b[n - 3] != 0xC3 || b[n - 2] != 0xBE || b[n - 1] != '0') return false;
        int seps = 0;
        for (int i = 0; i + 1 < n; i++) if (b[i] == 0xC3 && b[i + 1] == 0xBE) seps++;
        string head = Encoding.ASCII.GetString(b, 0, 3);
        return seps >= (head == "MS=" ? 21 : head == "OC=" ? 6 : head == "MF=" ? 2 : 4);
    }

    protected override byte[] Reply(byte[] req)
    {
        bool utf8;
        string t = U.Dec(req, out utf8);
        string head = t.Length >= 3 ? t.Substring(0, 3) : "";
        if (head.Length != 3 || head.Contains(" ") || "GS= MS= OC= SM= MF=".IndexOf(head, StringComparison.Ordinal) < 0)
        {
            U.Log(req.Length == 0 ? "REQ poll" : "REQ poll " + U.Esc(t));
            return U.Out(Frame("0"));
        }
        U.Log("CMD " + U.Esc(t));
        if (!utf8) U.Log("WARN request is not valid UTF-8: a text field was sent as iso-8859-9 bytes without LoadTurkChr");
        string[] p = t.Split(S);
        try
        {
            if (p.Length == 1 && t.Contains("Ã¾"))
                throw U.Bad("separator arrived as C3 83 C2 BE (the string \"Ã¾\" UTF-8-encoded); the program must send its command strings as iso-8859-9");
            if (p[p.Length - 1] != "0") throw U.Bad("command does not end in separator + 0");
            switch (head)
            {
                case "GS=": Gs(p); break;
                case "MS=": Ms(p); break;
                case "OC=": Oc(p); break;
                case "SM=": return U.Out(Sm(p));
                case "MF=":
                    if (p.Length != 3 || p[1] != "") throw U.Bad("MF= wants MFþþ0");
                    U.Log("SET records erased " + recs.Count);
                    recs.Clear();
                    break;
            }
        }
        catch (FormatException e)
        {
            U.Log("REJECT " + e.Message);
            return U.Out(Frame("2"));
        }
        return U.Out(Frame("1"));
    }

    /// <summary>GS= þ 0 þ letter þ payload... [þ] þ 0 (Form1.EditAndWa7Pages.cs, Form1.Wa7Settings.cs).</summary>
    void Gs(string[] p)
    {
        string c = p.Length > 2 ? p[2] : "";
        int n = c == "a" ? 3 : c == "k" ? 4 : "bdfgh".Contains(c) && c.Length == 1 ? 2 : "ceijlmnops".Contains(c) && c.Length == 1 ? 1 : -1;
        if (p[1] != "0" || n < 0) throw U.Bad("GS= wants GSþ0þ<letter a-p,s>þ...: letter '" + c + "'");
        if (p.Length < 4 + n || p.Length > 5 + n || (p.Length == 5 + n && p[3 + n] != ""))
            throw U.Bad("GS=" + c + " wants " + n + " payload field(s), got " + (p.Length - 4));
        string a = p[3], b = n > 1 ? p[4] : null;
        switch (c)
        {
            case "a":
                int u = U.Int(a, 0, 3);
                if (b.Trim() == "" || p[5].Trim() == "") throw U.Bad("empty user name or password");
                F[58 + u] = b; pw[u] = p[5];
                U.Log("SET user " + u + " name=" + b + " password=" + p[5]);
                break;
            case "b":
                if (!U.IsIp(a)) throw U.Bad("bad IP '" + a + "'");
                if (b.Length != 4) throw U.Bad("port must have 4 digits: '" + b + "'");
                int port = U.Int(b, 1, 9999);
                F[34] = a; Port = port;
                if (U.IsLoopback(a)) Ip = a;
                U.Log("SET ip-port " + a + " " + b + " (listening on " + Ip + ":" + port + ")");
                break;
            case "c": F[36] = Mac(a); U.Log("SET mac " + F[36]); break;
            case "d":
                DateTime when;
                if (!DateTime.TryParseExact(a, new[] { "dd-MM-yyyy HH:mm:ss", "dd-MM-yyyy H:mm:ss" }, U.Inv, System.Globalization.DateTimeStyles.None, out when))
                    throw U.Bad("time must be dd-MM-yyyy HH:mm:ss: '" + a + "'");
                if (!U.Match(b, @"^[+-]\d\d:\d\d$")) throw U.Bad("UTC offset must be +hh:mm: '" + b + "'");
                ClockOffset = (when - DateTime.Now).TotalSeconds; F[38] = b;
                U.Log("SET clock " + when.ToString("dd.MM.yyyy HH:mm:ss") + " utc " + b);
                break;
            case "e":
                if (!U.Match(a, "^[01]{18}$")) throw U.Bad("permissions must be 18 of 0/1: '" + a + "'");
                F[62] = a; U.Log("SET permissions " + a);
                break;
            case "f":
                if (a.Trim().Length < 5 || a.Contains(" ")) throw U.Bad("bad SMTP host '" + a + "'");
                U.Int(b, 1, 65535);
                F[39] = a; F[40] = b; U.Log("SET smtp " + a + ":" + b);
                break;
            case "g":
            case "h":
                string mail;
                try { mail = U.Utf8.GetString(Convert.FromBase64String(a)); }
                catch (FormatException) { throw U.Bad("not base64: '" + a + "'"); }
                if (!mail.Contains("@")) throw U.Bad("not an e-mail address: '" + mail + "'");
                F[c == "g" ? 41 : 42] = a;
                U.Log("SET mail-" + c + " " + mail);
                break;
            case "i":
                if (a.Trim() == "") throw U.Bad("empty subject");
                F[44] = a; U.Log("SET mail-subject " + a);
                break;
            case "j":
                if (!a.Contains("@")) throw U.Bad("not an e-mail address: '" + a + "'");
                F[45] = a; U.Log("SET mail-to " + a);
                break;
            case "k":
                var v = new string[4];
                for (int i = 0; i < 4; i++)
                    v[i] = p[3 + i] == "true" ? "1" : p[3 + i] == "false" ? "0" : null;
                if (Array.IndexOf(v, null) >= 0) throw U.Bad("event mail flags must be true/false");
                F[51] = v[0]; F[52] = v[1]; F[43] = v[2]; F[53] = v[3];
                U.Log("SET event-mails " + string.Join(",", v));
                break;
            case "l": case "m": case "n": case "o":
                F[71 + c[0] - 'l'] = a; U.Log("SET sms-" + c + " " + a);
                break;
            case "p": F[70] = U.Int(a, 0, 99).ToString(); U.Log("SET time-server " + F[70]); break;
            case "s": F[76] = a; U.Log("SET s " + a); break;
        }
    }

    /// <summary>MS= þ 0 þ tLo þ tHi þ hLo þ hHi þ c2 þ c3 þ out1-4 þ in1-2 þ c9 þ c8 þ c10+1 þ c12+1 þ c11 þ c13 þ þ 0
    /// (Form1.DeviceCommands.cs button6_Click): 22 fields.</summary>
    void Ms(string[] p)
    {
        if (p.Length != 22 || p[1] != "0" || p[20] != "") throw U.Bad("MS= wants 22 fields, got " + p.Length);
        double[] tl = p[2] == "" && p[3] == "" ? null : U.Range(p[2] + "/" + p[3], -40, 125);
        double[] hl = p[4] == "" && p[5] == "" ? null : U.Range(p[4] + "/" + p[5], 0, 100);
        int[] sel = new int[8];
        int[] at = { 6, 7, 14, 15, 16, 17, 18, 19 };
        for (int i = 0; i < 8; i++)
            sel[i] = U.Int(p[at[i]], i == 4 || i == 5 ? 1 : 0, i == 0 || i >= 6 ? 4 : 99);
        for (int i = 8; i <= 13; i++)
            if (p[i].Trim() == "") throw U.Bad("empty output/input name");
        SetLimits(28, tl, U.F1, "temp-limits");
        SetLimits(31, hl, U.F0, "hum-limits");
        F[67] = sel[0].ToString(); F[56] = sel[1].ToString(); F[22] = sel[2].ToString(); F[25] = sel[3].ToString();
        F[23] = sel[4].ToString(); F[26] = sel[5].ToString(); F[68] = sel[6].ToString(); F[69] = sel[7].ToString();
        F[4] = p[8]; F[9] = p[9]; F[14] = p[10]; F[19] = p[11]; F[54] = p[12]; F[55] = p[13];
        U.Log("SET outputs " + string.Join("/", p, 8, 4) + " inputs " + p[12] + "/" + p[13]);
        U.Log("SET selections f67=" + F[67] + " f56=" + F[56] + " f22=" + F[22] + " f25=" + F[25] + " f23=" + F[23] + "(1-based) f26=" + F[26] + "(1-based) f68=" + F[68] + " f69=" + F[69]);
    }

    /// <summary>OC= þ channel þ text þ mode þ true|false þ þ 0 (Form1.DeviceCommands.cs button10-13): switches that output over.</summary>
    void Oc(string[] p)
    {
        if (p.Length != 7 || p[5] != "") throw U.Bad("OC= wants 7 fields, got " + p.Length);
        int k = U.Int(p[1], 1, 4) - 1;
        int mode = U.Int(p[3], 0, 99);
        if (p[4] != "true" && p[4] != "false") throw U.Bad("relay flag must be true/false: '" + p[4] + "'");
        F[1 + 5 * k] = p[2]; F[2 + 5 * k] = mode.ToString(); F[3 + 5 * k] = p[4] == "true" ? "1" : "0";
        F[5 + 5 * k] = F[5 + 5 * k] == "1" ? "0" : "1";
        F[63 + k] = Clock.ToString("HH:mm", U.Inv);
        U.Log("SET output " + (k + 1) + " " + (F[5 + 5 * k] == "1" ? "on" : "off") + " text=" + p[2] + " mode=" + mode + " relay=" + F[3 + 5 * k]);
    }

    /// <summary>SM= þ kind þ yyyy-MM-dd þ yyyy-MM-dd þ 0 (Form1.EditAndWa7Pages.cs button16_Click) → "X" + (dd.MM.yyyy HH:mm:ss þ text þ)*.</summary>
    string Sm(string[] p)
    {
        DateTime from, to;
        if (p.Length != 5
            || !DateTime.TryParseExact(p[2], "yyyy-MM-dd", U.Inv, System.Globalization.DateTimeStyles.None, out from)
            || !DateTime.TryParseExact(p[3], "yyyy-MM-dd", U.Inv, System.Globalization.DateTimeStyles.None, out to))
            throw U.Bad("SM= wants SMþkindþyyyy-MM-ddþyyyy-MM-ddþ0");
        int kind = U.Int(p[1], 0, 99);
        var sb = new StringBuilder("X");
        int n = 0;
        foreach (var r in recs)
            if (r.Key >= from && r.Key < to.AddDays(1))
            {
                sb.Append(r.Key.ToString("dd.MM.yyyy HH:mm:ss", U.Inv)).Append(S).Append(r.Value).Append(S);
                n++;
            }
        U.Log("SET listed " + n + " of " + recs.Count + " records, kind " + kind + ", " + p[2] + ".." + p[3]);
        return sb.ToString();
    }
}
