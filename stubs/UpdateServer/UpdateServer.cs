// Stand-in for the program's update server: the MySQL database that a/B.cs reads through MySqlConnector (connection
// string from the settings, sbk.fjB()). It speaks just enough of the MySQL client protocol on 127.0.0.1 to answer
// "SELECT MAX(version) ..." and "SELECT length, data FROM icc_files ..." from one held version and setup file; other
// statements get OK. For tries and tests only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
  public sealed class MySqlUpdateServer : IDisposable
  {
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public int Version;
    public byte[] Setup;

    public MySqlUpdateServer(int version, byte[] setup)
    {
      Version = version;
      Setup = setup;
      listener.Start();
      new Thread(Accept) { IsBackground = true }.Start();
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public string ConnectionString => "Server=127.0.0.1;Port=" + Port + ";Database=icecreamcalculator;User ID=icecream;Password=;SslMode=None;Pooling=false;";

    public void Dispose() => listener.Stop();

    private void Accept()
    {
      try
      {
        while (true)
        {
          TcpClient c = listener.AcceptTcpClient();
          new Thread(() => Serve(c)) { IsBackground = true }.Start();
        }
      }
      catch (Exception) { }
    }

    private void Serve(TcpClient client)
    {
      using (client)
      using (NetworkStream s = client.GetStream())
      {
        try
        {
          byte seq = 0;
          // HandshakeV10: protocol 41, secure connection, plugin auth (mysql_native_password), no SSL
          var hs = new MemoryStream();
          hs.WriteByte(10);
          Str0(hs, "8.0.0-update-standin");
          Int(hs, 1, 4);
          // The scramble is the same on every connection, where a MySQL server sends new random
          // bytes each time.
          hs.Write(Encoding.ASCII.GetBytes("abcdefgh"), 0, 8);
          hs.WriteByte(0);
          uint caps = 0x1 | 0x4 | 0x8 | 0x200 | 0x2000 | 0x8000 | 0x20000 | 0x80000;
          Int(hs, caps & 0xffff, 2);
          hs.WriteByte(33);
          Int(hs, 2, 2);
          Int(hs, caps >> 16, 2);
          hs.WriteByte(21);
          hs.Write(new byte[10], 0, 10);
          Str0(hs, "ijklmnopqrst");
          Str0(hs, "mysql_native_password");
          Send(s, ref seq, hs.ToArray());
          // The login packet is read but never checked, so any user and password get OK; a MySQL
          // server verifies the auth response and can answer with an error.
          Read(s, out seq);
          Send(s, ref seq, Ok());
          while (true)
          {
            byte[] cmd = Read(s, out seq);
            if (cmd == null || cmd[0] == 1)
              return;
            // Only the two SELECTs get rows; any other query or command gets a bare OK, where a
            // MySQL server would run the statement or reply with an error.
            string sql = cmd[0] == 3 ? Encoding.UTF8.GetString(cmd, 1, cmd.Length - 1).Trim().ToUpperInvariant() : "";
            if (sql.StartsWith("SELECT MAX(VERSION)"))
              Rows(s, ref seq, new[] { "version" }, new[] { Encoding.ASCII.GetBytes(Version.ToString()) });
            else if (sql.StartsWith("SELECT LENGTH, DATA"))
              Rows(s, ref seq, new[] { "length", "data" }, new[] { Encoding.ASCII.GetBytes(Setup.Length.ToString()), Setup });
            else
              Send(s, ref seq, Ok());
          }
        }
        catch (Exception) { }
      }
    }

    // a text result set of one row: int columns, the last a blob when it is named "data"
    private static void Rows(Stream s, ref byte seq, string[] names, byte[][] values)
    {
      var m = new MemoryStream();
      LenInt(m, names.Length);
      Send(s, ref seq, m.ToArray());
      foreach (string n in names)
      {
        m = new MemoryStream();
        foreach (string part in new[] { "def", "icecreamcalculator", "icc_files", "icc_files", n, n })
          LenStr(m, Encoding.UTF8.GetBytes(part));
        m.WriteByte(0x0c);
        bool blob = n == "data";
        Int(m, blob ? 63u : 33u, 2);
        Int(m, blob ? 0xffffffffu : 11u, 4);
        m.WriteByte(blob ? (byte)0xfb : (byte)0x03);
        Int(m, blob ? 0x90u : 0x20u, 2);
        m.WriteByte(0);
        Int(m, 0, 2);
        Send(s, ref seq, m.ToArray());
      }
      Send(s, ref seq, Eof());
      m = new MemoryStream();
      foreach (byte[] v in values)
        LenStr(m, v);
      Send(s, ref seq, m.ToArray());
      Send(s, ref seq, Eof());
    }

    private static byte[] Ok() => new byte[] { 0, 0, 0, 2, 0, 0, 0 };
    private static byte[] Eof() => new byte[] { 0xfe, 0, 0, 2, 0 };

    private static void Send(Stream s, ref byte seq, byte[] payload)
    {
      var head = new byte[] { (byte)payload.Length, (byte)(payload.Length >> 8), (byte)(payload.Length >> 16), seq++ };
      s.Write(head, 0, 4);
      s.Write(payload, 0, payload.Length);
    }

    private static byte[] Read(Stream s, out byte seq)
    {
      byte[] head = ReadN(s, 4);
      seq = 0;
      if (head == null)
        return null;
      seq = (byte)(head[3] + 1);
      return ReadN(s, head[0] | head[1] << 8 | head[2] << 16);
    }

    private static byte[] ReadN(Stream s, int n)
    {
      var b = new byte[n];
      for (int got = 0, k; got < n; got += k)
        if ((k = s.Read(b, got, n - got)) <= 0)
          return null;
      return b;
    }

    private static void Int(Stream m, uint v, int bytes)
    {
      for (int i = 0; i < bytes; i++)
        m.WriteByte((byte)(v >> (8 * i)));
    }

    private static void Str0(Stream m, string v)
    {
      byte[] b = Encoding.ASCII.GetBytes(v);
      m.Write(b, 0, b.Length);
      m.WriteByte(0);
    }

    private static void LenInt(Stream m, long v)
    {
      if (v < 251) m.WriteByte((byte)v);
      else if (v < 0x10000) { m.WriteByte(0xfc); Int(m, (uint)v, 2); }
      else if (v < 0x1000000) { m.WriteByte(0xfd); Int(m, (uint)v, 3); }
      else { m.WriteByte(0xfe); Int(m, (uint)v, 4); Int(m, 0, 4); }
    }

    private static void LenStr(Stream m, byte[] v)
    {
      LenInt(m, v.Length);
      m.Write(v, 0, v.Length);
    }
  }
}
