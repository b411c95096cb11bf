/*
 * Decodes big-endian values from a BinaryReader for the table reader in this class. TableEntry
 * describes one column of the file header: a name, a numeric type code matched against EntryType,
 * and a byte length; TableEntry.Read pulls one such header entry from the stream. BigEndian reads
 * fixed-width numbers by taking the raw bytes, reversing them and handing them to BitConverter,
 * which gives the right value on a little-endian machine. Strings, dates and ids are built on top
 * of those byte reads. Every helper advances the shared reader, so callers must consume header and
 * record bytes in exact file order.
 */
using System;
using System.Text;
using System.IO;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xxxx_x__xx_x_x_x__x
{
    public partial class __x______x_x_xx_____xx : _xx_x_xx_x__x___x_xx__x_
    {
        /// <summary>
        /// Handed to the BinaryReader constructor; the helpers below decode raw bytes themselves
        /// and do not go through the reader's own char or string methods.
        /// </summary>
        private static readonly System.Text.Encoding
            FileEncoding = System.Text.Encoding.BigEndianUnicode;

        private class TableEntry
        {
            /// <summary>
            /// The numeric values are the type codes stored in each header entry; GetRecordSize and
            /// SkipEntry map each code to a value width, and a code not listed here falls through
            /// to their default branch.
            /// </summary>
            public enum EntryType
            {
                None = -1,
                Integer = -5,
                Long = 4,
                String = 1,
                Binary = 12,
                DateTime = 93,
                Double = 8,
                Marker = 2005
            }

            public string Name
            {
                get;
                set;
            }

            public int Type
            {
                get;
                set;
            }

            public int Length
            {
                get;
                set;
            }

            /// <summary>
            /// A header entry takes 136 bytes: 64 bytes decoded as a 32-character UTF-16BE name,
            /// another 64 bytes passed over unread, then the type code and the byte length as
            /// big-endian int32 values.
            /// </summary>
            public static __x______x_x_xx_____xx.TableEntry Read(System.IO.BinaryReader reader)
            {
                __x______x_x_xx_____xx.TableEntry entry = new __x______x_x_xx_____xx.TableEntry()
                {
                    Name = __x______x_x_xx_____xx.BigEndian.ReadString(reader, 64)
                };
                // The name field is 128 bytes wide but only its first half is decoded, so this
                // jump is needed to land on the type code.
                reader.BaseStream.Position = reader.BaseStream.Position + 64L;
                entry.Type = __x______x_x_xx_____xx.BigEndian.ReadInt32(reader);
                entry.Length = __x______x_x_xx_____xx.BigEndian.ReadInt32(reader);
                return entry;
            }
        }

        private static class BigEndian
        {
            /// <summary>
            /// Widened to int; the record readers use it for the two-byte presence flag that comes
            /// before each value.
            /// </summary>
            public static int ReadInt16(System.IO.BinaryReader reader)
            {
                byte[] item = reader.ReadBytes(2);
                System.Array.Reverse(item);
                return System.BitConverter.ToInt16(item, 0);
            }

            public static int ReadInt32(System.IO.BinaryReader reader)
            {
                byte[] item = reader.ReadBytes(4);
                System.Array.Reverse(item);
                return System.BitConverter.ToInt32(item, 0);
            }

            public static long ReadInt64(System.IO.BinaryReader reader)
            {
                byte[] item = reader.ReadBytes(8);
                System.Array.Reverse(item);
                return System.BitConverter.ToInt64(item, 0);
            }

            public static double ReadDouble(System.IO.BinaryReader reader)
            {
                byte[] item = reader.ReadBytes(8);
                System.Array.Reverse(item);
                return System.BitConverter.ToDouble(item, 0);
            }

            /// <summary>
            /// length counts bytes, two per character. Null characters are dropped wherever they
            /// occur, not just at the end, so a padded field comes back trimmed; for example, 8
            /// bytes holding "AB" followed by zeros yield "AB".
            /// </summary>
            public static string ReadString(System.IO.BinaryReader reader, int length)
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                for (int i = 0; i < length; i += 2)
                {
                    byte[] numArray = reader.ReadBytes(2);
                    System.Array.Reverse(numArray);
                    char chr = System.BitConverter.ToChar(numArray, 0);
                    if (chr != NullChar)
                    {
                        stringBuilder.Append(chr);
                    }
                }
                return stringBuilder.ToString();
            }

            /// <summary>
            /// The stored int64 is a millisecond offset from a base DateTime held on the base
            /// class. Any exception, such as a short read at the end of the stream or an offset too
            /// large for AddMilliseconds, yields DateTime.MinValue. The record readers then treat
            /// that value as a missing modification time.
            /// </summary>
            public static System.DateTime ReadDateTime(System.IO.BinaryReader reader)
            {
                System.DateTime minValue = System.DateTime.MinValue;
                long num = (long)0;
                try
                {
                    num = BigEndian.ReadInt64(reader);
                    minValue = _xx_x_xx_x__x___x_xx__x_._x_xxx__x_x__x_x_x__xxx.AddMilliseconds((double)num);
                }
                catch (System.Exception)
                {
                }
                return minValue;
            }

            /// <summary>
            /// The text is read like any string column and trimmed; the resulting Guid is whatever
            /// the conversion method returns for that text together with brainId.
            /// </summary>
            public static System.Guid ReadGuid(System.Guid brainId, System.IO.BinaryReader reader, int length)
            {
                string str = BigEndian.ReadString(reader, length).Trim();
                return __xxx__x_x_xxx__xx_xx_xx.__x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(brainId, str);
            }
        }
    }
}
