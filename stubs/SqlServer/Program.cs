// Stand-in for Microsoft SQL Server, which cannot be had here. It listens on 127.0.0.1 (port 1433, or
// BUSMAP_TDS_PORT) and speaks just enough TDS 7.4 for Mono's System.Data.SqlClient: PRELOGIN (no encryption),
// LOGIN7, RPC calls of stored procedures with Int, Bit, TinyInt, Float and NVarChar parameters, and SQL
// batches. Each call is handed on to MariaDB as CALL name(?, ...), each batch as its text, through
// MySqlConnector (connection string in BUSMAP_MARIADB); result sets, row counts and errors go back to the
// client as TDS tokens.
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

string mariadb = Environment.GetEnvironmentVariable("BUSMAP_MARIADB")
    ?? throw new InvalidOperationException("BUSMAP_MARIADB (the MariaDB connection string) is not set");
int port = int.Parse(Environment.GetEnvironmentVariable("BUSMAP_TDS_PORT") ?? "1433");
TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() => new TdsSession(client, mariadb).Run()) { IsBackground = true }.Start();
}

class TdsSession
{
    const int PacketSize = 4096;
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly MySqlConnection db;

    public TdsSession(TcpClient client, string mariadb)
    {
        this.client = client;
        stream = client.GetStream();
        db = new MySqlConnection(mariadb);
    }

    public void Run()
    {
        try
        {
            byte type;
            byte[] message;
            while ((message = ReadMessage(out type)) != null)
            {
                if (type == 0x12) Send(PreLogin());
                else if (type == 0x10) Send(Login());
                else if (type == 0x03) Send(Rpc(message));
                else if (type == 0x01) Send(Batch(message));
                else Send(Error("TDS message type " + type + " is not supported by the stand-in", true));
            }
        }
        catch (IOException) { }
        finally
        {
            db.Dispose();
            client.Close();
        }
    }

    // A message is one or more packets; only status bit 0x01 ends it.
    byte[] ReadMessage(out byte type)
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        while (true)
        {
            if (!ReadExactly(header)) return null;
            type = header[0];
            byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadExactly(body)) return null;
            message.Write(body);
            if ((header[1] & 0x01) != 0) return message.ToArray();
        }
    }

    bool ReadExactly(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
        return true;
    }

    void Send(byte[] message)
    {
        byte packetId = 1;
        for (int offset = 0; offset < message.Length || offset == 0; offset += PacketSize - 8, packetId++)
        {
            int length = Math.Min(PacketSize - 8, message.Length - offset);
            bool last = offset + length >= message.Length;
            byte[] packet = new byte[length + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            packet[6] = packetId;
            Array.Copy(message, offset, packet, 8, length);
            stream.Write(packet);
            if (last) break;
        }
    }

    static byte[] PreLogin()
    {
        // options VERSION, ENCRYPTION (2: not supported), INSTOPT, MARS, then their data
        byte[][] data = { new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
        MemoryStream ms = new MemoryStream();
        int offset = tokens.Length * 5 + 1;
        for (int i = 0; i < tokens.Length; i++)
        {
            ms.WriteByte(tokens[i]);
            ms.Write(new[] { (byte)(offset >> 8), (byte)offset, (byte)0, (byte)data[i].Length });
            offset += data[i].Length;
        }
        ms.WriteByte(0xFF);
        foreach (byte[] d in data) ms.Write(d);
        return ms.ToArray();
    }

    /// <summary>
    /// The LOGIN7 message is never read, so user name, password and requested database are ignored
    /// and every login succeeds. SQL Server authenticates the login and can refuse it.
    /// </summary>
    byte[] Login()
    {
        db.Open();
        BinaryWriter w = new BinaryWriter(new MemoryStream());
        EnvChange(w, 1, BVarChar(db.Database), BVarChar("master"));
        // SQL_Latin1_General_CP1_CI_AS: without a collation the client fails on its first string parameter
        EnvChange(w, 7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });
        // The packet size is fixed at 4096 whatever the client asked for, where SQL Server takes
        // the size requested in LOGIN7 within its limits.
        EnvChange(w, 4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
        byte[] program = BVarChar("Microsoft SQL Server");
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + program.Length + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        w.Write(program);
        w.Write(new byte[] { 11, 0, 0x0B, 0xB8 });
        Done(w, 0xFD, 0, 0, 0);
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(1 + newValue.Length + oldValue.Length));
        w.Write(type);
        w.Write(newValue);
        w.Write(oldValue);
    }

    static byte[] BVarChar(string s)
    {
        byte[] text = Encoding.Unicode.GetBytes(s);
        byte[] result = new byte[text.Length + 1];
        result[0] = (byte)s.Length;
        text.CopyTo(result, 1);
        return result;
    }

    static void Done(BinaryWriter w, byte token, ushort status, ushort command, long rows)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(rows);
    }

    byte[] Rpc(byte[] message)
    {
        BinaryReader r = new BinaryReader(new MemoryStream(message));
        r.ReadBytes(r.ReadInt32() - 4);                     // ALL_HEADERS
        ushort nameLength = r.ReadUInt16();
        if (nameLength == 0xFFFF)
            return Error("procedures by id are not supported by the stand-in", true);
        string procedure = Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
        r.ReadUInt16();                                     // option flags
        List<object> values = new List<object>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            // Parameter names and output flags are discarded and values go to the procedure by
            // position. Named arguments given out of order and output parameters do not behave as
            // they do against SQL Server.
            r.ReadBytes(r.ReadByte() * 2);                  // parameter name
            r.ReadByte();                                   // status flags
            values.Add(ReadValue(r));
        }
        MySqlCommand cmd = new MySqlCommand("CALL `" + procedure.Replace("`", "") + "`(" +
            string.Join(", ", values.Select((v, i) => "@p" + i)) + ")", db);
        for (int i = 0; i < values.Count; i++)
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        return Execute(cmd, true);
    }

    byte[] Batch(byte[] message)
    {
        int headers = BitConverter.ToInt32(message, 0);     // ALL_HEADERS
        // The batch text reaches MariaDB unchanged, so it runs only if it is SQL that MariaDB
        // accepts. It is not treated as Transact-SQL.
        return Execute(new MySqlCommand(Encoding.Unicode.GetString(message, headers, message.Length - headers), db), false);
    }

    byte[] Execute(MySqlCommand cmd, bool procedure)
    {
        BinaryWriter w = new BinaryWriter(new MemoryStream());
        try
        {
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount > 0)
                        WriteResultSet(w, reader);
                } while (reader.NextResult());
                if (reader.RecordsAffected >= 0)                    // DONEINPROC or DONE: MORE | COUNT, INSERT
                    Done(w, procedure ? (byte)0xFF : (byte)0xFD, 0x0011, 0xC3, reader.RecordsAffected);
            }
        }
        catch (MySqlException ex)
        {
            return Error(ex.Message, !procedure);
        }
        if (!procedure)
        {
            Done(w, 0xFD, 0, 0, 0);
            return ((MemoryStream)w.BaseStream).ToArray();
        }
        // The return status is always 0, whereas SQL Server sends the value of the procedure's
        // RETURN statement.
        w.Write((byte)0x79);                                // RETURNSTATUS
        w.Write(0);
        Done(w, 0xFE, 0, 0xE0, 0);                          // DONEPROC
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26:                                      // INTN (Int, TinyInt)
            case 0x68:                                      // BITN
            case 0x6D:                                      // FLTN
                r.ReadByte();
                byte length = r.ReadByte();
                byte[] v = r.ReadBytes(length);
                if (length == 0) return DBNull.Value;
                if (type == 0x6D) return length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v);
                if (type == 0x68) return v[0] != 0;
                return length == 1 ? v[0] : length == 2 ? BitConverter.ToInt16(v) : length == 4 ? BitConverter.ToInt32(v) : BitConverter.ToInt64(v);
            case 0xE7:                                      // NVARCHAR
            case 0xA7:                                      // VARCHAR
                ushort maxLength = r.ReadUInt16();
                r.ReadBytes(5);                             // collation
                byte[] text;
                if (maxLength == 0xFFFF)                    // (MAX): chunks
                {
                    if (r.ReadUInt64() == ulong.MaxValue) return DBNull.Value;
                    MemoryStream chunks = new MemoryStream();
                    for (int chunk; (chunk = r.ReadInt32()) != 0; ) chunks.Write(r.ReadBytes(chunk));
                    text = chunks.ToArray();
                }
                else
                {
                    ushort size = r.ReadUInt16();
                    if (size == 0xFFFF) return DBNull.Value;
                    text = r.ReadBytes(size);
                }
                return type == 0xE7 ? Encoding.Unicode.GetString(text) : Encoding.Latin1.GetString(text);
            default:
                throw new IOException("parameter type " + type + " is not supported by the stand-in");
        }
    }

    static void WriteResultSet(BinaryWriter w, MySqlDataReader reader)
    {
        int count = reader.FieldCount;
        byte[] kinds = new byte[count];
        w.Write((byte)0x81);                                // COLMETADATA
        w.Write((ushort)count);
        for (int i = 0; i < count; i++)
        {
            TypeCode code = Type.GetTypeCode(reader.GetFieldType(i));
            // Every integer column is described as an 8-byte INTN (bigint), every float or decimal
            // column as an 8-byte FLTN, and everything else as nvarchar(8000). Clients see these
            // types rather than the columns' own types.
            kinds[i] = code >= TypeCode.Boolean && code <= TypeCode.UInt64 && code != TypeCode.Char ? (byte)0x26
                : code >= TypeCode.Single && code <= TypeCode.Decimal ? (byte)0x6D : (byte)0xE7;
            w.Write(0);                                     // user type
            w.Write((ushort)0x0001);                        // nullable
            w.Write(kinds[i]);
            if (kinds[i] == 0xE7)
            {
                w.Write((ushort)8000);
                w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
            }
            else
                w.Write((byte)8);
            w.Write(BVarChar(reader.GetName(i)));
        }
        long rows = 0;
        while (reader.Read())
        {
            rows++;
            w.Write((byte)0xD1);                            // ROW
            for (int i = 0; i < count; i++)
            {
                object value = reader.GetValue(i);
                if (kinds[i] == 0xE7)
                {
                    if (value is DBNull) { w.Write((ushort)0xFFFF); continue; }
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    w.Write((ushort)text.Length);
                    w.Write(text);
                }
                else if (value is DBNull)
                    w.Write((byte)0);
                else
                {
                    w.Write((byte)8);
                    if (kinds[i] == 0x26) w.Write(Convert.ToInt64(value));
                    else w.Write(Convert.ToDouble(value));
                }
            }
        }
        Done(w, 0xFF, 0x0011, 0xC1, rows);                  // DONEINPROC: MORE | COUNT, SELECT
    }

    static byte[] Error(string text, bool done)
    {
        BinaryWriter w = new BinaryWriter(new MemoryStream());
        byte[] message = Encoding.Unicode.GetBytes(text);
        byte[] server = BVarChar("BusMap"), procedure = BVarChar("");
        w.Write((byte)0xAA);                                // ERROR
        w.Write((ushort)(4 + 1 + 1 + 2 + message.Length + server.Length + procedure.Length + 4));
        w.Write(50000);
        w.Write((byte)1);
        w.Write((byte)16);
        w.Write((ushort)text.Length);
        w.Write(message);
        w.Write(server);
        w.Write(procedure);
        w.Write(0);
        Done(w, done ? (byte)0xFD : (byte)0xFE, 0x0002, 0, 0);  // DONE or DONEPROC: ERROR
        return ((MemoryStream)w.BaseStream).ToArray();
    }
}
