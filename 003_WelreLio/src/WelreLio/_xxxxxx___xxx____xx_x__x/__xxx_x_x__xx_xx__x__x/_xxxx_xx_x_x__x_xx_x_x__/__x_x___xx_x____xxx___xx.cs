/*
 * Loads an XML export into `_document` and turns its contents into items handed to an importer.
 * The first override opens the file, deserializes it and returns a value built from two header
 * fields and the user id. `_x_x__xx____x_x_x___xx` must run after that on the same instance,
 * because it reads only `_document`. It walks the data in a fixed order (thoughts, then links,
 * then attachments, then notes). Ids recorded in `sourceTypes` during the first two passes decide
 * which attachments are kept. Dates and numbers go through tolerant parse helpers that fall back
 * to defaults.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xxxx_xx_x_x__x_xx_x_x__;
using WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxx__x__x_x_xxx;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xxxx_xx_x_x__x_xx_x_x__
{
    public class __x_x___xx_x____xxx___xx : _x_xx_xx___xxx_xxx_____
    {
        protected static readonly ILogger _xx__x_x___x_x_xx__x_xxx = __x__x__x_xxx_xxxx_x_x__.__x_x__xxx___x_xx_xx_xx(DecodeString("Epzd_UR,g\u00138,\0B7\u001BõéÊîþÌÊÜÞ¥é\u008Dº²\u0095\u008F\u0083\u008Ceu};^QKXVg\u000B\u0001\u00174\u000C\u001F\u0015\u0005\nàþ", ""));

        /// <summary>
        /// Holds the whole deserialized file; it stays null until the parse override runs, so the
        /// import override depends on that call coming first.
        /// </summary>
        private __xxxxx__xx____xx__x_xx_._xxxx__x___xx___x______x _document;

        public override string ___x_____xx_xxxx_xxxxxxx
        {
            get
            {
                return DecodeString("", "\u0098÷¿÷\u0085Y\nNh");
            }
        }

        public override bool __x_x_xxx_x___x_x___x
        {
            get
            {
                return true;
            }
        }

        public override string[] _xx_____x___xxx_xx____x_
        {
            get
            {
                // A new one-element array is built on each get, so a caller that changes it does
                // not affect later calls.
                return new[] { DecodeString("T^V", "\u0013\u00A0zýìÐhu\u008A5") };
            }
        }

        public override __xx_xx____x_x_x_x__xx ____x_xx____xx______x_(string filePath, string options, Guid userId)
        {
            // Deserialize throws `InvalidOperationException` on XML that does not match the type;
            // it is not caught here.
            var serializer = new XmlSerializer(typeof(__xxxxx__xx____xx__x_xx_._xxxx__x___xx___x______x));
            // `FileMode.Open` throws if the file is missing; the read-only stream is closed by the
            // using block before the header is read.
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                _document = (__xxxxx__xx____xx__x_xx_._xxxx__x___xx___x______x)serializer.Deserialize(stream);
            }

            // `Guid.Parse` throws `FormatException` if the header field is not a valid GUID, so a
            // bad header fails the parse step rather than the import.
            return __xx_xx____x_x_x_x__xx.__xxx_xx_x_xxx_x__xxxx_(Guid.Parse(_document._x_______xxx_______xx_x._x_xxxx_x____x__x_xx___x), _document._x_______xxx_______xx_x.____x__xx_xxx__x_x_x__x, userId);
        }

        public override ___x__x_x_x____x_xxx__x_ _x_x__xx____x_x_x___xx(___x_x_____xxx___x___ importer)
        {
            // Turns the file's numeric codes into the enum values used by thoughts, links and
            // attachments.
            var typeMapper = new _x__x__xx_xxx_____xxx_x_();
            // Records each imported thought and link id with its kind, so that attachments can
            // later be matched to an owner that was actually added.
            var sourceTypes = new Dictionary<Guid, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x>();
            var homeThoughtKey = _document._x_______xxx_______xx_x.__x__x_xx____xxx__xx___x;
            // Stays `Guid.Empty` if no thought key equals the header key, and that empty id is
            // what gets returned.
            Guid homeThoughtId = Guid.Empty;
            foreach (var xmlThought in _document._xxx___x__x__xxx_x_x_xx)
            {
                // The field next to `__x_____x___x__x` is read as hex unless it equals the marker
                // value, e.g. "1A" becomes 26; a non-hex value makes `Convert.ToInt32` throw. A
                // blank or non-numeric kind code becomes 0 through ParseInt before mapping.
                var thought = new _xxxx_____xx____xxx
                {
                    BrainId = importer._xx__x__xxxx_______xxx_x,
                    Id = importer._x__xx_x_x_xxxxxx__xxxx_(xmlThought._xxx_____x______x____x),
                    Name = xmlThought._____x_x_xx_x__xx_x__x_x,
                    __x_____x___x__x = xmlThought._x_______xx_x__xx____x_x == DecodeString("V", "`\u00ADÜ{Î/Å\u0082") ? null : ___x_x____x_______x_x__._x__xx___x__xx_xx__x(Convert.ToInt32(xmlThought._x_______xx_x__xx____x_x, 16)),
                    Kind = typeMapper._x_xx__xx_xxx_xx_x_x_xx(ParseInt(xmlThought.___x_xxxxxx___x_x__x_xxx)),
                    CreationDateTime = ParseDate(xmlThought._xxxxx_x_xxxxx_xxx__xxx_),
                    ModificationDateTime = ParseDate(xmlThought.__x_xx___x_xxxx____xx_xx),
                    ForgottenDateTime = ParseOptionalDate(xmlThought._xxx__xxxx__x__x__xxxx),
                    Label = xmlThought._x___xxxx_x_x___x_x__xx,
                    __x_x___x_xxxx_xxx_x___ = xmlThought._x___xxxx_x_x___x_x__xx
                };
                // Only the Tag kind gets the Tag value here; every other kind gets Normal, and the
                // other arguments are constants.
                thought._x_x_x___xx_x____x___x_ = new _xx_____xx_x____xxx_x_x.__x_xxxx_x___xxx_x___(thought.Kind != __x_xx__x_xx__xx___x_xx_.Tag ? _xx__x_xx__x_xxxxxx_x_x_.Normal : _xx__x_xx__x_xxxxxx_x_x_.Tag, "", 0, false, false, 0, null);
                importer.__x___xx_x____xx__xxxx__(thought);

                // The comparison uses the raw key from the file, not the mapped id, since the
                // header holds the raw key.
                if (homeThoughtKey == xmlThought._xxx_____x______x____x)
                {
                    homeThoughtId = thought.Id;
                }

                // `Dictionary.Add` throws `ArgumentException` if two thoughts map to the same id.
                sourceTypes.Add(thought.Id, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Thought);
            }

            foreach (var xmlLink in _document.__x_x____xxxx__xx_x___xx)
            {
                // A link with a missing end is never added, and because its id never reaches
                // `sourceTypes`, attachments that belong to it are dropped later too.
                if (xmlLink.___xx_x_____xx_x_x_x_x__ == DecodeString("Ë", "\u0087\u001FsàÈ") ||
                    string.IsNullOrEmpty(xmlLink._x__xx_x__xxx____x_x__x) ||
                    string.IsNullOrEmpty(xmlLink._x__xx_xx__x___x__xxx_xx))
                {
                    continue;
                }

                var link = new ___xx_xxxx_xxxx___x_
                {
                    Id = importer._x__xx_x_x_xxxxxx__xxxx_(xmlLink.___x_x__xx_xxx__xxx_),
                    BrainId = importer._xx__x__xxxx_______xxx_x,
                    Name = xmlLink._______x_____xx_x______,
                    Thickness = ParseInt(xmlLink.____x__x___xxx____x__x_),
                    _x_xx__xxx_x____xx____xx = xmlLink._x_xxxx____xx_____x__ == DecodeString("¢", "") ? null : ___x_x____x_______x_x__._x__xx___x__xx_xx__x(Convert.ToInt32(xmlLink._x_xxxx____xx_____x__, 16)),
                    CreationDateTime = ParseDate(xmlLink._xxxxx_x__xxxx__xxxxx__),
                    ModificationDateTime = ParseDate(xmlLink.___x____x_x_x__xxx___xx_),
                    TypeId = string.IsNullOrWhiteSpace(xmlLink.___xx___xxxx_x___x_x_x_) ? null : importer._x__xx_x_x_xxxxxx__xxxx_(xmlLink.___xx___xxxx_x___x_x_x_),
                    Kind = typeMapper._x_xxx__xx______xxx____(ParseInt(xmlLink.__x___x_xxx__xxxxx_xxxx)),
                    Meaning = typeMapper._xx____xxxxx_x_xx___x__(ParseInt(xmlLink.___x_x_x_xx_xx_x_xxx__x)),
                    Relation = typeMapper.___xxxxx__xxx____xxxx__x(ParseInt(xmlLink.____xxx_____xxxxxxxx_xxx))
                };
                // The raw code "3" sets Direction to 5 and "2" sets it to 1; any other value
                // leaves Direction as it was.
                switch (xmlLink.___xx___xx_x___xx____xx)
                {
                    case "3":
                        link.Direction = 5;
                        break;
                    case "2":
                        link.Direction = 1;
                        break;
                }
                // Parent links are stored reversed as Child: the endpoints are swapped. If the raw
                // code parses above 0, 2 is added, so "3" ends at 7 and "2" at 3.
                if (link.Relation == _xx_x__x__xx__xx____xxx_.Parent)
                {
                    link.ThoughtIdA = importer._x__xx_x_x_xxxxxx__xxxx_(xmlLink._x__xx_xx__x___x__xxx_xx);
                    link.ThoughtIdB = importer._x__xx_x_x_xxxxxx__xxxx_(xmlLink._x__xx_x__xxx____x_x__x);
                    link.Relation = _xx_x__x__xx__xx____xxx_.Child;
                    if (ParseInt(xmlLink.___xx___xx_x___xx____xx) > 0)
                    {
                        link.Direction += 2;
                    }
                }
                else
                {
                    link.ThoughtIdA = importer._x__xx_x_x_xxxxxx__xxxx_(xmlLink._x__xx_x__xxx____x_x__x);
                    link.ThoughtIdB = importer._x__xx_x_x_xxxxxx__xxxx_(xmlLink._x__xx_xx__x___x__xxx_xx);
                }
                importer.__x___xx_x____xx__xxxx__(link);
                // Throws on a duplicate id, including a link id that matches a thought id.
                sourceTypes.Add(link.Id, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Link);
            }

            foreach (var xmlAttachment in _document._x_xx__x_xxxx_____xxx)
            {
                var attachment = new __xx___xxxx__xx__xxxxxx
                {
                    Id = importer._x__xx_x_x_xxxxxx__xxxx_(xmlAttachment._x__xx__xx__x_x__x_x__),
                    Type = typeMapper._xx___xx_xxxxxx______x_x(ParseInt(xmlAttachment.__xxx___x__x_______x___x)),
                    Name = xmlAttachment.__x_x_____xx_xx_____xxxx,
                    BrainId = importer._xx__x__xxxx_______xxx_x,
                    Format = xmlAttachment.____x_xxxxx_xx__xxx_x__,
                    DataLength = ParseLong(xmlAttachment._x_xx__xx_x_xxx_x_x_____),
                    SourceId = importer._x__xx_x_x_xxxxxx__xxxx_(xmlAttachment.__xxxx__xx__x_xx_x____x),
                    CreationDateTime = ParseDate(xmlAttachment._x__xx___x___xxx__x__xx_),
                    ModificationDateTime = ParseDate(xmlAttachment.___xxx_xxx__x_x__xxxxx__),
                    Location = typeMapper.____x_x__xxxx___xx_x_xx(xmlAttachment.__xx___x_xx_x__xx_x__x_x.Replace('\\', '/'), xmlAttachment.__xxxx__xx__x_xx_x____x)
                };
                // Attachments whose owner was not imported are skipped before any file work is
                // done.
                if (!sourceTypes.ContainsKey(attachment.SourceId))
                {
                    continue;
                }
                attachment.SourceType = sourceTypes[attachment.SourceId];

                // `Path.Combine` returns the stored path unchanged if it is absolute, so the
                // document's base folder applies only to relative paths.
                var sourcePath = Path.Combine(_document._x_______xxx_______xx_x.__x_xx_xx_xxx_xxxx_x_xxx, xmlAttachment.__xx___x_xx_x__xx_x__x_x);
                // The target is computed before the type may change to Folder below.
                var targetPath = importer.___xx_xx____xxxx_x_xxx_.___xx_xx_x__x__xx__xx_x_(attachment);

                // #246 - Sometimes a file attachment points to a Windows folder.
                if (Directory.Exists(sourcePath) && attachment.Type == __x___x__xx_x_xx_xx_xxxx.File)
                {
                    // This retyping happens before the branch below, so the attachment takes the
                    // folder path.
                    attachment.Type = __x___x__xx_x_xx_xx_xxxx.Folder;
                }

                if (attachment.Type == __x___x__xx_x_xx_xx_xxxx.Folder)
                {
                    // Folder attachments go to the helper with the source path and owner id; they
                    // are not passed to the importer directly here.
                    _xxxxx_xxx______x_xxxxx._xxx____xxx___x______x__(importer, attachment, sourcePath, false, attachment.SourceId);
                }
                else if (attachment.Type == __x___x__xx_x_xx_xx_xxxx.File)
                {
                    // An attachment whose source file is missing is neither registered nor copied.
                    if (!File.Exists(sourcePath))
                    {
                        continue;
                    }
                    // The attachment is registered before copying. An existing target is only
                    // logged and left in place, never overwritten.
                    importer.__x___xx_x____xx__xxxx__(attachment);
                    if (File.Exists(targetPath))
                    {
                        _xx__x_x___x_x_xx__x_xxx.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("", ""), attachment.Id, targetPath), 169);
                    }
                    else
                    {
                        // `CreateDirectory` does nothing if the folder already exists, so repeated
                        // imports into one folder work.
                        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                        File.Copy(sourcePath, targetPath);
                    }
                }
                else
                {
                    // Types other than Folder and File are registered with no file work.
                    importer.__x___xx_x____xx__xxxx__(attachment);
                }
            }

            foreach (var xmlNote in _document._x_x__x_x_________xxx___)
            {
                // Only an exactly empty text is skipped.
                if (xmlNote.___xxx_x_xx___xxx_xx_x == "")
                {
                    continue;
                }

                // Only the first linked entry supplies SourceId, so the list must hold at least
                // one. SourceType is always Thought, and the owner is not checked against
                // `sourceTypes`.
                var note = new __xx___xxxx__xx__xxxxxx
                {
                    Id = importer._x__xx_x_x_xxxxxx__xxxx_(xmlNote.__xx_xxxx_xx______xxxxxx),
                    Type = __x___x__xx_x_xx_xx_xxxx.Note,
                    SourceId = importer._x__xx_x_x_xxxxxx__xxxx_(xmlNote.__xx_x_____x_xxxx____[0]._x_xx___xx___x_xxxx_xx_x),
                    Name = ___x_____x__x__xxxxx__xx._xx__x_x_x_x_xx___x__xx(____x____xx_xxxxxx____.Markdown),
                    Location = ___x_____x__x__xxxxx__xx._xx__x_x_x_x_xx___x__xx(____x____xx_xxxxxx____.Markdown),
                    NoteType = ____x____xx_xxxxxx____.Markdown,
                    SourceType = __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Thought,
                    BrainId = importer._xx__x__xxxx_______xxx_x
                };

                // Turns HTML entities back into characters, e.g. "&lt;" becomes "<".
                var noteText = WebUtility.HtmlDecode(xmlNote.___xxx_x_xx___xxx_xx_x);

                noteText = __xxxxxx__xx_x_x_xx_xx(noteText, note, null);

                // This is a character count, which can differ from the UTF-8 byte size written
                // below: "é" counts 1 here but takes 2 bytes.
                note.DataLength = noteText.Length;

                var notePath = importer.___xx_xx____xxxx_x_xxx_._x_xxxx_xx__x_x__xxx___x(note.SourceId, note.Location);
                // An existing note file is kept and only logged; the note is not registered in
                // that case.
                if (File.Exists(notePath))
                {
                    _xx__x_x___x_x_xx__x_xxx.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("j@L/#29+\u0003M\u001A\u0014öì°ì®Ø\u008CÕÕ³è¦¢¸\u0089Ë\u0089È|(fe=FN[W'g'22\u000C\u0018\u0014\u001CQ", "á¤1vV\u0099¢.ÑÒ¬\u0006"), "", note.SourceId), 202);
                }
                else
                {
                    _xx__x_x___x_x_xx__x_xxx._x_x__xxxxx_xxxxxxx(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("", "44»½¸\u0005\nÀ_J\u0011"), notePath), 205);
                    Directory.CreateDirectory(Path.GetDirectoryName(notePath));
                    // The file is written before the note is registered, so a registered note
                    // always has its file.
                    File.WriteAllText(notePath, noteText);
                    importer.__x___xx_x____xx__xxxx__(note);
                }
            }

            // Returns the home thought's mapped id, or `Guid.Empty` if none matched.
            return ___x__x_x_x____x_xxx__x_.___x_x________x_x___(homeThoughtId, 0);
        }

        /// <summary>
        /// Null, empty or non-numeric text gives 0, e.g. "12" becomes 12 and "abc" becomes 0, so a
        /// bad code maps like code 0.
        /// </summary>
        private int ParseInt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }
            if (int.TryParse(value, out var result))
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Unlike ParseInt, non-numeric text makes `long.Parse` throw, and only null or empty text
        /// gives 0.
        /// </summary>
        private long ParseLong(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return long.Parse(value);
            }
            return 0;
        }

        /// <summary>
        /// Empty text means no date, whereas ParseDate would turn a missing value into the current
        /// time.
        /// </summary>
        private DateTime? ParseOptionalDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            return ParseDate(value);
        }

        private DateTime ParseDate(string value)
        {
            // A missing value becomes the import time.
            if (value == null)
            {
                return DateTime.UtcNow;
            }

            var memTimeString = value;
            // The text after the last separator is read as a number and divided by 100 with
            // integer division, e.g. "250" becomes 2 and "50" becomes 0. If the separator is
            // absent the index is -1, so the whole string is tried.
            if (int.TryParse(memTimeString.Substring(memTimeString.LastIndexOf(DecodeString("Ò", "E¯\u0010\u008Dcñ§")) + 1), out int milli))
            {
                milli /= 100;
            }
            else
            {
                milli = 0;
            }
            // Drops everything from the last separator onward so the remainder can go to
            // `DateTime.TryParse`.
            memTimeString = memTimeString.LastIndexOf(DecodeString("\u0005", "%\u0006l\u00ADÙ")) < 0 ? memTimeString : memTimeString.Substring(0, memTimeString.LastIndexOf(DecodeString("\u0005", "%\u0006l\u00ADÙ")));
            if (string.IsNullOrEmpty(memTimeString))
            {
                return DateTime.UtcNow;
            }
            // Parsing uses the current culture; text it cannot read falls back to the current UTC
            // time.
            if (DateTime.TryParse(memTimeString, out DateTime result))
            {
                // The value kept from the suffix is added as hours, so a suffix of "300" moves the
                // date 3 hours later.
                result = result.AddHours(milli);
                return result;
            }
            return DateTime.UtcNow;
        }


        /// <summary>
        /// XORs each character with `(seed + i * 7) % 255`, where seed is the char sum of the key's
        /// first four characters. With seed 300, character 0 uses 45 and character 1 uses 52.
        /// Running it twice with the same key gives the input back.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
