// Command line and shared plumbing for the stand-ins of the devices the Isı Nem Takip program
// (deneme.Form1) talks to: WA-7 (Wa7.cs) and TH-03 (Th03.cs), which the program polls over TCP,
// and TH-02 (Th02.cs), which connects to the program's own listener.
//   mono Devices.exe wa7  --ip 127.0.0.2 --port 5001 --temp 23,5 --hum 45
//   mono Devices.exe th03 --ip 127.0.0.3 --port 5002 --ch1 21,0/40 --ch2 -5,0/40 --ch3 none
//   mono Devices.exe th02 --ip 127.0.0.4 --connect 127.0.0.1:5003 --temp 23,5 --hum 40
// --ip (default 127.0.0.1) is the device's own loopback address: WA-7 and TH-03 listen on it, TH-02
// connects from it. The program tells devices apart by IP, so give each stand-in its own.
// Every "--key value" option can also be given while running as a stdin line "key value".
// stdout gets one line per event: REQ (plain poll), CMD (command as received), SET (state change),
// REJECT, WARN, REPLY, LISTEN, CONNECT, FRAME, ERR.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput(), U.Utf8) { AutoFlush = true });
        Device dev = null;
        switch (args.Length > 0 ? args[0].ToLowerInvariant() : "")
        {
            case "wa7": dev = new Wa7(); break;
            case "th03": dev = new Th03(); break;
            case "th02": dev = new Th02(); break;
        }
        if (dev == null)
        {
            Console.Error.WriteLine("usage: Devices.exe wa7|th03|th02 [--key value]...  (see the top of Wa7.cs, Th03.cs, Th02.cs)");
            return 2;
        }
        for (int i = 1; i < args.Length; i += 2)
        {
            string err = Apply(dev, args[i].TrimStart('-'), i + 1 < args.Length ? args[i + 1] : "");
            if (err != null) { Console.Error.WriteLine(err); return 2; }
        }
        dev.Start();
        var stdin = new StreamReader(Console.OpenStandardInput(), U.Utf8);
        string line;
        while ((line = stdin.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "") continue;
            int sp = line.IndexOf(' ');
            string err = Apply(dev, sp < 0 ? line : line.Substring(0, sp), sp < 0 ? "" : line.Substring(sp + 1).Trim());
            if (err != null) U.Log("ERR " + err);
        }
        Thread.Sleep(Timeout.Infinite);   // stdin closed: keep serving
        return 0;
    }

    static string Apply(Device dev, string key, string val)
    {
        try
        {
            lock (dev.Gate)
                return dev.Set(key.ToLowerInvariant(), val) ? null : "unknown option " + key;
        }
        catch (FormatException e) { return key + ": " + e.Message; }
    }
}

/// <summary>What the three stand-ins share: the lock, the address, the port, the clock and the one-reply-per-connection server.</summary>
abstract class Device
{
    public readonly object Gate = new object();
    public string Ip = "127.0.0.1";               // the device's own address; loopback only
    public int Port;
    public double ClockOffset;                     // seconds; the device clock is the PC clock plus this
    protected bool Started;                         // false while the command line is read: no records yet
    public DateTime Clock { get { return DateTime.Now.AddSeconds(ClockOffset); } }

    /// <summary>Sets one option; false if the key is unknown, FormatException if the value is bad. Called under Gate.</summary>
    public virtual bool Set(string key, string val)
    {
        switch (key)
        {
            case "ip": if (!U.IsLoopback(val)) throw U.Bad("want a loopback address 127.x.x.x: '" + val + "'"); Ip = val; U.Log("SET ip " + Ip); return true;
            case "port": Port = U.Int(val, 1, 65535); U.Log("SET port " + Port); return true;
            case "clock-offset": ClockOffset = U.Num(val); U.Log("SET clock " + Clock.ToString("dd.MM.yyyy HH:mm:ss")); return true;
            case "show": U.Log("SHOW " + U.Esc(Status())); return true;
        }
        return false;
    }

    protected abstract string Status();            // the reply to a plain poll (TH-02: the next frame)
    protected abstract byte[] Reply(byte[] req);    // called under Gate
    protected abstract bool Complete(byte[] b, int n);

    public virtual void Start() { Started = true; new Thread(Serve) { IsBackground = true }.Start(); }

    /// <summary>Listens on Ip:Port; each connection: read the request, write one reply, close.
    /// A client that sends nothing for 500 ms (or half-closes) gets the plain-poll reply.
    /// When a command moves the port or the (loopback) IP, the listener moves with it.</summary>
    void Serve()
    {
        while (true)
        {
            int port = Port;
            string ip = Ip;
            var l = new TcpListener(IPAddress.Parse(ip), port);
            try { l.Start(); }
            catch (SocketException e) { U.Log("ERR listen " + ip + ":" + port + " " + e.Message); Thread.Sleep(2000); continue; }
            U.Log("LISTEN " + ip + ":" + port);
            while (Port == port && Ip == ip)
            {
                if (!l.Pending()) { Thread.Sleep(20); continue; }
                using (var c = l.AcceptTcpClient())
                {
                    try { Handle(c.Client); }
                    catch (Exception e) { U.Log("ERR connection " + e.Message); }
                }
            }
            l.Stop();
        }
    }

    void Handle(Socket sk)
    {
        var buf = new MemoryStream();
        var chunk = new byte[8192];
        int wait = 500;
        while (sk.Poll(wait * 1000, SelectMode.SelectRead))
        {
            int n = sk.Receive(chunk);
            if (n == 0) break;
            buf.Write(chunk, 0, n);
            if (Complete(buf.GetBuffer(), (int)buf.Length)) break;
            wait = 300;
        }
        byte[] reply;
        lock (Gate) reply = Reply(buf.ToArray());
        sk.Send(reply);
        sk.Shutdown(SocketShutdown.Both);
    }
}

static class U
{
    public static readonly Encoding Utf8 = new UTF8Encoding(false);
    static readonly Encoding StrictUtf8 = new UTF8Encoding(false, true);
    static readonly object LogGate = new object();
    public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Log(string s) { lock (LogGate) Console.WriteLine(s); }

    /// <summary>A number as the program writes it under tr-TR ("23,5"); "23.5" is taken too.</summary>
    public static double Num(string s)
    {
        double d;
        if (!double.TryParse((s ?? "").Trim().Replace(',', '.'), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Inv, out d))
            throw new FormatException("not a number: '" + s + "'");
        return d;
    }
    public static int Int(string s, int min, int max)
    {
        int i;
        if (!int.TryParse((s ?? "").Trim(), NumberStyles.AllowLeadingSign, Inv, out i) || i < min || i > max)
            throw new FormatException("not a whole number in " + min + ".." + max + ": '" + s + "'");
        return i;
    }
    /// <summary>"lo/hi" (both numbers, lo &lt; hi, inside min..max) or "none"/"" for no limits.</summary>
    public static double[] Range(string s, double min, double max)
    {
        if (s == null || s.Trim() == "" || s.Trim() == "none") return null;
        string[] p = s.Split('/');
        if (p.Length != 2) throw new FormatException("want low/high: '" + s + "'");
        double lo = Num(p[0]), hi = Num(p[1]);
        if (lo >= hi || lo < min || hi > max) throw new FormatException("want " + min + " <= low < high <= " + max + ": '" + s + "'");
        return new[] { lo, hi };
    }
    public static bool Bit(string s)
    {
        if (s == "1" || s == "on") return true;
        if (s == "0" || s == "off") return false;
        throw new FormatException("want 0 or 1: '" + s + "'");
    }
    public static FormatException Bad(string why) { return new FormatException(why); }

    public static string F1(double d) { return d.ToString("0.0", Inv).Replace('.', ','); }
    public static string F0(double d) { return d.ToString("0.#", Inv).Replace('.', ','); }
    public static string Lim(double[] r, Func<double, string> f) { return r == null ? "none" : f(r[0]) + ".." + f(r[1]); }
    /// <summary>"⇧" above the range, "⇩" below it, "" inside or with no range.</summary>
    public static string Arrow(double v, double[] r) { return r == null ? "" : v > r[1] ? "⇧" : v < r[0] ? "⇩" : ""; }

    public static bool IsIp(string s)
    {
        string[] p = (s ?? "").Split('.');
        if (p.Length != 4) return false;
        foreach (string x in p) { int i; if (x.Length == 0 || x.Length > 3 || !int.TryParse(x, NumberStyles.None, Inv, out i) || i > 255) return false; }
        return true;
    }
    public static bool IsLoopback(string s) { return IsIp(s) && s.StartsWith("127."); }
    public static bool Match(string s, string re) { return s != null && Regex.IsMatch(s, re); }

    /// <summary>Decodes a request as the device does (UTF-8); ok=false if some bytes were not UTF-8.</summary>
    public static string Dec(byte[] b, out bool ok)
    {
        try { ok = true; return StrictUtf8.GetString(b); }
        catch (DecoderFallbackException) { ok = false; return Utf8.GetString(b); }
    }
    /// <summary>Control characters as \r, \n, \xNN; everything else as is.</summary>
    public static string Esc(string s)
    {
        var sb = new StringBuilder();
        foreach (char c in s)
            if (c == '\r') sb.Append("\\r");
            else if (c == '\n') sb.Append("\\n");
            else if (c < 0x20 || (c >= 0x7F && c < 0xA0) || c == '\\') sb.Append("\\x").Append(((int)c).ToString("X2"));
            else sb.Append(c);
        return sb.ToString();
    }
    /// <summary>Raw bytes: printable ASCII as is, the rest as \xNN.</summary>
    public static string EscBytes(byte[] b, int off, int n)
    {
        var sb = new StringBuilder();
        for (int i = off; i < off + n; i++)
            if (b[i] >= 0x20 && b[i] < 0x7F && b[i] != '\\') sb.Append((char)b[i]);
            else sb.Append("\\x").Append(b[i].ToString("X2"));
        return sb.ToString();
    }
    public static byte[] Out(string reply)
    {
        Log("REPLY " + Esc(reply));
        return Utf8.GetBytes(reply);
    }
}
