/*
 * Imports a directory tree as a hierarchy of thoughts. Import walks the tree and rejects it if any
 * folder looks like stored brain data. Convert walks the tree again, making one thought per
 * folder, linking it under its parent's thought and attaching visible files. Shortcut targets are
 * resolved only after every folder has an id, and _knownLinks keeps both link passes from adding
 * the same pair twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Graphics;
using WelreLio.Sys;

namespace WelreLio.Core.DataExchange.Converters;

public class FolderConverter : Converter
{
    /// <summary>
    /// Value key for a parent-child pair; Equals and GetHashCode compare both ids, so it can serve
    /// as a HashSet entry.
    /// </summary>
    public struct LinkKey
    {
        public Guid ParentId { get; }

        public Guid ChildId { get; }

        public LinkKey(Guid parentId, Guid childId)
        {
            ParentId = parentId;
            ChildId = childId;
        }

        public override bool Equals(object obj)
        {
            if (obj is LinkKey other)
            {
                return ParentId == other.ParentId && ChildId == other.ChildId;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ParentId, ChildId);
        }
    }

    /// <summary>
    /// Kept on the instance, so pairs seen in one Convert call still count as duplicates in later
    /// calls on the same converter.
    /// </summary>
    private HashSet<LinkKey> _knownLinks = new HashSet<LinkKey>();

    /// <summary>
    /// Replaceable hook from a shortcut path to its target; the default returns an empty string,
    /// which makes Convert skip every shortcut.
    /// </summary>
    public static Func<string, string> ResolveShortcutTarget = (string shortcutPath) => "";

    public override string Name => Decode("îÀÚÙ¡¹¡", "S7_¾£/¬H#\u0011\tÆI2");

    public override bool CreatesDropFolders => true;

    public override string[] SupportedExtensions => new string[0];

    public override ImportTask Import(string directoryPath, string brainXmlFilePath, Guid dropFolderNodeId)
    {
        foreach (DirectoryInfo item in new TreeTraversal<DirectoryInfo>((DirectoryInfo u) => u.EnumerateDirectories()).Enumerate(new DirectoryInfo(directoryPath)))
        {
            bool isBrainFolder = false;
            isBrainFolder |= item.Name.EndsWith(Decode("øÌÇÝª¤", ""), StringComparison.OrdinalIgnoreCase) || item.Name.Equals(Decode("", ">\u009B\u0096v"), StringComparison.OrdinalIgnoreCase) || item.Name.Equals(Decode("", "\u0094Õ³KxMÖ~\u0012"), StringComparison.OrdinalIgnoreCase);
            // A folder whose name parses as a GUID also counts if its parent's name is a
            // one-character prefix followed by an integer.
            if (Guid.TryParseExact(item.Name, Decode("!", "¸T\u008AÍÃ\u0004I"), out _))
            {
                string parentName = item.Parent.Name;
                if (parentName.StartsWith(Decode("\u000C", ""), StringComparison.OrdinalIgnoreCase) && int.TryParse(parentName.Substring(1), out _))
                {
                    isBrainFolder = true;
                }
            }
            if (isBrainFolder)
            {
                // One matching folder anywhere in the tree fails the whole import.
                return ImportTask.Failed(Localization.GetString(Decode("-\u0006\u0002\u0016òó\u00A0ÖýÍÄÞÌö«½»©\u0096«\u0082\u0096\u0097hLg]METRL", "ÛñEQÌ::¹\u0089ð"), 0, false));
            }
        }
        return ImportTask.Create(Guid.NewGuid(), new DirectoryInfo(directoryPath).Name, dropFolderNodeId);
    }

    private static string Decode(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
        }
        return new string(chars);
    }

    private bool IsDuplicateLink(Guid parentId, Guid childId)
    {
        LinkKey item = new LinkKey(parentId, childId);
        if (_knownLinks.Contains(item))
        {
            return true;
        }
        _knownLinks.Add(item);
        return false;
    }

    public override ConversionResult Convert(ConversionContext context)
    {
        Dictionary<string, Guid> dictionary = new Dictionary<string, Guid>();
        List<Tuple<string, Guid>> list = new List<Tuple<string, Guid>>();
        Guid guid = Guid.Empty;
        // Trimming the trailing separator keeps the root's FullName equal to its children's
        // Parent.FullName, which the dictionary lookup relies on.
        foreach (DirectoryInfo item in new TreeTraversal<DirectoryInfo>((DirectoryInfo u) => u.EnumerateDirectories()).Enumerate(new DirectoryInfo(Path.TrimEndingDirectorySeparator(context.SourcePath))))
        {
            string name = item.Name;
            WelreLioData welreLioData = CreateThought(name, context.BrainId);
            if (guid == Guid.Empty)
            {
                guid = ((IEntity)welreLioData).Id;
            }
            dictionary[item.FullName] = ((IEntity)welreLioData).Id;
            context.Store(welreLioData);
            // A link is added only if the parent was enumerated earlier, so the traversal must
            // yield parents before children; the root's parent is never in the map.
            if (item.Parent != null && dictionary.TryGetValue(item.Parent.FullName, out var value) && !IsDuplicateLink(value, ((IEntity)welreLioData).Id))
            {
                context.AddLink(value, ((IEntity)welreLioData).Id, LinkRelation.Child, LinkDirection.Forward, null, default(ArgbColor?), default(Guid?), LinkMeaning.Normal);
            }
            foreach (FileInfo item2 in item.EnumerateFiles().Where((FileInfo file) => !file.Attributes.HasFlag(FileAttributes.Hidden)))
            {
                // With shortcut search on, a matching file is never attached: a non-empty target
                // is queued, and an empty one drops the file.
                if (DropFilesSettings.SearchShortcutsAsURL && Path.GetExtension(item2.FullName).ToLower() == Decode("~;0\u000E", "\u007F³ê2L8;\u0094"))
                {
                    string target = ResolveShortcutTarget(item2.FullName);
                    if (!string.IsNullOrEmpty(target))
                    {
                        list.Add(new Tuple<string, Guid>(target, ((IEntity)welreLioData).Id));
                    }
                }
                else
                {
                    context.AddFileAttachment(item2.FullName, item2.Name, item2.Length, ((IEntity)welreLioData).Id, false);
                }
            }
        }
        if (DropFilesSettings.SearchShortcutsAsURL)
        {
            foreach (Tuple<string, Guid> item3 in list)
            {
                // Targets are matched to folder paths by exact string; a target inside the import
                // becomes a child link, anything else a URL attachment named after its last
                // segment.
                if (dictionary.ContainsKey(item3.Item1))
                {
                    if (!IsDuplicateLink(item3.Item2, dictionary[item3.Item1]))
                    {
                        context.AddLink(item3.Item2, dictionary[item3.Item1], LinkRelation.Child, LinkDirection.Forward, null, default(ArgbColor?), default(Guid?), LinkMeaning.Normal);
                    }
                }
                else
                {
                    context.AddUrlAttachment(new DirectoryInfo(item3.Item1).Name, item3.Item1, item3.Item2, false);
                }
            }
        }
        // Only the root id, taken from the first folder enumerated, is reported; the node count is
        // passed as 0.
        return ConversionResult.Ok(guid, 0);
    }
}
