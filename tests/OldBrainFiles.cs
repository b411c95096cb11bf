/*
 * Builds on disk the data of an old-format brain for import tests: a .brain file of XML whose
 * preferences are HTML-encoded twice, and binary .tbl files under brain_cdbb. WriteTable lays out
 * a header of column name, type code and byte length, then rows of one flag-prefixed value per
 * column, all numbers big-endian. WriteSample uses both to write one fixed brain of five thoughts
 * with links, a note, an attachment, attributes and files in Files, and returns the uppercase
 * Guids it gave the thoughts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace WelreLio.Tests
{
    /// <summary>
    /// Writes the data folder of an old-format brain: the .brain preferences file and the
    /// brain_cdbb table files as TblFileConnector reads them (big-endian column headers of a
    /// UTF-16 name, a type code and a byte length; fixed-length rows of a null flag and a value).
    /// </summary>
    public sealed class OldBrainFiles
    {
        /// <summary>
        /// Type codes written into each column header; WriteTable picks a value's encoding by them,
        /// and any other code is written as fixed-length UTF-16 text.
        /// </summary>
        public const int Int = 4, Timestamp = 93, Double = 8, VarChar = 12;

        /// <summary>
        /// Length is the byte size of a text value; number columns keep 0, which is still written
        /// into the header.
        /// </summary>
        public sealed class Column
        {
            public string Name;
            public int Type;
            public int Length;

            public Column(string name, int type, int length = 0)
            {
                Name = name;
                Type = type;
                Length = length;
            }
        }

        /// <summary>
        /// Each pin becomes a Pin element holding a thought's Guid string; homeId is the number of
        /// the home thought in the THOUGHTS table.
        /// </summary>
        public static void WriteBrainFile(string path, Guid brainId, string name, int homeId, params string[] pins)
        {
            var prefs = "<BrainPreferences><BrainOptions><thoughtBackgroundColors>false</thoughtBackgroundColors></BrainOptions>" +
                        "<BrainColors><Color Number=\"1\">336699</Color></BrainColors><BrainPins>" +
                        string.Concat(pins.Select(p => $"<Pin>{p}</Pin>")) + "</BrainPins></BrainPreferences>";
            // The file is decoded once as a whole and the preferences once more.
            var encodedPrefs = WebUtility.HtmlEncode(WebUtility.HtmlEncode(prefs));
            File.WriteAllText(path, $"<BrainInfo><AppVersion>8010</AppVersion><GUID>{brainId}</GUID><Name>{name}</Name>" +
                                    $"<HomeID>{homeId}</HomeID><xmlPrefs>{encodedPrefs}</xmlPrefs></BrainInfo>");
        }

        /// <summary>
        /// Layout: a 4-byte column count; per column 64 bytes of name, 64 zero bytes, a 4-byte type
        /// and a 4-byte length; then for each row and column two bytes (0, then 1 if a value is
        /// present) and the value. Each row must hold at least as many values as there are columns,
        /// and each value must be boxed as the exact type its column casts to.
        /// </summary>
        public static void WriteTable(string folder, string table, Column[] columns, params object[][] rows)
        {
            Directory.CreateDirectory(folder);
            using var writer = new BinaryWriter(File.Create(Path.Combine(folder, table + ".tbl")));
            WriteInt(writer, columns.Length);
            foreach (var column in columns)
            {
                writer.Write(Chars(column.Name, 64));
                writer.Write(new byte[64]);
                WriteInt(writer, column.Type);
                WriteInt(writer, column.Length);
            }
            foreach (var row in rows)
            {
                for (var i = 0; i < columns.Length; i++)
                {
                    var value = row[i];
                    // A null value still writes a zero or blank value after its flag, so every row
                    // has the same length.
                    writer.Write(new byte[] { 0, (byte)(value == null ? 0 : 1) });
                    switch (columns[i].Type)
                    {
                        case Int:
                            WriteInt(writer, value == null ? 0 : (int)value);
                            break;
                        case Timestamp:
                            // Milliseconds since the Unix epoch in 8 bytes; a DateTime with
                            // another Kind is subtracted as is.
                            var ms = value == null ? 0 : (long)((DateTime)value - DateTime.UnixEpoch).TotalMilliseconds;
                            // BitConverter gives the host's byte order, little-endian on common
                            // machines, and Reverse turns that into the big-endian order of the
                            // header.
                            writer.Write(BitConverter.GetBytes(ms).Reverse().ToArray());
                            break;
                        case Double:
                            writer.Write(BitConverter.GetBytes(value == null ? 0 : (double)value).Reverse().ToArray());
                            break;
                        default:
                            // A null string is written as an empty, all-zero field of the column's
                            // length.
                            writer.Write(Chars((string)value ?? "", columns[i].Length));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// UTF-16 big-endian, zero-padded or cut at length bytes; "ENTRYID" gives 14 bytes and 50
        /// zeros in a 64-byte name field. An 80-byte field holds 40 characters, so a 36-character
        /// Guid fits.
        /// </summary>
        private static byte[] Chars(string text, int length)
        {
            var bytes = new byte[length];
            var encoded = Encoding.BigEndianUnicode.GetBytes(text);
            Array.Copy(encoded, bytes, Math.Min(length, encoded.Length));
            return bytes;
        }

        private static void WriteInt(BinaryWriter writer, int value)
        {
            writer.Write(BitConverter.GetBytes(value).Reverse().ToArray());
        }

        /// <summary>
        /// A brain "Old" with thoughts Home (1), Garden (2), Tomatoes (3), Beans (4) and a
        /// meeting event (5); Garden is Home's child, Tomatoes and Beans Garden's (one link
        /// stored from the child's side), jumps Tomatoes-Beans and Tomatoes-meeting; a note and a file on Tomatoes,
        /// an icon on Beans, the wallpaper, a pin on Beans and the event's attributes.
        /// </summary>
        public static Dictionary<int, string> WriteSample(string dataFolder, string brainFile, Guid brainId)
        {
            Directory.CreateDirectory(dataFolder);
            // Keys 0 to 5; keys 1 to 5 match the thought ids in THOUGHTS, and the Guids are
            // uppercase.
            var guids = Enumerable.Range(0, 6).ToDictionary(i => i, i => Guid.NewGuid().ToString().ToUpperInvariant());
            // Home is thought 1 and the one pin is Beans' Guid.
            WriteBrainFile(brainFile, brainId, "Old", 1, guids[4]);
            var tables = Path.Combine(dataFolder, "brain_cdbb");
            var created = new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Utc);
            // Entries 10 and 11 both belong to Tomatoes (object 3): entry 10 carries the note body
            // file, entry 11 the attachment through ATTACHMENTTOENTRY.
            WriteTable(tables, "ENTRYTOOBJECT",
                new[] { new Column("ENTRYID", Int), new Column("OBJECTID", Int), new Column("OBJECTTYPE", Int) },
                new object[] { 10, 3, 0 }, new object[] { 11, 3, 0 });
            // Tomatoes' note count of 1 matches its single note entry.
            WriteTable(tables, "THOUGHTS",
                new[] { new Column("ID", Int), new Column("GUID", VarChar, 80), new Column("NAME", VarChar, 64),
                    new Column("CREATIONDATETIME", Timestamp), new Column("ISTYPE", Int), new Column("CACHEDNOTESCOUNT", Int) },
                new object[] { 1, guids[1], "Home", created, 0, 0 },
                new object[] { 2, guids[2], "Garden", created, 0, 0 },
                new object[] { 3, guids[3], "Tomatoes", created, 0, 1 },
                new object[] { 4, guids[4], "Beans", created, 0, 0 },
                new object[] { 5, guids[5], "Meeting", created, 2, 0 });
            // Rows 4 and 5 store the Tomatoes–Beans jump once from each side, the second with
            // ISBACKWARD set, both named companions; row 2 is the link stored from the child's
            // side. A null NAME is written with flag 0.
            WriteTable(tables, "LINKS",
                new[] { new Column("ID", Int), new Column("GUID", VarChar, 80), new Column("IDA", Int), new Column("IDB", Int),
                    new Column("DIR", Int), new Column("MEANING", Int), new Column("ISBACKWARD", Int), new Column("NAME", VarChar, 40),
                    new Column("CREATIONDATETIME", Timestamp) },
                new object[] { 1, Guid.NewGuid().ToString(), 1, 2, 2, 0, 0, null, created },
                new object[] { 2, Guid.NewGuid().ToString(), 3, 2, 1, 0, 0, null, created },
                new object[] { 3, Guid.NewGuid().ToString(), 2, 4, 2, 0, 0, null, created },
                new object[] { 4, Guid.NewGuid().ToString(), 3, 4, 3, 0, 0, "companions", created },
                new object[] { 5, Guid.NewGuid().ToString(), 4, 3, 3, 0, 1, "companions", created },
                new object[] { 6, Guid.NewGuid().ToString(), 3, 5, 3, 0, 0, null, created });
            WriteTable(tables, "ATTACHMENTTOENTRY",
                new[] { new Column("ATTACHMENTID", Int), new Column("ENTRYID", Int) },
                new object[] { 20, 11 });
            // LOCATION is relative: the Tomatoes Guid folder plus plan.txt, the file written under
            // Files below; 45 characters fit the 160-byte field.
            WriteTable(tables, "ATTACHMENTS",
                new[] { new Column("ID", Int), new Column("GUID", VarChar, 80), new Column("NAME", VarChar, 40),
                    new Column("ATTACHMENTTYPE", Int), new Column("LOCATION", VarChar, 160), new Column("CREATIONDATETIME", Timestamp) },
                new object[] { 20, Guid.NewGuid().ToString(), "plan.txt", 1, guids[3] + "/plan.txt", created });
            WriteTable(tables, "ENTRIES",
                new[] { new Column("ID", Int), new Column("GUID", VarChar, 80), new Column("CREATIONDATETIME", Timestamp) },
                new object[] { 10, Guid.NewGuid().ToString(), created });
            // The body file is named after entry 10, the note entry of Tomatoes.
            File.WriteAllText(Path.Combine(tables, "ENTRIES-BODY-10.clb"), "<html><body><p>Plant in May</p></body></html>");
            WriteTable(tables, "SYNCPOINTS",
                new[] { new Column("GUID", VarChar, 80), new Column("SYNCDATETIME", Timestamp) },
                new object[] { Guid.NewGuid().ToString(), created });
            var attribute = new[] { new Column("THOUGHTID", Int), new Column("ATTRIBUTEID", Int) };
            // 2.0 must stay a double literal, since the Double case casts to double and a boxed
            // int would throw.
            WriteTable(tables, "ATTRIBUTEDOUBLEDATA", attribute.Append(new Column("DATAVALUE", Double)).ToArray(),
                new object[] { 5, 4, 2.0 });
            WriteTable(tables, "ATTRIBUTETIMESTAMPDATA", attribute.Append(new Column("DATAVALUE", Timestamp)).ToArray(),
                new object[] { 5, 7, new DateTime(2024, 3, 1, 9, 0, 0, DateTimeKind.Utc) },
                new object[] { 5, 1, new DateTime(2024, 3, 1, 10, 0, 0, DateTimeKind.Utc) });
            WriteTable(tables, "ATTRIBUTESTRINGDATA", attribute.Append(new Column("DATAVALUE", VarChar, 40)).ToArray(),
                new object[] { 5, 10, "Town hall" });

            var files = Path.Combine(dataFolder, "Files");
            Directory.CreateDirectory(Path.Combine(files, guids[3]));
            File.WriteAllText(Path.Combine(files, guids[3], "plan.txt"), "dig!");
            Directory.CreateDirectory(Path.Combine(files, guids[4]));
            // The icon file sits in the folder named by Beans' Guid, so it belongs to Beans.
            File.WriteAllBytes(Path.Combine(files, guids[4], "WelreLioIcon.png"), new byte[] { 137, 80, 78, 71 });
            File.WriteAllBytes(Path.Combine(dataFolder, "wallpaper.png"), new byte[] { 137, 80, 78, 71 });
            // A new dictionary with the same pairs, so callers can look up each thought's Guid by
            // its id.
            return guids.ToDictionary(g => g.Key, g => g.Value);
        }
    }
}
