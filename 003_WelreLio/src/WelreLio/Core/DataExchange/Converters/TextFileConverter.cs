using System.Collections.Generic;
using System.IO;
using System;
using System.Text;
using WelreLio.Client;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Converts text files into a WelreLio database. Indentation with tabs is used to create hierarchy of Entities.
    /// A line may begin with one of the indicators -, + or #:
    /// - A dash adds a label to the entity created from the previous lines. Multiple labels are joined.
    /// - A plus adds an alias to the entity created from the previous lines.
    /// - A pound refers to another entity by name; a known entity is reused, otherwise a new one is created.
    /// Any other line creates an entity, optionally followed by '|' and a label.
    /// 
    /// Example:
    /// Entity A
    /// 	Entity B
    /// 
    /// Creates two entites A and B, where B is a child of A.
    /// </summary>
    public class TextFileConverter : ArchiveConverter
    {
        private Archive _archive;
        private bool _useZeroId;

        public override string ExpectedExtension
        {
            get
            {
                return Decode("äÖÉÿ", "ù3\u001Fi\u0018i");
            }
        }

        public override bool RequireFiles
        {
            get
            {
                return true;
            }
        }

        public override string[] SupportedFormats
        {
            get
            {
                return new[]
                {
                    Decode("\u00A0£\u0096", "}d©I\u008C\u0017"),
                };
            }
        }

        public TextFileConverter()
        {
        }

        public TextFileConverter(Archive archive, bool useZeroId = true)
        {
            _archive = archive;
            _useZeroId = useZeroId;
        }

        public override ArchiveInfo CreateArchiveInfo(string path, string title, Guid archiveId)
        {
            return ArchiveInfo.Create(Guid.NewGuid(), Path.GetFileNameWithoutExtension(path), archiveId);
        }

        public override ImportResult Import(ImportData data)
        {
            string line;
            Stack<Guid> parents = new Stack<Guid>();
            Dictionary<string, Guid> entities = new Dictionary<string, Guid>();
            Dictionary<string, Guid> references = new Dictionary<string, Guid>();
            int lineNo = 0;
            int lastLevel = -1;
            Guid currentId = Guid.Empty;
            StringBuilder currentLabels = null;

            using (StreamReader reader = new StreamReader(data.Stream))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    lineNo++;
                    int level = 0;
                    for (int i = 0; i < line.Length; i++)
                    {
                        if (line[i] == '\t')
                            level++;
                        else
                            break;
                    }
                    string trimmed = line.Trim();
                    if (trimmed.Length == 0)
                        continue;
                    if (level > lastLevel + 1)
                    {
                        throw new System.Exception(Decode("áÝÕ©é¿¥þ\u008B\u0083\u0087\u009F\"y\u007FdwQE\\Ta!<v4\u0008\u0007\u0017\u001Eáë¢µõÍ\u008AÝÑÑ£í÷", "·=\u0005³¬F=") + lineNo);
                    }
                    char firstChar = trimmed[0];
                    string remaining = trimmed.Substring(1).Trim();
                    if (firstChar != '-' && currentLabels != null)
                    {
                        data.SetLabel(currentLabels.ToString(), currentId);
                        currentLabels = null;
                    }

                    if (firstChar == '+') // Alias for the current entity
                    {
                        if (currentId == Guid.Empty || level < lastLevel)
                        {
                            throw new System.Exception(Decode("áÝÕ©é¿¥þ\u008B\u0083\u0087\u009F\"y\u007FdwQE\\Ta!<v4\u0008\u0007\u0017\u001Eáë¢µõÍ\u008AÝÑÑ£í÷", "·=\u0005³¬F=") + lineNo);
                        }
                        level = lastLevel + 1 == level ? level - 1 : level;
                        data.AddAlias(remaining, remaining, currentId, true);
                    }
                    else if (firstChar == '#') // Reference to another entity
                    {
                        for (int i = 0; i < lastLevel - level + 1; i++)
                        {
                            parents.Pop();
                        }
                        Guid reference;
                        if (entities.ContainsKey(remaining))
                            reference = entities[remaining];
                        else if (references.ContainsKey(remaining))
                            reference = references[remaining];
                        else
                        {
                            var item = GetOrCreateEntity(remaining, data.ArchiveId, true);
                            reference = item.Id;
                            references.Add(remaining, item.Id);
                            data.AddEntity(item);
                        }
                        if (parents.Count > 0)
                        {
                            data.AddLink(parents.Peek(), reference, LinkRelation.Child, LinkMeaning.Normal, null, null, null, LinkKind.Normal);
                        }
                        parents.Push(reference);
                    }
                    else if (firstChar == '-')
                    {
                        if (currentId == Guid.Empty || level < lastLevel)
                        {
                            throw new System.Exception(Decode("áÝÕ©é¿¥þ\u008B\u0083\u0087\u009F\"y\u007FdwQE\\Ta!<v4\u0008\u0007\u0017\u001Eáë¢µõÍ\u008AÝÑÑ£í÷", "·=\u0005³¬F=") + lineNo);
                        }
                        level = lastLevel + 1 == level ? level - 1 : level;
                        if (currentLabels == null)
                        {
                            currentLabels = new StringBuilder();
                            currentLabels.Append(remaining);
                        }
                        else
                        {
                            currentLabels.Append(Decode("\u008D", "") + remaining);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < lastLevel - level + 1; i++)
                        {
                            parents.Pop();
                        }
                        if (!references.ContainsKey(trimmed))
                        {
                            var item = GetOrCreateEntity(trimmed, data.ArchiveId, _useZeroId);
                            if (!entities.ContainsKey(trimmed))
                            {
                                entities.Add(trimmed, item.Id);
                            }
                            data.AddEntity(item);
                            currentId = item.Id;
                        }
                        else
                        {
                            currentId = references[trimmed];
                        }
                        if (parents.Count > 0)
                        {
                            data.AddLink(parents.Peek(), currentId, LinkRelation.Child, LinkMeaning.Normal, null, null, null, LinkKind.Normal);
                        }
                        parents.Push(currentId);
                    }
                    lastLevel = level;
                }
                if (currentLabels != null)
                {
                    data.SetLabel(currentLabels.ToString(), currentId);
                }
            }
            return ImportResult.Create(Guid.Empty, 0);
        }

        protected Entity GetOrCreateEntity(string title, Guid archiveId, bool useZeroId = true)
        {
            string[] parts = title.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string name = parts[0].Trim();
            string label = null;
            if (parts.Length > 1)
                label = parts[1].Trim();
            Entity result = NewEntity(name, archiveId);
            if (_archive != null)
            {
                if (useZeroId)
                {
                    var existing = _archive.FindEntity(name, 100);
                    if (existing != null)
                        result.Id = existing.Id;
                }
            }
            if (label != null && label.Length > 0)
                result.Label = label;
            return result;
        }

        /// <summary>
        /// Checks if a text can be imported as indented text: it must not be in the other
        /// recognized format and must consist of at least two lines.
        /// Take a look at the follow example:
        /// EntityA
        /// 	EntityAA
        /// 	EntityAB
        /// EntityB
        /// 	EntityBA
        /// EntityC
        /// 
        /// Here EntityAA and EntityAB are both Children of EntityA. EntityBA is a Child of EntityB. 
        /// </summary>
        /// <param name="text"></param>
        public static bool IsIndentedText(string text)
        {
            if (text == null)
                return false;

            if (IsForeignFormat(text))
                return false;

            if (text.Split('\n').Length < 2)
                return false;
            
            return true;
        }

        /// <summary>
        /// Checks if a text starts with the marker and contains the signature of the other format.
        /// </summary>
        /// <param name="text"></param>
        public static bool IsForeignFormat(string text)
        {
            if (text.StartsWith(Decode("", "")) && text.IndexOf(Decode("|f\n\u001A\u001F73!=_ÄÿõòÌíÑÃßå\u009F\u008A\u0089µ\u00AD¢Ößmxgj\u001B\u0007\0AJ3e&1\u0005\u0005\u001C\u0014\u0015í¤ò÷ò\u0089ÉÀßí\u008B¢¶·\u008B¨\u0092\u008Ec8>sjA\u000E\r", "ÍþÞ\u0094\u009BRvÞÈ`Æ")) != -1)
                return true;
            return false;
        }

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
