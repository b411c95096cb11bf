/*
 * Reads an XML export into thoughts, links, attachments and notes, and hands each built object to
 * an importer. The method at 35 must run first: it deserializes the whole file into the
 * `_exportData` field and returns a value built from two header fields and the given `brainId`.
 * The method at 45 then reads that field in four passes: thoughts, links, file attachments and
 * notes. Thought and link ids go into one dictionary, so attachments can look up what kind of
 * object they hang on. Helpers turn empty or bad text into defaults and keep extracted paths
 * inside the export's base folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xxxx_x__xx_x_x_x__x
{
    public class ___xx_x_____xx______xxx : ________xx__x_xx__x__x
    {
        /// <summary>
        /// Shared by all instances; its name argument is produced by `DecodeString` when the type
        /// is initialized.
        /// </summary>
        protected static readonly ILogger Logger = __x__x____x_x__x__x_xx_x.____x_x_xxx___x_x_x__x_(DecodeString("\u0015 *\u0014/\u0005\u0002\u001CWÃèüð²çËÅÙú¾®¼º\u008C\u008E\u0095Ù½icb~P]UEMk\u000E!;\u0008\u00067;1ÇäüïÅÕÚÐÎ", "_ìøûãî%\u009Bmãzñí"));

        /// <summary>
        /// Set by the method at 35 and read by the method at 45; it is null until the first has
        /// run.
        /// </summary>
        private _x_x____xxxx____xxxx__xx._xxxx___xx__xxx___x_x_ _exportData;

        public override string __x____x_x___xxxx__x__xx { get { return DecodeString("FqEe\\TU-jix\u0007+!", ""); } }

        /// <summary>
        /// XORs each character with `(seed + index * 7) % 255`, where `seed` is the sum of the
        /// key's first four characters cast to char, so it wraps at 65536. Only those four key
        /// characters matter. Example: if they sum to 10, index 0 is XORed with 10, index 1 with 17
        /// and index 2 with 24.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // The mask is always 0 to 254, so only the low eight bits of each character
                // change.
                chars[index] = (char)(chars[index] ^ ((int)(seed + index * 7) % 255));
            }
            return new string(chars);
        }

        public override bool _x__x_xxx_x_x_xxx_x__x => true;
        /// <summary>
        /// Builds a new one-element array on every read.
        /// </summary>
        public override string[] ___x_xx___xxxxx_xx_x__ { get { return new string[] { DecodeString("¸ª¢", "Vã´Ñ'%K") }; } }

        /// <summary>
        /// `XmlSerializer` reads the whole file into memory, so the stream can be closed before the
        /// header is used. `Guid.Parse` throws `FormatException` if the header text is not a GUID.
        /// </summary>
        public override ___xxx_xxxxx_x_____x_ _x_x_____x_x_x_xx_(string sourcePath, string secondaryPath, Guid brainId)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(_x_x____xxxx____xxxx__xx._xxxx___xx__xxx___x_x_));
            using (FileStream stream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read))
            {
                _exportData = (_x_x____xxxx____xxxx__xx._xxxx___xx__xxx___x_x_)serializer.Deserialize(stream);
            }
            return ___xxx_xxxxx_x_____x_.___x______x_xxxxx__xxx(Guid.Parse(_exportData._x__x___xx__x_x_xxxx___.__x___x__x_x__xx_xxx_x), _exportData._x__x___xx__x_x_xxxx___._x__xxx__xx_____xxx__x, brainId);
        }

        /// <summary>
        /// The `mapper` turns numeric codes from the export into enum values. `sourceTypes` records
        /// whether each imported id is a thought or a link, so the attachment pass can set
        /// `SourceType` and drop attachments with unknown sources.
        /// </summary>
        public override _xxx________x_xxxx_x_x_ __xxx_xx___x__xxx_x_____(_x_xx_xx_x_xx_x_xxx__xx importer)
        {
            _xx_x_xx_x__x___x_xx__x_ mapper = new _xx_x_xx_x__x___x_xx__x_();
            Dictionary<Guid, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x> sourceTypes = new Dictionary<Guid, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x>();


            // Each thought's raw key is compared with this key. If none matches, `homeThoughtId`
            // stays `Guid.Empty` and is returned that way at the end.
            string homeThoughtKey = _exportData._x__x___xx__x_x_xxxx___._xx_xxx_xxx_xxxxxxxx___x;
            Guid homeThoughtId = Guid.Empty;

            foreach (_x_x____xxxx____xxxx__xx._xxxx____xx___xx__xxx__x thoughtData in _exportData._x_x___x_xxxxxx_xx_xxx)
            {
                _xx_xxx_x_xxxxxxx__x_x_ thought = new _xx_xxx_x_xxxxxxx__x_x_();
                thought.BrainId = importer._x_xxxxxx____xx__x_xx__x;
                // The importer maps raw key strings to Guids. Later passes call it with the same
                // key strings for link ends and attachment sources, which is how they are joined
                // to these thoughts.
                thought.Id = importer._xxxx___x_xxx___x______(thoughtData.______xx_xxx_x__xxxxxxx_);
                thought.Name = thoughtData.__________xx__xxx_x___x_;
                // Text equal to the decoded sentinel gives null. Any other text is read as
                // hexadecimal, for example "FF0000" becomes 16711680, and `Convert.ToInt32` throws
                // `FormatException` on non-hex text.
                thought.__xxxx__xx_x_______xxxx_ = thoughtData._x_x_x_xx____xxxxx_xxx_ == DecodeString("e", "") ? (_xxx__x___xxxx__xxxxx_x_?)null : _xxx__x___xxxx__xxxxx_x_._xxx_xxx_x_xxxx____x_x__(Convert.ToInt32(thoughtData._x_x_x_xx____xxxxx_xxx_, 16));

                // A missing or non-numeric code becomes 0 before it is mapped.
                thought.Kind = mapper._xx_xx_xx__x_x_x___x_xx_(ParseInt(thoughtData._xx___x___xxxxxxx_xx_xx));
                // Entity thoughts get `EntityMap` and every other kind gets `MindMap`; the
                // remaining arguments are constants.
                thought._x__xxxxxxx_xx_xx_x_x_x = new _x_xx_x_xx___x_xx_x__x_._x_xx___xx__x___xxx_x__(thought.Kind != ___x_xxxx_x_xx_xx__x____.Entity ? __xxx_x__x_xx___xxx_x___.MindMap : __xxx_x__x_xx___xxx_x___.EntityMap, "", 0, false, false, 0, null);
                thought.CreationDateTime = ParseDate(thoughtData._x___xxx__x_xxxxxx__xxx);
                thought.ModificationDateTime = ParseDate(thoughtData.___xx_x_x_x_x___xx______);
                // An empty forgotten date stays null, whereas `ParseDate` would substitute the
                // current time.
                thought.ForgottenDateTime = ParseNullableDate(thoughtData._xx___xxx_x_x__x___x____);
                thought.Label = thoughtData.___x_x_xx___xx_x_xxxx_x_;
                // The same label text fills two properties.
                thought.___x__xxx__xxxxxx__xxxx = thoughtData.___x_x_xx___xx_x_xxxx_x_;

                importer._______xx__x__xxx__xx__x(thought);
                if (homeThoughtKey == thoughtData.______xx_xxx_x__xxxxxxx_)
                {
                    homeThoughtId = thought.Id;
                }
                // `Dictionary.Add` throws `ArgumentException` if two thoughts map to the same
                // Guid. Links share this dictionary, so an id collision between a thought and a
                // link also throws.
                sourceTypes.Add(thought.Id, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Thought);
            }



            foreach (_x_x____xxxx____xxxx__xx._xxx_xxxx__x___x_xx___xx linkData in _exportData._xx__xx____xx__x_____)
            {
                // A link is skipped when its field equals the decoded sentinel or when either end
                // key is empty.
                if (!(linkData.___x__xxxxx_x____x__xxxx == DecodeString("ù", "[\u009Fäè\u0004öäÊ\\D²kV¤Ø"))
                  && !string.IsNullOrEmpty(linkData._xxx____xx_______xx____x)
                  && !string.IsNullOrEmpty(linkData.___xx_xxxxx_________x___))
                {
                    _x______x__x_x_xx_x_xxx_ link = new _x______x__x_x_xx_x_xxx_();
                    link.Id = importer._xxxx___x_xxx___x______(linkData._xx_xxxx__x_____x__xxx);
                    link.BrainId = importer._x_xxxxxx____xx__x_xx__x;
                    link.Name = linkData._x__xx_x__xx_xx___xxxxx_;
                    link.Thickness = ParseInt(linkData.__x_x_xx_xx__x__xx_xxxx_);
                    link._x_x__x_x_xxx_x_____x_x = linkData._____xx_x___xxxxx_xxx__ == DecodeString("+", "") ? (_xxx__x___xxxx__xxxxx_x_?)null : _xxx__x___xxxx__xxxxx_x_._xxx_xxx_x_xxxx____x_x__(Convert.ToInt32(linkData._____xx_x___xxxxx_xxx__, 16));
                    link.CreationDateTime = ParseDate(linkData.___xx_____x_xxx_____xx_);
                    link.ModificationDateTime = ParseDate(linkData._xx_xx_xx___x_x_xx_x_xxx);
                    if (!string.IsNullOrWhiteSpace(linkData.__xxxxxxxx__xxx_xxxx_x__))
                    {
                        link.TypeId = importer._xxxx___x_xxx___x______(linkData.__xxxxxxxx__xxx_xxxx_x__);
                    }

                    // "3" gives 5 and "2" gives 1. Any other value leaves `Direction` as the new
                    // link had it.
                    switch (linkData._x_xxxx_x__xxxx_xx_x_x__)
                    {
                        case "3":
                            link.Direction = 5;
                            break;
                        case "2":
                            link.Direction = 1;
                            break;
                    }
                    link.Kind = mapper.__x_x__xx_xx_____x__xx_(ParseInt(linkData.__x_xx___x______x_x_xx__));
                    link.Meaning = mapper._xx_xx____x_xxxxx_______(ParseInt(linkData.____xxx_x_x__xxxx__xx__));
                    link.Relation = mapper._x_x____x__x_x_x_x___x__(ParseInt(linkData._xx_xxx__xx_xxx_x_xx_xxx));

                    // Parent links are stored reversed: the two ends are swapped and the relation
                    // becomes `Child`. A positive direction code then adds 2, so "3" ends as 7 and
                    // "2" as 3.
                    if (link.Relation == _xx___x_xxx_xxxx_x__xx.Parent)
                    {
                        link.ThoughtIdA = importer._xxxx___x_xxx___x______(linkData.___xx_xxxxx_________x___);
                        link.ThoughtIdB = importer._xxxx___x_xxx___x______(linkData._xxx____xx_______xx____x);
                        link.Relation = _xx___x_xxx_xxxx_x__xx.Child;
                        if (ParseInt(linkData._x_xxxx_x__xxxx_xx_x_x__) > 0)
                        { link.Direction += 2; }
                    }
                    else
                    {
                        link.ThoughtIdA = importer._xxxx___x_xxx___x______(linkData._xxx____xx_______xx____x);
                        link.ThoughtIdB = importer._xxxx___x_xxx___x______(linkData.___xx_xxxxx_________x___);
                    }

                    importer._______xx__x__xxx__xx__x(link);
                    // As with thoughts, a duplicate id throws here.
                    sourceTypes.Add(link.Id, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Link);
                }
            }
            foreach (_x_x____xxxx____xxxx__xx.___x__x_x_x_xxx__x_xx__ entry in _exportData._xx__xx__xx_xxx__x_xxx__)
            {
                _x_x__xx____xxxx___x__x attachment = new _x_x__xx____xxxx___x__x();
                attachment.Id = importer._xxxx___x_xxx___x______(entry._xx____x_xxx__x__x____x);
                attachment.Type = mapper.____xx_xxx_x_x_x_x__(ParseInt(entry._x___xx_____xx_xx_xxxx_));

                attachment.Name = entry._x___xxx____xx___x____;
                attachment.BrainId = importer._x_xxxxxx____xx__x_xx__x;
                attachment.Format = entry._xx_xx__xxxx__xxxx_x;
                attachment.DataLength = ParseLong(entry._xxx_xx_xxxx_xxx____x__);
                attachment.SourceId = importer._xxxx___x_xxx___x______(entry._x_____x___x____x_x_xxx);
                attachment.CreationDateTime = ParseDate(entry._xx_xxxxxxxxxxxxx__x_xx);
                attachment.ModificationDateTime = ParseDate(entry._x___x_x_x_x_xx__xxxx_x);
                // Backslashes become forward slashes for the location only. The extracted path at
                // 150 still uses the raw entry text.
                attachment.Location = mapper.____xxxx____x__x__x____x(entry.__x__xxxxxxxxx__x_xxxxx_.Replace('\\', '/'), entry._x_____x___x____x_x_xxx);
                // This check comes before any file-system test. An attachment whose source is not
                // a thought or link imported above is dropped without being registered.
                if (!sourceTypes.ContainsKey(attachment.SourceId))
                {
                    continue;
                }
                attachment.SourceType = sourceTypes[attachment.SourceId];

                // If the entry path is absolute, `Path.Combine` returns it unchanged, and the
                // check below still applies. An entry such as "..\x" resolves outside the base
                // folder and is skipped.
                string extractedPath = Path.Combine(_exportData._x__x___xx__x_x_xxxx___.____xxxxx___xxx___xxx, entry.__x__xxxxxxxxx__x_xxxxx_);
                if (!IsWithinFolder(_exportData._x__x___xx__x_x_xxxx___.____xxxxx___xxx___xxx, extractedPath))
                {
                    continue;
                }
                string destinationPath = importer.___x_x___x__x_x__x__xx__.____x__x_xxxxx__x__xx(attachment);
                // An entry marked as a file that exists on disk as a directory is handled as a
                // folder.
                if (Directory.Exists(extractedPath) && attachment.Type == _x__xxxx_xx__xx_xxx_x_x.File)
                {
                    attachment.Type = _x__xxxx_xx__xx_xxx_x_x.Folder;
                }

                if (attachment.Type == _x__xxxx_xx__xx_xxx_x_x.Folder)  //Folder
                {
                    __x__x_____xxxx_xxxxx__x._xx____xx___x_xx_xxx__xx(importer, attachment, extractedPath, false, attachment.SourceId);
                }
                else if (attachment.Type == _x__xxxx_xx__xx_xxx_x_x.File)  //File
                {
                    // A file missing from the extracted folder is skipped and never registered.
                    if (!File.Exists(extractedPath))
                    {
                        continue;
                    }
                    // The attachment is registered before the copy. An existing destination is
                    // logged and left untouched rather than overwritten.
                    importer._______xx__x__xxx__xx__x(attachment);
                    if (File.Exists(destinationPath))
                    {
                        Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x("{0} / Item 1: {1} already exists.", new object[] { attachment.Id, destinationPath }), 179);
                    }
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                        File.Copy(extractedPath, destinationPath);
                    }

                }
                else
                {
                    // Other attachment types are registered without copying anything.
                    importer._______xx__x__xxx__xx__x(attachment);
                }

            }

            //notes
            foreach (_x_x____xxxx____xxxx__xx._xx___x__x__xx__xx_x__x noteData in _exportData._xxxxxx__xxxxxx_x_xxxx)
            {
                // Notes with empty text are skipped.
                if (!(noteData._xxx_x_x__xx_x_xxx__xx == ""))
                {
                    _x_x__xx____xxxx___x__x noteAttachment = new _x_x__xx____xxxx___x__x();
                    noteAttachment.Id = importer._xxxx___x_xxx___x______(noteData._xx_xx__x_x__x_______xx);
                    noteAttachment.Type = _x__xxxx_xx__xx_xxx_x_x.Notes;

                    // Only the first element of the list is used, so an empty list throws.
                    noteAttachment.SourceId = importer._xxxx___x_xxx___x______(noteData.________xx__xxx_x_x__[0]._x_xx__x_x_x__x______x_x);

                    noteAttachment.Name = ____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_._x_xx_xxxxx____x__x____x(__x_xxxx____x_x_x___xx_.Notes);

                    noteAttachment.Location = ____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_._x_xx_xxxxx____x__x____x(__x_xxxx____x_x_x___xx_.Notes);
                    noteAttachment.NoteType = __x_xxxx____x_x_x___xx_.Notes;
                    noteAttachment.SourceType = _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Thought;
                    noteAttachment.BrainId = importer._x_xxxxxx____xx__x_xx__x;

                    // HTML entities are decoded before the helper rewrites the content.
                    // `DataLength` is then the character count of the final text, not its byte
                    // count on disk.
                    string noteContent = WebUtility.HtmlDecode(noteData._xxx_x_x__xx_x_xxx__xx);

                    noteContent = ___xxxx_xxx_xx_____x_xx(noteContent, noteAttachment, null);

                    noteAttachment.DataLength = noteContent.Length;

                    string destinationFile = importer.___x_x___x__x_x__x__xx__.__xxx__x_x_xx_xxx_x___x_(noteAttachment.SourceId, noteAttachment.Location);
                    // When the destination already exists, the note is only logged and its
                    // attachment is not registered. File attachments at 171 behave differently and
                    // are registered either way.
                    if (File.Exists(destinationFile))
                    {
                        Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("¿vz}q|GYQ\u001B,&$2~\u001E\\\u000EZççý¶ôÐÎß\u0099»ö³õµ\u0090Ê\u0093\u009Diii5uDD^JZ\"c", "\u0003*ei\u0019%D\u0014.Ñúöt"), new object[] { "", noteAttachment.SourceId }), 212);
                    }
                    else
                    {
                        Logger._x__x_xx_x_xxx__x_xx_xxx(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("°\u0088ghd~pB\u000C]U5-<v4\nQR\u0002°ú", "\u00A0ø±¨\u0094Êt¦fS"), new object[] { destinationFile }), 215);
                        Directory.CreateDirectory(Path.GetDirectoryName(destinationFile));
                        File.WriteAllText(destinationFile, noteContent);
                        importer._______xx__x__xxx__xx__x(noteAttachment);
                    }
                }
            }
            // Returns the matched home thought id, or `Guid.Empty` if no thought matched.
            return _xxx________x_xxxx_x_x_.___x____x_x_x___xxx__xx_(homeThoughtId, 0);
        }




        /// <summary>
        /// Both paths go through `Path.GetFullPath`, which resolves ".." segments; an empty base
        /// folder means the current directory. The root gets a trailing separator, so "C:\data"
        /// does not accept "C:\database\x". The root itself is accepted, and the comparison ignores
        /// case.
        /// </summary>
        private static bool IsWithinFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            string full = Path.GetFullPath(path);
            string rootWithSeparator = root.EndsWith(Path.DirectorySeparatorChar.ToString()) || root.EndsWith(Path.AltDirectorySeparatorChar.ToString())
                ? root
                : root + Path.DirectorySeparatorChar;
            return full.StartsWith(rootWithSeparator, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.TrimEndingDirectorySeparator(full), Path.TrimEndingDirectorySeparator(root), StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Null, empty or non-numeric text gives 0; for example "12" gives 12 and "abc" gives 0.
        /// </summary>
        private int ParseInt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            if (int.TryParse(value, out int i))
            {
                return i;
            }

            return 0;
        }


        /// <summary>
        /// Empty text gives 0. Unlike `ParseInt`, non-numeric text makes `long.Parse` throw
        /// `FormatException`.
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
        /// Keeps a missing date as null instead of letting `ParseDate` substitute the current time.
        /// </summary>
        private DateTime? ParseNullableDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            return ParseDate(value);
        }


        #region Date Handling

        /// <summary>
        /// Converts a date string with a time zone suffix into a DateTime.
        /// </summary>
        private DateTime ParseDate(string value)
        {
            // A null value falls back to the current UTC time.
            if (value == null)
            {
                return System.DateTime.UtcNow;
            }

            // Takes the text after the last occurrence of the decoded character and divides it by
            // 100 as whole hours. For example, "0500" gives 5 and "-0530" gives -5, because
            // integer division drops the minutes. If the character is absent, `LastIndexOf`
            // returns -1, so the whole string is tried; anything non-numeric gives 0.
            if (int.TryParse(value.Substring(value.LastIndexOf(DecodeString("ó", "")) + 1), out int offsetHours))
            {
                offsetHours = offsetHours / 100;
            }
            else
            {
                offsetHours = 0;
            }

            // Cuts the value at the last occurrence of a second decoded character, or keeps it
            // whole if that character is absent.
            value = value.LastIndexOf(DecodeString("Í", "\u00127ÏtBû\u0086")) < 0 ? value : value.Substring(0, value.LastIndexOf(DecodeString("Í", "\u00127ÏtBû\u0086")));
            if (string.IsNullOrEmpty(value))
            {
                return System.DateTime.UtcNow;
            }

            // `DateTime.TryParse` uses the current culture. The offset hours are added to the
            // parsed value, and unparseable text gives the current UTC time.
            if (DateTime.TryParse(value, out DateTime parsedDate))
            {
                parsedDate = parsedDate.AddHours(offsetHours);
                return parsedDate;
            }

            return DateTime.UtcNow;
        }

        #endregion


    }
}
