// A stand-in for SQL Server, not SQL Server itself. It speaks just enough of the TDS protocol, as
// Mono's System.Data.SqlClient speaks it, to answer the calls SPROC Function Builder makes: the
// login, "use [database]", sp_databases, the sysobjects query of Connection.ReturnSprocList and
// sp_sproc_columns. Each subfolder of the data folder is a database; its *.sql files hold CREATE
// PROCEDURE statements, and every answer is worked out from their headers when it is asked for.
// One SQL Server login is accepted. Anything else gets an error.
//
// Usage: mono SqlServer.exe <data folder> <user> <password> [port]   (port 1433 unless given)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public class Server
    {
        const string ProcListQuery = "select object_name(id) from sysobjects where type = N'P' and " +
            "ObjectProperty(id, N'IsMSShipped') = 0";

        readonly string folder, user, password;
        readonly TcpListener listener;

        public Server(string folder, string user, string password, int port)
        {
            this.folder = folder;
            this.user = user;
            this.password = password;
            // Listens on the loopback address only, so only this machine can connect, whereas SQL
            // Server can accept connections from other machines.
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: SqlServer.exe <data folder> <user> <password> [port]");
                Environment.Exit(2);
            }
            Server server = new Server(args[0], args[1], args[2], args.Length > 3 ? int.Parse(args[3]) : 1433);
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread accept = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            });
            accept.IsBackground = true;
            accept.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        // One connection: pre-login, login, then requests until the client goes.
        void Serve(TcpClient client)
        {
            string database = "master";
            bool loggedIn = false;
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type, status;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type, out status)) != null)
                    {
                        // A pooled connection that is reused starts again in the login database.
                        if ((status & 0x08) != 0)
                            database = "master";
                        Tokens reply = new Tokens();
                        if (type == 0x12)
                            PreLogin(reply);
                        else if (type == 0x10)
                            loggedIn = Login(message, reply);
                        else if (!loggedIn)
                            return;
                        else if (type == 0x01)
                        {
                            int headers = BitConverter.ToInt32(message, 0);
                            Batch(Encoding.Unicode.GetString(message, headers, message.Length - headers), ref database, reply);
                        }
                        else if (type == 0x03)
                            Rpc(message, database, reply);
                        else
                            reply.Error(16, 40000, "The SQL Server stand-in does not support TDS message type " + type + ".", 0xFD);
                        WriteMessage(stream, reply.ToArray());
                    }
                }
                catch (IOException) { }
            }
        }

        static byte[] ReadMessage(Stream stream, out byte type, out byte status)
        {
            MemoryStream payload = new MemoryStream();
            byte[] header = new byte[8];
            type = status = 0;
            do
            {
                if (!ReadFully(stream, header, 8))
                    return null;
                type = header[0];
                status = (byte)(status | header[1]);
                int length = (header[2] << 8) | header[3];
                byte[] data = new byte[length - 8];
                if (!ReadFully(stream, data, data.Length))
                    return null;
                payload.Write(data, 0, data.Length);
            } while ((header[1] & 0x01) == 0);
            return payload.ToArray();
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        // Replies longer than a packet are split; only the last packet is marked as the end.
        static void WriteMessage(Stream stream, byte[] payload)
        {
            const int packetSize = 4096;
            int offset = 0;
            byte number = 1;
            do
            {
                int chunk = Math.Min(packetSize - 8, payload.Length - offset);
                bool last = offset + chunk == payload.Length;
                byte[] packet = new byte[chunk + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = number++;
                Buffer.BlockCopy(payload, offset, packet, 8, chunk);
                stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < payload.Length);
            stream.Flush();
        }

        static void PreLogin(Tokens reply)
        {
            // Option table: VERSION, ENCRYPTION (not supported), INSTOPT, MARS; then their data.
            byte[][] options = { new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }, new byte[] { 0x02 },
                                 new byte[] { 0x00 }, new byte[] { 0x00 } };
            byte[] tokens = { 0, 1, 2, 4 };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.Byte(tokens[i]);
                reply.UShortBE(offset);
                reply.UShortBE(options[i].Length);
                offset += options[i].Length;
            }
            reply.Byte(0xFF);
            foreach (byte[] option in options)
                reply.Bytes(option);
        }

        bool Login(byte[] login, Tokens reply)
        {
            string name = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 40), BitConverter.ToUInt16(login, 42) * 2);
            byte[] secret = new byte[BitConverter.ToUInt16(login, 46) * 2];
            Buffer.BlockCopy(login, BitConverter.ToUInt16(login, 44), secret, 0, secret.Length);
            for (int i = 0; i < secret.Length; i++)
            {
                int b = secret[i] ^ 0xA5;
                secret[i] = (byte)(((b << 4) & 0xF0) | (b >> 4));
            }
            // Only the one user and password given to the constructor get in, and they are
            // compared exactly, case included. SQL Server has many logins and Windows
            // authentication, and it compares login names by the server collation.
            if (name != user || Encoding.Unicode.GetString(secret) != password)
            {
                reply.Error(14, 18456, "Login failed for user '" + name + "'.", 0xFD, 1);
                return false;
            }
            // Every login starts in master and the database named in the login record is ignored,
            // whereas SQL Server switches to that database or to the login's default one.
            reply.EnvChangeDatabase("master", "master");
            // SQL collation: without it SqlClient cannot send an nvarchar parameter.
            reply.Byte(0xE3);
            reply.UShort(8);
            reply.Bytes(new byte[] { 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
            byte[] program = Encoding.Unicode.GetBytes("SQL Server stand-in");
            reply.Byte(0xAD);
            reply.UShort(1 + 4 + 1 + program.Length + 4);
            reply.Bytes(new byte[] { 1, 0x74, 0x00, 0x00, 0x04, (byte)(program.Length / 2) });
            reply.Bytes(program);
            reply.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            reply.Done(0xFD, 0, 0);
            return true;
        }

        void Batch(string text, ref string database, Tokens reply)
        {
            // Only a bracketed use statement is recognised; SQL Server also takes an unbracketed
            // name and runs any other statement.
            Match use = Regex.Match(text, @"^\s*use\s+\[(.+)\]\s*;?\s*$", RegexOptions.IgnoreCase);
            if (use.Success)
            {
                string name = use.Groups[1].Value.Replace("]]", "]");
                string found = Databases().FirstOrDefault(d => string.Equals(d, name, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                {
                    reply.Error(16, 911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.", 0xFD);
                    return;
                }
                reply.EnvChangeDatabase(found, database);
                database = found;
                reply.Done(0xFD, 0, 0);
            }
            else if (Regex.Replace(text.Trim(), @"\s+", " ").Equals(ProcListQuery, StringComparison.OrdinalIgnoreCase))
            {
                List<Procedure> procedures = Procedure.ReadAll(Path.Combine(folder, database));
                reply.ColumnMetadata(new[] { "" }, new[] { false });
                foreach (Procedure procedure in procedures)
                    reply.Row(procedure.Name);
                reply.Done(0xFD, 0x0010, procedures.Count);
            }
            else
                reply.Error(16, 40000, "The SQL Server stand-in does not support this statement: " + text, 0xFD);
        }

        void Rpc(byte[] message, string database, Tokens reply)
        {
            int pos = BitConverter.ToInt32(message, 0);
            int nameLength = BitConverter.ToUInt16(message, pos);
            string name = Encoding.Unicode.GetString(message, pos + 2, nameLength * 2);
            pos += 2 + nameLength * 2 + 2;
            Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            while (pos < message.Length)
            {
                string paramName = Encoding.Unicode.GetString(message, pos + 1, message[pos] * 2);
                pos += 1 + message[pos] * 2 + 1;
                // SQL Server takes parameters of any type; here anything but nvarchar ends the
                // call with an error.
                if (message[pos] != 0xE7)
                {
                    reply.Error(16, 40000, "The SQL Server stand-in takes only nvarchar parameters.", 0xFE);
                    return;
                }
                pos += 1 + 2 + 5;
                int byteCount = BitConverter.ToUInt16(message, pos);
                pos += 2;
                parameters[paramName] = byteCount == 0xFFFF ? null : Encoding.Unicode.GetString(message, pos, byteCount);
                pos += byteCount == 0xFFFF ? 0 : byteCount;
            }

            int rows = 0;
            string procName = name.ToLowerInvariant().Replace("dbo.", "").Replace("[", "").Replace("]", "");
            if (procName == "sp_databases")
            {
                reply.ColumnMetadata(new[] { "DATABASE_NAME", "DATABASE_SIZE", "REMARKS" }, new[] { false, true, false });
                foreach (string db in Databases())
                {
                    // DATABASE_SIZE is counted from the .sql files, as a rounded-down kilobyte
                    // count plus one for each file. Files of 500 and 3000 bytes give 0+1 + 2+1 =
                    // 4. SQL Server reports the size of the database files in kilobytes.
                    reply.Row(db, Directory.GetFiles(Path.Combine(folder, db), "*.sql").Sum(f => (int)(new FileInfo(f).Length / 1024) + 1), null);
                    rows++;
                }
            }
            else if (procName == "sp_sproc_columns")
            {
                string wanted;
                parameters.TryGetValue("@procedure_name", out wanted);
                // SQL Server's sp_sproc_columns returns many more columns, such as
                // PROCEDURE_QUALIFIER, DATA_TYPE, PRECISION and SCALE; only these six are sent.
                reply.ColumnMetadata(new[] { "PROCEDURE_NAME", "COLUMN_NAME", "COLUMN_TYPE", "TYPE_NAME", "LENGTH", "ORDINAL_POSITION" },
                    new[] { false, false, true, false, true, true });
                // The name must match exactly apart from case, whereas SQL Server treats
                // @procedure_name as a pattern that may hold wildcards.
                Procedure procedure = Procedure.ReadAll(Path.Combine(folder, database))
                    .FirstOrDefault(p => string.Equals(p.Name, wanted, StringComparison.OrdinalIgnoreCase));
                if (procedure != null)
                {
                    reply.Row(procedure.Name + ";1", "@RETURN_VALUE", 5, "int", 4, 0);
                    foreach (Parameter p in procedure.Parameters)
                        reply.Row(procedure.Name + ";1", p.Name, p.Output ? 2 : 1, p.TypeName, p.Length, ++rows);
                    rows++;
                }
            }
            else
            {
                reply.Error(16, 2812, "The SQL Server stand-in does not support the procedure '" + name + "'.", 0xFE);
                return;
            }
            reply.Done(0xFF, 0x0010, rows);
            reply.Byte(0x79);
            reply.Int(0);
            reply.Done(0xFE, 0, 0);
        }

        IEnumerable<string> Databases()
        {
            return Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(d => d, StringComparer.OrdinalIgnoreCase);
        }
    }

    public class Parameter
    {
        public string Name, TypeName;
        public int Length;
        public bool Output;
    }

    public class Procedure
    {
        public string Name;
        public List<Parameter> Parameters = new List<Parameter>();

        static readonly Dictionary<string, int> FixedLengths = new Dictionary<string, int>
        {
            { "int", 4 }, { "smallint", 2 }, { "tinyint", 1 }, { "bigint", 8 }, { "bit", 1 }, { "real", 4 },
            { "float", 8 }, { "money", 21 }, { "smallmoney", 12 }, { "datetime", 16 }, { "smalldatetime", 16 },
            { "uniqueidentifier", 16 }
        };

        // Every CREATE PROCEDURE of every *.sql file in a database folder, sorted by nothing but
        // the files' order, as sysobjects would hand them over.
        public static List<Procedure> ReadAll(string databaseFolder)
        {
            List<Procedure> procedures = new List<Procedure>();
            foreach (string file in Directory.GetFiles(databaseFolder, "*.sql").OrderBy(f => f, StringComparer.Ordinal))
            {
                string sql = Regex.Replace(File.ReadAllText(file), @"--[^\n]*|/\*.*?\*/", " ", RegexOptions.Singleline);
                foreach (Match m in Regex.Matches(sql, @"\bcreate\s+proc(?:edure)?\s+((?:\[[^\]]+\]|[\w#@$]+)(?:\s*\.\s*(?:\[[^\]]+\]|[\w#@$]+))?)(.*?)(?<!@\w+\s+)\bas\b",
                    RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    Procedure procedure = new Procedure();
                    procedure.Name = Regex.Replace(m.Groups[1].Value, @"^.*\.\s*", "").Trim('[', ']');
                    string header = m.Groups[2].Value.Trim();
                    if (header.StartsWith("(") && header.EndsWith(")"))
                        header = header.Substring(1, header.Length - 2);
                    foreach (string declaration in SplitTopLevel(header))
                    {
                        Match d = Regex.Match(declaration, @"^\s*(@\w+)\s+(?:as\s+)?(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*\d+\s*)?\))?(.*)$",
                            RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        if (!d.Success)
                            continue;
                        Parameter p = new Parameter();
                        p.Name = d.Groups[1].Value;
                        p.TypeName = d.Groups[2].Value.ToLowerInvariant();
                        p.Output = Regex.IsMatch(d.Groups[4].Value, @"\bout(put)?\b", RegexOptions.IgnoreCase);
                        p.Length = Length(p.TypeName, d.Groups[3].Value);
                        procedure.Parameters.Add(p);
                    }
                    procedures.Add(procedure);
                }
            }
            return procedures;
        }

        // The transfer size in bytes that sp_sproc_columns reports as LENGTH.
        static int Length(string type, string size)
        {
            int n;
            bool sized = int.TryParse(size, out n);
            switch (type)
            {
                case "char": case "varchar": case "binary": case "varbinary":
                    return sized ? n : (size == "" ? 1 : int.MaxValue);
                case "nchar": case "nvarchar":
                    return sized ? 2 * n : (size == "" ? 2 : int.MaxValue);
                case "decimal": case "numeric":
                    return (sized ? n : 18) + 2;
                default:
                    return FixedLengths.TryGetValue(type, out n) ? n : 0;
            }
        }

        static IEnumerable<string> SplitTopLevel(string text)
        {
            int depth = 0, start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if (text[i] == ',' && depth == 0)
                {
                    yield return text.Substring(start, i - start);
                    start = i + 1;
                }
            }
            if (text.Trim() != "")
                yield return text.Substring(start);
        }
    }

    // A reply being put together, token by token.
    class Tokens
    {
        readonly MemoryStream buffer = new MemoryStream();

        public byte[] ToArray() { return buffer.ToArray(); }
        public void Byte(int b) { buffer.WriteByte((byte)b); }
        public void Bytes(byte[] bytes) { buffer.Write(bytes, 0, bytes.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void UShortBE(int v) { Byte(v >> 8); Byte(v); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }

        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void Done(int token, int status, long rowCount)
        {
            Byte(token);
            UShort(status);
            UShort(0);
            Bytes(BitConverter.GetBytes(rowCount));
        }

        public void EnvChangeDatabase(string newName, string oldName)
        {
            Byte(0xE3);
            UShort(1 + 1 + newName.Length * 2 + 1 + oldName.Length * 2);
            Byte(1);
            BVarChar(newName);
            BVarChar(oldName);
        }

        public void Error(int severity, int number, string message, int doneToken, int state = 1)
        {
            string server = "STANDIN";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int(number);
            Byte(state);
            Byte(severity);
            USVarChar(message);
            BVarChar(server);
            BVarChar("");
            Int(1);
            Done(doneToken, 0x0002, 0);
        }

        // Columns are nvarchar, or int where isInt says so; every column may be null.
        bool[] intColumns;

        public void ColumnMetadata(string[] names, bool[] isInt)
        {
            intColumns = isInt;
            Byte(0x81);
            UShort(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                Int(0);
                UShort(0x0001);
                if (isInt[i])
                    Bytes(new byte[] { 0x26, 0x04 });
                else
                {
                    Byte(0xE7);
                    UShort(8000);
                    Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
                }
                BVarChar(names[i]);
            }
        }

        public void Row(params object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < values.Length; i++)
            {
                if (intColumns[i])
                {
                    if (values[i] == null)
                        Byte(0);
                    else
                    {
                        Byte(4);
                        Int((int)values[i]);
                    }
                }
                else if (values[i] == null)
                    UShort(0xFFFF);
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes((string)values[i]);
                    UShort(text.Length);
                    Bytes(text);
                }
            }
        }
    }
}
