// Stand-in for the SMS provider's HTTP gateway (the SMS account host, textBox58, port 80) that
// Form1.SendSmsServer talks to with a raw TcpClient. It keeps its own accounts (user, password,
// credit) from the command line and serves, on 127.0.0.1 only:
//   GET /api_http/querycredit.asp?user=U&password=P                 -> the account's credit
//   GET /api_http/sendsms.asp?user=U&password=P&gsm=NUMBER&text=T    -> sends one SMS (1 credit)
// Parameter values are URL-encoded UTF-8 ('+' or %20 for a space). Every reply is
// "HTTP/1.1 <code> <reason>", Content-Type text/plain; charset=utf-8, Content-Length,
// Connection: close, then a body of CRLF-ended lines, first line "OK" or "ERR <code> <text>":
//   credit OK:   OK / credit=N                      wrong user or password: ERR 401 ... (no credit)
//   send OK:     OK / msgid=M / credit=N            no credit left: ERR 402 ... / credit=0
//   bad number, empty text, missing parameter: ERR 400 ...   unknown path: ERR 404   not GET: ERR 405
// A sent SMS is appended to the --out file and to stdout as one line: NUMBER TAB TEXT, where
// backslash, CR, LF and TAB in the text are written as \\, \r, \n and \t.
// Usage: mono SmsGateway.exe [--port 80] [--out sms.txt] --user U --password P --credit N
//        [--user U2 --password P2 --credit N2 ...]   (--password/--credit apply to the last --user)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class SmsGateway
{
    class Account { public string Password = ""; public int Credit; }

    static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.Ordinal);
    static readonly object gate = new object();
    static readonly UTF8Encoding Utf8 = new UTF8Encoding(false);
    static string outPath = "sms-out.txt";
    static int nextId = 1;

    static int Main(string[] args)
    {
        int port = 80;
        Account last = null;
        try
        {
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                string v = i + 1 < args.Length ? args[++i] : throw new ArgumentException(a + " needs a value");
                switch (a)
                {
                    case "--port": port = int.Parse(v); break;
                    case "--out": outPath = v; break;
                    case "--user": last = new Account(); accounts[v] = last; break;
                    case "--password": (last ?? throw new ArgumentException("--password before --user")).Password = v; break;
                    case "--credit": (last ?? throw new ArgumentException("--credit before --user")).Credit = int.Parse(v); break;
                    default: throw new ArgumentException("unknown option " + a);
                }
            }
            if (accounts.Count == 0) throw new ArgumentException("at least one --user is needed");
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("SmsGateway: " + e.Message);
            Console.Error.WriteLine("usage: SmsGateway.exe [--port 80] [--out FILE] --user U --password P --credit N [--user ...]");
            return 2;
        }

        Console.OutputEncoding = Utf8;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Error.WriteLine("SmsGateway listening on 127.0.0.1:" + port + ", SMS to " + Path.GetFullPath(outPath));
        while (true)
        {
            TcpClient c = listener.AcceptTcpClient();
            ThreadPool.QueueUserWorkItem(_ => Serve(c));
        }
    }

    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            {
                Socket s = client.Client;
                s.ReceiveTimeout = 5000;
                s.SendTimeout = 5000;
                NetworkStream ns = client.GetStream();
                // Read up to the blank line that ends the headers; the program sends " \r\n" after
                // it, which is drained below so that closing does not reset the connection.
                var head = new MemoryStream();
                var buf = new byte[4096];
                int end = -1;
                while (end < 0 && head.Length < 16384)
                {
                    int n = ns.Read(buf, 0, buf.Length);
                    if (n == 0) break;
                    head.Write(buf, 0, n);
                    end = IndexOfHeaderEnd(head.GetBuffer(), (int)head.Length);
                }
                string request = Encoding.ASCII.GetString(head.GetBuffer(), 0, end < 0 ? (int)head.Length : end);
                string requestLine = request.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None)[0];

                int code; string body;
                Handle(end < 0 ? null : requestLine, out code, out body);
                Console.Error.WriteLine("SmsGateway: " + (requestLine.Split('?')[0]) + " -> " + code);

                byte[] bodyBytes = Utf8.GetBytes(body);
                string header = "HTTP/1.1 " + code + " " + Reason(code) + "\r\n" +
                                "Content-Type: text/plain; charset=utf-8\r\n" +
                                "Content-Length: " + bodyBytes.Length + "\r\n" +
                                "Connection: close\r\n\r\n";
                byte[] h = Encoding.ASCII.GetBytes(header);
                ns.Write(h, 0, h.Length);
                ns.Write(bodyBytes, 0, bodyBytes.Length);
                ns.Flush();
                s.Shutdown(SocketShutdown.Send);
                // Wait (bounded) for the client to close its side, so no unread bytes trigger a reset.
                s.ReceiveTimeout = 2000;
                try { while (ns.Read(buf, 0, buf.Length) > 0) { } } catch (IOException) { }
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("SmsGateway: connection error: " + e.Message);
        }
    }

    static int IndexOfHeaderEnd(byte[] b, int len)
    {
        for (int i = 0; i + 3 < len; i++)
            if (b[i] == '\r' && b[i + 1] == '\n' && b[i + 2] == '\r' && b[i + 3] == '\n') return i;
        return -1;
    }

    static void Handle(string requestLine, out int code, out string body)
    {
        string[] parts = requestLine == null ? new string[0] : requestLine.Split(' ');
        if (parts.Length != 3 || !parts[2].StartsWith("HTTP/", StringComparison.Ordinal)) { code = 400; body = "ERR 400 bad request\r\n"; return; }
        if (parts[0] != "GET") { code = 405; body = "ERR 405 only GET is supported\r\n"; return; }

        string target = parts[1];
        int q = target.IndexOf('?');
        string path = q < 0 ? target : target.Substring(0, q);
        var prm = new Dictionary<string, string>(StringComparer.Ordinal);
        if (q >= 0)
            foreach (string pair in target.Substring(q + 1).Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string k = UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                if (!prm.ContainsKey(k)) prm[k] = eq < 0 ? "" : UrlDecode(pair.Substring(eq + 1));
            }

        bool isCredit = path == "/api_http/querycredit.asp", isSend = path == "/api_http/sendsms.asp";
        if (!isCredit && !isSend) { code = 404; body = "ERR 404 unknown service " + path + "\r\n"; return; }
        if (!prm.TryGetValue("user", out string user) || !prm.TryGetValue("password", out string password))
        { code = 400; body = "ERR 400 user and password are required\r\n"; return; }

        lock (gate)
        {
            if (!accounts.TryGetValue(user, out Account acc) || acc.Password != password)
            { code = 401; body = "ERR 401 invalid user or password\r\n"; return; }
            if (isCredit) { code = 200; body = "OK\r\ncredit=" + acc.Credit + "\r\n"; return; }

            prm.TryGetValue("gsm", out string gsm);
            prm.TryGetValue("text", out string text);
            string digits = gsm == null ? "" : gsm.StartsWith("+", StringComparison.Ordinal) ? gsm.Substring(1) : gsm;
            bool numberOk = digits.Length >= 10 && digits.Length <= 15;
            foreach (char ch in digits) if (ch < '0' || ch > '9') numberOk = false;
            if (!numberOk) { code = 400; body = "ERR 400 invalid gsm number\r\n"; return; }
            if (string.IsNullOrEmpty(text)) { code = 400; body = "ERR 400 empty text\r\n"; return; }
            if (acc.Credit < 1) { code = 402; body = "ERR 402 insufficient credit\r\ncredit=" + acc.Credit + "\r\n"; return; }

            acc.Credit--;
            int id = nextId++;
            string line = gsm + "\t" + text.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
            File.AppendAllText(outPath, line + "\n", Utf8);
            Console.Out.WriteLine(line);
            Console.Out.Flush();
            code = 200; body = "OK\r\nmsgid=" + id + "\r\ncredit=" + acc.Credit + "\r\n";
        }
    }

    // Percent-decoding to bytes, then UTF-8; '+' is a space; a malformed %xx is kept as it is.
    static string UrlDecode(string s)
    {
        var bytes = new List<byte>(s.Length);
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (c == '+') bytes.Add((byte)' ');
            else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2]))
            { bytes.Add((byte)((Uri.FromHex(s[i + 1]) << 4) | Uri.FromHex(s[i + 2]))); i += 2; }
            else bytes.AddRange(Utf8.GetBytes(c.ToString()));
        }
        return Utf8.GetString(bytes.ToArray());
    }

    static string Reason(int code)
    {
        switch (code)
        {
            case 200: return "OK";
            case 401: return "Unauthorized";
            case 402: return "Payment Required";
            case 404: return "Not Found";
            case 405: return "Method Not Allowed";
            default: return "Bad Request";
        }
    }
}
