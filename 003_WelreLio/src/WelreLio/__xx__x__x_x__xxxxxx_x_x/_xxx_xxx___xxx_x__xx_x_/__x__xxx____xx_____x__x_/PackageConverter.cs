/*
 * Imports a package into a target store through two calls that must run in order. First,
 * ____xx__x__x_xxxx___x_x extracts an archive source into the working folder, picks the single
 * matching file, loads it with PackageManifest and rejects versions below MinimumPackageVersion.
 * Then ___xx___x__xxxx_x__x___ runs ConvertPackage against the target's folder. ConvertPackage
 * reads the reader's sections in a fixed order: merge entries, thoughts, links, attachment rows,
 * icon files, attachments, notes, states and calendar properties. Earlier sections fill the
 * dictionaries that map integer package ids to Guids, and later sections read them. The fields
 * _package, _lEntries and _sourceExtracted carry the first call's results into the second, and
 * rejected paths go into the target's failure list rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using ArchiveTools = WelreLio.__xxx_xxxxx_xxxx__xxx_._x_xx__xx_x_x____x__x__;
using ArgbColor = WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx;
using AttachmentDto = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx;
using AttachmentType = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x;
using BrainSettings = WelreLio.__xx__x__x_x__xxxxxx_x_x.____x____xx_xx_xxxxxxx__;
using BrainStateDto = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_;
using CalendarEventDto = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_;
using DisplaySetting = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.____x__x_x_xxx_xx__xxx;
using EntityType = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_;
using EventSourceType = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_.__x_xx_x__x_x__xxxxx____;
using FileTools = WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____;
using HistoryEntry = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx____xxxxxxxx___;
using IdTools = WelreLio.__xxx_xxxxx_xxxx__xxx_.______xxx____x__xxxx_x_x;
using ILogger = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger;
using LabelStyle = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_____x_x__xx___xx__x;
using LinkDto = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx;
using LinkKind = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxx_xxx_xxxx_______x_;
using LinkMeaning = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx;
using LinkRelation = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__;
using Localizer = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__;
using LogFactory = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x;
using LogText = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______;
using NoteType = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_;
using PathTools = WelreLio.__xxx_xxxxx_xxxx__xxx_._xx_x_xxx__xxxxxxx___xx;
using Platform = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x;
using RecurrenceBuilder = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x._x____x_x_xxxx_xxxxxx___;
using RecurrenceEndType = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_______xxxxxx_xxx__x_;
using RecurrenceFrequency = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___x__x_xxxx_x_x_x;
using SettingDto = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x__xx_____xx_xx__x_;
using SystemThoughts = WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___;
using ThoughtDto = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___;
using ThoughtKind = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.__x__xxx____xx_____x__x_
{
    /// <summary>
    /// The instance keeps state between its overrides, so use one instance per import.
    /// ____xx__x__x_xxxx___x_x must succeed before ___xx___x__xxxx_x__x___ runs, because the second
    /// call reads _package and _lEntries without checking them.
    /// </summary>
    public class PackageConverter : _x__xxx_xx_xx__xx____xx_
    {
        #region Private

        /// <summary>
        /// A manifest whose Version is below this value is rejected. For example, 7999 fails and
        /// 8000 passes.
        /// </summary>
        private const int MinimumPackageVersion = 8000;
        /// <summary>
        /// This limit is passed to the archive extraction call. It is also compared with each
        /// relative location built in the folder import, and anything over 150 characters is
        /// recorded as a failure instead of being copied.
        /// </summary>
        private const int MaximumRelativePathLength = 150;
        /// <summary>
        /// Used only when Platform.______x__x_xx_x_x______ is true. It is compared with both the
        /// source and the destination path of each file in the folder import.
        /// </summary>
        private const int MaximumPathLength = 260;
        /// <summary>
        /// Used only when the same platform flag is set. It is compared with the destination path
        /// of each subdirectory, which gets its own, lower limit.
        /// </summary>
        private const int MaximumDirectoryPathLength = 247;
        /// <summary>
        /// Set only by ConvertPackage's outer catch. It keeps the last exception that ended a
        /// conversion.
        /// </summary>
        private Exception _conversionException;
        /// <summary>
        /// Set to true once the source takes the extraction branch. Every later copy call passes it
        /// as the moveFiles argument.
        /// </summary>
        private bool _sourceExtracted;
        /// <summary>
        /// Filled by ____xx__x__x_xxxx___x_x. It is read throughout ConvertPackage and by
        /// ___xx___x__xxxx_x__x___ for the brain id, settings, pins and home thought.
        /// </summary>
        private PackageManifest _package;
        /// <summary>
        /// Returned by the archive extraction and keyed by entry name. ConvertPackage looks up
        /// internal file and directory attachments here to replace stored names with the names the
        /// extraction produced.
        /// </summary>
        private Dictionary<string, string> _lEntries;

        /// <summary>
        /// The mask comes from the first four key characters, so only they matter. Because XOR with
        /// the same mask is its own inverse, running the result through again with the same key
        /// gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The four character codes are added as ints and cast back to char. For a key starting
            // "abcd" that gives 97+98+99+100 = 394.
            char u = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] v = text.ToCharArray();
            for (int w = 0; w < v.Length; w++)
            {
                // The % binds tighter than ^, so each character is XORed with (u + 7·position) mod
                // 255. With u = 394, position 0 uses mask 139 and position 1 uses 146, so the mask
                // is always between 0 and 254.
                v[w] = (char)(v[w] ^ (u + w * 7) % 255);
            }
            return new string(v);
        }

        /// <summary>
        /// Resolves both paths to full form, including any ".." segments, before comparing them. As
        /// a result, a relative path such as "../x" under baseFolder resolves outside it and
        /// returns false.
        /// </summary>
        private static bool IsInsideFolder(string path, string baseFolder)
        {
            string fullBase = Path.GetFullPath(baseFolder);
            // Without the trailing separator, a base of "/w/T" would also match "/w/Tmp/file" by
            // prefix. With "/w/T/" only real descendants match.
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                fullBase += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(path);
            // The ordinal comparison is case-sensitive, so a path that differs from the base only
            // in letter case counts as outside. The base folder itself, without a trailing
            // separator, is also outside.
            return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
        }

        #endregion

        #region Public

        /// <summary>
        /// The logger is created once per type and shared with the nested PackageManifest and
        /// MergeIndex classes through PackageConverter.Logger.
        /// </summary>
        protected static readonly ILogger Logger =
            LogFactory.__x__xxxxx_xxx____x__x__(
                DecodeString(
                    "x[_\u0003:.?3J(\u001D\u000Bå©ÊôèÂïÉÛ×§£³¾Ìª\u009F\u0099\u0088c\u007F`~PZ\u001E}_3-\u0011(\0\u0001\u00015\u0012êý÷ëÔÂÜ",
                    ""));

        /// <summary>
        /// This expression-bodied override runs DecodeString again on every read, so no value is
        /// cached.
        /// </summary>
        public override string _xxxxxx______xx__xxx_ => DecodeString(
            "ØõïÉßÀ\u0095\u0083¥¢²¿\u0081\u0095º\u0097rfbc{AfRL ", "¥\u0094M\nÕbT\u0016");

        public override string ____x_xxxxxx_x__ => DecodeString("\u001B>8&\u0019\u0013\u0010î§¶µÞÑËØÖ", "\u0019#8Ú§");

        /// <summary>
        /// The override always returns true.
        /// </summary>
        public override bool __xx__xx_xx_____xxx_xxx_ => true;

        /// <summary>
        /// A new single-element array is built on every access, so callers that change it do not
        /// affect later reads.
        /// </summary>
        public override string[] ____xxx___xx_x__xx___xx_ => new string[]
        {
            DecodeString("", "")
        };

        /// <summary>
        /// Only a source whose name ends with the checked suffix goes on. Any other source returns
        /// the failure result straight away, without loading a manifest.
        /// </summary>
        public override ___x_x___xx_xxxxxxx__x_ ____xx__x__x_xxxx___x_x(string sourceFile,
            string workingFolder, Guid importId)
        {
            string packageFileName;
            if (sourceFile.EndsWith(DecodeString("", ""), StringComparison.Ordinal))
            {
                // This is set before extraction is tried, so it stays true even when extraction
                // throws and the method returns a failure.
                _sourceExtracted = true;
                Logger._x_xxx_xx__xxx______x__(
                    LogText.___xxx__xxx_xx__xxxx__x(
                        DecodeString(
                            "¨wkclvHJ\u0014^:=\"6=\u0011\u0005\u001C\u0014¡çé¶µß\u009BÏ\u0090î", "ý\u000B|vc=t"),
                        new object[]
                        {
                            sourceFile
                        }));
                try
                {
                    // The empty progress callback discards progress reports. The returned entry
                    // map replaces any previous _lEntries.
                    _lEntries = ArchiveTools._xx___xxx______x___x____(sourceFile, workingFolder, MaximumRelativePathLength,
                        progress => { });
                }
                catch (PathTooLongException)
                {
                    // Only PathTooLongException is turned into a failure result here. Any other
                    // exception from extraction propagates to the caller.
                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                        LogText.___xxx__xxx_xx__xxxx__x(
                            DecodeString("", "ïÏ®\u0088ãM¤¦") + sourceFile +
                            DecodeString("\u009F²¢ô", "\u0005ÜpmÅX") + workingFolder,
                            Array.Empty<object>()));
                    return ___x_x___xx_xxxxxxx__x_.__x___xxx_xx___xx_(DecodeString("", "Ô8â\u0080å"));
                }
                Logger._x_xxx_xx__xxx______x__(
                    LogText.___xxx__xxx_xx__xxxx__x(
                        DecodeString(
                            "?ìçáôúÒÈÐ\u009B§±¤¥¿\u0086\u0098\u009A\u0095l)\u007Fq>\rW\u0003Ghh;9}\u001FZ\u000FW", ""),
                        new object[]
                        {
                            sourceFile, workingFolder
                        }));
                // Without a SearchOption, Directory.GetFiles searches only the top level of the
                // working folder, so a matching file inside a subfolder is not found.
                string[] fileCandidates =
                    Directory.GetFiles(workingFolder, DecodeString("Ô(ofzKG", "r@8\u0014P}*\u0098fï;"));
                // Zero matches and several matches both fail, so the package file is never chosen
                // arbitrarily.
                if (fileCandidates.Length != 1)
                {
                    return ___x_x___xx_xxxxxxx__x_.__x___xxx_xx___xx_(DecodeString("", "Ñb\u0080¨DgJS"));
                }

                packageFileName = fileCandidates[0];
            }
            else
            {
                return ___x_x___xx_xxxxxxx__x_.__x___xxx_xx___xx_(DecodeString("", "\u001E9ú\u0012·,"));
            }

            // Load does not catch parse errors in the root elements. A malformed file, or a
            // missing version, brain id, name or home element, throws out of this method.
            _package = PackageManifest.Load(packageFileName);
            // If the version element was not an integer, Load leaves Version at 0, so this check
            // also rejects it.
            if (_package.Version < MinimumPackageVersion)
            {
                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                    LogText.___xxx__xxx_xx__xxxx__x(
                        string.Concat(DecodeString("", "½üþ0©´<öey"),
                            $"{_package.Version}", DecodeString("", "¡\u000B4aM,á§vP"),
                            $"{MinimumPackageVersion}"), Array.Empty<object>()));
                return ___x_x___xx_xxxxxxx__x_.__x___xxx_xx___xx_(Localizer.__x_x_xx__x_x_xx___xx_xx(
                    DecodeString("\u008F\u00A0¤´\u0090\u009DÞ¸\u0092b[qiQ@_Y", ""), 0, false));
            }

            // Success carries the package brain id and a settings value that Load filled from the
            // manifest, together with the caller's import id.
            return ___x_x___xx_xxxxxxx__x_._xx_xxx__x__x_x__xx___x(_package.BrainId,
                _package.Settings._xx_xx_xxx_xxxxxxxxxxx_, importId);
        }

        /// <summary>
        /// Converts into the folder held by the target. It reports the home thought id that
        /// ConvertPackage stores in the settings, along with the orphan count, or the failure
        /// message.
        /// </summary>
        public override ___xxxx_xx_x_xx_x___xxx ___xx___x__xxxx_x__x___(
            ____x_x_x_______xxx___x target)
        {
            // A new reader is created for each call. ConvertPackage calls _____xxxx_____xx_xxx___
            // on it in its finally block, whether it succeeds or fails.
            ConvertPackage(target, target.__xx_x___x_x_xx_x_xx__,
                new _x_x__x_x___x_x__xxxx__(), out bool succeeded, out string message, out int orphanCount);
            if (succeeded)
            {
                // ConvertPackage has already replaced this settings value with the mapped Guid of
                // the home thought, or with the first mapped thought.
                return ___xxxx_xx_x_xx_x___xxx._x__xxxxxx___x_xx____x(_package.Settings._x_____xxxx_x_xxx_x_xx__, orphanCount);
            }

            return ___xxxx_xx_x_xx_x___xxx.___x__x__xx_xxx_x_xxxxxx(message);
        }

        /// <summary>
        /// Walks the tree under folderPath breadth-first. It adds the folder attachment, then one
        /// SubFile attachment per copied file and one SubDirectory attachment per created
        /// directory, all sharing the folder attachment's source. Items whose name starts with '.'
        /// are skipped. Any item that breaks a length limit is logged and added to the target's
        /// failure list, and a rejected directory's contents are never visited.
        /// </summary>
        public static void ______xx_x__x_xxxxx__x__(____x_x_x_______xxx___x target,
            AttachmentDto folderAttachment, string folderPath, bool moveFiles,
            Guid sourceId)
        {
            // Computed once, so every failure recorded in this call carries the same id.
            Guid failureSourceId = target.__x______xxxxx____xx__x(sourceId);

            // Locations are relative to the parent of folderPath, so they include the folder's own
            // name. For example, folder "/w/T/docs" and file "/w/T/docs/a.txt" give the location
            // "docs/a.txt".
            string baseFolder = Path.GetDirectoryName(folderPath);

            // The folder attachment is added before any of its children.
            target.__x_x_x_xx____x_x_xxx___(folderAttachment);

            // Only directories that were successfully created are enqueued, so each accepted
            // directory is processed once. Its files come before its subdirectories.
            Queue<string> dirs = new Queue<string>();
            dirs.Enqueue(folderPath);

            while (dirs.Count > 0)
            {
                string currentDir = dirs.Dequeue();

                // A queued directory that no longer exists is skipped silently.
                if (Directory.Exists(currentDir))
                {
                    foreach (string file in Directory.EnumerateFiles(currentDir))
                    {
                        string filename = Path.GetFileName(file);
                        // A leading '.' marks a hidden entry, which is skipped. It gets no
                        // attachment and no failure record.
                        if (filename[0] != '.')
                        {
                            // Removes the base folder and the separator after it. With base
                            // "/w/T", this turns "/w/T/docs/a.txt" into "docs/a.txt".
                            string locationNow = file.Substring(baseFolder.Length + 1);

                            // This compares the relative location, not the full path. At 151
                            // characters the file is rejected, and at 150 it is accepted.
                            if (locationNow.Length > MaximumRelativePathLength)
                            {
                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                    LogText.___xxx__xxx_xx__xxxx__x(
                                        string.Concat(
                                            DecodeString(
                                                "îÛÎ®\u00AD¾ðªÅ\u0085\u009E\u008Am{d7\u007FK\u000CZT5-=8<\u0008K\u0014\u0010ìâ´µ", "\u000Cõu6>où/<"), file,
                                            DecodeString(
                                                "\u0015x&>013\u0015WT/êì°ñ÷ÉÉ\u0094Éáºªº¼\u0090\u0082\u0084\u009C!xnbu\u0004HSW`)!!|\u0001\u000FQ\u0014\u0010èêñé\u0082ÝØÖÐå",
                                                "§VjÌ.\u0016êh"), $"{MaximumRelativePathLength}",
                                            DecodeString(
                                                "A", "")), Array.Empty<object>()));
                                // Each failure entry holds the source path, a message containing
                                // the limit, and the shared failure id.
                                target.__xxxxxxxx_____x_x__xx_x.Add(new Tuple<string, string, Guid>(
                                    file, string.Concat(
                                        DecodeString(
                                            "¶\u0081\u0095×\u0098oaq<Q\tBRR$8:,\u0004H\u001F\u0017\tì«ñøÎ\u0087ÀÚÈã¨´ø³\u0089\u0083\u0093\u009Eq*ep~H\r",
                                            "xá\n~y"), $"{MaximumRelativePathLength}",
                                        DecodeString("ñ", "")), failureSourceId));
                            }
                            else
                            {
                                // Locations are stored with '/' separators, so the same tree gives
                                // the same locations on every platform.
                                if (Path.DirectorySeparatorChar == '\\')
                                {
                                    locationNow = locationNow.Replace('\\', '/');
                                }

                                // This checks the absolute source path. The destination path is
                                // checked separately once it is known.
                                if (Platform.______x__x_xx_x_x______ &&
                                    file.Length > MaximumPathLength)
                                {
                                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                        LogText.___xxx__xxx_xx__xxxx__x(
                                            string.Concat(
                                                DecodeString(
                                                    "êßÂÒ¡¢ô®Á\u0081\u0082\u0086\u0092wx3{O\u0008FXI!9<8\u000CG\u0008\u001C\u0010æ°±", ""),
                                                file,
                                                DecodeString(
                                                    "ù¤\u0082\u009A\u0094\u0095hx(9tOK\u0015Z*&4x/\u0007\u0019\u001C[ëú°ûñËËÖÈá¼§·³Ä¼\u009B\u0097egxe=IJJP-2#u,\u0002\u001E\u0019X\u0013ããóïÊ\u0089\u0098",
                                                    ""), $"{MaximumPathLength}",
                                                DecodeString("oc", "(J#°TàD2@")),
                                            Array.Empty<object>()));
                                    target.__xxxxxxxx_____x_x__xx_x.Add(new Tuple<string, string, Guid>(
                                        file, string.Concat(
                                            DecodeString(
                                                "FqE\u0007H\\P&j!9+\u000EM\u001D\u0008¢åÿùùÀÞ\u0093Î©©¡ö\u008A\u008D\u0085\u0096\u0096v{/{|\\B_L-g>4(\u000BJ\u001D\u001D\u0011áùü»\u008A",
                                                ""), $"{MaximumPathLength}", DecodeString("¯£", "\u00AD\u0095\u0017,")),
                                        failureSourceId));
                                }
                                else
                                {
                                    // FileInfo supplies the size and the UTC last-write time
                                    // stored on the attachment.
                                    FileInfo fi = new FileInfo(file);
                                    // The new attachment takes the target's id property and the
                                    // folder attachment's source id and type, so every sub-file
                                    // points at the same owner as the folder.
                                    AttachmentDto th =
                                        new AttachmentDto(
                                            target.__x_xx__xxxxxx____xxx___, folderAttachment.SourceId,
                                            folderAttachment.SourceType, filename,
                                            locationNow, fi.Length, fi.LastWriteTimeUtc,
                                            AttachmentType.SubFile, 0d);
                                    // The target computes the destination path from the attachment
                                    // itself. That is why the attachment is built before the
                                    // destination length check.
                                    string filenameWithPath =
                                        target._x_____xxx_xxxx__x_xxxx._xxx___x_x_xxx__xxxxx_x(th);
                                    // The file can pass the source-path check and still be
                                    // rejected here when the destination is longer than 260
                                    // characters.
                                    if (Platform.______x__x_xx_x_x______ &&
                                        filenameWithPath.Length > MaximumPathLength)
                                    {
                                        Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                            LogText.___xxx__xxx_xx__xxxx__x(
                                                string.Concat(
                                                    DecodeString(
                                                        "RwjJIZ\u001C6i9:.\n\u001E\u0007Zàæ¯ÿóÐÎÀ×¡«î³µ\u008F\u008FËØ", "\u0094<xÇ-jò\u008Bæwãþ"),
                                                    file,
                                                    DecodeString(
                                                        "", "É\u0015d\u0084\u000C¡ÍÄ"), $"{MaximumPathLength}",
                                                    DecodeString("FX", "rÕï7ÒG\u0081$")),
                                                Array.Empty<object>()));
                                        target.__xxxxxxxx_____x_x__xx_x.Add(new Tuple<string, string, Guid>(
                                            file, string.Concat(
                                                DecodeString(
                                                    "úÝÙã¾´µ¯\u0089\u009F\u0095\u0089z*wqsC\rDZ6!p#6\u0004\u0018S\u0013ò¨úåøÀ\u008BÔÖ²ç§¸¬\u008C\u0098\u0085Øit.ysMMTJ\u001F2%55B>\u0019\u0019\u001AêûàºÌÉ×ßÐ±¦ò©\u0081\u0093\u0086Õ\u0090aeumH\u0007\u0006",
                                                    "K\"=\u0004Ô<\u009B:\n`"), $"{MaximumPathLength}",
                                                DecodeString("\u0081\u0081", "&ìÆÎÀyGg}")),
                                            failureSourceId));
                                    }
                                    else
                                    {
                                        // The parent directory is created first, because the copy
                                        // or move does not create it. If the transfer throws, the
                                        // exception leaves this method before the attachment is
                                        // added.
                                        Directory.CreateDirectory(Path.GetDirectoryName(filenameWithPath));
                                        FileTools._x_xx___x__xx____xxx_x_x(file, filenameWithPath,
                                            moveFiles);
                                        target.__x_x_x_xx____x_x_xxx___(th);
                                    }
                                }
                            }
                        }
                    }

                    // Subdirectories go through the same hidden-name and relative-length checks as
                    // files.
                    foreach (string dir in Directory.EnumerateDirectories(currentDir))
                    {
                        string dirName = Path.GetFileName(dir);
                        if (dirName[0] != '.')
                        {
                            // The relative location is built the same way as for files, for
                            // example "docs/sub".
                            string locationNow = dir.Substring(baseFolder.Length + 1);

                            if (locationNow.Length > MaximumRelativePathLength)
                            {
                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                    LogText.___xxx__xxx_xx__xxxx__x(
                                        string.Concat(
                                            DecodeString(
                                                "öÓ¶¦µ¶ø\u0092Í\u009D\u0096secl?GC\u0014R,=5%0\u0004\0S\u001EèúêõéËÙË\u0083à", "|$.æ¤ð"), dir,
                                            DecodeString(
                                                "\u001B\u0006,$67\t\u001FIZÕàê¶ùÍÙ×Ú´¨¼¬û\u0090Ê\u0083\u009Dlfz|jF\nAYK.m7:\u000CI\u001E\u0018\n¥îöºÍÇÁÑØ¶ë¦±\u0081\u0089Î",
                                                "U\thtlf.\u008C%\u0083ämý\u007FIz\u0090"),
                                            $"{MaximumRelativePathLength}",
                                            DecodeString("]", "T¦\u0007qè+ê")),
                                        Array.Empty<object>()));
                                target.__xxxxxxxx_____x_x__xx_x.Add(new Tuple<string, string, Guid>(
                                    dir, string.Concat(
                                        DecodeString(
                                            "", "Çj«^0\u009CÕÒYþz"), $"{MaximumRelativePathLength}",
                                        DecodeString("'", "n\u008C¤itõ")), failureSourceId));
                            }
                            else
                            {
                                if (Path.DirectorySeparatorChar == '\\')
                                {
                                    locationNow = locationNow.Replace('\\', '/');
                                }

                                // A directory attachment has size 0 and no timestamp.
                                AttachmentDto th =
                                    new AttachmentDto(
                                        target.__x_xx__xxxxxx____xxx___, folderAttachment.SourceId,
                                        folderAttachment.SourceType, dirName, locationNow, 0L, null,
                                        AttachmentType.SubDirectory, 0d);

                                string filenameWithPath =
                                    target._x_____xxx_xxxx__x_xxxx._xxx___x_x_xxx__xxxxx_x(th);

                                // Directories are measured only by destination path, against the
                                // lower directory limit.
                                if (Platform.______x__x_xx_x_x______ &&
                                    filenameWithPath.Length > MaximumDirectoryPathLength)
                                {
                                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                        LogText.___xxx__xxx_xx__xxxx__x(
                                            string.Concat(
                                                DecodeString(
                                                    "ÔñÐÀ×Ôæ¼ï¿°\u0094\u0084\u0080\u008D!ia6tJ_WK.&\"u8\n\u0018\u0014\u001B\u000Béÿí¡\u0082", ""),
                                                dir,
                                                DecodeString(
                                                    "\u008FòØ°ª»µ\u0093ÝÎ¡\u0094a+f|MWAG]13q<6\u0014\u0008\u0017\u000Fíûé·îÄØÛ\u009Aµ\u00A0®¢ý\u008D\u0098Ò\u008Crmk6iK\u000BQV0>n!4\n\u0019Q\u001C\u0016ôè÷ïÍÛÉ\u0097×¶ì¿µ\u008F\u008F\u008A\u0084Ýqdrt\u0001\u007FFXY+<!y\r\u0006\u0016\u001C\u0011öç±èþÒÅ\u0094×§§·£¶ÅÄ",
                                                    "bB¯[\u009BãÈñD\u009A\\"), $"{MaximumDirectoryPathLength}",
                                                DecodeString("\u001A", "!;T\u0082ä")), Array.Empty<object>()));
                                    target.__xxxxxxxx_____x_x__xx_x.Add(new Tuple<string, string, Guid>(
                                        dir, string.Concat(
                                            DecodeString(
                                                "", "ÂÇ©¨çß\u0086S6Ï<S"), $"{MaximumDirectoryPathLength}",
                                            DecodeString("<", "")), failureSourceId));
                                }
                                else
                                {
                                    // The source directory is enqueued only after its destination
                                    // exists and its attachment has been added. Rejected
                                    // directories are therefore never walked.
                                    Directory.CreateDirectory(filenameWithPath);
                                    target.__x_x_x_xx____x_x_xxx___(th);
                                    dirs.Enqueue(dir);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Misc. Impl

        /// <summary>
        /// The sections run in dependency order. Thoughts fill mappedIds before links resolve their
        /// ends, and links fill mappedLinkIds before attachment rows use it. Attachment rows fill
        /// attachmentEntries before attachments read it, and notes need the temporary events before
        /// the calendar tables complete them. Any exception ends the conversion with succeeded
        /// false.
        /// </summary>
        private void ConvertPackage(____x_x_x_______xxx___x target,
            string folder, _x_x__x_x___x_x__xxxx__ reader,
            out bool succeeded, out string message, out int orphanCount)
        {
            // This is assigned before the try block, so the out value is defined on every path,
            // including the catch.
            orphanCount = 0;

            // When the target's id differs from the package brain id, states, history entries and
            // settings are not imported.
            bool importsIntoOtherBrain = target.__x_xx__xxxxxx____xxx___ != _package.BrainId;

            try
            {
                Logger._x_xxx_xx__xxx______x__(
                    LogText.___xxx__xxx_xx__xxxx__x(
                        DecodeString("", ""),
                        new object[]
                        {
                            reader.GetType().Name
                        }));
                Logger._x_xxx_xx__xxx______x__(
                    LogText.___xxx__xxx_xx__xxxx__x(
                        DecodeString("", "¼Ä\u009E©ò"), new object[]
                        {
                            _package.BrainId, _package.Settings._xx_xx_xxx_xxxxxxxxxxx_,
                            folder
                        }));

                // Icons, attachment files, note images and directory attachments are all looked up
                // under this folder.
                string thoughtsFolder = Path.Combine(folder, FileTools.__xx_xx__xx_____x___x_x);

                // An early return still runs the finally block, so the reader is released here
                // too.
                if (!reader._x___x_xxx_xxxxx__x___x(folder))
                {
                    succeeded = false;
                    message = Localizer.__x_x_xx__x_x_xx___xx_xx(DecodeString("", ""), 0, false);
                    return;
                }

                // The flag comes from the manifest's settings. It stays false when the settings
                // could not be parsed.
                reader._xxxx_xxxxx_x_x_x_x___(_package.AlternateFormat);

                // The merge index is filled from the first section. Its entries get their Guids
                // later, as thoughts and links are read.
                MergeIndex sync = new MergeIndex();

                // Each section follows the same pattern: name it with __xx______x___xx_____xxx,
                // then read as many items as __xxxxx_x_x_x__xx_x_xxxx reports.
                reader.__xx______x___xx_____xxx(DecodeString("ÅÉÚÇÅ÷åþúõ\u0083\u008E\u0080", "¹\u0012X\\\u0081 õM"));
                for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                {
                    sync.Add(reader._x_xxxxxx__x___xxx___xx_());
                }

                // Collects history versions from thoughts, links, attachments and notes. They are
                // written to the target only at the end, and only when importing into the same
                // brain.
                List<HistoryEntry> updatedThoughts = new List<HistoryEntry>();
                // Maps package integer thought ids to Guids. The first occurrence wins, and later
                // duplicates are dropped.
                Dictionary<int, Guid> mappedIds = new Dictionary<int, Guid>();
                // Holds, keyed by package thought id, the events without a history date. The note
                // and calendar sections fill them in, and they are added to the target only at the
                // end.
                Dictionary<int, CalendarEventDto> temporaryTimeBasedThoughts =
                    new Dictionary<int, CalendarEventDto>();
                Dictionary<int, RecurrenceBuilder> temporaryRecurrenceDataThoughts =
                    new Dictionary<int, RecurrenceBuilder>();

                reader.__xx______x___xx_____xxx(DecodeString("", ""));
                // The map file is overwritten, not appended, and it receives one line per thought
                // that is read, duplicates included.
                using (StreamWriter thoughtMap = new StreamWriter(Path.Combine(target.__xx_x___x_x_xx_x_xx__, ____x_x__x_xx__xx_____._xxxx____x____xxxxx__xx_),
                           false, ____x_x_x_x_____x_xxxxx_.__x_x_xxx_x_x__xxx_____))
                {
                    // The home system thought is added before any package thought.
                    ThoughtDto homeThought = SystemThoughts._x__xxx___x__x______xx__(_package.BrainId);
                    target.__x_x_x_xx____x_x_xxx___(homeThought);

                    for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                    {
                        _xx____x__xx_x_____x__x_ th = reader._x_x__xxx_xxxxxx__xx_x_(_package.BrainId);
                        if (th != null)
                        {
                            // Each line joins the thought's _x_xxxxx_x_x__x_xx___x value and its
                            // Guid with a fixed separator.
                            thoughtMap.WriteLine(string.Concat(th._x_xxxxx_x_x__x_xx___x.ToString(), DecodeString("\u008B\u008E", ""),
                                th._xx__x_xx___x_xxx_x_x.Id.ToString()));
                            // Every merge entry whose source index equals this thought's integer
                            // id gets the thought's Guid and its _x_xxxxx_x_x__x_xx___x value.
                            if (sync.ThoughtEntriesBySource.ContainsKey(th.__x_xx_x__x_x____x___xxx))
                            {
                                foreach (int indexForUpdating in sync.ThoughtEntriesBySource[th.__x_xx_x__x_x____x___xxx])
                                {
                                    sync.ThoughtEntries[indexForUpdating].__xxxx_x___xx____x_x__x_ = th._xx__x_xx___x_xxx_x_x.Id;
                                    sync.ThoughtEntries[indexForUpdating]._____x_xxx_____xxxx_x__ = th._x_xxxxx_x_x__x_xx___x;
                                }
                            }

                            // The package brain id replaces whatever brain id the reader set.
                            // CreateCalendarEvent below relies on that.
                            th._xx__x_xx___x_xxx_x_x.BrainId = _package.BrainId;

                            // A duplicate integer id is logged with both Guids and not added, so
                            // links and attachments still resolve to the first thought.
                            if (mappedIds.ContainsKey(th.__x_xx_x__x_x____x___xxx))
                            {
                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                    LogText.___xxx__xxx_xx__xxxx__x(
                                        string.Concat(new string[]
                                        {
                                            DecodeString("", ""),
                                            th._xx__x_xx___x_xxx_x_x.Name,
                                            DecodeString("ÒÃ!", "A8õ\u0083"),
                                            th.__x_xx_x__x_x____x___xxx.ToString(),
                                            DecodeString("", "Åã\u000B×¼\u0089Ñ¢\u0082V\n´U"),
                                            mappedIds[th.__x_xx_x__x_x____x___xxx].ToString(),
                                            DecodeString("", "L¶õ\\\\¬$d"),
                                            th._xx__x_xx___x_xxx_x_x.Id.ToString(),
                                            DecodeString("²\u0083ùÚÑÏ¶¤º¼Ì", "")
                                        }), Array.Empty<object>()));
                            }
                            else
                            {
                                mappedIds.Add(th.__x_xx_x__x_x____x___xxx, th._xx__x_xx___x_xxx_x_x.Id);
                                // A tag gets a tag display setting that carries its
                                // __xxx_x_x____xx_x___xx_x value.
                                if (th._xx__x_xx___x_xxx_x_x.Kind == ThoughtKind.Tag)
                                {
                                    th._xx__x_xx___x_xxx_x_x._x_xx_____x__xxxxxx_x_x =
                                        new DisplaySetting(LabelStyle.Tag, "", 0, th.__xxx_x_x____xx_x___xx_x, false, 0,
                                            (string)null);
                                }

                                // An event thought is never added as a plain thought. Without a
                                // history date it becomes a temporary calendar event with an empty
                                // recurrence builder. With a history date it is neither added nor
                                // versioned.
                                if (th._xx__x_xx___x_xxx_x_x.Kind == ThoughtKind.Event)
                                {
                                    if (!th._x__xxxx___x_xxxx__x_xx.HasValue)
                                    {
                                        temporaryTimeBasedThoughts[th.__x_xx_x__x_x____x___xxx] =
                                            CreateCalendarEvent(th._xx__x_xx___x_xxx_x_x);
                                        temporaryRecurrenceDataThoughts[th.__x_xx_x__x_x____x___xxx] =
                                            new RecurrenceBuilder();
                                    }
                                }
                                else if (th._x__xxxx___x_xxxx__x_xx.HasValue)
                                {
                                    // A non-event thought that has a history date becomes a
                                    // history entry dated with that value instead of a current
                                    // thought.
                                    HistoryEntry thought = HistoryEntry._xxxx_xxx_xx_xx_xxx_x(th._xx__x_xx___x_xxx_x_x);
                                    thought.CreationDateTime = th._x__xxxx___x_xxxx__x_xx.Value;
                                    updatedThoughts.Add(thought);
                                }
                                else
                                {
                                    // Only non-event thoughts without a history date are added
                                    // directly.
                                    target.__x_x_x_xx____x_x_xxx___<ThoughtDto>(th._xx__x_xx___x_xxx_x_x);
                                }
                            }
                        }
                    }
                }

                // If the package's home thought was never mapped, the first value the dictionary
                // enumerates becomes home. When no thought was mapped at all, First() throws
                // InvalidOperationException and the outer catch turns it into a failure.
                if (mappedIds.ContainsKey(_package.HomeThoughtId))
                {
                    _package.Settings._x_____xxxx_x_xxx_x_xx__ = mappedIds[_package.HomeThoughtId];
                }
                else
                {
                    _package.Settings._x_____xxxx_x_xxx_x_xx__ = mappedIds.Values.First();
                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                        LogText.___xxx__xxx_xx__xxxx__x(
                            string.Concat(new string[]
                            {
                                DecodeString("", "üÖ6\u0007%~FK\u0084"),
                                $"{_package.HomeThoughtId}",
                                DecodeString("º»÷ÚÙÙÙå¸»¿Á\u008E\u0086\u0084\u008Eq,zwQG]BX k&1\u000F\u0012\t\u001D\u0008¹ª", "\u0084(öð\u008B%"),
                                $"{_package.Settings._x_____xxxx_x_xxx_x_xx__}",
                                DecodeString(",", "")
                            }), Array.Empty<object>()));
                }

                // Maps package integer link ids to Guids. It also serves as the lookup for link
                // types, because a link's type refers to another link's integer id.
                Dictionary<int, Guid> mappedLinkIds = new Dictionary<int, Guid>();
                // Holds links whose type link had not been read yet. They are retried after the
                // whole table.
                HashSet<__xxx__xxx__xxxxx__x____> linksWithMissingType = new HashSet<__xxx__xxx__xxxxx__x____>();

                reader.__xx______x___xx_____xxx(DecodeString("\u0017+';$", "ÌÊ£ ´,ø·NÍÎeÖ"));
                using (StreamWriter linkMap = new StreamWriter(Path.Combine(target.__xx_x___x_x_xx_x_xx__, ____x_x__x_xx__xx_____.____x_x_x_________xxx_x),
                           false, ____x_x_x_x_____x_xxxxx_.__x_x_xxx_x_x__xxx_____))
                {
                    // Each pin string is converted by target.__x______xxxxx____xx__x and linked as
                    // a System child of the pins system thought, before any package link is read.
                    Guid pinsThoughtId = SystemThoughts._x__x_x_x_x___x_x_xx_xxx(_package.BrainId);
                    foreach (string pin in _package.Pins)
                    {
                        target._xx____xx_x__x____xx__x(pinsThoughtId, target.__x______xxxxx____xx__x(pin),
                            LinkMeaning.System, LinkRelation.Child, null, default(ArgbColor?), default(Guid?),
                            LinkKind.Normal);
                    }

                    for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                    {
                        __xxx__xxx__xxxxx__x____ link = reader._x_x_xx_xx__x__x_xx_x___(_package.BrainId);
                        if (link != null)
                        {
                            // Only links with a non-empty __x_x__x_x__x_x_xx_x_xx_ value get a
                            // line in the link map file.
                            if (link.__x_x__x_x__x_x_xx_x_xx_ != Guid.Empty)
                            {
                                linkMap.WriteLine(string.Concat(link.__x_x__x_x__x_x_xx_x_xx_.ToString(), DecodeString("ëî", ""),
                                    link._xx__x_____xxx_x__x_____.Id.ToString()));
                            }

                            // A link whose _______x______xxx__xx is not 0 is skipped entirely. It
                            // gets no mapping, no merge update and no target entry.
                            if (link._______x______xxx__xx == 0)
                            {
                                // Merge entries that point at this link's integer id get the
                                // link's Guid. Unlike thoughts, nothing else on the entry changes.
                                if (sync.LinkEntriesBySource.ContainsKey(link.___xxx_xxx__x___x____x_x))
                                {
                                    foreach (int indexForUpdating in sync.LinkEntriesBySource[link.___xxx_xxx__x___x____x_x])
                                    {
                                        sync.LinkEntries[indexForUpdating].__xxxx_x___xx____x_x__x_ = link._xx__x_____xxx_x__x_____.Id;
                                    }
                                }

                                Guid linkAId;
                                Guid linkBId;
                                // With no history date and both end ids positive, both ends must
                                // already be mapped, or the link is skipped with continue. In
                                // every other case, both ends become Guid.Empty.
                                if (!link.____x_xx_x_x__x____xx_x_.HasValue && link._x_xxx_xxxx_x_xxx___xxxx > 0 &&
                                    link._xxx_xxx_xx_x___xxxx__x > 0)
                                {
                                    if (!mappedIds.TryGetValue(link._x_xxx_xxxx_x_xxx___xxxx, out linkAId))
                                    {
                                        Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                            LogText.___xxx__xxx_xx__xxxx__x(
                                                DecodeString(
                                                    "?3\u000F\u0003O\rMù«¨¹ÉÃï\u009DÇò·øø·\u0087\u009EÔ\u0095l*pklIN]Z6,4w*\r\u0003\u0006\u001DéüÈãôÀ",
                                                    "ü\u00A0ïÅ#fà\u0089"),
                                                new object[] { link.___xxx_xxx__x___x____x_x, link._x_xxx_xxxx_x_xxx___xxxx }));
                                        continue;
                                    }

                                    if (!mappedIds.TryGetValue(link._xxx_xxx_xx_x___xxxx__x, out linkBId))
                                    {
                                        Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                            LogText.___xxx__xxx_xx__xxxx__x(
                                                DecodeString("", "\u0081£ñÆ\u0004´Y~©/\tò"),
                                                new object[] { link._xxx_xxx_xx_x___xxxx__x }));
                                        continue;
                                    }
                                }
                                else
                                {
                                    linkAId = Guid.Empty;
                                    linkBId = Guid.Empty;
                                }

                                link._xx__x_____xxx_x__x_____.BrainId = _package.BrainId;

                                // The source direction code is translated: 3 becomes 5 and 2
                                // becomes 1, and any other value keeps the direction the reader
                                // set.
                                if (link.____xx_xxx____x_xx_x_x_ == 3)
                                {
                                    link._xx__x_____xxx_x__x_____.Direction = 5;
                                }
                                else if (link.____xx_xxx____x_xx_x_x_ == 2)
                                {
                                    link._xx__x_____xxx_x__x_____.Direction = 1;
                                }

                                // Parent links are stored as Child links with the ends swapped.
                                // When the source code is positive, the direction moves up by 2,
                                // so 2 gives 1 and then 3, and 3 gives 5 and then 7.
                                if (link._xx__x_____xxx_x__x_____.Relation == LinkRelation.Parent)
                                {
                                    link._xx__x_____xxx_x__x_____.ThoughtIdA = linkBId;
                                    link._xx__x_____xxx_x__x_____.ThoughtIdB = linkAId;
                                    link._xx__x_____xxx_x__x_____.Relation = LinkRelation.Child;
                                    if (link.____xx_xxx____x_xx_x_x_ > 0)
                                    {
                                        link._xx__x_____xxx_x__x_____.Direction += 2;
                                    }
                                }
                                else
                                {
                                    link._xx__x_____xxx_x__x_____.ThoughtIdA = linkAId;
                                    link._xx__x_____xxx_x__x_____.ThoughtIdB = linkBId;
                                }

                                // A duplicate integer link id is logged and dropped, so the first
                                // link keeps the mapping.
                                if (mappedLinkIds.ContainsKey(link.___xxx_xxx__x___x____x_x))
                                {
                                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                        LogText.___xxx__xxx_xx__xxxx__x(
                                            string.Concat(new string[]
                                            {
                                                DecodeString("", "\u0008t^Wz\n"),
                                                link._xx__x_____xxx_x__x_____.Name,
                                                DecodeString("#01", "Ã@r\u008C\u00055¢eà³"),
                                                link.___xxx_xxx__x___x____x_x.ToString(),
                                                DecodeString("[¯©õï÷ÖØÚÔ¦è¹·±\u0091\u008EÈÙ", "èù$t\u009Au"),
                                                mappedLinkIds[link.___xxx_xxx__x___x____x_x].ToString(),
                                                DecodeString("0y{R\u000CE[-=*l}", ""),
                                                link._xx__x_____xxx_x__x_____.Id.ToString(),
                                                DecodeString("", "\u0010ô\u0015\u009Aö9\t²b´klf÷")
                                            }), Array.Empty<object>()));
                                }
                                else
                                {
                                    mappedLinkIds.Add(link.___xxx_xxx__x___x____x_x, link._xx__x_____xxx_x__x_____.Id);

                                    // A history-dated link becomes a history entry, except a
                                    // HasEvent link, which is dropped.
                                    if (link.____x_xx_x_x__x____xx_x_.HasValue)
                                    {
                                        if (link._xx__x_____xxx_x__x_____.Meaning != LinkMeaning.HasEvent)
                                        {
                                            HistoryEntry thought = HistoryEntry._xxxx_xxx_xx_xx_xxx_x(link._xx__x_____xxx_x__x_____);
                                            thought.CreationDateTime = link.____x_xx_x_x__x____xx_x_.Value;
                                            updatedThoughts.Add(thought);
                                        }
                                    }
                                    else if (link._xx__x_____xxx_x__x_____.Meaning == LinkMeaning.HasEvent)
                                    {
                                        if (temporaryTimeBasedThoughts.ContainsKey(link._xxx_xxx_xx_x___xxxx__x))
                                        {
                                            temporaryTimeBasedThoughts[link._xxx_xxx_xx_x___xxxx__x].SourceId =
                                                link._xx__x_____xxx_x__x_____.ThoughtIdA;
                                            temporaryTimeBasedThoughts[link._xxx_xxx_xx_x___xxxx__x].SourceType =
                                                EventSourceType.Thought;
                                        }
                                    }
                                    else
                                    {
                                        // A type id of 0 or less leaves TypeId as Guid.Empty. A
                                        // positive id that is not mapped yet defers the link until
                                        // every link has been read.
                                        Guid linkTypeId = Guid.Empty;
                                        if (link._x_x_xx__x___x__xx__xx_ > 0 &&
                                            !mappedLinkIds.TryGetValue(link._x_x_xx__x___x__xx__xx_, out linkTypeId))
                                        {
                                            Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                                LogText.___xxx__xxx_xx__xxxx__x(
                                                    DecodeString("\u0085\u0099\u0099\u0095&a}uI}IG[\u000C({!Q\u0015FV\u0015åø²÷Ï\u0087ÏÆÏ¬©¸¹«\u0083\u0089Ô\u0097jdz_jOI\u0018\u001B0,38,\u0001L\u001A\u000E¡éáò½ÇÃ×Ú«ç§¡ü\u008F\u008B\u0085\u009Dr", " \u009FGâ\u009E©"),
                                                    new object[] { link._x_x_xx__x___x__xx__xx_ }));

                                            linksWithMissingType.Add(link);
                                        }
                                        else
                                        {
                                            // Ordinary links are added as soon as their type
                                            // resolves. Deferred links are therefore added after
                                            // all of these.
                                            link._xx__x_____xxx_x__x_____.TypeId = linkTypeId;
                                            target.__x_x_x_xx____x_x_xxx___<LinkDto>(link._xx__x_____xxx_x__x_____);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    foreach (__xxx__xxx__xxxxx__x____ pending in linksWithMissingType)
                    {
                        // After the full table, a type still missing is only logged. The link is
                        // added anyway, with its TypeId left as the reader set it.
                        if (!mappedLinkIds.TryGetValue(pending._x_x_xx__x___x__xx__xx_, out Guid typeId))
                        {
                            Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                LogText.___xxx__xxx_xx__xxxx__x(
                                    DecodeString("", "X§ó#yI\u001Bæ"), new object[] { pending._x_x_xx__x___x__xx__xx_ }));
                        }
                        else
                        {
                            pending._xx__x_____xxx_x__x_____.TypeId = typeId;
                        }

                        target.__x_x_x_xx____x_x_xxx___<LinkDto>(pending._xx__x_____xxx_x__x_____);
                    }
                }

                // Maps each attachment index to the entry indexes it belongs to, in table order.
                // The order matters because the first entry keeps the attachment's original id.
                Dictionary<int, List<int>> attachmentEntries = new Dictionary<int, List<int>>();

                reader.__xx______x___xx_____xxx(DecodeString(
                    "éûâü\u0087\u0083\u009F\u009C®³ºº¹J_@@", "B\r´¤\u0018u:yÀ>«\u0086C"));
                for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                {
                    ___xxxxx_x_xxxxxx__xx_x_ ec = reader._xx__x_x_xx_xx__x_x__x_x();
                    // Rows with -1 on either side are ignored.
                    if (ec.__xx__x__x_xx_x_x___xxx > -1 && ec.______xx___x_xxx_xxxx_ > -1)
                    {
                        // A row's entry index is looked up among thought entries first, then link
                        // entries. The entry's Guid is refreshed from the mapped source id when
                        // that source was imported.
                        if (sync.ThoughtEntries.ContainsKey(ec.______xx___x_xxx_xxxx_))
                        {
                            _x___xxxx_xxx______xxx_ od = sync.ThoughtEntries[ec.______xx___x_xxx_xxxx_];
                            if (mappedIds.ContainsKey(od.__xxx_____xx____xxx_x__))
                            {
                                od.__xxxx_x___xx____x_x__x_ = mappedIds[od.__xxx_____xx____xxx_x__];
                            }
                        }
                        else if (sync.LinkEntries.ContainsKey(ec.______xx___x_xxx_xxxx_))
                        {
                            _x___xxxx_xxx______xxx_ od = sync.LinkEntries[ec.______xx___x_xxx_xxxx_];
                            if (mappedLinkIds.ContainsKey(od.__xxx_____xx____xxx_x__))
                            {
                                od.__xxxx_x___xx____x_x__x_ = mappedLinkIds[od.__xxx_____xx____xxx_x__];
                            }
                        }

                        if (!attachmentEntries.ContainsKey(ec.__xx__x__x_xx_x_x___xxx))
                        {
                            attachmentEntries[ec.__xx__x__x_xx_x_x___xxx] = new List<int>
                            {
                                ec.______xx___x_xxx_xxxx_
                            };
                        }
                        else
                        {
                            attachmentEntries[ec.__xx__x__x_xx_x_x___xxx].Add(ec.______xx___x_xxx_xxxx_);
                        }
                    }
                }

                // The three searches are recursive, and their results are appended pattern by
                // pattern. They are not sorted together.
                List<string> iconFiles = new List<string>();
                if (Directory.Exists(thoughtsFolder))
                {
                    string[] firstMatches = Directory.GetFiles(thoughtsFolder, DecodeString("", "\u0092\rGÇUØ["),
                        SearchOption.AllDirectories);
                    string[] secondMatches = Directory.GetFiles(thoughtsFolder, DecodeString("", "câ#+º\u009BÐ/"),
                        SearchOption.AllDirectories);
                    string[] thirdMatches = Directory.GetFiles(thoughtsFolder, DecodeString("", ""),
                        SearchOption.AllDirectories);
                    iconFiles.AddRange(firstMatches);
                    iconFiles.AddRange(secondMatches);
                    iconFiles.AddRange(thirdMatches);
                }

                // Keep a single file where the same name exists with several extensions.
                List<string> iconFiles2 = new List<string>();
                string tempWorkingFilename = null;
                // Each path is compared only with the last kept path, ignoring the final three
                // characters. For example, "x/icon.png" followed directly by "x/icon.jpg" share
                // "x/icon." and collapse, while a repeat that does not come right after is kept.
                for (int i = 0; i < iconFiles.Count; i++)
                {
                    string workingItem = iconFiles[i];

                    bool checkForDuplicate = false;
                    if (tempWorkingFilename != null)
                    {
                        if (workingItem.Substring(0, workingItem.Length - 3)
                            .Equals(tempWorkingFilename.Substring(0, tempWorkingFilename.Length - 3)))
                        {
                            checkForDuplicate = true;
                        }
                    }

                    if (checkForDuplicate == false)
                    {
                        tempWorkingFilename = workingItem;
                        iconFiles2.Add(workingItem);
                    }
                    else
                    {
                        // On a repeat, the newer path replaces the kept one only when its
                        // lowercased name ends with the checked suffix. Otherwise the earlier file
                        // stays.
                        if (workingItem.ToLower().EndsWith(DecodeString("ÈÑ¡", "\u0010\u009Eà)CÙFë")))
                        {
                            iconFiles2.RemoveAt(iconFiles2.Count - 1);
                            tempWorkingFilename = workingItem;
                            iconFiles2.Add(workingItem);
                        }
                    }
                }

                iconFiles = iconFiles2;

                if (iconFiles.Count > 0)
                {
                    for (int i = 0; i < iconFiles.Count; i++)
                    {
                        string iconFullname = iconFiles[i];
                        // The icon's parent directory name identifies its thought. A name that
                        // parses as a Guid is rewritten in uppercase "D" form, so
                        // "3f2504e0-4f89-11d3-9a0c-0305e82c3301" and its braced form give the same
                        // id. Other names are used unchanged.
                        string[] parts = iconFullname.Split(Path.DirectorySeparatorChar);
                        Guid thoughtId;
                        if (Guid.TryParse(parts[parts.Length - 2], out Guid thoughtGuid))
                        {
                            thoughtId = IdTools._x_xx__xxx_xx_____x__xx(_package.BrainId,
                                thoughtGuid.ToString().ToUpper());
                        }
                        else
                        {
                            thoughtId = IdTools._x_xx__xxx_xx_____x__xx(_package.BrainId,
                                parts[parts.Length - 2]);
                        }

                        FileInfo fi = new FileInfo(iconFullname);

                        // A file that disappeared after the search is logged and gets no
                        // attachment.
                        if (!fi.Exists)
                        {
                            Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                LogText.___xxx__xxx_xx__xxxx__x(
                                    DecodeString("øùðÐ×ÇÛÛã¤¾¶ò\u0083\u0095\u009D\u0088wo\u007Fl?ON[Uxi+g#", ""),
                                    new object[] { iconFullname }));
                        }
                        else
                        {
                            // If the icon path already exists, the icon is logged and skipped
                            // without an attachment, so the first icon copied for a thought wins.
                            string iconPath = target._x_____xxx_xxxx__x_xxxx._x____xx__xxxxxx___xxxx_(thoughtId);
                            if (!File.Exists(iconPath))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(iconPath));
                                FileTools._x_xx___x__xx____xxx_x_x(iconFullname, iconPath, _sourceExtracted);
                            }
                            else
                            {
                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                    LogText.___xxx__xxx_xx__xxxx__x(
                                        DecodeString("nOBBI)))u,\u0011\u000F\\\u001D\u0007ïþàòÌÎ\u0090ÞÝª¢éú\u009AØ\u0092", "\u008D\u0003DH\r"),
                                        new object[] { iconFullname }));
                                continue;
                            }

                            // The icon attachment uses the fixed FileTools name as both name and
                            // location, with the size and time of the source file.
                            AttachmentDto icon = new AttachmentDto(_package.BrainId, thoughtId, EntityType.Thought,
                                FileTools._____xxx_xxx__x_x_xxxx_, FileTools._____xxx_xxx__x_x_xxxx_, fi.Length,
                                fi.LastWriteTimeUtc, AttachmentType.Icon, 0d);
                            icon.IsIcon = true;
                            target.__x_x_x_xx____x_x_xxx___(icon);
                        }
                    }
                }

                reader.__xx______x___xx_____xxx(DecodeString("", "1âV9z\u008BÁ\u0096ú"));
                for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                {
                    _xx_xx_xx____x_x__x_x__ ad = reader.__xx_x_x_xx_x__x_x_x_x_(_package.BrainId);
                    if (ad != null)
                    {
                        // An attachment with neither location nor name is logged and dropped. One
                        // with only a name gets an empty location and continues.
                        if (ad._xxxxx_xxx_xx_____x__x__.Location == null && ad._xxxxx_xxx_xx_____x__x__.Name == null)
                        {
                            Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                LogText.___xxx__xxx_xx__xxxx__x(
                                    DecodeString("", "¿\u001F\u0001\"fÞ\u0082Äá\r¡`¾¿"), Array.Empty<object>()));
                        }
                        else
                        {
                            if (ad._xxxxx_xxx_xx_____x__x__.Location == null)
                            {
                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                    LogText.___xxx__xxx_xx__xxxx__x(
                                        DecodeString("íÇÎ\u00A0«§»¸\u008A\u009FÒ\u008Eh|g6xI[F@`+!6=\u0017\u0003\u001E\u0016_ñìç»ÄÆÅÙÚëì\u009D»\u008C\u008DÕÖ\u00865q", ""),
                                        new object[] { ad._xxxxx_xxx_xx_____x__x__.Name }));
                                ad._xxxxx_xxx_xx_____x__x__.Location = "";
                            }

                            ad._xxxxx_xxx_xx_____x__x__.BrainId = _package.BrainId;
                            // Attachments with no rows in the attachment-entry section are not
                            // imported at all.
                            if (attachmentEntries.ContainsKey(ad.__x_xx_xxxx__xxxxx___xx))
                            {
                                List<int> entryIndexes = attachmentEntries[ad.__x_xx_xxxx__xxxxx___xx];
                                // The attachment is processed once per linked entry. From the
                                // second entry on, its id is derived from the id left by the
                                // previous pass plus the new source id, and it gets fresh creation
                                // and modification times and a cleared sync time, so each copy has
                                // a distinct id.
                                for (int j = 0; j < entryIndexes.Count; j++)
                                {
                                    int entryIndex = entryIndexes[j];
                                    _x___xxxx_xxx______xxx_ entry = null;
                                    if (sync.ThoughtEntries.ContainsKey(entryIndex))
                                    {
                                        entry = sync.ThoughtEntries[entryIndex];
                                    }
                                    else if (entry == null && sync.LinkEntries.ContainsKey(entryIndex))
                                    {
                                        entry = sync.LinkEntries[entryIndex];
                                    }

                                    // With no matching entry and no history date, the attachment
                                    // is reassigned to a system thought and counted as an orphan.
                                    // With a history date, its source is left unchanged.
                                    if (entry == null)
                                    {
                                        if (!ad._xx___x_x_x___x___xxx_x_.HasValue)
                                        {
                                            Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                                LogText.___xxx__xxx_xx__xxxx__x(
                                                    DecodeString("", ""),
                                                    new object[] { ad._xxxxx_xxx_xx_____x__x__.Id, ad.__x_xx_xxxx__xxxxx___xx }));
                                            ad._xxxxx_xxx_xx_____x__x__.SourceId = SystemThoughts._x__x_x_xx_x_x_x__xxxxxx(_package.BrainId);
                                            ad._xxxxx_xxx_xx_____x__x__.SourceType = EntityType.Thought;
                                            orphanCount = orphanCount + 1;
                                        }
                                    }
                                    else
                                    {
                                        ad._xxxxx_xxx_xx_____x__x__.SourceId = entry.__xxxx_x___xx____x_x__x_;
                                        ad._xxxxx_xxx_xx_____x__x__.SourceType = entry.___xx______x___x__x_x___;
                                    }

                                    if (j > 0)
                                    {
                                        ad._xxxxx_xxx_xx_____x__x__.Id = IdTools._x_xx__xxx_xx_____x__xx(
                                            ad._xxxxx_xxx_xx_____x__x__.Id, ad._xxxxx_xxx_xx_____x__x__.SourceId.ToString());
                                        ad._xxxxx_xxx_xx_____x__x__.CreationDateTime = DateTime.UtcNow;
                                        ad._xxxxx_xxx_xx_____x__x__.ModificationDateTime = DateTime.UtcNow;
                                        ad._xxxxx_xxx_xx_____x__x__.SyncUpdateDateTime = null;
                                    }

                                    // A versioned attachment only becomes a history entry. No file
                                    // is copied and no current attachment is added.
                                    if (ad._xx___x_x_x___x___xxx_x_.HasValue)
                                    {
                                        HistoryEntry version = HistoryEntry._xxxx_xxx_xx_xx_xxx_x(ad._xxxxx_xxx_xx_____x__x__);
                                        version.CreationDateTime = ad._xx___x_x_x___x___xxx_x_.Value;
                                        updatedThoughts.Add(version);
                                    }
                                    else
                                    {
                                        // When extraction renamed the file's entry, both the
                                        // stored path and Location switch to the new name. The
                                        // stored path keeps its directory part up to the last '/'.
                                        if (ad._xxxxx_xxx_xx_____x__x__.Type == AttachmentType.InternalFile)
                                        {
                                            string entryName = Path.GetFileName(ad._xxxx___x_x_x__x__x_xxx);
                                            if (_lEntries.ContainsKey(entryName))
                                            {
                                                ad._xxxx___x_x_x__x__x_xxx = Path.Combine(
                                                    ad._xxxx___x_x_x__x__x_xxx.Substring(0, ad._xxxx___x_x_x__x__x_xxx.LastIndexOf('/')),
                                                    _lEntries[entryName]);
                                                ad._xxxxx_xxx_xx_____x__x__.Location = _lEntries[entryName];
                                            }

                                            // The source is copied only when it resolves inside
                                            // the thoughts folder. A stored path such as "../x" is
                                            // logged as missing instead.
                                            string sourcePath = Path.Combine(thoughtsFolder, ad._xxxx___x_x_x__x__x_xxx);
                                            bool sourceInPackage = IsInsideFolder(sourcePath, thoughtsFolder);
                                            // The attachment is added before the copy. An existing
                                            // destination is left untouched and only logged.
                                            if (sourceInPackage && File.Exists(sourcePath))
                                            {
                                                target.__x_x_x_xx____x_x_xxx___<AttachmentDto>(ad._xxxxx_xxx_xx_____x__x__);
                                                string destinationPath =
                                                    target._x_____xxx_xxxx__x_xxxx._xxx___x_x_xxx__xxxxx_x(ad._xxxxx_xxx_xx_____x__x__);
                                                if (File.Exists(destinationPath))
                                                {
                                                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                                        LogText.___xxx__xxx_xx__xxxx__x(
                                                            DecodeString("åßÆØ£¯£°²\u0097£\u0095Ø(|>h5\u0003LXTZf,8)\u0007\u0008\u0014\u000E^àôúéÕÛ\u008F×Éþë©è\u009D", ""),
                                                            new object[] { ad.__x_xx_xxxx__xxxxx___xx, destinationPath }));
                                                }
                                                else
                                                {
                                                    Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                                                    FileTools._x_xx___x__xx____xxx_x_x(sourcePath, destinationPath, _sourceExtracted);
                                                }
                                            }
                                            else if (sourceInPackage && Directory.Exists(sourcePath))
                                            {
                                                ad._xxxxx_xxx_xx_____x__x__.Type = AttachmentType.InternalDirectory;
                                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                                    LogText.___xxx__xxx_xx__xxxx__x(
                                                        DecodeString("5\u000FöèóÿóÀÂÇó¥èç\u00ADí\u0099ÂÒ\u0095nknbx@\u000BSMzg5d!C\u001D\u0010\u000B_êäçïÇÍ\u0090ÖÍå\u00ADó¼\u0088\u0084\u008AÚÝgyg:HF\u000FP\\'?r0\u0013G\u000FU\u0018êøôûëÉßÍ\u0095", "°¾Þ&\\\\v\u0012Ñ®ÈÓ"),
                                                        new object[] { ad.__x_xx_xxxx__xxxxx___xx, sourcePath }));
                                            }
                                            else
                                            {
                                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                                    LogText.___xxx__xxx_xx__xxxx__x(
                                                        DecodeString("ÍçîÀËÇÛØª¿\u009B½ÀÏ\u0095Å\u0081-+tpLB\u000E[S7j77*\u0008\tT\u001Aö³°ì¯Ø", "\u0004ìò¨on"),
                                                        new object[] { ad.__x_xx_xxxx__xxxxx___xx, sourcePath }));
                                            }
                                        }

                                        // Directory attachments are imported by the folder walk
                                        // above. That walk adds the directory attachment itself,
                                        // so it is not added again here.
                                        if (ad._xxxxx_xxx_xx_____x__x__.Type == AttachmentType.InternalDirectory &&
                                            IsInsideFolder(Path.Combine(thoughtsFolder, ad._xxxx___x_x_x__x__x_xxx), thoughtsFolder))
                                        {
                                            // If extraction renamed this entry, both the stored
                                            // path and Location are rewritten through the entry
                                            // map before the folder is read.
                                            if (_lEntries.ContainsKey(PathTools._x_xxx_xx_xx__x_x_x__xxx(ad._xxxx___x_x_x__x__x_xxx)))
                                            {
                                                ad._xxxx___x_x_x__x__x_xxx = ArchiveTools._x__x__xx_xxx_x_x_xxx__x(ad._xxxx___x_x_x__x__x_xxx, _lEntries);
                                                ad._xxxxx_xxx_xx_____x__x__.Location =
                                                    ArchiveTools._x__x__xx_xxx_x_x_xxx__x(ad._xxxxx_xxx_xx_____x__x__.Location, _lEntries);
                                            }

                                            string directoryPath = Path.Combine(thoughtsFolder, ad._xxxx___x_x_x__x__x_xxx);
                                            try
                                            {
                                                // Throwing here sends an out-of-folder path through
                                                // the same catch, so it ends up in the failure list
                                                // with the attachment's source id.
                                                if (!IsInsideFolder(directoryPath, thoughtsFolder))
                                                {
                                                    throw new DirectoryNotFoundException(directoryPath);
                                                }

                                                ______xx_x__x_xxxxx__x__(target, ad._xxxxx_xxx_xx_____x__x__, directoryPath,
                                                    _sourceExtracted, ad._xxxxx_xxx_xx_____x__x__.SourceId);
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failing folder walk is logged and recorded as a
                                                // failure, but the loop continues with the remaining
                                                // entries and attachments.
                                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                                    LogText.___xxx__xxx_xx__xxxx__x(
                                                        string.Concat(DecodeString("ï§¿§¾«\u0087\u0084\u0092\u008Chlx_K[UTJ*>*z\u000E\u000EO", ""),
                                                            $"{ad.__x_xx_xxxx__xxxxx___xx}",
                                                            DecodeString(" ao|pFN\u0011OV2%t>\u001A\n\u0015\u0007\nìãýº", "Ã¼9FW\u0090ä¢\u009FMà"),
                                                            ex.Message), Array.Empty<object>()));
                                                target.__xxxxxxxx_____x_x__xx_x.Add(new Tuple<string, string, Guid>(
                                                    directoryPath, string.Concat(new string[]
                                                    {
                                                        DecodeString("", "Xd¼ü"),
                                                        $"{ad.__x_xx_xxxx__xxxxx___xx}",
                                                        DecodeString("ã©¾\u00AD³\u0082Í\u009A\u0094w*s}?O@DT0=53dE", "©¡J."),
                                                        ex.Message,
                                                        DecodeString("W", "Õ\u009AÌ<C¶f")
                                                    }), target.__x______xxxxx____xx__x(ad._xxxxx_xxx_xx_____x__x__.SourceId)));
                                            }
                                        }

                                        // All other attachment types are added as they are.
                                        // Internal files and directories were handled, or dropped,
                                        // above.
                                        if (ad._xxxxx_xxx_xx_____x__x__.Type != AttachmentType.InternalFile &&
                                            ad._xxxxx_xxx_xx_____x__x__.Type != AttachmentType.InternalDirectory)
                                        {
                                            target.__x_x_x_xx____x_x_xxx___<AttachmentDto>(ad._xxxxx_xxx_xx_____x__x__);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The orphan parent is created only when some attachment was orphaned. It is
                // linked as a child of the home thought chosen earlier.
                if (orphanCount > 0)
                {
                    ThoughtDto orphanParent = SystemThoughts.___x_x___x____x_xx_xx_xx(_package.BrainId);
                    target.__x_x_x_xx____x_x_xxx___(orphanParent);
                    target._xx____xx_x__x____xx__x(_package.Settings._x_____xxxx_x_xxx_x_xx__, orphanParent.Id,
                        LinkMeaning.Normal, LinkRelation.Child, null, default(ArgbColor?), default(Guid?),
                        LinkKind.Normal);
                }

                // Each note index is written at most once, because it is removed from this set
                // when handled.
                HashSet<int> pendingNotes = reader._x_x____x___xxxxx_xxxxxx();
                reader.__xx______x___xx_____xxx(DecodeString("ÇÇÄÅ×àÿ", ""));
                for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                {
                    _xx_xx_xx____x_x__x_x__ note = reader._x_x____x__x___xxxx_xx_x(_package.BrainId);
                    if (note != null)
                    {
                        note._xxxxx_xxx_xx_____x__x__.BrainId = _package.BrainId;
                        // Every note is stored as Markdown with the fixed FileTools location,
                        // whatever type it had in the package.
                        note._xxxxx_xxx_xx_____x__x__.Type = AttachmentType.NotesV9;
                        note._xxxxx_xxx_xx_____x__x__.Location = FileTools.___x__xx__xx_xxxx__xx_x_(NoteType.Markdown);
                        note._xxxxx_xxx_xx_____x__x__.NoteType = NoteType.Markdown;
                        int noteIndex = note.__x_xx_xxxx__xxxxx___xx;
                        bool hasThoughtVersioningTable = note._xx___x_x_x___x___xxx_x_.HasValue;
                        _x___xxxx_xxx______xxx_ entry;
                        // A versioned note becomes a history entry and leaves the pending set, and
                        // no file is written for it.
                        if (hasThoughtVersioningTable)
                        {
                            HistoryEntry version = HistoryEntry._xxxx_xxx_xx_xx_xxx_x(note._xxxxx_xxx_xx_____x__x__);
                            version.CreationDateTime = note._xx___x_x_x___x___xxx_x_.Value;
                            updatedThoughts.Add(version);
                            pendingNotes.Remove(noteIndex);
                        }
                        else
                        {
                            entry = null;
                            if (sync.ThoughtEntries.ContainsKey(noteIndex))
                            {
                                entry = sync.ThoughtEntries[noteIndex];
                                // A pending note of a temporary event becomes that event's
                                // description instead of a file.
                                if (temporaryTimeBasedThoughts.ContainsKey(entry.__xxx_____xx____xxx_x__) &&
                                    pendingNotes.Contains(noteIndex))
                                {
                                    pendingNotes.Remove(noteIndex);
                                    temporaryTimeBasedThoughts[entry.__xxx_____xx____xxx_x__].Description =
                                        reader.__x_x_xxx_______x__xxxxx(noteIndex);
                                    continue;
                                }
                            }
                            else if (entry == null && sync.LinkEntries.ContainsKey(noteIndex))
                            {
                                entry = sync.LinkEntries[noteIndex];
                            }
                            else
                            {
                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                    LogText.___xxx__xxx_xx__xxxx__x(
                                        DecodeString("\u000F\u0007O\u0002\u0015ëþõñÔ\u0088ÂÜÒ¨ê¢·ª\u0094\u008E\u0091Ûeedv{\u0006K[Ib,>#,\u001C%\u0017@¡ó¿ë", ""),
                                        new object[] { noteIndex }));
                                continue;
                            }

                            // The note takes its owner's Guid and type, and its
                            // _x_xxxxx_x_x__x_xx___x value is used below to find image files.
                            note._xxxxx_xxx_xx_____x__x__.SourceId = entry.__xxxx_x___xx____x_x__x_;
                            note.___xxx_x_x_xxxx__x_xxx = entry._____x_xxx_____xxxx_x__;
                            note._xxxxx_xxx_xx_____x__x__.SourceType = entry.___xx______x___x__x_x___;
                            // Remove returns true only for the first occurrence, so repeated or
                            // non-pending notes are not written.
                            if (pendingNotes.Remove(noteIndex))
                            {
                                try
                                {
                                    string fullFolderName = target._x_____xxx_xxxx__x_xxxx.__x______xx__x___x_x_x__(
                                        note._xxxxx_xxx_xx_____x__x__.SourceId, note._xxxxx_xxx_xx_____x__x__.Location);
                                    // An existing note file is kept, and the incoming note is
                                    // skipped without adding an attachment.
                                    if (File.Exists(fullFolderName))
                                    {
                                        Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                            LogText.___xxx__xxx_xx__xxxx__x(
                                                DecodeString("", "\u008Ak\u0018r,â\r"),
                                                new object[] { noteIndex, note._xxxxx_xxx_xx_____x__x__.SourceId }));
                                        continue;
                                    }

                                    Logger._x_xxx_xx__xxx______x__(
                                        LogText.___xxx__xxx_xx__xxxx__x(
                                            DecodeString("", "\u000BÂì§\u000F)"), new object[] { noteIndex, fullFolderName }));

                                    Directory.CreateDirectory(Path.GetDirectoryName(fullFolderName));

                                    note._xxxxx_xxx_xx_____x__x__.BrainId = _package.BrainId;
                                    string content = reader.__x_x_xxx_______x__xxxxx(noteIndex);
                                    Dictionary<string, string> imagePaths = new Dictionary<string, string>();
                                    // The base-class call rewrites the content and fills
                                    // imagePaths, which maps image file names found in the note to
                                    // the names they are stored under.
                                    content = _x___xx_x______x_xx__(content, note._xxxxx_xxx_xx_____x__x__, imagePaths);

                                    // File.WriteAllText writes UTF-8 without a byte order mark and
                                    // replaces any file of that name.
                                    File.WriteAllText(fullFolderName, content);

                                    // The recorded length is taken from the written file, so it
                                    // reflects the rewritten content.
                                    note._xxxxx_xxx_xx_____x__x__.DataLength = new FileInfo(fullFolderName).Length;
                                    target.__x_x_x_xx____x_x_xxx___<AttachmentDto>(note._xxxxx_xxx_xx_____x__x__);

                                    // Candidate images are looked up in a fixed subfolder under
                                    // the thoughts folder, named by the uppercased
                                    // _x_xxxxx_x_x__x_xx___x value.
                                    string testFolder = Path.Combine(thoughtsFolder, note.___xxx_x_x_xxxx__x_xxx.ToString().ToUpper(),
                                        DecodeString("ÚôêìÉÃÕ×\u0080»±¾°Å¢\u009C\u008Egz", "\u001E-\u0014+¦\tõãJ"));
                                    if (Directory.Exists(testFolder))
                                    {
                                        string destFolder = Path.GetDirectoryName(fullFolderName);
                                        foreach (string possibleImage in Directory.GetFiles(testFolder))
                                        {
                                            FileInfo fip = new FileInfo(possibleImage);
                                            // Only images that the rewritten note refers to are
                                            // imported. The attachment id is the Guid in the
                                            // stored name, and Guid.Parse throws FormatException
                                            // when that name is not a Guid.
                                            if (imagePaths.ContainsKey(fip.Name))
                                            {
                                                string lookup = imagePaths[fip.Name];
                                                Guid actualFilename = Guid.Parse(Path.GetFileNameWithoutExtension(lookup));

                                                AttachmentDto dt = new AttachmentDto(_package.BrainId,
                                                    entry.__xxxx_x___xx____x_x__x_, entry.___xx______x___x__x_x___, lookup, lookup,
                                                    fip.Length, fip.LastWriteTimeUtc, AttachmentType.NotesAsset, 0d);
                                                dt.Id = actualFilename;
                                                if (hasThoughtVersioningTable)
                                                {
                                                    HistoryEntry tx = HistoryEntry._xxxx_xxx_xx_xx_xxx_x(dt);
                                                    tx.CreationDateTime = note._xx___x_x_x___x___xxx_x_.Value;
                                                    updatedThoughts.Add(tx);
                                                }
                                                else
                                                {
                                                    string newPath = Path.Combine(destFolder, lookup);
                                                    Directory.CreateDirectory(destFolder);
                                                    FileTools._x_xx___x__xx____xxx_x_x(fip.FullName, newPath, _sourceExtracted);
                                                    target.__x_x_x_xx____x_x_xxx___(dt);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failing note is logged and skipped. The exception is
                                    // rethrown only when a debugger is attached, so in a normal
                                    // run the loop moves on.
                                    Logger.__xx_xx_xxxxxx_x_____xxx(
                                        LogText.___xxx__xxx_xx__xxxx__x(DecodeString("\u00830z", ""), new object[] { ex }));
                                    if (Debugger.IsAttached)
                                    {
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                }

                // States, history entries and settings are written only when importing into the
                // package's own brain. Otherwise the collected history is discarded.
                if (!importsIntoOtherBrain)
                {
                    reader.__xx______x___xx_____xxx(DecodeString("²±¡µ\u00ADJE]Nr", "\u0082¨\u000F§\u001B($Wy"));
                    for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                    {
                        BrainStateDto state = reader.__x_x_xx____x_xxxxxxxx_x(_package.BrainId);
                        if (state != null)
                        {
                            state.BrainId = _package.BrainId;
                            target.__x_x_x_xx____x_x_xxx___(state);
                        }
                    }

                    foreach (HistoryEntry version in updatedThoughts)
                    {
                        target.__x_x_x_xx____x_x_xxx___(version);
                    }

                    List<SettingDto> settings = new List<SettingDto>();
                    // The manifest settings are expanded into SettingDto rows, each of which is
                    // added to the target.
                    BrainSettings.__xxxx_xxxx__x______x__(settings, _package.Settings, _package.BrainId);
                    foreach (SettingDto setting in settings)
                    {
                        target.__x_x_x_xx____x_x_xxx___(setting);
                    }
                }

                // If the package folder holds the brain file, it is copied into the target's brain
                // folder under the fixed attachment name and registered as an internal file of the
                // brain.
                string brainFile = Path.Combine(folder, DecodeString("", "]\u001CU\u001B\u0004S\u001BRr\u001E°ÂCRÁ"));
                if (File.Exists(brainFile))
                {
                    string brainFileCopy = Path.Combine(target._x_____xxx_xxxx__x_xxxx._xxx________x_xxx_x(_package.BrainId),
                        AttachmentDto.__x_x__x_xx____xxx___x_x);
                    Directory.CreateDirectory(Path.GetDirectoryName(brainFileCopy));
                    FileTools._x_xx___x__xx____xxx_x_x(brainFile, brainFileCopy, _sourceExtracted);
                    FileInfo brainFileInfo = new FileInfo(brainFileCopy);
                    AttachmentDto brainAttachment = new AttachmentDto(_package.BrainId, _package.BrainId, EntityType.Brain,
                        AttachmentDto.__x_x__x_xx____xxx___x_x, AttachmentDto.__x_x__x_xx____xxx___x_x,
                        brainFileInfo.Length, brainFileInfo.LastWriteTimeUtc, AttachmentType.InternalFile, 0d);
                    target.__x_x_x_xx____x_x_xxx___(brainAttachment);
                }

                // The three calendar property sections are read only when at least one temporary
                // event exists.
                if (temporaryTimeBasedThoughts.Count > 0)
                {
                    Logger._x_xxx_xx__xxx______x__(
                        LogText.___xxx__xxx_xx__xxxx__x(
                            DecodeString(
                                "§\u0099eo{wG\u0007OAH1#3-+\u0003M\0\u001Aàåõä¾ÃÃÁ\u009A¤¾ª¸©\u0097Å",
                                "³\u009AdCfu H¹ÙbÈÇ"), Array.Empty<object>()));
                    reader.__xx______x___xx_____xxx(DecodeString(
                        "éûâï\u008D\u0089\u0087\u008D¥£¡\u00A0¾HNVXtf", ""));
                    for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                    {
                        _x__x____xx__xxxx_x_x___ property =
                            (_x__x____xx__xxxx_x_x___)reader._x_x_xxxx_xxxxx__xx___xAttribute(
                                new _x__x____xx__xxxx_x_x___());
                        // Only rows for known temporary events count. Code 4 sets the recurrence
                        // frequency by casting the stored value.
                        if (temporaryTimeBasedThoughts.ContainsKey(property._x_x__x_xx_x_x__x_x_xx))
                        {
                            if (property.__x_xx_xxx___x__xxx_x_x_ == 4)
                            {
                                temporaryRecurrenceDataThoughts[property._x_x__x_xx_x_x__x_x_xx]._____x__xxxxxx__x_x____ =
                                    (RecurrenceFrequency)(int)property.______xxxxx__xx_x__xxx_;
                            }
                        }
                    }

                    reader.__xx______x___xx_____xxx(DecodeString("µ¯WXXZJrh`r\u000F\u000C\u0003\u0003\u001F(<7;ÕÉ", "\u0007¨rÒµ\u000FéU"));
                    for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                    {
                        _xxxxx__x_x_x___x___xxx property =
                            (_xxxxx__x_x_x___x___xxx)reader._x_x_xxxx_xxxxx__xx___xAttribute(
                                new _xxxxx__x_x_x___x___xxx());
                        if (temporaryTimeBasedThoughts.ContainsKey(property._x_x__x_xx_x_x__x_x_xx))
                        {
                            // A date row without a value is logged. For codes 1 and 7, the event
                            // and its recurrence builder are dropped together.
                            if (!property._xx_x___xx_x_xxx___xx_.HasValue)
                            {
                                Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                                    LogText.___xxx__xxx_xx__xxxx__x(
                                        string.Concat(new string[]
                                        {
                                            DecodeString("ïÇÝÑ²í", ""),
                                            temporaryTimeBasedThoughts[property._x_x__x_xx_x_x__x_x_xx].Summary,
                                            DecodeString("", "ª\u009E-u\u000BW\u0001¬"),
                                            $"{property.__x_xx_xxx___x__xxx_x_x_}",
                                            DecodeString("", "\u001Bô\u0019£¦ne\"U\u0012nÎ")
                                        }), Array.Empty<object>()));
                                if (property.__x_xx_xxx___x__xxx_x_x_ == 1 || property.__x_xx_xxx___x__xxx_x_x_ == 7)
                                {
                                    temporaryTimeBasedThoughts.Remove(property._x_x__x_xx_x_x__x_x_xx);
                                    temporaryRecurrenceDataThoughts.Remove(property._x_x__x_xx_x_x__x_x_xx);
                                }
                            }
                            else
                            {
                                switch (property.__x_xx_xxx___x__xxx_x_x_)
                                {
                                case 1:
                                    temporaryTimeBasedThoughts[property._x_x__x_xx_x_x__x_x_xx].EndDateTime =
                                        property._xx_x___xx_x_xxx___xx_.Value;
                                    break;
                                case 2:
                                    temporaryRecurrenceDataThoughts[property._x_x__x_xx_x_x__x_x_xx].__xx_x_x_xxx_xxxxx___x_x =
                                        property._xx_x___xx_x_xxx___xx_.Value;
                                    temporaryRecurrenceDataThoughts[property._x_x__x_xx_x_x__x_x_xx].__x__x_xxxx_________xxxx =
                                        RecurrenceEndType.ByDate;
                                    break;
                                case 6:
                                    // The reminder is the start time minus the row's date, rounded
                                    // to whole minutes. A start of 10:00 and a date of 09:45 give
                                    // 15, and equal times give null. It uses the start set so far,
                                    // so it depends on the code 7 row being read first.
                                    int reminderMinutes = (int)Math.Round(
                                        (temporaryTimeBasedThoughts[property._x_x__x_xx_x_x__x_x_xx].StartDateTime -
                                         property._xx_x___xx_x_xxx___xx_.Value).TotalMinutes);
                                    temporaryTimeBasedThoughts[property._x_x__x_xx_x_x__x_x_xx].ReminderMinutes =
                                        reminderMinutes != 0 ? reminderMinutes : (int?)null;
                                    break;
                                case 7:
                                    // The start time is written to both the event and its
                                    // recurrence builder.
                                    temporaryTimeBasedThoughts[property._x_x__x_xx_x_x__x_x_xx].StartDateTime =
                                        property._xx_x___xx_x_xxx___xx_.Value;
                                    temporaryRecurrenceDataThoughts[property._x_x__x_xx_x_x__x_x_xx].____xxx____x_x___xx_xxx =
                                        property._xx_x___xx_x_xxx___xx_.Value;
                                    break;
                                }
                            }
                        }
                    }

                    reader.__xx______x___xx_____xxx(DecodeString("", "×\u0010Ö\u0006òÔ"));
                    for (int i = 0; i < reader.__xxxxx_x_x_x__xx_x_xxxx(); i++)
                    {
                        _xxxxx________x___x_x_x_ property = (_xxxxx________x___x_x_x_)
                            reader._x_x_xxxx_xxxxx__xx___xAttribute(
                                new _xxxxx________x___x_x_x_());
                        if (temporaryTimeBasedThoughts.ContainsKey(property._x_x__x_xx_x_x__x_x_xx))
                        {
                            // Code 9 goes to the recurrence builder. Code 10 sets the location,
                            // with null becoming "", and code 12 sets all-day only when the text
                            // equals the fixed constant.
                            switch (property.__x_xx_xxx___x__xxx_x_x_)
                            {
                            case 9:
                                temporaryRecurrenceDataThoughts[property._x_x__x_xx_x_x__x_x_xx]._x_xxxxx___x__x_x_xx_(
                                    property._____x_x___xxx_x__x_xx__);
                                break;
                            case 10:
                                temporaryTimeBasedThoughts[property._x_x__x_xx_x_x__x_x_xx].Location =
                                    property._____x_x___xxx_x__x_xx__ ?? "";
                                break;
                            case 12:
                                temporaryTimeBasedThoughts[property._x_x__x_xx_x_x__x_x_xx].IsAllDay =
                                    property._____x_x___xxx_x__x_xx__ == DecodeString("2?!>", "\u0087\u0007Áõlú:k,");
                                break;
                            }
                        }
                    }

                    // Both dictionaries always get and lose keys together, so every builder has a
                    // matching event.
                    foreach (KeyValuePair<int, RecurrenceBuilder> recurrenceData in temporaryRecurrenceDataThoughts)
                    {
                        temporaryTimeBasedThoughts[recurrenceData.Key].RecurrenceData =
                            recurrenceData.Value._x_xxxx_x____xxx___xxx_();
                    }

                    // The calendar events are added last, after every table that can change them.
                    foreach (CalendarEventDto thought in temporaryTimeBasedThoughts.Values)
                    {
                        target.__x_x_x_xx____x_x_xxx___(thought);
                    }
                }

                succeeded = true;
                message = "";
                return;
            }
            catch (Exception ex)
            {
                // Any exception from the sections above is stored, logged with the reader type and
                // the full exception, and turned into a localized failure message.
                _conversionException = ex;
                Logger.__xx_xx_xxxxxx_x_____xxx(
                    LogText.___xxx__xxx_xx__xxxx__x(
                        string.Concat(new string[]
                        {
                            DecodeString("", "Äº.:0\u001Dw\t8\u0018Cì¶\u0017³§"),
                            reader.GetType().Name,
                            DecodeString("#4IGHCXP\u007Fl", ""),
                            ex.Message,
                            DecodeString("Ïâ", "Â\u0084p*´"),
                            $"{ex}"
                        }), Array.Empty<object>()));

                succeeded = false;
                message = Localizer.__x_x_xx__x_x_xx___xx_xx(
                    DecodeString("iJ^ZN7d\u00046:\u001E\u001D\u0011\u0018öìôÑÿÌÀÆÈ¤", "xâ\u0006¾~\u0090"), 0, false);
            }
            finally
            {
                // The finally block runs on success, early return and failure alike.
                reader?._____xxxx_____xx_xxx___();
            }
        }

        /// <summary>
        /// Called after the thought's brain id has been replaced, so the event is created for the
        /// package brain. Only the summary is copied from the thought.
        /// </summary>
        private CalendarEventDto CreateCalendarEvent(ThoughtDto th)
        {
            CalendarEventDto t = CalendarEventDto._x_x_xx_x___x_x_xxx__x(th.Id, th.BrainId);

            t.Summary = th.Name;
            return t;
        }

        #endregion

        /// <summary>
        /// Holds the values read from the package file: version, brain id, home thought id,
        /// settings, pins and the alternate-format flag.
        /// </summary>
        private class PackageManifest
        {
            public int Version { get; set; }

            public Guid BrainId { get; set; }

            public int HomeThoughtId { get; set; }

            public bool AlternateFormat { get; set; }

            public BrainSettings Settings { get; set; }

            public List<string> Pins { get; set; }

            /// <summary>
            /// Pins starts empty and AlternateFormat starts false, so a failed settings parse
            /// leaves these defaults.
            /// </summary>
            public PackageManifest()
            {
                Pins = new List<string>();
                AlternateFormat = false;
            }

            public static PackageManifest Load(string fileName)
            {
                // The whole file is HTML-decoded before XML parsing. A parse failure here is not
                // caught and reaches the caller.
                XDocument document = XDocument.Parse(WebUtility.HtmlDecode(File.ReadAllText(fileName)));
                PackageManifest manifest = new PackageManifest();
                XElement root = document.Element(DecodeString("", ""));
                // A version that is not an integer leaves Version at 0, and 0 is what gets logged.
                if (int.TryParse(root.Element(DecodeString("i_Fk!9!0\u000F\t", "")).Value, out int version))
                {
                    manifest.Version = version;
                }

                PackageConverter.Logger._x_xxx_xx__xxx______x__(
                    LogText.___xxx__xxx_xx__xxxx__x(DecodeString("", ""), new object[] { version }));
                // The brain id, name and home thought elements are required. A missing element or
                // a bad Guid or integer throws out of Load.
                manifest.BrainId = new Guid(root.Element(DecodeString("", "")).Value);
                manifest.Settings = new BrainSettings();
                manifest.Settings._xx_xx_xxx_xxxxxxxxxxx_ =
                    root.Element(DecodeString("\u0018<\t\u000E", "[úÞ!ÖÂ:#Ò\u00AD")).Value;
                manifest.HomeThoughtId = int.Parse(root.Element(DecodeString("?\u0011èéÚÞ", "°\u0004¡!V×Äj")).Value);
                // Failures while reading the settings block are only logged, and the manifest is
                // returned with whatever was filled before the failure.
                try
                {
                    string settingsText = root.Element(DecodeString("þàøËÐÌÖÄ", "")).Value;
                    // The settings text is HTML-decoded a second time, because it is stored as
                    // text inside the outer XML.
                    settingsText = WebUtility.HtmlDecode(settingsText);
                    XDocument settingsDocument;
                    try
                    {
                        settingsDocument = XDocument.Parse(settingsText);
                    }
                    catch (XmlException)
                    {
                        // If the settings do not parse, the text is cut from the first start
                        // marker to 21 characters past the last end marker and parsed again. A
                        // second failure reaches the outer catch.
                        int start = settingsText.IndexOf(DecodeString("", "³\u009EdîY"), StringComparison.Ordinal);
                        if (start != -1)
                        {
                            int end = settingsText.LastIndexOf(DecodeString("\t\u0013\u00018011%\u0002\u001A\u000FçñäÄê×ÅÝÝÿ", "áé\u0014U^")) + 21;
                            string head = settingsText.Substring(0, start);
                            string tail = settingsText.Substring(end);
                            settingsText = head + tail;
                        }

                        settingsDocument = XDocument.Parse(settingsText);
                    }

                    XElement settingsRoot = settingsDocument.Element(DecodeString("zM'$:\u000B\u0010\u000C\u0016\u0012\u000CàâðÿÒ", "½ä»Ù\u001CJÄM\u0094"));
                    // A missing element in this chain throws NullReferenceException. The outer
                    // catch logs it, and colors and pins are then not read.
                    if (settingsRoot.Element(DecodeString("¬\u0087\u009Dme]iTNA[O", "")).Element(DecodeString("", "")).Value
                        .Equals(DecodeString("J796", "")))
                    {
                        manifest.AlternateFormat = true;
                    }

                    // The colors element is optional. When it is absent, only pins are read.
                    XElement colors = settingsRoot.Element(DecodeString("³\u008Aan`VsOECK", "ûSÒÏi\u0080\u001D%,"));
                    if (colors != null)
                    {
                        foreach (XElement colorElement in colors.Elements())
                        {
                            // Children whose index attribute is not an integer are ignored. A
                            // child without that attribute throws, which ends the settings parse.
                            if (int.TryParse(colorElement.Attribute(DecodeString("Âæ÷ÃÍÝ", "\u0084Î\u0084´b\"¹P\u00ADØÛ2Ù\u000B")).Value,
                                    out int colorIndex))
                            {
                                // The value is parsed as hex, so "FF8000" gives 16744448. The
                                // color is then built with 255 as its first argument, and only the
                                // indexes listed in the switch are stored.
                                int argb = int.Parse(colorElement.Value, NumberStyles.HexNumber);
                                ArgbColor color = ArgbColor._______x_xx____x______(255, ArgbColor._______x_xx____x______(argb));
                                switch (colorIndex)
                                {
                                case 0:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x._x__x_x_xx____x_____x = color;
                                    break;
                                case 1:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x._x_x__xx_x_______xx__ = color;
                                    break;
                                case 2:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x.___xx_x_xxx___xxx_xx___x = color;
                                    break;
                                case 7:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x._xx____xxx__x_xx____xxx = color;
                                    break;
                                case 9:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x.__x_x____xxx___xx_xxx___ = color;
                                    break;
                                case 11:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x.____xxxxx__x_x_x_xx_____ = color;
                                    break;
                                case 12:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x.__xxx_x______x___x__xx_x = color;
                                    break;
                                case 13:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x._xx_xxx_x_xxx_x__xxxx__x = color;
                                    break;
                                case 15:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x._x___xxxx____x____x_ = color;
                                    break;
                                case 16:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x._x_x________x_x__xx_x_ = color;
                                    break;
                                case 17:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x._x_x_x_xxxxxxx__x_xxx_xx = color;
                                    break;
                                case 23:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x.__x__x_xx_x_xx_____x__x = color;
                                    break;
                                case 25:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x._xx__x__xxxx_x_xx_x__x_x = color;
                                    break;
                                case 26:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x.__xxxx_xx_x__x____x_x = color;
                                    break;
                                case 33:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x.___x__x_xxx_x__xx__xxx__ = color;
                                    break;
                                case 34:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x._x__x___xxxx__x_xx__xx_x = color;
                                    break;
                                case 35:
                                    manifest.Settings._xxxx___xxx_xxx_x___xx_x.____xx__x_xx_xxx_x_xx = color;
                                    break;
                                }
                            }
                        }
                    }

                    // The pins element is required. Without it the settings parse fails after the
                    // colors are already stored.
                    foreach (XElement pin in settingsRoot.Element(DecodeString("ÚíÇÄÚë«§£", "")).Elements())
                    {
                        manifest.Pins.Add(pin.Value);
                    }
                }
                catch (Exception ex)
                {
                    PackageConverter.Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                        LogText.___xxx__xxx_xx__xxxx__x(
                            DecodeString("1\u0003áìàã÷ÊÂ\u0093Ù\u00A0½¨¾©Ä\u009C\u009A\u0090mm/bo]B\\^`3!u,\u0002\u0018\u0002\u001D_ÞÀØ»ÒÛÕÑÛ·©½¹\u0084\u009BÕÖ\u00865q", "GÔwà\u008Cs\u0097"),
                            new object[] { ex }));
                }

                return manifest;
            }

            /// <summary>
            /// This is the same XOR transform as the outer DecodeString, repeated in the nested
            /// class.
            /// </summary>
            private static string DecodeString(string text, string key)
            {
                char u = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] v = text.ToCharArray();
                for (int w = 0; w < v.Length; w++)
                {
                    v[w] = (char)(v[w] ^ (u + w * 7) % 255);
                }

                return new string(v);
            }
        }

        /// <summary>
        /// Indexes merge entries two ways: by their own index, split by entity type, and from each
        /// source index to the set of entry indexes that point at it. The second way lets each
        /// thought or link update all of its entries at once.
        /// </summary>
        private class MergeIndex
        {
            public Dictionary<int, _x___xxxx_xxx______xxx_> ThoughtEntries { get; set; }

            public Dictionary<int, _x___xxxx_xxx______xxx_> LinkEntries
            {
                get;
                set;
            }

            public Dictionary<int, HashSet<int>> ThoughtEntriesBySource { get; set; }

            public Dictionary<int, HashSet<int>> LinkEntriesBySource
            {
                get;
                set;
            }

            public MergeIndex()
            {
                ThoughtEntries = new Dictionary<int, _x___xxxx_xxx______xxx_>();
                LinkEntries = new Dictionary<int, _x___xxxx_xxx______xxx_>();
                ThoughtEntriesBySource = new Dictionary<int, HashSet<int>>();
                LinkEntriesBySource = new Dictionary<int, HashSet<int>>();
            }

            /// <summary>
            /// Null entries and entries with -1 for either index are dropped, the -1 cases with a
            /// log message. Entity types other than Thought and Link are ignored silently.
            /// </summary>
            public void Add(_x___xxxx_xxx______xxx_ entry)
            {
                if (entry == null)
                {
                    return;
                }

                if (entry._xxx_xxx__x_xxx_x__xx_x_ == -1)
                {
                    PackageConverter.Logger._xxx_xx_x_xx_xxx_xxxx_x_(LogText.___xxx__xxx_xx__xxxx__x(DecodeString("\u00ADc{~~pB\u0016\u0013_/<=/\u0014\0KOD\u00A0ª¿", "ñªP\u000E\u0091Cq6~"), Array.Empty<object>()));
                    return;
                }

                if (entry.__xxx_____xx____xxx_x__ == -1)
                {
                    PackageConverter.Logger._xxx_xx_x_xx_xxx_xxxx_x_(LogText.___xxx__xxx_xx__xxxx__x(DecodeString("", "Ø]\u008D°O\r\u0097Ä"), Array.Empty<object>()));
                    return;
                }

                if (entry.___xx______x___x__x_x___ == EntityType.Thought)
                {
                    // A repeated entry index replaces the stored entry. The set for its source
                    // keeps each index only once.
                    ThoughtEntries[entry._xxx_xxx__x_xxx_x__xx_x_] = entry;

                    HashSet<int> tags;
                    if (ThoughtEntriesBySource.ContainsKey(entry.__xxx_____xx____xxx_x__))
                    {
                        tags = ThoughtEntriesBySource[entry.__xxx_____xx____xxx_x__];
                    }
                    else
                    {
                        tags = new HashSet<int>();
                    }

                    tags.Add(entry._xxx_xxx__x_xxx_x__xx_x_);
                    // Writing the set back is what stores a newly created set. For an existing set
                    // it reassigns the same object.
                    ThoughtEntriesBySource[entry.__xxx_____xx____xxx_x__] = tags;
                    return;
                }

                if (entry.___xx______x___x__x_x___ == EntityType.Link)
                {
                    LinkEntries[entry._xxx_xxx__x_xxx_x__xx_x_] = entry;

                    HashSet<int> tags;
                    if (LinkEntriesBySource.ContainsKey(entry.__xxx_____xx____xxx_x__))
                    {
                        tags = LinkEntriesBySource[entry.__xxx_____xx____xxx_x__];
                    }
                    else
                    {
                        tags = new HashSet<int>();
                    }

                    tags.Add(entry._xxx_xxx__x_xxx_x__xx_x_);
                    // Link entries are indexed the same way as thought entries, but in their own
                    // dictionaries, so a thought and a link may share an index.
                    LinkEntriesBySource[entry.__xxx_____xx____xxx_x__] = tags;
                }
            }

            /// <summary>
            /// This is the same XOR transform as the outer DecodeString, repeated in this nested
            /// class.
            /// </summary>
            private static string DecodeString(string text, string key)
            {
                char u = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] v = text.ToCharArray();
                for (int w = 0; w < v.Length; w++)
                {
                    v[w] = (char)(v[w] ^ (u + w * 7) % 255);
                }

                return new string(v);
            }
        }
    }
}
