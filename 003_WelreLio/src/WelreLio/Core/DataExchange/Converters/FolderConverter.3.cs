/*
 * Imports a directory tree as thoughts: one thought per folder, linked to its parent folder's
 * thought, with each visible file attached to its folder's thought. Initialize first walks the
 * whole tree and refuses the import if any folder looks like stored brain data. Convert walks the
 * tree breadth-first and records each folder path in a map to its thought id. On Windows, it
 * collects shortcut files and resolves them only after the walk, so a shortcut can point to any
 * folder in the tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Client;
using WelreLio.Core.Model;
using WelreLio.Sys;

namespace WelreLio.Core.DataExchange.Converters
{
    public class FolderConverter : ConverterBase
    {
        /// <summary>
        /// Host-replaceable hook that turns a shortcut path into its target path. The default
        /// returns an empty string, so shortcuts are skipped until a real resolver is assigned.
        /// </summary>
        public static Func<string, string> ShortcutResolver = input => { return ""; };

        public override String DisplayName
        {
            get { return "Folders"; }
        }

        public override bool IsConversion
        {
            get { return true; }
        }

        public override String[] FileExtensions
        {
            get { return new string[] { }; }
        }

        public override InitializationResult Initialize(string sourcePath, string workingDirectory, Guid userId)
        {
            // Get all of the files
            foreach (var currentFolder in new TreeEnumerator<DirectoryInfo>(d => d.EnumerateDirectories()).EnumerateBreadthFirst(new DirectoryInfo(sourcePath)))
            {
                // Check if we need to stop because this is a Brain folder!
                bool isBrainFolder = false;
                // *_brain folder, brain_db folder, brain_cdbb folder
                isBrainFolder |= currentFolder.Name.EndsWith("_brain", StringComparison.OrdinalIgnoreCase) ||
                                         currentFolder.Name.Equals("brain_db", StringComparison.OrdinalIgnoreCase) ||
                                         currentFolder.Name.Equals("brain_cdbb", StringComparison.OrdinalIgnoreCase);
                // Guid Files
                Guid brainId;
                // A folder counts as brain data if its name is a hyphenated GUID and its parent's
                // name is "B" followed by an integer, such as "B12".
                if (Guid.TryParseExact(currentFolder.Name, "D", out brainId))
                {
                    // Check the previous folder
                    string packageId = currentFolder.Parent.Name;
                    if (packageId.StartsWith("B", StringComparison.OrdinalIgnoreCase))
                    {
                        int packageSeqNum;
                        if (int.TryParse(packageId.Substring(1), out packageSeqNum))
                        {
                            // We have a match!
                            isBrainFolder = true;
                        }
                    }
                }
                if (isBrainFolder)
                {
                    // Show an error because we shouldn't import Brains as folders!
                    return InitializationResult.CreateError(Localization.GetText("Import.CannotImportBrainAsFolder"));
                }
            }
            // The new store is named after the source folder.
            return InitializationResult.CreateSuccessWithNewUser(Guid.NewGuid(), new DirectoryInfo(sourcePath).Name, userId);
        }

        public override ConversionResult Convert(ConversionJob conversionJob)
        {
            Dictionary<string, Guid> thoughtMap = new Dictionary<string, Guid>();
            List<Tuple<string, Guid>> shortcutMap = new List<Tuple<string, Guid>>();
            Guid firstThought = Guid.Empty;

            // For each directory: Create a Thought
            // For each file: Check if it's a shortcut (Windows). If not, create attachments. If so, create links.
            foreach (var currentFolder in new TreeEnumerator<DirectoryInfo>(d => d.EnumerateDirectories()).EnumerateBreadthFirst(new DirectoryInfo(Path.TrimEndingDirectorySeparator(conversionJob.SourcePath))))
            {
                var name = currentFolder.Name;
                var thought = CreateSimpleThought(name, conversionJob.DestinationBrainId);
                // Breadth-first order makes the first thought the root folder's, and that id is
                // returned as the result.
                if (firstThought == Guid.Empty)
                {
                    firstThought = thought.Id;
                }
                thoughtMap[currentFolder.FullName] = thought.Id;
                conversionJob.AddEntity(thought);

                Guid parentId;
                // Breadth-first order adds parents before children, so the parent is already in
                // the map; the root's parent never is, so the root gets no parent link.
                if (currentFolder.Parent != null && thoughtMap.TryGetValue(currentFolder.Parent.FullName, out parentId))
                {
                    conversionJob.AddLink(parentId, thought.Id);
                }
                // Hidden files are skipped.
                foreach (var file in currentFolder.EnumerateFiles().Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden)))
                {
                    // The extension check ignores case, so ".LNK" also counts as a shortcut.
                    if (Settings.IsWindows && Path.GetExtension(file.FullName).ToLower() == ".lnk")
                    {
                        var resolvedShortcutPath = ShortcutResolver(file.FullName);
                        if (!String.IsNullOrEmpty(resolvedShortcutPath))
                        {
                            shortcutMap.Add(new Tuple<string, Guid>(resolvedShortcutPath, thought.Id));
                        }
                    }
                    else
                    {
                        conversionJob.AddInternalFileAttachment(file.FullName, file.Name, file.Length, thought.Id);
                    }
                }
            }

            if (Settings.IsWindows)
            {
                foreach (var shortcutTuple in shortcutMap)
                {
                    // Map keys are full folder paths, so a target only links when its resolved
                    // path string matches exactly. Otherwise the target becomes an external
                    // attachment named after its last path segment.
                    if (thoughtMap.ContainsKey(shortcutTuple.Item1))
                    {
                        conversionJob.AddLink(shortcutTuple.Item2, thoughtMap[shortcutTuple.Item1]);
                    }
                    else
                    {
                        conversionJob.AddExternalAttachment(new DirectoryInfo(shortcutTuple.Item1).Name, shortcutTuple.Item1, shortcutTuple.Item2);
                    }
                }
            }

            return ConversionResult.CreateSuccess(firstThought);
        }
    }
}
