// Stand-in for Microsoft SQL Server, for this project's tests and example only: it is not SQL Server.
// It listens on 127.0.0.1 at the port it is given and speaks the part of TDS 7.4 that the .NET
// SqlClient uses (prelogin, login, SQL batch, RPC), handing every statement to an in-memory SQLite
// database (Microsoft.Data.Sqlite). At start it runs the schema script, batches split on GO: tables are
// made in SQLite, and each CREATE PROCEDURE is kept by name to run its body with the call's parameters.
// Usage: dotnet SqlServer.dll PORT path/to/Security.sql

using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// Unlike SQL Server, every connection here shares one in-memory SQLite database built from the
// script, so all data is gone when the process ends.
var db = new Database(File.ReadAllText(args[1]));
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client, db).Run()) { IsBackground = true }.Start();
}

class ResultSet
{
    public List<string> Names = new();
    public List<string> Types = new();
    public List<object[]> Rows = new();
}

class Result
{
    public List<ResultSet> Sets = new();
    public int RecordsAffected = -1;
    public string Error;
}

class Database
{
    readonly SqliteConnection conn = new("Data Source=:memory:");
    readonly Dictionary<string, string> procedures = new(StringComparer.OrdinalIgnoreCase);

    public Database(string script)
    {
        conn.Open();
        foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            var proc = Regex.Match(batch, @"CREATE\s+PROC(?:EDURE)?\s+(\w+).*?\bAS\b(.*)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (proc.Success)
                procedures[proc.Groups[1].Value] = proc.Groups[2].Value;
            else if (batch.Trim().Length > 0 && Execute(batch, new()).Error is string error)
                throw new InvalidOperationException(error);
        }
    }

    /// <summary>
    /// Unlike SQL Server, a procedure here is only its body text, run again with whatever
    /// parameters the call sent. Declared parameters, defaults and errors for missing parameters
    /// are not applied.
    /// </summary>
    public Result Call(string procedure, Dictionary<string, object> parameters)
    {
        if (!procedures.TryGetValue(procedure, out var body))
            return new Result { Error = "Could not find stored procedure '" + procedure + "'." };
        return Execute(body, parameters);
    }

    public Result Execute(string sql, Dictionary<string, object> parameters)
    {
        // EXEC (@p) runs the text held in @p; SELECT TOP n becomes LIMIT n.
        sql = Regex.Replace(sql, @"\bEXEC(?:UTE)?\s*\(\s*(@\w+)\s*\)",
            m => parameters.TryGetValue(m.Groups[1].Value, out var text) ? Convert.ToString(text) : m.Value, RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bSELECT\s+TOP\s+(\d+)\s+([^;]*)", "SELECT $2 LIMIT $1", RegexOptions.IgnoreCase);
        var result = new Result();
        lock (conn)
        {
            using var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var p in parameters)
                cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
            try
            {
                using var reader = cmd.ExecuteReader();
                do
                {
                    if (reader.FieldCount == 0) continue;
                    var set = new ResultSet();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        set.Names.Add(reader.GetName(i));
                        set.Types.Add(TdsType(reader.GetDataTypeName(i)));
                    }
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        set.Rows.Add(row);
                    }
                    // An expression has no declared type: COUNT and MAX answer int, as SQL Server's do, text nvarchar.
                    for (int i = 0; i < set.Types.Count; i++)
                        set.Types[i] ??= set.Rows.Select(r => r[i]).FirstOrDefault(v => v is not DBNull) is string ? "nvarchar" : "int";
                    result.Sets.Add(set);
                } while (reader.NextResult());
                result.RecordsAffected = reader.RecordsAffected;
            }
            catch (SqliteException e)
            {
                return new Result { Error = e.Message };
            }
        }
        return result;
    }

    /// <summary>
    /// Only character, bit and int columns keep a matching type. SQL Server reports other declared
    /// types such as datetime or decimal as themselves, but here they go out as nvarchar or int,
    /// chosen by their first non-null value.
    /// </summary>
    static string TdsType(string declared)
    {
        declared = declared.ToLowerInvariant();
        if (declared.Contains("char")) return "nvarchar";
        return declared == "bit" || declared == "int" ? declared : null;
    }
}

class Session
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly Database db;
    byte[] data;
    int pos;

    public Session(TcpClient client, Database db)
    {
        this.client = client;
        stream = client.GetStream();
        this.db = db;
    }

    public void Run()
    {
        try
        {
            for (int type; (type = ReadMessage()) >= 0;)
            {
                pos = 0;
                var reply = type switch
                {
                    0x12 => PreLogin(),
                    0x10 => Login(),
                    0x01 => Batch(),
                    0x03 => Rpc(),
                    _ => null
                };
                if (reply != null) Send(reply);
            }
        }
        catch (IOException) { }
        finally { client.Close(); }
    }

    // One message: packets up to the one whose status has the end-of-message bit.
    int ReadMessage()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        int type;
        do
        {
            if (!ReadExactly(header)) return -1;
            type = header[0];
            var payload = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(payload)) return -1;
            message.Write(payload);
        } while ((header[1] & 0x01) == 0);
        data = message.ToArray();
        return type;
    }

    bool ReadExactly(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
        return true;
    }

    void Send(byte[] message)
    {
        const int size = 4096 - 8;
        byte packet = 1;
        for (int offset = 0; ; offset += size, packet++)
        {
            int length = Math.Min(size, message.Length - offset);
            bool last = offset + length >= message.Length;
            stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet, 0 });
            stream.Write(message, offset, length);
            if (last) return;
        }
    }

    static byte[] PreLogin() => new byte[]
    {
        0x00, 0, 16, 0, 6,   // VERSION
        0x01, 0, 22, 0, 1,   // ENCRYPTION
        0x04, 0, 23, 0, 1,   // MARS
        0xFF,
        16, 0, 0, 0, 0, 0,
        0x02,                // encryption not supported
        0x00,
    };

    /// <summary>
    /// Unlike SQL Server, the login packet is never read, so any user name and password are
    /// accepted.
    /// </summary>
    static byte[] Login()
    {
        var w = new Writer();
        w.Byte(0xE3); w.UShort(8); w.Byte(7); w.Byte(5); w.Bytes(Collation); w.Byte(0); // ENVCHANGE: SQL collation
        const string name = "SQL Server stand-in";
        w.Byte(0xAD); w.UShort(1 + 4 + 1 + name.Length * 2 + 4);                         // LOGINACK
        w.Byte(1); w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); w.BVarChar(name); w.Bytes(new byte[] { 16, 0, 0, 0 });
        Done(w, DONE, 0, 0, 0);
        return w.ToArray();
    }

    byte[] Batch()
    {
        pos = BitConverter.ToInt32(data, 0); // ALL_HEADERS
        return Reply(db.Execute(Encoding.Unicode.GetString(data, pos, data.Length - pos), new()), DONE);
    }

    byte[] Rpc()
    {
        pos = BitConverter.ToInt32(data, 0); // ALL_HEADERS
        int nameLength = UShort();
        string procedure = nameLength == 0xFFFF ? (UShort() == 10 ? "sp_executesql" : "?") : Text(nameLength * 2);
        pos += 2; // option flags
        var values = new List<KeyValuePair<string, object>>();
        while (pos < data.Length)
        {
            string name = Text(data[pos++] * 2);
            pos++; // status flags
            values.Add(new(name, Value()));
        }
        Result result;
        if (procedure == "sp_executesql")
            result = db.Execute((string)values[0].Value, new(values.Skip(2)));
        else
            result = db.Call(procedure, new(values));
        return Reply(result, DONEPROC);
    }

    // A parameter's TYPE_INFO and value; integers and bits bind to SQLite as long, strings as text.
    object Value()
    {
        byte type = data[pos++];
        switch (type)
        {
            case 0x26: // INTN
            case 0x68: // BITN
                {
                    pos++;
                    int length = data[pos++];
                    object value = length switch
                    {
                        0 => null,
                        1 => (long)data[pos],
                        2 => (long)BitConverter.ToInt16(data, pos),
                        4 => (long)BitConverter.ToInt32(data, pos),
                        _ => BitConverter.ToInt64(data, pos),
                    };
                    pos += length;
                    return value;
                }
            case 0xE7: // NVARCHAR
                {
                    int max = UShort();
                    pos += 5; // collation
                    if (max == 0xFFFF) return Plp();
                    int length = UShort();
                    return length == 0xFFFF ? null : Text(length);
                }
            case 0x63: // NTEXT
                {
                    pos += 4 + 5; // max length, collation
                    int length = BitConverter.ToInt32(data, pos);
                    pos += 4;
                    return length == -1 ? null : Text(length);
                }
            default:
                throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
        }
    }

    // Partially length-prefixed: total length (all ones for null), then chunks up to a zero-length one.
    string Plp()
    {
        if (BitConverter.ToUInt64(data, pos) == ulong.MaxValue) { pos += 8; return null; }
        pos += 8;
        var text = new StringBuilder();
        for (int chunk; (chunk = BitConverter.ToInt32(data, pos)) != 0;)
        {
            pos += 4;
            text.Append(Text(chunk));
        }
        pos += 4;
        return text.ToString();
    }

    int UShort()
    {
        pos += 2;
        return BitConverter.ToUInt16(data, pos - 2);
    }

    string Text(int bytes)
    {
        pos += bytes;
        return Encoding.Unicode.GetString(data, pos - bytes, bytes);
    }

    static byte[] Reply(Result result, byte doneToken)
    {
        var w = new Writer();
        if (result.Error != null)
        {
            const string server = "SqlServerStandIn";
            // Every error is sent with number 50000, state 1 and severity 16. SQL Server gives
            // each error its own number, so code that branches on SqlException.Number only ever
            // sees 50000 here.
            w.Byte(0xAA); w.UShort(4 + 1 + 1 + 2 + result.Error.Length * 2 + 1 + server.Length * 2 + 1 + 4); // ERROR
            w.Int(50000); w.Byte(1); w.Byte(16);
            w.UShort(result.Error.Length); w.Bytes(Encoding.Unicode.GetBytes(result.Error));
            w.BVarChar(server); w.BVarChar(""); w.Int(1);
            Done(w, doneToken, 0x02, 0, 0);
            return w.ToArray();
        }
        foreach (var set in result.Sets)
        {
            w.Byte(0x81); w.UShort(set.Names.Count); // COLMETADATA
            for (int i = 0; i < set.Names.Count; i++)
            {
                w.Int(0); w.UShort(0x0001);
                switch (set.Types[i])
                {
                    case "int": w.Byte(0x26); w.Byte(4); break;
                    case "bit": w.Byte(0x68); w.Byte(1); break;
                    default: w.Byte(0xE7); w.UShort(8000); w.Bytes(Collation); break;
                }
                w.BVarChar(set.Names[i]);
            }
            foreach (var row in set.Rows)
            {
                w.Byte(0xD1); // ROW
                for (int i = 0; i < row.Length; i++)
                {
                    object v = row[i];
                    switch (set.Types[i])
                    {
                        case "int":
                            if (v is DBNull) w.Byte(0); else { w.Byte(4); w.Int(Convert.ToInt32(v)); }
                            break;
                        case "bit":
                            if (v is DBNull) w.Byte(0); else { w.Byte(1); w.Byte(Convert.ToInt64(v) != 0 ? 1 : 0); }
                            break;
                        default:
                            if (v is DBNull) w.UShort(0xFFFF);
                            else { var bytes = Encoding.Unicode.GetBytes(Convert.ToString(v)); w.UShort(bytes.Length); w.Bytes(bytes); }
                            break;
                    }
                }
            }
            Done(w, doneToken == DONE ? DONE : DONEINPROC, 0x11, 0xC1, set.Rows.Count); // more, count; SELECT
        }
        if (result.RecordsAffected >= 0)
            Done(w, doneToken, 0x10, 0xC5, result.RecordsAffected); // count of the rows changed
        else
            Done(w, doneToken, 0, 0xC1, 0);
        return w.ToArray();
    }

    static void Done(Writer w, byte token, int status, int curCmd, long count)
    {
        w.Byte(token); w.UShort(status); w.UShort(curCmd); w.Long(count);
    }
}

class Writer
{
    readonly MemoryStream stream = new();
    readonly BinaryWriter writer;
    public Writer() { writer = new BinaryWriter(stream); }
    public void Byte(int v) => writer.Write((byte)v);
    public void UShort(int v) => writer.Write((ushort)v);
    public void Int(int v) => writer.Write(v);
    public void Long(long v) => writer.Write(v);
    public void Bytes(byte[] v) => writer.Write(v);
    public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public byte[] ToArray() { writer.Flush(); return stream.ToArray(); }
}
