/*
 * Turns a folder tree into thoughts. Import walks the directories with the Sys walker, creates one
 * thought per directory and links each one as a child of its parent directory's thought. Other
 * files are attached to their folder's thought. When the global flag is set, files with one given
 * extension are held back and linked after the walk, once every folder thought exists. The
 * existingPairs set belongs to the instance and stops duplicate parent-child links, including
 * across repeated Import calls on the same converter. Export does not write any data: it checks
 * the tree for reserved directory names and returns either a failure or a new export record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Model = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using Sys = WelreLio._x_______xxx_xxx__x_x_;

namespace WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___._______xxx__xxx_xxx_xx_
{
    /// <summary>
    /// Represents a converter that imports a folder tree as thoughts.
    /// </summary>
    public class FolderConverter : ConverterBase
    {
        /// <inheritdoc />
        public override string Name
        {
            get { return Decode("½lfu}mU", "1º.á\u001B¥[");}
        }

        /// <summary>
        /// ConverterBase.Decode is private, so this class carries its own copy of the same XOR
        /// scheme.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }

        /// <inheritdoc />
        public override bool SupportsImport
        {
            get
            {
                return true;
            }
        }

        /// <inheritdoc />
        public override string[] ImportExtensions
        {
            // No extensions are listed, since the import source is a folder, not a file.
            get { return new string[0]; }
        }

        /// <inheritdoc />
        public override __xx____x_x__xx_____xx_x Export(string dataDir, string brainName, global::System.Guid brainId)
        {
            foreach (DirectoryInfo directory in new Sys.__x_xxxxx_xxxx_xxx_xxxxx<DirectoryInfo>(current => current.EnumerateDirectories()).___xxxx___xxx_xx_xxxx__(new DirectoryInfo(dataDir)))
            {
                var isReserved = false;
                // A directory counts as reserved if its name ends with one encoded name, or
                // exactly equals one of two others, ignoring case.
                isReserved |= directory.Name.EndsWith(Decode("xLG]*$", "ieÚ}1\u0097°\u0096Q÷"), StringComparison.OrdinalIgnoreCase) ||
                         directory.Name.Equals(Decode("LG]*$\u000E<=", "f¡Å`h"), StringComparison.OrdinalIgnoreCase) ||
                         directory.Name.Equals(Decode("czn\u007Fs{HV[\"", "X²l\u0089Ë"), StringComparison.OrdinalIgnoreCase);

                // A directory is also reserved when its name parses as a GUID in the given format
                // and its parent's name is a given prefix followed by an integer. This reads
                // directory.Parent without a null check.
                if (Guid.TryParseExact(directory.Name, Decode("\u0089", ""), out _))
                {
                    var parentName = directory.Parent.Name;
                    if (parentName.StartsWith(Decode("n", "FîV\u00A0\u009FÇ\u009BÐÝËß"), StringComparison.OrdinalIgnoreCase) && int.TryParse(parentName.Substring(1), out _))
                    {
                        isReserved = true;
                    }
                }

                if (isReserved)
                {
                    // The first reserved directory found ends the scan and returns a failure
                    // result.
                    return __xx____x_x__xx_____xx_x._xxx__x___x____xxx__(WelreLio._xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(Decode("s,8 $)J(\u0013\u0017îèúÜñÓÅÃÌý´¬½µ£\u009A¶\u0098\u0092bhf", "`z\u0088Ö¾áb\u001B?"), 0, false));
                }
            }

            // When nothing is reserved, the result uses a new GUID and the data folder's own name.
            return __xx____x_x__xx_____xx_x._x_xx_x___xxx_x___xx_x(System.Guid.NewGuid(), new DirectoryInfo(dataDir).Name, brainId);
        }

        /// <summary>
        /// Pairs stay recorded for as long as the converter instance lives, so links seen in an
        /// earlier Import are skipped later.
        /// </summary>
        private System.Collections.Generic.HashSet<FolderConverter.ThoughtPair> existingPairs = new System.Collections.Generic.HashSet<FolderConverter.ThoughtPair>();

        /// <summary>
        /// Returns true if the pair was seen before. Otherwise it records the pair and returns
        /// false, so call it only once per candidate link.
        /// </summary>
        private bool CheckPairExisted(System.Guid parentId, System.Guid childId)
        {
            ThoughtPair pair = new ThoughtPair(parentId, childId);
            if (existingPairs.Contains(pair))
            {
                return true;
            }
            else
            {
                existingPairs.Add(pair);
            }

            return false;
        }

        /// <inheritdoc/>
        public override ImportResult Import(_xxx_xxx__x___xx___x_xxx importData)
        {
            // importMap maps a directory's full path to its thought id. filesToImport holds
            // deferred (target path, owning thought id) pairs for the second pass.
            Dictionary<string, Guid> importMap = new Dictionary<string, Guid>();
            List<Tuple<string, Guid>> filesToImport = new List<Tuple<string, Guid>>();
            Guid rootId = Guid.Empty;
            foreach (DirectoryInfo directory in new Sys.__x_xxxxx_xxxx_xxx_xxxxx<DirectoryInfo>(current => current.EnumerateDirectories()).___xxxx___xxx_xx_xxxx__(new DirectoryInfo(Path.TrimEndingDirectorySeparator(importData.__x_x___x_xxx__xx______))))
            {
                var name = directory.Name;
                var thought = CreateThought(name, importData.__xxx___x_xx_x_x_xxx__x);
                var thoughtId = ((Model.____xx__x_x_x_x__xxxxx_)thought).Id;
                // The first directory the walk visits becomes the root id reported in the result.
                if (rootId == Guid.Empty)
                {
                    rootId = thoughtId;
                }

                importMap[directory.FullName] = thoughtId;
                importData.___xxxx_x_____xxxx_x___x<Model.____x_xxx_x_xxxxxx_x_x_>(thought);

                // in case the directory is not root
                if (directory.Parent != null && importMap.TryGetValue(directory.Parent.FullName, out var parentThoughtId) && !CheckPairExisted(parentThoughtId, thoughtId))
                {
                    // The parent's thought is found only if the parent was visited earlier in the
                    // walk. The link runs from parent to child, forward.
                    importData.__x___xx_x___x__x__x_(parentThoughtId, thoughtId, Model.___xxxxxxx____x___xxxx_.Child, Model.___x_xx__xxxxxxx_x__x.Forward, null, (WelreLio._xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____?)null, (Guid?)null, Model.____xx_x_xxx__x__xx__x_x.Normal);
                }

                // Hidden files are skipped entirely.
                foreach (var file in directory.EnumerateFiles().Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden)))
                {
                    // subnode files are imported after all folders are known
                    if (WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_._x_x_x_x_x__xx_xx__ && Path.GetExtension(file.FullName).ToLower() == Decode("\u000CE^\\", "\\;z\u00108\u001B²æ!¦µ"))
                    {
                        // ResolveSubnodePath returns "" by default, and an empty result drops the
                        // file: it is neither deferred nor attached.
                        var content = ResolveSubnodePath(file.FullName);
                        if (!string.IsNullOrEmpty(content))
                        {
                            filesToImport.Add(new Tuple<string, Guid>(content, thoughtId));
                        }
                    }
                    else
                    {
                        // Every other file is attached to its folder's thought, using its full
                        // path, name and size.
                        importData.____xxxx__x__x__x__xxx_(file.FullName, file.Name, file.Length, thoughtId, false);
                    }
                }
            }

            if (WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_._x_x_x_x_x__xx_xx__)
            {
                foreach (var fileToImport in filesToImport)
                {
                    // Keys are matched with exact, case-sensitive comparison, so "C:\A" and "c:\a"
                    // do not match. A target that was imported as a folder is linked as a child of
                    // the file's thought; any other target is created as a new entry under that
                    // thought.
                    if (importMap.ContainsKey(fileToImport.Item1))
                    {
                        if (!CheckPairExisted(fileToImport.Item2, importMap[fileToImport.Item1]))
                        {
                            importData.__x___xx_x___x__x__x_(fileToImport.Item2, importMap[fileToImport.Item1], Model.___xxxxxxx____x___xxxx_.Child, Model.___x_xx__xxxxxxx_x__x.Forward, null, (WelreLio._xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____?)null, (Guid?)null, Model.____xx_x_xxx__x__xx__x_x.Normal);
                        }
                    }
                    else
                    {
                        importData._xxx__x_xx___xx_xx_xx__(new DirectoryInfo(fileToImport.Item1).Name, fileToImport.Item1, fileToImport.Item2, false);
                    }
                }
            }

            // The thought count is always reported as 0. The root id stays Guid.Empty if no
            // directory was visited.
            return ImportResult.Success(rootId, 0);
        }

        /// <summary>
        /// Gets the folder path that a subnode file refers to.
        /// </summary>
        public static System.Func<string, string> ResolveSubnodePath = (filePath) => "";

        /// <summary>
        /// Two pairs are equal only when both ids match, and order matters, so (A, B) differs from
        /// (B, A). The hash combines both ids, which keeps it consistent with Equals for use in the
        /// HashSet.
        /// </summary>
        public struct ThoughtPair
        {
            public System.Guid ParentId { get; }

            public System.Guid ChildId { get; }

            public ThoughtPair(System.Guid parentId, System.Guid childId)
            {
                this.ParentId = parentId;
                this.ChildId = childId;
            }

            public override bool Equals(object obj)
            {
                if (obj is FolderConverter.ThoughtPair other)
                {
                    return this.ParentId == other.ParentId && this.ChildId == other.ChildId;
                }

                return false;
            }

            public override int GetHashCode()
            {
                return System.HashCode.Combine(this.ParentId, this.ChildId);
            }
        }
    }
}
