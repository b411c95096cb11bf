/*
 * Imports a brain archive into a store reached through a context object. _x__x__xxxx_____xxx_xxx
 * checks and extracts the archive, loads its one info file into a BrainInfo, and returns a result
 * carrying the brain id. _xx_xx__xxxxxx__xxx_xx_x then runs ImportData, which reads reader
 * sections in a fixed order (attachment index, thoughts, links, attachment mappings, icons,
 * attachments, notes, brain items, settings, event values). Earlier sections fill int-to-Guid maps
 * that later ones look up. The fields _brainInfo, _shortenedNames and _isBackup are set by the
 * first override, so it must run before the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Xml.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio.__xxx__x______xx_xx_xx_x;


namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._____x_x___x_x_x_____x_x
{
    public class _x__xx_xxx___x_x_x__xx_x : _x__x__xx____xx_____x_x
    {
        /// <summary>
        /// Rebuilt by Decode from fixed arguments on every read; nothing is cached.
        /// </summary>
        public override string _x_x_x_x_x_xx_x_xxx_xxx_
        {
            get { return Decode("3ìøàäé\u008AêÞË¥¦ª¬\u0095\u008E\u009A\u009E\u008Atbj_}UK", ""); }
        }

        public override string _x_x_xx_x_x___x__x___xx_
        {
            get { return Decode("", "Ü·R*\"\u001B4r\u001E_^"); }
        }

        /// <summary>
        /// Always true for this importer.
        /// </summary>
        public override bool _x_x_xxxxx__xxxxxx_x____
        {
            get { return true; }
        }

        /// <summary>
        /// A new single-element array is built on each read, so callers may change it without
        /// affecting later reads.
        /// </summary>
        public override string[] _xxxx_xx__x_xxxxxxx_x_x_
        {
            get { return new string[] { Decode("íäüÍÅÈÐ°", "") }; }
        }

        /// <summary>
        /// Lowest Version accepted from the info file. For example 7999 is rejected and 8000
        /// passes. A version element that does not parse leaves Version at 0, which is also
        /// rejected.
        /// </summary>
        private const int MinimumVersion = 8000;

        /// <summary>
        /// Set only by the outer catch in ImportData, to the exception that ended the import.
        /// </summary>
        private System.Exception _lastException;
        /// <summary>
        /// Set to true once the archive passes the suffix check. It is passed as the last argument
        /// to every copy call made from ImportData.
        /// </summary>
        private bool _isBackup;
        /// <summary>
        /// Loaded in _x__x__xxxx_____xxx_xxx and read throughout ImportData and
        /// _xx_xx__xxxxxx__xxx_xx_x. Calling those before a successful load would dereference null.
        /// </summary>
        private _x__xx_xxx___x_x_x__xx_x.BrainInfo _brainInfo;
        /// <summary>
        /// Map returned by archive extraction. ImportData looks up stored file names and path parts
        /// in it and rewrites paths to the names it maps to.
        /// </summary>
        private Dictionary<string, string> _shortenedNames;

        /// <summary>
        /// Checks the archive suffix, extracts into targetFolder, finds exactly one info file there
        /// and loads it. It returns a success result with the brain id, the settings name field and
        /// requestId, or a failure result with a message. Only PathTooLongException from extraction
        /// is caught here. Anything thrown by extraction, directory listing or BrainInfo.Load goes
        /// to the caller.
        /// </summary>
        public override _xxx_xxx_xx_x_x_xx_x__x _x__x__xxxx_____xxx_xxx(string archivePath, string targetFolder, Guid requestId)
        {
            // The suffix test is ordinal, so it is case-sensitive. Any other ending fails before
            // anything is extracted or any field is set.
            if (!archivePath.EndsWith(Decode("", "§%Í:ñQ´\u0098"), StringComparison.Ordinal))
            {
                return _xxx_xxx_xx_x_x_xx_x__x._xxxx_xxxxxx_x__xxx_x_(Decode("", "hJ,êÙ\u008AeÙM¸\u0004"));
            }

            // Set before extraction, so it is already true even when extraction fails below.
            _isBackup = true;
            Log._xx_xx___x__xx_x_xx_xx__(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("ÿÇÛ³¼¦¸ºÄ\u008E\u008A\u008DsilbtKE\u0012V&gf.l\u001EC_", "}u÷Áø;0,"), archivePath), 64);
            try
            {
                // Extraction uses a length limit of 150 and an empty progress callback. The
                // returned dictionary becomes _shortenedNames, which ImportData needs when it
                // rewrites attachment paths.
                _shortenedNames = _xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_.__xx_xx___x_xxx__x____x_(archivePath, targetFolder, 150, delegate (int progress) { });
            }
            catch (PathTooLongException)
            {
                // Logs both paths and returns a failure. _shortenedNames keeps whatever it held
                // before, which is null on a first call.
                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "©Ç\"_#\u0016") + archivePath + Decode("\u001B6&p", "«½}T¾\u0008À\u0082À}") + targetFolder), 72);
                return _xxx_xxx_xx_x_x_xx_x__x._xxxx_xxxxxx_x__xxx_x_(Decode("", "\u0094y;HE¦"));
            }

            Log._xx_xx___x__xx_x_xx_xx__(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", ""), archivePath, targetFolder), 77);
            // GetFiles with only a pattern searches the top level of targetFolder, not its
            // subfolders.
            var infoFiles = Directory.GetFiles(targetFolder, Decode("\t\u0004SJ^/#", "Q¬ºj\u0002\u0004óÐ¤"));

            string infoFile;
            // Both zero matches and two or more matches fail, because nothing here chooses between
            // candidates.
            if (infoFiles.Length != 1)
            {
                return _xxx_xxx_xx_x_x_xx_x__x._xxxx_xxxxxx_x__xxx_x_(Decode("{2&';|\u0005\u0003\u001D\u001D_èâà»ÄÆÅÙÚ", ""));
            }
            infoFile = infoFiles[0];

            // Any parse failure in the root, version, id, name or home elements throws out of Load
            // and therefore out of this method. Failures in the nested settings content are only
            // logged inside Load.
            _brainInfo = _x__xx_xxx___x_x_x__xx_x.BrainInfo.Load(infoFile);
            // Compares the parsed Version, which is 0 when the version text was not a number.
            if (_brainInfo.Version < MinimumVersion)
            {
                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("³\u0083\u0087\u008Esz~jkCI\u0014m';#>1\u000BVS", "") + string.Format("{0}", _brainInfo.Version) + Decode("", "Þ\nÌ÷\u0007°Ülà\u009B£h") + string.Format("{0}", MinimumVersion)), 97);
                // Builds the failure message from a formatted text with argument 0 and false. Both
                // versions are already in the log entry above.
                return _xxx_xxx_xx_x_x_xx_x__x._xxxx_xxxxxx_x__xxx_x_(_xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x.______x____xx_x_x__xx_xx(Decode("\u00185/\t\u001F\0UÍåôÁû×ßÚÕ¯", "âáÔ·\u00AD"), 0, false));
            }
            else
            {
                // Hands back the brain id and the name taken from the info file, together with the
                // caller's requestId, so the caller can pair this result with its request.
                return _xxx_xxx_xx_x_x_xx_x__x._xxxx__x_xxxx__xxx___(_brainInfo.BrainId, _brainInfo.Settings.__x_xxxx_x__xxxxx_x__x__, requestId);
            }
        }

        /// <summary>
        /// Second stage of the import. It runs ImportData over the context's folder with a new
        /// reader. On success it returns the home thought Guid chosen during that run together with
        /// the orphan count. On failure it returns the error text.
        /// </summary>
        public override _xxxxxx_x__x_xx______xx_ _xx_xx__xxxxxx__xxx_xx_x(__x__x____x_x_xxx_x_x__ context)
        {
            bool succeeded;
            string error;
            int orphanCount;
            // A new reader is made on each call, because ImportData closes it in its finally
            // block.
            ImportData(context, context.__________x___x_x___xxx, new __xxx__x_x__x_xx_xxx__(), out succeeded, out error, out orphanCount);
            if (succeeded)
            {
                // The home thought Guid is assigned inside ImportData, so it reflects this import
                // and not the info file alone.
                return _xxxxxx_x__x_xx______xx_.___xx_____x____xxx_xxx_x(_brainInfo.Settings._xxxx_x_x_____xx_xxxxxxx, orphanCount);
            }
            else
            {
                return _xxxxxx_x__x_xx______xx_.___x__xx__x_xx___x_x_x_x(error);
            }
        }

        /// <summary>
        /// Walks folderPath breadth first and turns its contents into child attachments of parent.
        /// Each file becomes a SubFile and each folder a SubDirectory, with parent's SourceId and
        /// SourceType. Files are copied to the target path the context gives. Entries starting with
        /// '.' are skipped. An item over a length limit is logged and added to the context's error
        /// list instead of being imported. Exceptions from copying or folder creation are not
        /// caught here.
        /// </summary>
        public static void __xxxxx_x_x_x_xxxx_xxxxx(__x__x____x_x_xxx_x_x__ context, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx parent, string folderPath, bool isBackup, Guid sourceId)
        {
            // Worked out once, so every error entry from this walk names the same owner.
            var errorOwnerId = context._x____xxx_xx_x_xxxxx_x(sourceId);
            // Relative paths are cut from the folder's parent, so they begin with the folder's own
            // name. For example, folderPath /d/data/X and file /d/data/X/a.txt give X/a.txt.
            var baseFolder = Path.GetDirectoryName(folderPath);

            // The parent is handed to the context before any of its children.
            context._xx_x__xxxxx_xx_xxx_x__x(parent);

            // A queue gives breadth-first order. A folder is enumerated only when dequeued, and
            // only folders whose own attachment was added are queued.
            var pending = new Queue<string>();
            pending.Enqueue(folderPath);
            while (pending.Count > 0)
            {
                var current = pending.Dequeue();
                // A queued path that no longer exists as a folder is dropped without a log entry.
                if (Directory.Exists(current))
                {
                    foreach (var file in Directory.EnumerateFiles(current))
                    {
                        var fileName = Path.GetFileName(file);
                        // Names starting with a dot are skipped, and nothing below such a folder
                        // is visited.
                        if (fileName[0] == '.')
                        {
                            continue;
                        }

                        // The +1 skips the separator after baseFolder.
                        var relativePath = file.Substring(baseFolder.Length + 1);
                        // The 150-character limit is on the relative path. It is checked before
                        // separators are rewritten, which does not change the length.
                        if (relativePath.Length > 150)
                        {
                            Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("ÄáàðÇÄ\u0096Ì\u009F¯\u00A0¤´\u0090\u009DÐ\u0096\u0090&dzoG[^VRe*:6\u0004RO", "6\u0092Úã}à\u0092") + file + Decode("9dBZTU/9kx\u000B\u000E\u0008T\u001Dëåõ°í\u0085ÞÖÖ\u00A0¼¦\u00A0¸Ä\u009B\u0093\u008Di(lws\u0004E]M`%+u0\u000C\u0004\u0016\u001D\r¦ùüúÌ\u0089", "E\u0090Ît°þ\u0011") + string.Format("{0}", 150) + Decode("\u0005", "\u009F\u0080´VèÈGoº")), 154);
                            // Error entries are (path, message, owner id) tuples. The message
                            // repeats the limit of 150.
                            context._xxxx_xxx_x____xx___xxx.Add(new Tuple<string, string, Guid>(file, Decode("", "îH\u009Fqåw-d\u0010") + string.Format("{0}", 150) + Decode("n", "*\u0086Ò¼1ýKþ"), errorOwnerId));
                        }
                        else
                        {
                            // On platforms whose separator is a backslash, the stored relative
                            // path is rewritten with forward slashes, so it looks the same on
                            // every platform.
                            if (Path.DirectorySeparatorChar == '\\')
                            {
                                relativePath = relativePath.Replace('\\', '/');
                            }

                            // When the _xxxx__xx__xxx_xx_xx___ flag is set, a source file whose
                            // full path is longer than 260 characters is rejected before any work
                            // is done on it.
                            if (_xxx_x__xx_x_x_xx_xxxxx_._xxxxxxxxxx_x___x__xx__x._xxxx__xx__xxx_xx_xx___ && file.Length > 260)
                            {
                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("3\u0018\u000Béèý½Õ\u0088ÆÛÍ«¹¦ù\u0081\u0089Î\u009C\u0092pn`wAK\u000ESU//kx", "") + file + Decode("\u008EñÙ·«¸´¬ÜÍ\u00A0\u0093f*wqsC\rDZ6!p>-E\0\u001C\u0014æíý¶éÌÊÜ\u0099\u0097®\u00A0±³\u0094\u0099Ñ\u0095a\u007FgxiN\nAYK.m8>\u000C\u000E\u0004\u001F^\u00AD", "") + string.Format("{0}", 260) + Decode("ÉÉ", "\u0095Î²ÉcøY*")), 164);
                                context._xxxx_xxx_x____xx___xxx.Add(new Tuple<string, string, Guid>(file, Decode("", "\u001C°¿Áü±³\u008C³py.(´") + string.Format("{0}", 260) + Decode("#?", "kªQ¢wJ"), errorOwnerId));
                            }
                            else
                            {
                                // FileInfo supplies the length and the last write time in UTC for
                                // the attachment.
                                var fileInfo = new FileInfo(file);
                                // Files take the context's __xxxx_xxx__x__xxxx_ value as their
                                // first argument and inherit the owner from parent. The name is
                                // the bare file name and the location is the forward-slash
                                // relative path.
                                var attachment = new _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(
                                    context.__xxxx_xxx__x__xxxx_, parent.SourceId, parent.SourceType, fileName, relativePath,
                                    fileInfo.Length, fileInfo.LastWriteTimeUtc, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.SubFile, 0d);
                                // The target path is only known once the attachment exists,
                                // because the context computes it from that attachment.
                                var targetPath = context.____x__xxxxx_x___x_____x.__xxx_xxx__xx__xxx____x(attachment);
                                // The same 260-character limit, this time on the target path. It
                                // can fail even when the source path passed.
                                if (_xxx_x__xx_x_x_xx_xxxxx_._xxxxxxxxxx_x___x__xx__x._xxxx__xx__xxx_xx_xx___ && targetPath.Length > 260)
                                {
                                    Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "") + file + Decode("\0cKA]*&\"b\u007F2\u0005\u0011[öìýçñ×ÍÁÃá®¦º¸Ä\u009B\u0093\u008Di({~|P\u000B[J`2=08C\u000C\u001E\n_ïàäôÐÝ\u0090ÞÍå\u00A0¼´\u0086\u008D\u009DÖ\u0089mm}:vAARR38r4\u0001\u001F\u0007\u0018\tîªáùëÎ\u008DØÞ¬®¤¿þÍ", "") + string.Format("{0}", 260) + Decode("¸¶", "ïûÍ×8;T\u009B½")), 174);
                                    context._xxxx_xxx_x____xx___xxx.Add(new Tuple<string, string, Guid>(file, Decode("'\u0012ä¨ûóðÔÄÀØ²¾î³µ\u008F\u008FÑ\u0088asf5hKKE\u0018V5m!(\u0007\rP\u0011\u0011÷¬ú÷ÑÇÝÂ\u009D\u00AD¸òµ\u008F\u0089\u0089\u0090\u008E$\u007FzxN\u0007y\\R'%&+\u007F\u000B\u000C\u000C\u0012ïüý·îÄØÛ\u009A\u00AD\u00AD¡±©\u008CËÚ", "c\u009CË§") + string.Format("{0}", 260) + Decode("\u0019\u0019", "ÆÏÓÅÔ1$\u0017\u0004î"), errorOwnerId));
                                }
                                else
                                {
                                    // CreateDirectory does nothing when the folder is already
                                    // there. It must run before the copy, which writes into that
                                    // folder.
                                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                                    _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.___x_xx_xx_xxx_xxx__xx_x(file, targetPath, isBackup);
                                    // The attachment is added only after the copy call returns. A
                                    // throwing copy leaves it out and ends the walk.
                                    context._xx_x__xxxxx_xx_xxx_x__x(attachment);
                                }
                            }
                        }
                    }

                    // Subfolders of a folder are handled after all of that folder's files.
                    foreach (var directory in Directory.EnumerateDirectories(current))
                    {
                        var directoryName = Path.GetFileName(directory);
                        if (directoryName[0] == '.')
                        {
                            continue;
                        }

                        var relativePath = directory.Substring(baseFolder.Length + 1);
                        // The same 150-character relative limit as for files. A folder rejected
                        // here is not queued, so nothing beneath it is imported.
                        if (relativePath.Length > 150)
                        {
                            Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("PuTDKX\u001A0k;4\u0010\u0008\u001C\u0001\\âä±ññÒÈÆÕ£¥ð³·\u0097\u0089\u0090\u008Em{i->", "}\\}»b@\u000Bô\u0019\u0083vi«") + directory + Decode("þ¡\u0089\u0087\u009Bkec->qDV\u001A%!=3>\u0010\u0004\0\0§ô®çùÏËÅÑÉ£í¤º\u0096\u0081Ð\u0094\u009Fh-ztV\tRR\u001E)#==\u0004\u001AO\u0002\u0015åå²", "\u000BÀRÀ¯u¥x7;=") + string.Format("{0}", 150) + Decode("Í", "")), 198);
                            context._xxxx_xxx_x____xx___xxx.Add(new Tuple<string, string, Guid>(directory, Decode("\u000FbU!k60\u0012\u0002\r\u0001\u0013ñó¶ë¿ÔÈØÚ¶\u00A0¦²þ\u0095\u008D\u0087\u0092\"jqy>KCG\u001A#-o:2\n\u000C\u0017\u000B\u00A0óæôò\u0083", "") + string.Format("{0}", 150) + Decode("\u0086", "D¸Âè`Wãn\u0090z"), errorOwnerId));
                        }
                        else
                        {
                            if (Path.DirectorySeparatorChar == '\\')
                            {
                                relativePath = relativePath.Replace('\\', '/');
                            }

                            // Folders carry length 0 and a null timestamp.
                            var attachment = new _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(
                                context.__xxxx_xxx__x__xxxx_, parent.SourceId, parent.SourceType, directoryName, relativePath,
                                0L, null, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.SubDirectory, 0d);
                            var targetPath = context.____x__xxxxx_x___x_____x.__xxx_xxx__xx__xxx____x(attachment);
                            // Folders use a limit of 247 characters on the target path instead of
                            // 260. The limit is checked only when the same flag is set.
                            if (_xxx_x__xx_x_x_xx_xxxxx_._xxxxxxxxxx_x___x__xx__x._xxxx__xx__xxx_xx_xx___ && targetPath.Length > 247)
                            {
                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("\u0006#&6\u0005\u0006H\u0002]íæâöÒÓ\u008EÔÒã£¿¬º\u0094\u0083\u0095\u0097#nxjzEY[I;sp", "åØá¤") + directory + Decode("\u0008kSI%\">*ZG:\u001D\u0019£þôõïÉßÕÉ»é´¾¬\u0080\u008F\u0087\u0095pp0g\u007FQD\u0013N));v4\u0017K\u0007\nåã®áó\u0083ÉÞÈÆæ¹¼²\u0091É\u0094\u009E\u008Ccn`tPP\u0010^Me <4\u0006\r\u001DV\tìêü¹÷ÎÀÑÓ´¹ñµ¾\u009E\u0084\u0099\u008En*aykN\rX^,.$?~M", "\u0080\u001Bè£\u0013Í?") + string.Format("{0}", 247) + Decode("o", "úã@'TýÙ~ø\u001A\u0004")), 212);
                                context._xxxx_xxx_x____xx___xxx.Add(new Tuple<string, string, Guid>(directory, Decode("4\u000F\u000BU\u0008æçá÷íÇßÍ\u009B¦\u00A0¢²½\u0091\u0083\u0081\u0083\"yqcv\u0005X[[5h&%}\u0011\u0018\u0017\u001D\u00A0óáµÿÌÚÈ\u0098Ë®¤§û\u0086\u0080\u0082\u0092\u009Drbfb\u0002@C\u0017R*\"4?\u0013H\u001B\u001E\u001Cê«ÅðÎÃÁÂÏã§°\u00A0¶\u008B\u0098\u0099Ûskep?JHZ\\6!p\u007F", "") + string.Format("{0}", 247) + Decode("\u000B", "¶Xë'¤v\u0004"), errorOwnerId));
                            }
                            else
                            {
                                // The target folder is created first, so files copied when this
                                // folder is dequeued have somewhere to go. The source folder is
                                // queued only after its attachment was added.
                                Directory.CreateDirectory(targetPath);
                                context._xx_x__xxxxx_xx_xxx_x__x(attachment);

                                pending.Enqueue(directory);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads every section of the archive through reader and hands the results to context. The
        /// out parameters report the outcome: success with an empty error, or failure with a
        /// message. Any exception is caught, logged and turned into failure, and the reader is
        /// always closed. The order of sections matters: the thought and link maps must be complete
        /// before attachments, notes, orphans and events use them.
        /// </summary>
        private void ImportData(__x__x____x_x_xxx_x_x__ context, string sourceFolder, __xxx__x_x__x_xx_xxx__ reader, out bool success, out string error, out int orphanCount)
        {
            // orphanCount gets its value first, so it is defined on every exit, including the
            // early return and the catch.
            orphanCount = 0;
            // True when the context belongs to a different brain than the archive. In that case
            // brain items, deleted items and setting entries are not imported.
            bool isOtherBrain = context.__xxxx_xxx__x__xxxx_ != _brainInfo.BrainId;
            try
            {
                // Logs the reader's runtime type name.
                Log._xx_xx___x__xx_x_xx_xx__(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "IT{J@4PÌ+/\u0092\\"), reader.GetType().Name), 233);
                Log._xx_xx___x__xx_x_xx_xx__(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "ÙQ`\u001DT\\"), _brainInfo.BrainId, _brainInfo.Settings.__x_xxxx_x__xxxxx_x__x__, sourceFolder), 234);
                // Folder holding the archive's attachment data. Every attachment source path is
                // resolved against it and must stay inside it.
                string dataFolder = Path.Combine(sourceFolder, _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xxxxxx__xxx_xx_x__x_x);
                // A reader that cannot open sourceFolder gives a failure without an exception. The
                // finally block still closes it.
                if (!reader.__x_x__x______x__xx_xxxx(sourceFolder))
                {
                    success = false;
                    error = _xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x.______x____xx_x_x__xx_xx(Decode("'\u0018\u000Cìøå¶ÊÈÈÌË§ª¤²º£\u008D\u009A\u0096w{u", ""), 0, false);
                    return;
                }

                // Passes ReaderOption from the info file. It stays false unless the options
                // element matched while loading.
                reader._x_x__x_x_xxx_xxxxx_xxx_(_brainInfo.ReaderOption);
                // The index is filled before thoughts and links are read, so those loops can write
                // owner Guids into it.
                var attachments = new _x__xx_xxx___x_x_x__xx_x.AttachmentIndex();
                // __x_xxx_xxx_x__xx_xx selects a section by name. ____x_xx__x___x_x_xx___x() gives
                // that section's row count and is called again on every loop test.
                reader.__x_xxx_xxx_x__xx_xx(Decode("", "ZiB-\u0092W\u0090{¼S"));
                for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                {
                    // Add ignores null rows and rows with -1 ids, and files the rest by thought or
                    // link owner.
                    attachments.Add(reader.__xx_xx___xx_xx_x_x_xxx());
                }

                // Deleted items collected from thoughts, links, attachments and notes. They reach
                // the context only near the end, and only for the same brain.
                var deletedItems = new List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x>();
                // Local thought id to Guid. The first thought read for an id wins. Links,
                // attachments and the home thought are resolved through this map.
                var thoughtIds = new Dictionary<int, Guid>();
                // Keyed by local thought id. An event is always added together with a recurrence
                // under the same key, and both are removed together, so later lookups in
                // recurrences by an event key succeed.
                var events = new Dictionary<int, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx___xxx_x__xxxxx>();
                var recurrences = new Dictionary<int, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x____xxxx_x_x_xx_xx___x>();
                reader.__x_xxx_xxx_x__xx_xx(Decode("-ÈÈÛÒÔ÷ù", ":²¿Ì"));
                // Writes one line per thought read: the entry's id, a separator, then the Guid.
                // The file under the context folder is overwritten, not appended, and the using
                // block closes it even if reading throws.
                using (var thoughtMap = new StreamWriter(Path.Combine(context.__________x___x_x___xxx, _x__x_xx_xxxxxx__x___x_._______xxxxx_xxxx_x___x_), false, _x_x_x____xxx______.___x_xx__xx_xx__xx_xxx))
                {
                    // The root thought is built from the brain id and added before any thought
                    // from the archive.
                    var rootThought = _xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_._x__x_x__xx_____x_xx__xx(_brainInfo.BrainId);
                    context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(rootThought);
                    for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                    {
                        // Rows that come back null are skipped. They add no map line and no
                        // thought.
                        ____xx__x_x__x__xx entry = reader._x_x_xx__x_xxxxxxx_x___x(_brainInfo.BrainId);
                        if (entry != null)
                        {
                            var thought = entry.____xxx_x_x___x____xxx_;
                            Guid thoughtId = ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)thought).Id;
                            // The map line is written before the checks below, so duplicate and
                            // deleted thoughts also appear in the file.
                            thoughtMap.WriteLine(entry._xxxx____xx_x_x_xx__x__.ToString() + Decode("\u0090ã", "") + thoughtId.ToString());
                            // Gives each attachment owned by this local id the thought's Guid and
                            // the entry value. This runs before the duplicate check, so a repeated
                            // id leaves the attachments pointing at the last thought read while
                            // thoughtIds keeps the first.
                            if (attachments.AttachmentsByThought.ContainsKey(entry._____xx_x_x__xx_xxxx_x_))
                            {
                                foreach (int attachmentId in attachments.AttachmentsByThought[entry._____xx_x_x__xx_xxxx_x_])
                                {
                                    attachments.ThoughtAttachments[attachmentId]._____x____x_xxx_____x_x_ = thoughtId;
                                    attachments.ThoughtAttachments[attachmentId].____xxxx__xxxxx__xx__x_x = entry._xxxx____xx_x_x_xx__x__;
                                }
                            }
                            ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)thought).BrainId = _brainInfo.BrainId;
                            // A second thought with an already used local id is logged with both
                            // Guids and otherwise dropped.
                            if (thoughtIds.ContainsKey(entry._____xx_x_x__xx_xxxx_x_))
                            {
                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(string.Concat(new string[]
                                {
                                    Decode("F|`{wFMG_a\u0002. <D\"6Yäâúðÿ×ÏÕ\u0098Ù©¿ô", "úÞz\u00ADe\u0012Ên\u007F"),
                                    thought.Name,
                                    Decode("¤±²", "\u000B£:\u009BBåÐm÷"),
                                    entry._____xx_x_x__xx_xxxx_x_.ToString(),
                                    Decode("HBV\u0018üâáíÉÉÉ\u0095Ê¢¦¤½åÆ", "E\u0088c7Å¼ßí0\\1î"),
                                    thoughtIds[entry._____xx_x_x__xx_xxxx_x_].ToString(),
                                    Decode("£äôï¿ÐÌØÎ§óð", "ABó\u000Cé"),
                                    thoughtId.ToString(),
                                    Decode("", "w÷º\u008BYðÏ\u0011Z")
                                })), 296);
                            }
                            else
                            {
                                thoughtIds.Add(entry._____xx_x_x__xx_xxxx_x_, thoughtId);
                                // Tag thoughts get a new object that carries the entry's value.
                                if (thought.Kind == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag)
                                {
                                    thought._xxx__x______xx_x__xxx_ = new _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxx_xxx___xxx(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x__xxxxxxxx.Tag, "", 0, entry._xx_x_xx_x_xxxx____xx__x, false, 0, (string)null);
                                }
                                // Event thoughts are never handed to the context as thoughts. A
                                // live one becomes an event and a recurrence. A deleted one is
                                // dropped and is not recorded as a deleted item.
                                if (thought.Kind == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Event)
                                {
                                    if (!entry.__x_xxx_xxx___x_x_xx__x.HasValue)
                                    {
                                        events[entry._____xx_x_x__xx_xxxx_x_] = CreateEvent(thought);
                                        recurrences[entry._____xx_x_x__xx_xxxx_x_] = new _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x____xxxx_x_x_xx_xx___x();
                                    }
                                }
                                else if (entry.__x_xxx_xxx___x_x_xx__x.HasValue)
                                {
                                    // A deleted thought of any other kind becomes a deleted item,
                                    // whose CreationDateTime is the deletion time from the entry.
                                    var deleted = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x._xx__xxxx_x__xxx_xxxx_x_((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)thought);
                                    ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)deleted).CreationDateTime = entry.__x_xxx_xxx___x_x_xx__x.Value;
                                    deletedItems.Add(deleted);
                                }
                                else
                                {
                                    context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(thought);
                                }
                            }
                        }
                    }
                }

                // The home thought comes from the local id in the info file. When that id was not
                // read, the first value the dictionary enumerates is used instead. If no thought
                // was read, First() throws and the import fails.
                if (thoughtIds.ContainsKey(_brainInfo.HomeThoughtLocalId))
                {
                    _brainInfo.Settings._xxxx_x_x_____xx_xxxxxxx = thoughtIds[_brainInfo.HomeThoughtLocalId];
                }
                else
                {
                    _brainInfo.Settings._xxxx_x_x_____xx_xxxxxxx = thoughtIds.Values.First();
                    Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(string.Concat(new string[]
                    {
                        Decode("¦\u008D\u009D\u0094m}0qwKH\u0013I1-,?;\r\u000E\u0016Yèèãð¼×ÂÞÍØ®¹îû", "7n®\u0091\u0093ñn/Gök"),
                        string.Format("{0}", _brainInfo.HomeThoughtLocalId),
                        Decode("5\u0002|C^P\"l'2\u0004H\t\u001F\u000F÷ÿ²ðÍ×ÁÇÈ¦®ñ¬·\u0089\u0098\u0093\u0093w01", ""),
                        string.Format("{0}", _brainInfo.Settings._xxxx_x_x_____xx_xxxxxxx),
                        Decode("\u0090", "vòH\r£\u0085\u0002Ðàzß\u008Bà*Ü")
                    })), 330);
                }

                // linkIds maps a local link id to its Guid, as thoughtIds does for thoughts.
                // untypedLinks holds links whose type link had not been read yet.
                var linkIds = new Dictionary<int, Guid>();
                var untypedLinks = new HashSet<__x_xxxx_xxxx_x_x_xx__xx>();
                reader.__x_xxx_xxx_x__xx_xx(Decode(";7ËÇÀ", ""));
                // Written like the thought map: the entry's id, a separator, then the Guid. One
                // line per non-null link row.
                using (var linkMap = new StreamWriter(Path.Combine(context.__________x___x_x___xxx, _x__x_xx_xxxxxx__x___x_._x__xxx_____xx____xxxxxx), false, _x_x_x____xxx______.___x_xx__xx_xx__xx_xxx))
                {
                    // Pins are linked before any archive link is read. Each pinned id string from
                    // the info file is resolved through the context and linked as a Pin child of
                    // the brain's pins id.
                    Guid pinsId = _xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_._______xx_xx__x__xx_x_x(_brainInfo.BrainId);
                    foreach (string pinnedId in _brainInfo.PinnedIds)
                    {
                        context._x____x___xx_x_xx___x__(pinsId, context._x____xxx_xx_x_xxxxx_x(pinnedId), _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__.Pin, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.Child, null, default(__xxx__x______xx_xx_xx_x.____x_x____xxxxxx_xx___?), default(Guid?), _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx___x_xxx___xxx____.Default);
                    }

                    for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                    {
                        __x_xxxx_xxxx_x_x_xx__xx entry = reader.___xx__x_x___x_xx___xx(_brainInfo.BrainId);
                        if (entry != null)
                        {
                            var link = entry.___x_____x__x_xxx__xx_;
                            Guid linkId = ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)link).Id;
                            // The line is written for every link row, including those filtered out
                            // next.
                            linkMap.WriteLine(entry.__x_x_xx__x_xxx___xx___.ToString() + Decode("Ð$", "") + linkId.ToString());
                            // Only rows where this value is 0 are imported. Other rows appear only
                            // in the link map file.
                            if (entry.__xxxx__x___x__xx__xxx_ == 0)
                            {
                                // Attachments owned by this local link id get the link's Guid.
                                // Unlike thoughts, nothing else is copied onto them.
                                if (attachments.AttachmentsByLink.ContainsKey(entry.__x__x_xx____xxx____xx_x))
                                {
                                    foreach (int attachmentId in attachments.AttachmentsByLink[entry.__x__x_xx____xxx____xx_x])
                                    {
                                        attachments.LinkAttachments[attachmentId]._____x____x_xxx_____x_x_ = linkId;
                                    }
                                }

                                Guid thoughtIdA;
                                Guid thoughtIdB;
                                // A live link with both ends above 0 must resolve both ends
                                // through thoughtIds. In every other case, such as deleted links
                                // or a missing end, both ends become Guid.Empty.
                                if (!entry.___x_x___xxxx__xx__xx___.HasValue && entry.___x_xx_xxx_x___xxx_x_x > 0 && entry._xx_xx____x__xxxxx__x_xx > 0)
                                {
                                    // When an end is missing, the whole link is skipped: no link,
                                    // no linkIds entry, no deleted item.
                                    if (!thoughtIds.TryGetValue(entry.___x_xx_xxx_x___xxx_x_x, out thoughtIdA))
                                    {
                                        Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("ôöÈÆ\u0094Àò´ðíþ\u008C\u0088²Òy8m>>MM@\u001A/'o7.\u0017\u0004\u0011\u0010áóëñ¼×ÂÞÍØ®¹\u0093®\u008B\u008D", ">\u0089÷Ø\u0004\u000CGRÚ"), entry.__x__x_xx____xxx____xx_x, entry.___x_xx_xxx_x___xxx_x_x), 376);
                                        continue;
                                    }
                                    if (!thoughtIds.TryGetValue(entry._xx_xx____x__xxxxx__x_xx, out thoughtIdB))
                                    {
                                        Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("ÉÅÝÑá¡«\u0094õ\u009FÛ\u008FÐ!`ne=JD\u0012X34!65\u0002\u001E\u0014\u001C_òåûîÅÁÄðË¬¨", "\u000C½\u0005Ö}î¶Nöè"), entry._xx_xx____x__xxxxx__x_xx), 380);
                                        continue;
                                    }
                                }
                                else
                                {
                                    thoughtIdA = Guid.Empty;
                                    thoughtIdB = Guid.Empty;
                                }

                                ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)link).BrainId = _brainInfo.BrainId;
                                // Maps the entry's direction code: 3 becomes 5, 2 becomes 1, and
                                // any other value keeps the Direction as read.
                                if (entry._xxx___xxxx_xx__xxx_ == 3)
                                {
                                    link.Direction = 5;
                                }
                                else if (entry._xxx___xxxx_xx__xxx_ == 2)
                                {
                                    link.Direction = 1;
                                }
                                // Parent links are stored as Child links with their ends swapped.
                                // When the code is above 0, Direction also gains 2. For example,
                                // code 3 gives 5 then 7, and code 2 gives 1 then 3.
                                if (link.Relation == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.Parent)
                                {
                                    link.ThoughtIdA = thoughtIdB;
                                    link.ThoughtIdB = thoughtIdA;
                                    link.Relation = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.Child;
                                    if (entry._xxx___xxxx_xx__xxx_ > 0)
                                    {
                                        link.Direction += 2;
                                    }
                                }
                                else
                                {
                                    link.ThoughtIdA = thoughtIdA;
                                    link.ThoughtIdB = thoughtIdB;
                                }

                                // A repeated local link id is logged with both Guids and not added
                                // again.
                                if (linkIds.ContainsKey(entry.__x__x_xx____xxx____xx_x))
                                {
                                    Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(string.Concat(new string[]
                                    {
                                        Decode("_WY\\^]$86z+\t\u0019\u0017]ÍÏ²ýÅÓËÖÈ¦®ñ¾°\u0094Í¸\u0092ma1", ""),
                                        link.Name,
                                        Decode("=\u001E\u000B", "-\u008A EÂókZñ"),
                                        entry.__x__x_xx____xxx____xx_x.ToString(),
                                        Decode("õñÃ\u008F\u0089\u0091ssg{{\u0003\\PTJ#wt", "6WÓt \u009BrX¢Ù\u0003\u0082M÷*"),
                                        linkIds[entry.__x__x_xx____xxx____xx_x].ToString(),
                                        Decode("", ""),
                                        linkId.ToString(),
                                        Decode("óÄ¸\u0099\u0090qxfxz\n", "ÄÉqÝ©úki£äÆ\u0005")
                                    })), 413);
                                }
                                else
                                {
                                    linkIds.Add(entry.__x__x_xx____xxx____xx_x, linkId);
                                    // A deleted link becomes a deleted item dated by its deletion
                                    // time, unless its meaning is HasEvent, in which case it is
                                    // dropped.
                                    if (entry.___x_x___xxxx__xx__xx___.HasValue)
                                    {
                                        if (link.Meaning != _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__.HasEvent)
                                        {
                                            var deleted = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x._xx__xxxx_x__xxx_xxxx_x_((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)link);
                                            ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)deleted).CreationDateTime = entry.___x_x___xxxx__xx__xx___.Value;
                                            deletedItems.Add(deleted);
                                        }
                                    }
                                    else if (link.Meaning == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__.HasEvent)
                                    {
                                        // A live HasEvent link is not added as a link. It sets the
                                        // owner of the event keyed by the link's second local id
                                        // to ThoughtIdA, taken after any Parent swap above.
                                        if (events.ContainsKey(entry._xx_xx____x__xxxxx__x_xx))
                                        {
                                            events[entry._xx_xx____x__xxxxx__x_xx].SourceId = link.ThoughtIdA;
                                            events[entry._xx_xx____x__xxxxx__x_xx].SourceType = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx___xxx_x__xxxxx.______xxxxx___x_xxx_x_x.Thought;
                                        }
                                    }
                                    else
                                    {
                                        // A type value above 0 names another link. If that link
                                        // has not been read yet, this one waits in untypedLinks.
                                        // Otherwise it is added now, with TypeId left as
                                        // Guid.Empty when no type was given.
                                        Guid typeId = Guid.Empty;
                                        if (entry._xx__xx_x____x_xxx_x__ > 0 && !linkIds.TryGetValue(entry._xx__xx_x____x_xxx_x__, out typeId))
                                        {
                                            Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", ""), entry._xx__xx_x____x_xxx_x__), 438);
                                            untypedLinks.Add(entry);
                                        }
                                        else
                                        {
                                            link.TypeId = typeId;
                                            context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>(link);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Runs after all link rows are read, so types that appear later in the section
                    // can still be resolved. A type that is still missing is logged, but the link
                    // is added anyway with its TypeId unchanged.
                    foreach (__x_xxxx_xxxx_x_x_xx__xx entry in untypedLinks)
                    {
                        Guid typeId;
                        if (!linkIds.TryGetValue(entry._xx__xx_x____x_xxx_x__, out typeId))
                        {
                            Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("´¶\u0088\u0086Ô\u0097jdzLfVH}_j2`*wE\u0004\u0012\t¡æà¶ü×ØÝÚ©¦º°¸Ã\u0086\u0098\u0096k@{|x", "c*$'\r¡QÁÓ\u0019"), entry._xx__xx_x____x_xxx_x__), 457);
                        }
                        else
                        {
                            entry.___x_____x__x_xxx__xx_.TypeId = typeId;
                        }
                        context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>(entry.___x_____x__x_xxx__xx_);
                    }
                }

                // Attachment row id to the list of index ids that use it. One attachment row can
                // therefore be shared by several thoughts or links.
                var attachmentsByEntry = new Dictionary<int, List<int>>();
                reader.__x_xxx_xxx_x__xx_xx(Decode("\u0016\n1-02ÌÍÁÂÉëîüí\u0092\u009E", "jÒ«nùXècÏQ"));
                for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                {
                    _xxx_x_______x_x_x____ mapping = reader.__x__x____x_x_x_____x_x_();
                    // Rows where either id is negative are ignored.
                    if (mapping._x_x_x__x_x_x___x_x_x_x_ > -1 && mapping._x__x___xxxxx_x_x__xxx > -1)
                    {
                        // Fills the owner Guid of the index entry from the thought or link maps.
                        // The thought index is checked first, so an id in both indexes is treated
                        // as a thought's.
                        if (attachments.ThoughtAttachments.ContainsKey(mapping._x__x___xxxxx_x_x__xxx))
                        {
                            ___xxxxxxx_xxxx_x__x_x_ owner = attachments.ThoughtAttachments[mapping._x__x___xxxxx_x_x__xxx];
                            if (thoughtIds.ContainsKey(owner.__x_xx_x____xx__xx_x__x_))
                            {
                                owner._____x____x_xxx_____x_x_ = thoughtIds[owner.__x_xx_x____xx__xx_x__x_];
                            }
                        }
                        else if (attachments.LinkAttachments.ContainsKey(mapping._x__x___xxxxx_x_x__xxx))
                        {
                            ___xxxxxxx_xxxx_x__x_x_ owner = attachments.LinkAttachments[mapping._x__x___xxxxx_x_x__xxx];
                            if (linkIds.ContainsKey(owner.__x_xx_x____xx__xx_x__x_))
                            {
                                owner._____x____x_xxx_____x_x_ = linkIds[owner.__x_xx_x____xx__xx_x__x_];
                            }
                        }
                        // Groups index ids under their attachment row id, in the order the mapping
                        // rows appear.
                        if (!attachmentsByEntry.ContainsKey(mapping._x_x_x__x_x_x___x_x_x_x_))
                        {
                            attachmentsByEntry[mapping._x_x_x__x_x_x___x_x_x_x_] = new List<int> { mapping._x__x___xxxxx_x_x__xxx };
                        }
                        else
                        {
                            attachmentsByEntry[mapping._x_x_x__x_x_x___x_x_x_x_].Add(mapping._x__x___xxxxx_x_x__xxx);
                        }
                    }
                }

                // Icon files come from three recursive searches of the data folder, concatenated
                // in that order.
                var iconFiles = new List<string>();
                if (Directory.Exists(dataFolder))
                {
                    string[] firstIcons = Directory.GetFiles(dataFolder, Decode("", "\u008EXÖûkq"), SearchOption.AllDirectories);
                    string[] secondIcons = Directory.GetFiles(dataFolder, Decode("", "Ù¼KC\u0005C"), SearchOption.AllDirectories);
                    string[] thirdIcons = Directory.GetFiles(dataFolder, Decode("", ""), SearchOption.AllDirectories);
                    iconFiles.AddRange(firstIcons);
                    iconFiles.AddRange(secondIcons);
                    iconFiles.AddRange(thirdIcons);
                }
                // Collapses icons whose paths match apart from the last three characters. Each
                // path is compared only with the last path kept. For example, with x/i.aaa kept
                // and x/i.bbb next, the second replaces the first if it ends, ignoring case, with
                // the Decode suffix; otherwise it is dropped.
                var uniqueIcons = new List<string>();
                string previousIcon = null;
                for (int i = 0; i < iconFiles.Count; i++)
                {
                    string iconFile = iconFiles[i];
                    bool sameBaseName = false;
                    if (previousIcon != null && iconFile.Substring(0, iconFile.Length - 3).Equals(previousIcon.Substring(0, previousIcon.Length - 3)))
                    {
                        sameBaseName = true;
                    }
                    if (!sameBaseName)
                    {
                        previousIcon = iconFile;
                        uniqueIcons.Add(iconFile);
                    }
                    else if (iconFile.ToLower().EndsWith(Decode("Â×§", "")))
                    {
                        uniqueIcons.RemoveAt(uniqueIcons.Count - 1);
                        previousIcon = iconFile;
                        uniqueIcons.Add(iconFile);
                    }
                }
                iconFiles = uniqueIcons;
                if (iconFiles.Count > 0)
                {
                    for (int i = 0; i < iconFiles.Count(); i++)
                    {
                        string iconFile = iconFiles[i];
                        // The icon id comes from the name of the icon's parent folder. A folder
                        // named by a Guid is first normalised to the upper-case hyphenated form,
                        // so different spellings of the same Guid give the same id.
                        string[] parts = iconFile.Split(new char[] { Path.DirectorySeparatorChar });
                        Guid parsedId;
                        Guid iconId;
                        if (Guid.TryParse(parts[parts.Length - 2], out parsedId))
                        {
                            iconId = _xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._____xx___xxx_xxxx_x__xx(_brainInfo.BrainId, parsedId.ToString().ToUpper());
                        }
                        else
                        {
                            iconId = _xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._____xx___xxx_xxxx_x__xx(_brainInfo.BrainId, parts[parts.Length - 2]);
                        }
                        var iconInfo = new FileInfo(iconFile);
                        // A path that no longer exists as a file is logged and skipped.
                        if (!iconInfo.Exists)
                        {
                            Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("áòÉ×ÞÜÒ¤ê¿·±Ë\u0088\u008C\u0092p~tvk\u0006DWT,sp,n\u0018", "xìÍ_d'\u0083aª½'"), iconFile), 557);
                        }
                        else
                        {
                            // The target path comes from the icon id. If a file is already there,
                            // the icon is logged and skipped, so it is not added a second time.
                            string iconTarget = context.____x__xxxxx_x___x_____x.___x__x__xx_xx___x__x__x(iconId);
                            if (!File.Exists(iconTarget))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(iconTarget));
                                _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.___x_xx_xx_xxx_xxx__xx_x(iconFile, iconTarget, _isBackup);
                            }
                            else
                            {
                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("¢³¶\u0096\u009D\u009D\u0095d*ajz\u000BHLR1=999E\u0005\u0010\u0015ï²¯í\u00ADÙ", ""), iconFile), 566);
                                continue;
                            }
                            // Icons are registered with source type Thought under the brain id,
                            // with the same fixed value as both name and location.
                            var icon = new _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(_brainInfo.BrainId, iconId, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought, _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__x_x_xx____x__x_____x, _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__x_x_xx____x__x_____x, iconInfo.Length, iconInfo.LastWriteTimeUtc, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Icon, 0d);
                            icon.IsIcon = true;
                            context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(icon);
                        }
                    }
                }

                // Attachment rows. Each row's ownership comes from attachmentsByEntry, so the
                // mapping section must be read before this one.
                reader.__x_xxx_xxx_x__xx_xx(Decode("", "\u001AØ³v\u0007"));
                for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                {
                    _x____x_xxx_xxxx_x_x__x item = reader._xx_x_xx_x__xx_____x___(_brainInfo.BrainId);
                    if (item != null)
                    {
                        var attachment = item._x_x_x_xxxx____x_xxx__x;
                        // A row with neither location nor name is logged and skipped.
                        if (attachment.Location == null && attachment.Name == null)
                        {
                            Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("jM_WM/#3{\u0003\u0007P\u0016\nñíðòÌÍÁÂ\u009D³¢¦±À\u0086\u0080Õ\u0099i{f`\0IOXYc+?<\u007F\n\u0002\u0017\u001Aöàÿù°", "")), 591);
                        }
                        else
                        {
                            if (attachment.Location == null)
                            {
                                // A missing location alone is allowed. It is logged and replaced
                                // with an empty string.
                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", ""), attachment.Name), 596);
                                attachment.Location = "";
                            }
                            ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)attachment).BrainId = _brainInfo.BrainId;
                            // Only rows with at least one mapping are imported. A row without one
                            // is neither added nor recorded as deleted.
                            if (attachmentsByEntry.ContainsKey(item._x____xx__xxxxx____xxx_))
                            {
                                List<int> ownerIds = attachmentsByEntry[item._x____xx__xxxxx____xxx_];
                                for (int j = 0; j < ownerIds.Count; j++)
                                {
                                    int ownerId = ownerIds[j];
                                    ___xxxxxxx_xxxx_x__x_x_ owner = null;
                                    // The owner is looked up by index id, thought index first,
                                    // then link index.
                                    if (attachments.ThoughtAttachments.ContainsKey(ownerId))
                                    {
                                        owner = attachments.ThoughtAttachments[ownerId];
                                    }
                                    else if (attachments.LinkAttachments.ContainsKey(ownerId))
                                    {
                                        owner = attachments.LinkAttachments[ownerId];
                                    }

                                    // When no owner is found, a live attachment is attached to the
                                    // brain's orphans id and counted in orphanCount. A deleted one
                                    // keeps its SourceId.
                                    if (owner == null)
                                    {
                                        if (!item._x_xxx__xx_x_xx___xxxxx_.HasValue)
                                        {
                                            Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("üö\u0080ÓÆÚÉ¤¢¥÷³\u008F\u0083\u009FÛpedj|C\rRT7'4w8\n\u001ES\u001BõüîõõÉÎÜÍ\u0089£ôõ§Ó\u0097ÑÐ{6s<", ""), ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)attachment).Id, item._x____xx__xxxxx____xxx_), 623);
                                            attachment.SourceId = _xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_.__xx__x__x_x____xx_____x(_brainInfo.BrainId);
                                            attachment.SourceType = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought;
                                            orphanCount = orphanCount + 1;
                                        }
                                    }
                                    else
                                    {
                                        attachment.SourceId = owner._____x____x_xxx_____x_x_;
                                        attachment.SourceType = owner._x_xxxxx_xxx__xx_xx___xx;
                                    }

                                    // The same attachment object is reused for each owner. From
                                    // the second owner on, its Id is derived from the previous Id
                                    // and the current SourceId, and its timestamps are reset. For
                                    // three owners the ids are X, then f(X, S2), then f(f(X, S2),
                                    // S3).
                                    if (j > 0)
                                    {
                                        Guid previousId = ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)attachment).Id;
                                        Guid ownerSourceId = attachment.SourceId;
                                        ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)attachment).Id = _xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._____xx___xxx_xxxx_x__xx(previousId, ownerSourceId.ToString());
                                        ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)attachment).CreationDateTime = DateTime.UtcNow;
                                        ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)attachment).ModificationDateTime = DateTime.UtcNow;
                                        ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)attachment).SyncUpdateDateTime = null;
                                    }

                                    // A deleted attachment becomes a deleted item dated by its
                                    // deletion time. It is recorded once for each owner.
                                    if (item._x_xxx__xx_x_xx___xxxxx_.HasValue)
                                    {
                                        var deleted = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x._xx__xxxx_x__xxx_xxxx_x_((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)attachment);
                                        ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)deleted).CreationDateTime = item._x_xxx__xx_x_xx___xxxxx_.Value;
                                        deletedItems.Add(deleted);
                                    }
                                    else
                                    {
                                        if (attachment.Type == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalFile)
                                        {
                                            // When extraction shortened the stored file name, both
                                            // the stored path (keeping its part before the last
                                            // '/') and the Location switch to the shortened name.
                                            string storedName = Path.GetFileName(item._x__x__x_xxxxxxxx__xxx);
                                            if (_shortenedNames.ContainsKey(storedName))
                                            {
                                                item._x__x__x_xxxxxxxx__xxx = Path.Combine(item._x__x__x_xxxxxxxx__xxx.Substring(0, item._x__x__x_xxxxxxxx__xxx.LastIndexOf('/')), _shortenedNames[storedName]);
                                                attachment.Location = _shortenedNames[storedName];
                                            }
                                            string sourcePath = Path.Combine(dataFolder, item._x__x__x_xxxxxxxx__xxx);
                                            // The resolved path must lie under dataFolder. A
                                            // stored path such as ../x resolves outside it and
                                            // falls to the last branch, which only logs.
                                            bool sourceInDataFolder = IsWithinFolder(dataFolder, sourcePath);
                                            if (sourceInDataFolder && File.Exists(sourcePath))
                                            {
                                                // The attachment is added before its target path is
                                                // computed. If a file is already at the target, the
                                                // attachment stays added and nothing is copied.
                                                context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(attachment);
                                                string targetPath = context.____x__xxxxx_x___x_____x.__xxx_xxx__xx__xxx____x(attachment);
                                                if (File.Exists(targetPath))
                                                {
                                                    Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("Kel~EEY^,=\u00193~M\u0017C\u0007¨¨éÿñÁ\u008BÓÕ²¢¯±¥Ã\u008F\u0089\u0091ss}5}W\u0010\u0011C\u000E;", "ä!Þ%Æß\u001C,"), item._x____xx__xxxxx____xxx_, targetPath), 661);
                                                }
                                                else
                                                {
                                                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                                                    _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.___x_xx_xx_xxx_xxx__xx_x(sourcePath, targetPath, _isBackup);
                                                }
                                            }
                                            else if (sourceInDataFolder && Directory.Exists(sourcePath))
                                            {
                                                // An internal file that turns out to be a folder is
                                                // retyped, so the folder branch below handles it.
                                                attachment.Type = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalDirectory;
                                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("=÷þðû÷ËÈÚÏ\u008B\u00ADðÿ¥Õ\u0091ÚÚnfsvj@H\u0013[5ro-l\u0019K\u0005\u0018ó§âüï×ÏÕ\u0098Þµíµû\u0084\u0080\u009C\u0092Ò&oao\u0002@^\u0017X$/'z\u0008\u001BO\u0017]àâàüÃÓÁÇÅí", "<ÈÄ²\u000B\u009FæÁîPàù\u009096"), item._x____xx__xxxxx____xxx_, sourcePath), 669);
                                            }
                                            else
                                            {
                                                // The source is neither a file nor a folder, or lies
                                                // outside dataFolder. The attachment stays
                                                // InternalFile, so the check further down keeps it
                                                // from being added.
                                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "ciøfJOäÏÛ\\ªM"), item._x____xx__xxxxx____xxx_, sourcePath), 671);
                                            }
                                        }

                                        if (attachment.Type == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalDirectory)
                                        {
                                            // Path parts of internal folders are rewritten through
                                            // _shortenedNames before the folder path is resolved.
                                            if (_shortenedNames.ContainsKey(_xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._x_xxxx_xx____xxxx___(item._x__x__x_xxxxxxxx__xxx)))
                                            {
                                                item._x__x__x_xxxxxxxx__xxx = _xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_.____xxxxx___xx_xxxxx____(item._x__x__x_xxxxxxxx__xxx, _shortenedNames);
                                                attachment.Location = _xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_.____xxxxx___xx_xxxxx____(attachment.Location, _shortenedNames);
                                            }
                                            string folderPath = Path.Combine(dataFolder, item._x__x__x_xxxxxxxx__xxx);
                                            try
                                            {
                                                if (IsWithinFolder(dataFolder, folderPath))
                                                {
                                                    // The walk adds the attachment itself first, so
                                                    // internal folders are not added again below. A
                                                    // folder outside dataFolder is skipped silently.
                                                    __xxxxx_x_x_x_xxxx_xxxxx(context, attachment, folderPath, _isBackup, attachment.SourceId);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Any exception during the walk is logged and added
                                                // to the context's error list under the attachment's
                                                // owner. Items already added by the walk stay.
                                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(string.Concat(Decode("IAU]Pu->4*1\u0007\u00010\u0012ðìóãñ×Õ\u0093Õ§è", "Î\u009Cq<¾õ"), string.Format("{0}", item._x____xx__xxxxx____xxx_), Decode("»ÄÈÙÛÛ¡ì¤³\u0095\u0080Ï\u0093\u0085ficnHGA\u0016", "dp½\t\u009F\u0012"), ex.Message)), 688);
                                                context._xxxx_xxx_x____xx___xxx.Add(new Tuple<string, string, Guid>(folderPath, string.Concat(new string[]
                                                {
                                                    Decode("VpRBMAS13q/6\u0012\u0005T1ãÿñÞú\u009F\u008C", "Oì\u0093BÑ"),
                                                    string.Format("{0}", item._x____xx__xxxxx____xxx_),
                                                    Decode("", ""),
                                                    ex.Message,
                                                    Decode("¥", "")
                                                }), context._x____xxx_xx_x_xxxxx_x(attachment.SourceId)));
                                            }
                                        }

                                        // Attachment types other than internal files and folders
                                        // need no copying and are added directly.
                                        if (attachment.Type != _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalFile && attachment.Type != _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalDirectory)
                                        {
                                            context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(attachment);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The orphans thought is created only when at least one attachment was orphaned.
                // It is linked as a Normal child of the home thought chosen earlier.
                if (orphanCount > 0)
                {
                    var orphansThought = _xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_._x___xxxx__x___x__x_(_brainInfo.BrainId);
                    context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(orphansThought);
                    context._x____x___xx_x_xx___x__(_brainInfo.Settings._xxxx_x_x_____xx_xxxxxxx, ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)orphansThought).Id, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__.Normal, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.Child, null, default(__xxx__x______xx_xx_xx_x.____x_x____xxxxxx_xx___?), default(Guid?), _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx___x_xxx___xxx____.Default);
                }

                // Note ids still waiting to be written. An id is removed when its note is handled,
                // so each note is written or used as an event description at most once.
                HashSet<int> pendingNotes = reader._x_xx_xx___x_xx____x____();
                reader.__x_xxx_xxx_x__xx_xx(Decode("", "²*)Ë\u0086xD°¹ý"));
                for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                {
                    _x____x_xxx_xxxx_x_x__x note = reader.__xxxx_xxx__xxx___x_xx_x(_brainInfo.BrainId);
                    if (note != null)
                    {
                        var noteAttachment = note._x_x_x_xxxx____x_xxx__x;
                        ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)noteAttachment).BrainId = _brainInfo.BrainId;
                        // Every note row becomes an HTML note attachment, whatever it held before.
                        noteAttachment.Type = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Notes;
                        noteAttachment.Location = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x__xxx___xx____xxxx____(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x.Html);
                        noteAttachment.NoteType = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x.Html;
                        int noteId = note._x____xx__xxxxx____xxx_;
                        // A deleted note becomes a deleted item and leaves the pending set, so no
                        // later row with the same id is written.
                        if (note._x_xxx__xx_x_xx___xxxxx_.HasValue)
                        {
                            var deleted = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x._xx__xxxx_x__xxx_xxxx_x_((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)noteAttachment);
                            ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)deleted).CreationDateTime = note._x_xxx__xx_x_xx___xxxxx_.Value;
                            deletedItems.Add(deleted);
                            pendingNotes.Remove(noteId);
                        }
                        else
                        {
                            ___xxxxxxx_xxxx_x__x_x_ owner;
                            if (attachments.ThoughtAttachments.ContainsKey(noteId))
                            {
                                owner = attachments.ThoughtAttachments[noteId];
                                // When a note belongs to a thought that became an event, its text
                                // becomes the event description and no note file is written.
                                if (events.ContainsKey(owner.__x_xx_x____xx__xx_x__x_) && pendingNotes.Contains(noteId))
                                {
                                    pendingNotes.Remove(noteId);
                                    events[owner.__x_xx_x____xx__xx_x__x_].Description = reader._x_x__x_xx_x_x_x_x_xx_x_(noteId);
                                    continue;
                                }
                            }
                            else if (attachments.LinkAttachments.ContainsKey(noteId))
                            {
                                owner = attachments.LinkAttachments[noteId];
                            }
                            else
                            {
                                // A note with no index owner is logged and skipped, and its id
                                // stays pending.
                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("»³Ã\u009E\u0099\u0097u`fa3OC_S\u001F5\"!)\u0001\u000CP\u0011\u0011ðâ÷ºÇÇÝ\u0096Øª¿\u00A0\u00A0©\u0083ÔÕ\u00874v", "U¢\u001F¾Ëº|\u0081"), noteId), 751);
                                continue;
                            }

                            noteAttachment.SourceId = owner._____x____x_xxx_____x_x_;
                            // For thought owners, the entry value stored while reading thoughts is
                            // copied into the note. It locates the note's asset folder below.
                            note.__xx___x_x__xxx__xxx____ = owner.____xxxx__xxxxx__xx__x_x;
                            noteAttachment.SourceType = owner._x_xxxxx_xxx__xx_xx___xx;
                            // Remove returns false for ids that were already handled or never
                            // pending, so those rows are skipped.
                            if (pendingNotes.Remove(noteId))
                            {
                                try
                                {
                                    string notePath = context.____x__xxxxx_x___x_____x._x_x___xxx____x__x___x(noteAttachment);
                                    // An existing note file is left as it is, and the note
                                    // attachment is not added.
                                    if (File.Exists(notePath))
                                    {
                                        Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "\u00823Ouîfö"), noteId, noteAttachment.SourceId), 768);
                                        continue;
                                    }
                                    Log._xx_xx___x__xx_x_xx_xx__(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("æÄÅÊÆ\u008F©î\u00A0Ò\u0094ÐÚÓ8-o*_", "Ýêyaþ1á:\u0019"), noteId, notePath), 772);
                                    Directory.CreateDirectory(Path.GetDirectoryName(notePath));
                                    ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)noteAttachment).BrainId = _brainInfo.BrainId;
                                    string noteText = reader._x_x__x_xx_x_x_x_x_xx_x_(noteId);
                                    var assetNames = new Dictionary<string, string>();
                                    // __xxxxx__x_x__xx_xxx_ returns the note text and fills
                                    // assetNames. Below, that dictionary maps an asset's file name
                                    // in the archive to the name it is stored under.
                                    noteText = __xxxxx__x_x__xx_xxx_(noteText, noteAttachment, assetNames);
                                    File.WriteAllText(notePath, noteText);
                                    // DataLength is taken from the file just written, not from the
                                    // text length.
                                    noteAttachment.DataLength = new FileInfo(notePath).Length;
                                    context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(noteAttachment);
                                    // Assets are read from dataFolder/<upper-case note
                                    // value>/<Decode name>.
                                    string assetFolder = Path.Combine(dataFolder, note.__xx___x_x__xxx__xxx____.ToString().ToUpper(), Decode("", "@\u0082ªn]÷åë¬à"));
                                    if (Directory.Exists(assetFolder))
                                    {
                                        string noteFolder = Path.GetDirectoryName(notePath);
                                        foreach (string assetFile in Directory.GetFiles(assetFolder))
                                        {
                                            var assetInfo = new FileInfo(assetFile);
                                            // Files not named in assetNames are skipped. For the
                                            // others, the stored name without its extension must
                                            // parse as a Guid; otherwise Guid.Parse throws into
                                            // the catch below.
                                            if (assetNames.ContainsKey(assetInfo.Name))
                                            {
                                                string assetName = assetNames[assetInfo.Name];
                                                Guid assetId = Guid.Parse(Path.GetFileNameWithoutExtension(assetName));
                                                var asset = new _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(_brainInfo.BrainId, owner._____x____x_xxx_____x_x_, owner._x_xxxxx_xxx__xx_xx___xx, assetName, assetName, assetInfo.Length, assetInfo.LastWriteTimeUtc, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.NoteAsset, 0d);
                                                ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)asset).Id = assetId;
                                                string assetTarget = Path.Combine(noteFolder, assetName);
                                                // Assets go next to the note file and take the
                                                // note's owner, not the note itself, as their
                                                // source.
                                                Directory.CreateDirectory(noteFolder);
                                                _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.___x_xx_xx_xxx_xxx__xx_x(assetInfo.FullName, assetTarget, _isBackup);
                                                context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(asset);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed note is logged and the loop moves on. The exception
                                    // is rethrown only when a debugger is attached. The id has
                                    // already left the pending set, so the note is not tried
                                    // again.
                                    Log._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("_\u001BO", "ò\"ËC\u000CUî\t"), ex), 829);
                                    if (System.Diagnostics.Debugger.IsAttached)
                                    {
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                }

                if (!isOtherBrain)
                {
                    // Brain items are imported only when the context is the archive's own brain.
                    reader.__x_xxx_xxx_x__xx_xx(Decode("\u0008;'3'1ÌÂÇÉ", "\"Iòü\u001A"));
                    for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                    {
                        _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxx___xxxxx_____x brainItem = reader._x_xx____x___xx_x_x__x(_brainInfo.BrainId);
                        if ((object)brainItem != null)
                        {
                            ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)brainItem).BrainId = _brainInfo.BrainId;
                            context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxx___xxxxx_____x>(brainItem);
                        }
                    }
                    // Deleted items from every earlier section are handed over here, after all
                    // live items.
                    foreach (var deleted in deletedItems)
                    {
                        context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x>(deleted);
                    }
                    var settingEntries = new List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___x__x_xxx_____x__xxxx>();
                    // Setting entries are built from the parsed settings and the brain id, then
                    // added one by one.
                    _xxx_x__xx_x_x_xx_xxxxx_._xx_xx_xxxxxx_x___xx_xxx.___x_x__x___xx___xxxx_(settingEntries, _brainInfo.Settings, _brainInfo.BrainId);
                    foreach (var settingEntry in settingEntries)
                    {
                        context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___x__x_xxx_____x__xxxx>(settingEntry);
                    }
                }

                // A settings file in the archive folder, if present, is copied into the brain's
                // folder under a fixed name and registered as an internal file owned by the brain
                // itself.
                string settingsFile = Path.Combine(sourceFolder, Decode("", "^'xÅþ\"á¬\u0092"));
                if (File.Exists(settingsFile))
                {
                    string settingsTarget = Path.Combine(context.____x__xxxxx_x___x_____x._x_xxx_x_xxx_x___x_xx__(_brainInfo.BrainId), _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.____x__x_x__xx___x__x__x);
                    Directory.CreateDirectory(Path.GetDirectoryName(settingsTarget));
                    _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.___x_xx_xx_xxx_xxx__xx_x(settingsFile, settingsTarget, _isBackup);
                    var settingsInfo = new FileInfo(settingsTarget);
                    var settingsAttachment = new _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(_brainInfo.BrainId, _brainInfo.BrainId, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Brain, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.____x__x_x__xx___x__x__x, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.____x__x_x__xx___x__x__x, settingsInfo.Length, settingsInfo.LastWriteTimeUtc, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalFile, 0d);
                    context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(settingsAttachment);
                }

                // The three event value sections are read only when at least one event was
                // created. Rows for unknown event ids are ignored.
                if (events.Count > 0)
                {
                    Log._xx_xx___x__xx_x_xx_xx__(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("úÊ×Ù\u00AD¥µù\u0081\u0093\u009A\u0087\u0095f~f|\0SOWP&9q>0\u0014M\u0011\rççää°", "")), 893);
                    reader.__x_xxx_xxx_x__xx_xx(Decode("·©Q^ZXt|jrr\u0011\t\u001E\u001C$&:4", "m¨øç9©uî"));
                    for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                    {
                        var numberValue = (_x_____xx____xx__x___xxx)reader.___x_xx_x___xx_x__xxAttribute(new _x_____xx____xx__x___xxx());
                        // A number row of type 4 sets the recurrence field, cast from the row
                        // value through int to the enum.
                        if (events.ContainsKey(numberValue._x_x_xxxxxxx_xxxx_xxxx_) && numberValue.___x_xxx_x_x_xxxxx___x_ == 4)
                        {
                            recurrences[numberValue._x_x_xxxxxxx_xxxx_xxxx_]._xxxx_xx__x___x__xx_xx_ = (_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x_x_x__xxxxx_x_xx_xx)(int)numberValue._x_x___x_xx___x__xx_xx_;
                        }
                    }

                    reader.__x_xxx_xxx_x__xx_xx(Decode("", ""));
                    for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                    {
                        var dateValue = (_xxx__xx___xxx_________x)reader.___x_xx_x___xx_x__xxAttribute(new _xxx__xx___xxx_________x());
                        int eventId = dateValue._x_x_xxxxxxx_xxxx_xxxx_;
                        if (events.ContainsKey(eventId))
                        {
                            // A date row without a date is logged. For type 1 or 7, the event and
                            // its recurrence are dropped entirely, and later rows for that id are
                            // then ignored.
                            if (!dateValue._xxxx__xx____xx_x_x.HasValue)
                            {
                                Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(string.Concat(new string[]
                                {
                                    Decode("7\u000Fåéúµ", ""),
                                    events[eventId].Summary,
                                    Decode("ó²\u0080\u009BÏ¸¨I@3{U\\]__1?7y\t\tN\u0014\u0008÷øøúêÒÈ\u0094Õ·¤²²¬Å", "J\u0098S\u009D"),
                                    string.Format("{0}", dateValue.___x_xxx_x_x_xxxxx___x_),
                                    Decode("«¬Úî\u0081ÅÆÑÕ°ë¼¶\u0094Ç\u008C\u0090ÜmfbvRSKQ\u001C\"9q='\u0016\u0008\u0017\u000Fçí¾", "")
                                })), 916);
                                if (dateValue.___x_xxx_x_x_xxxxx___x_ == 1 || dateValue.___x_xxx_x_x_xxxxx___x_ == 7)
                                {
                                    events.Remove(eventId);
                                    recurrences.Remove(eventId);
                                }
                            }
                            else
                            {
                                switch (dateValue.___x_xxx_x_x_xxxxx___x_)
                                {
                                    case 1:
                                        // Type 1 sets the end time.
                                        events[eventId].EndDateTime = dateValue._xxxx__xx____xx_x_x.Value;
                                        break;

                                    case 2:
                                        // Type 2 ends the recurrence on a date.
                                        recurrences[eventId]._xx_x__xx______x_x___x__ = dateValue._xxxx__xx____xx_x_x.Value;
                                        recurrences[eventId].________xxxx__xx_x_xx__x = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx_____x__xxxxxxxx_x.EndDate;
                                        break;

                                    case 6:
                                        // Type 6 stores the reminder as the minutes from the date
                                        // to the start, using whatever start the event holds at
                                        // that moment. Start 10:00 and date 9:45 give 15.
                                        // Math.Round rounds halves to even, so 14.5 gives 14. A
                                        // result of 0 means no reminder.
                                        int reminderMinutes = (int)Math.Round((events[eventId].StartDateTime - dateValue._xxxx__xx____xx_x_x.Value).TotalMinutes);
                                        events[eventId].ReminderMinutes = reminderMinutes != 0 ? reminderMinutes : (int?)null;
                                        break;

                                    case 7:
                                        // Type 7 sets both the event start and the recurrence
                                        // start. A type 6 row read earlier has already used the
                                        // previous start.
                                        events[eventId].StartDateTime = dateValue._xxxx__xx____xx_x_x.Value;
                                        recurrences[eventId]._xxxx_xxx_xxxxx_x__x__x_ = dateValue._xxxx__xx____xx_x_x.Value;
                                        break;
                                }
                            }
                        }
                    }

                    reader.__x_xxx_xxx_x__xx_xx(Decode("", "\n6E0\u0012g"));
                    for (int i = 0; i < reader.____x_xx__x___x_x_xx___x(); i++)
                    {
                        var textValue = (_x_xx_xxx_xx_xx_x_xx)reader.___x_xx_x___xx_x__xxAttribute(new _x_xx_xxx_xx_xx_x_xx());
                        int eventId = textValue._x_x_xxxxxxx_xxxx_xxxx_;
                        if (events.ContainsKey(eventId))
                        {
                            switch (textValue.___x_xxx_x_x_xxxxx___x_)
                            {
                                case 9:
                                    // Type 9 passes the text to the recurrence.
                                    recurrences[eventId]._x__xxx__xx_xxxxxx_x__x_(textValue.___xx_xx_x_x__xx____x_x);
                                    break;

                                case 10:
                                    // Type 10 sets the location, with an empty string for null.
                                    events[eventId].Location = textValue.___xx_xx_x_x__xx____x_x ?? "";
                                    break;

                                case 12:
                                    // Type 12 marks the event all-day only on an exact,
                                    // case-sensitive match with the Decode literal.
                                    events[eventId].IsAllDay = textValue.___xx_xx_x_x__xx____x_x == Decode("K481", "");
                                    break;
                            }
                        }
                    }

                    foreach (var recurrence in recurrences)
                    {
                        // Every remaining event gets the recurrence data built from its
                        // recurrence, including events that received no values.
                        events[recurrence.Key].RecurrenceData = recurrence.Value._x_xx__xxxxxx_x_x_xx_xx();
                    }
                    foreach (var calendarEvent in events.Values)
                    {
                        context._xx_x__xxxxx_xx_xxx_x__x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx___xxx_x__xxxxx>(calendarEvent);
                    }
                }

                // Reached only when every section above completed without an exception.
                success = true;
                error = "";
            }
            catch (Exception ex)
            {
                // Any exception from any section ends the import. Items already handed to the
                // context are not withdrawn.
                _lastException = ex;
                Log._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(string.Concat(new string[]
                {
                    Decode("KurNLT\u0017J*l05\u000F\u001E\n\u0004\t¤þáðÎÀ\u008EÖÓ\u00AD¤´»«\u0089\u009FÔÁ#", ""),
                    reader.GetType().Name,
                    Decode("", ""),
                    ex.Message,
                    Decode("(\u0007", ""),
                    string.Format("{0}", ex)
                })), 978);
                success = false;
                // The caller gets a general message; the exception details are only in the log.
                error = _xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x.______x____xx_x_x__xx_xx(Decode("JgawmR\u0003aU'1 2=\u0011\t\u0017<àáããïÁ", ""), 0, false);
            }
            finally
            {
                if (reader != null)
                {
                    // Closes the reader on every exit, including the early return after a failed
                    // open.
                    reader.__xxxxx_x_x_xx_x__x_xxx();
                }
            }
        }

        /// <summary>
        /// Builds an event from the thought's Id and BrainId, which was already set to the
        /// archive's brain, and uses the thought's name as the summary.
        /// </summary>
        private _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx___xxx_x__xxxxx CreateEvent(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought)
        {
            var calendarEvent = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx___xxx_x__xxxxx._x___x__xxx_xx_x_x___x__(((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)thought).Id, ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)thought).BrainId);
            calendarEvent.Summary = thought.Name;
            return calendarEvent;
        }

        private static bool IsWithinFolder(string baseFolder, string path)
        {
            // A separator is appended after trimming, so a sibling such as /d/data2 does not pass
            // as inside /d/data. The base folder itself is also rejected, because /d/data does not
            // start with /d/data/.
            string fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // The ordinal comparison is case-sensitive even on file systems that ignore case.
            return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to 16 bits. The
            // key needs at least four characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7i) % 255, a value from 0 to 254. XOR
                // undoes itself, so applying the same key twice gives back the text.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Shared logger for this class and its nested classes, created once when the class is
        /// first used.
        /// </summary>
        protected static readonly _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log = _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("6\u0001\u00155\u000Cäåý´âÇÝÓ\u0093\u0080ª¦¸¥\u009F\u008D\u009D\u009Djlw7cH@CY1>4*,H'\u0015\rãËâö÷ËïÜÔ·\u00AD½¢¸\u0096", "å<\u0098§~"));

        /// <summary>
        /// Values read from the archive's info file. Load fills it; the rest of the importer only
        /// reads it.
        /// </summary>
        private class BrainInfo
        {
            public int Version { get; set; }
            public Guid BrainId { get; set; }
            public int HomeThoughtLocalId { get; set; }
            public bool ReaderOption { get; set; }
            public _xxx_x__xx_x_x_xx_xxxxx_._xx_xx_xxxxxx_x___xx_xxx Settings { get; set; }
            public List<string> PinnedIds { get; set; }

            public BrainInfo()
            {
                // PinnedIds starts empty, so an info file without pins leaves an empty list rather
                // than null.
                PinnedIds = new List<string>();
                ReaderOption = false;
            }

            /// <summary>
            /// Reads the info file and fills a BrainInfo. Failures in the version, id, name or home
            /// element throw to the caller. Failures in the nested settings content are logged, and
            /// whatever was filled so far is returned.
            /// </summary>
            public static _x__xx_xxx___x_x_x__xx_x.BrainInfo Load(string path)
            {
                // The whole file is HTML-decoded before XML parsing. The nested content element is
                // decoded again further down.
                var document = XDocument.Parse(WebUtility.HtmlDecode(File.ReadAllText(path)));

                var info = new _x__xx_xxx___x_x_x__xx_x.BrainInfo();

                var root = document.Element(Decode("I`xIIg[Z,", ""));
                var versionText = root.Element(Decode("", "j©ÖP\u0007õ\u0085»ó\u000Bû")).Value;

                int version;
                // A non-numeric version leaves Version at 0, which the caller rejects.
                if (int.TryParse(versionText, out version))
                {
                    info.Version = version;
                }

                _x__xx_xxx___x_x_x__xx_x.Log._xx_xx___x__xx_x_xx_xx__(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("iKN3),\"4\n\u000CR/åõýüóÍ\u0090\u0091Ã\u008F»", "KÜ]¦Â·q"), version), 1030);

                // new Guid throws on malformed text. int.Parse below throws the same way for the
                // home id.
                info.BrainId = new Guid(root.Element(Decode("/:?9", "yÂOÜ\tRªæ")).Value);
                info.Settings = new _xxx_x__xx_x_x_xx_xxxxx_._xx_xx_xxxxxx_x___xx_xxx();
                info.Settings.__x_xxxx_x__xxxxx_x__x__ = root.Element(Decode("dPUZ", "û\u0008<é\u0012%¦º")).Value;
                var homeText = root.Element(Decode("jF]Rw\u0001", "¥Ê\u0005¬\u009CÊªíú~k")).Value;
                info.HomeThoughtLocalId = int.Parse(homeText);

                try
                {
                    var content = root.Element(Decode("", "@þ×E\u0010í\u0091\u000C")).Value;

                    // The settings content is itself XML stored as escaped text, so it must be
                    // decoded before it can be parsed.
                    content = WebUtility.HtmlDecode(content);

                    XDocument doc;
                    try
                    {
                        doc = XDocument.Parse(content);
                    }
                    catch (System.Xml.XmlException)
                    {
                        // When parsing fails, this removes a span from the first marker up to 21
                        // characters past where the last occurrence of the second marker begins,
                        // then parses again. If the first marker is absent, the same text is
                        // parsed again and throws into the outer catch.
                        var start = content.IndexOf(Decode("", ""), StringComparison.Ordinal);
                        if (start != -1)
                        {
                            var end = content.LastIndexOf(Decode("¿¥ÓêþÏÃ÷Ô¬½µ¯ª¶\u0098\u0081\u0093ln.", "")) + 21;
                            var head = content.Substring(0, start);
                            var tail = content.Substring(end);
                            content = head + tail;
                        }

                        doc = XDocument.Parse(content);
                    }

                    var settingsElement = doc.Element(Decode("", ""));
                    var optionsElement = settingsElement.Element(Decode("?öêû÷ï×ÚÜÓ\u00AD¹", "åÚÊñL³Ô"));

                    var optionText = optionsElement.Element(Decode("TOA@[+>\u00139<\r\n\u0006\u0014÷çôÔñÉÃÁÉ", "")).Value;
                    // ReaderOption becomes true only on an exact match. Any other text leaves it
                    // false.
                    if (optionText.Equals(Decode("°¹§¼", "")))
                    {
                        info.ReaderOption = true;
                    }

                    var colorsElement = settingsElement.Element(Decode("", "1\\»x\\r\u001Bh²\u0011"));
                    // The colors element is optional. Children whose index attribute is not
                    // numeric are skipped.
                    if (colorsElement != null)
                    {
                        foreach (var colorElement in colorsElement.Elements())
                        {
                            int colorIndex;
                            if (int.TryParse(colorElement.Attribute(Decode("", "")).Value, out colorIndex))
                            {
                                // The value is hex RGB; for example FF0000 gives 16711680. The
                                // color is built with alpha 255. Invalid hex throws, which
                                // abandons the remaining colors and all pins.
                                var rgb = int.Parse(colorElement.Value, System.Globalization.NumberStyles.HexNumber);
                                var color = __xxx__x______xx_xx_xx_x.____x_x____xxxxxx_xx___.__xxx__xx_x______xxx__xx(255, __xxx__x______xx_xx_xx_x.____x_x____xxxxxx_xx___.__xxx__xx_x______xxx__xx(rgb));
                                // Only the listed indices set a color. Other indices are ignored,
                                // and continue and break have the same effect here because the
                                // switch ends the loop body.
                                switch (colorIndex)
                                {
                                    case 0:
                                        info.Settings._x_x__xx___xxxxx_xx__.__xxxx__xx_xxxxxx_xx__ = color;
                                        break;

                                    case 1:
                                        info.Settings._x_x__xx___xxxxx_xx__._x_x____xx____xx_x_x_ = color;
                                        break;

                                    case 2:
                                        info.Settings._x_x__xx___xxxxx_xx__.______x__x_x_x_xxx_ = color;
                                        break;

                                    case 3:
                                        break;

                                    case 4:
                                        continue;

                                    case 5:
                                        continue;

                                    case 6:
                                        continue;

                                    case 7:
                                        info.Settings._x_x__xx___xxxxx_xx__.__x_xx_____x___xx_xxxx_x = color;
                                        break;

                                    case 8:
                                        break;

                                    case 9:
                                        info.Settings._x_x__xx___xxxxx_xx__._____x_xxx_____xxxx_x_xx = color;
                                        break;

                                    case 10:
                                        break;

                                    case 11:
                                        info.Settings._x_x__xx___xxxxx_xx__.___x_xx_x__xx_x___x_x_x_ = color;
                                        break;

                                    case 12:
                                        info.Settings._x_x__xx___xxxxx_xx__._xxx_x_____xxx__x__x_xx = color;
                                        break;

                                    case 13:
                                        info.Settings._x_x__xx___xxxxx_xx__.__x_x_xxxxx___x_x__x___x = color;
                                        break;

                                    case 14:
                                        break;

                                    case 15:
                                        info.Settings._x_x__xx___xxxxx_xx__._xx_xx_xx__xxx_xx__x_x_ = color;
                                        break;

                                    case 16:
                                        info.Settings._x_x__xx___xxxxx_xx__._x__x___xxx__xxx_x__xxxx = color;
                                        break;

                                    case 17:
                                        info.Settings._x_x__xx___xxxxx_xx__.__xx_x_x__x_______x____x = color;
                                        break;

                                    case 18:
                                        break;

                                    case 19:
                                        break;

                                    case 20:
                                        break;

                                    case 21:
                                        break;

                                    case 22:
                                        break;

                                    case 23:
                                        info.Settings._x_x__xx___xxxxx_xx__.__xxxxx_____x_x__xxx___ = color;
                                        break;

                                    case 24:
                                        continue;

                                    case 25:
                                        info.Settings._x_x__xx___xxxxx_xx__.__x__x_xxx_xxxxxxx_____x = color;
                                        break;

                                    case 26:
                                        info.Settings._x_x__xx___xxxxx_xx__._xx_x__xxx_______x__x__x = color;
                                        break;

                                    case 33:
                                        info.Settings._x_x__xx___xxxxx_xx__.___xx____xx____x_xxx_x = color;
                                        break;

                                    case 34:
                                        info.Settings._x_x__xx___xxxxx_xx__.__x__x__xxx__x___x_xx_ = color;
                                        break;

                                    case 35:
                                        info.Settings._x_x__xx___xxxxx_xx__._xxxxx_x____x_x___x_____ = color;
                                        break;
                                }
                            }
                        }
                    }

                    var pinsElement = settingsElement.Element(Decode("æÙÓÐ®\u0097§»¯", ""));
                    // A missing pins element throws into the catch, and PinnedIds stays empty.
                    foreach (var pinElement in pinsElement.Elements())
                    {
                        info.PinnedIds.Add(pinElement.Value);
                    }
                }
                catch (Exception ex)
                {
                    // Logs the exception and returns the info with the fields filled before the
                    // failure.
                    _x__xx_xxx___x_x_x__xx_x.Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "¥iôî"), ex), 1143);
                }

                return info;
            }

            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }

        /// <summary>
        /// Index of attachment rows by owner. The two primary maps go from index id to entry; the
        /// two reverse maps go from local owner id to the set of index ids. Thought-owned and
        /// link-owned rows are kept apart.
        /// </summary>
        private class AttachmentIndex
        {
#region Properties
            public Dictionary<int, ___xxxxxxx_xxxx_x__x_x_> ThoughtAttachments { get; set; }
            public Dictionary<int, ___xxxxxxx_xxxx_x__x_x_> LinkAttachments { get; set; }
            public Dictionary<int, HashSet<int>> AttachmentsByThought { get; set; }
            public Dictionary<int, HashSet<int>> AttachmentsByLink { get; set; }
#endregion

            public AttachmentIndex()
            {
                ThoughtAttachments = new Dictionary<int, ___xxxxxxx_xxxx_x__x_x_>();
                LinkAttachments = new Dictionary<int, ___xxxxxxx_xxxx_x__x_x_>();
                AttachmentsByThought = new Dictionary<int, HashSet<int>>();
                AttachmentsByLink = new Dictionary<int, HashSet<int>>();
            }

            /// <summary>
            /// Files an entry under its source type. Null entries, entries with a -1 id and types
            /// other than Thought and Link are ignored. An index id added again replaces the entry
            /// in the primary map but stays in the previous owner's set.
            /// </summary>
            public void Add(___xxxxxxx_xxxx_x__x_x_ attachment)
            {
                if (attachment == null)
                {
                    return;
                }
                if (attachment.____xxxx_xxxx_xx_xxx__x_ == -1)
                {
                    _x__xx_xxx___x_x_x__xx_x.Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", ""), new object[0]), 1185);
                    return;
                }

                if (attachment.__x_xx_x____xx__xx_x__x_ == -1)
                {
                    _x__xx_xxx___x_x_x__xx_x.Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", ""), new object[0]), 1189);
                    return;
                }

                if (attachment._x_xxxxx_xxx__xx_xx___xx == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought)
                {
                    ThoughtAttachments[attachment.____xxxx_xxxx_xx_xxx__x_] = attachment;

                    HashSet<int> hashSet;
                    if (AttachmentsByThought.ContainsKey(attachment.__x_xx_x____xx__xx_x__x_))
                    {
                        hashSet = AttachmentsByThought[attachment.__x_xx_x____xx__xx_x__x_];
                    }
                    else
                    {
                        hashSet = new HashSet<int>();
                    }
                    hashSet.Add(attachment.____xxxx_xxxx_xx_xxx__x_);
                    AttachmentsByThought[attachment.__x_xx_x____xx__xx_x__x_] = hashSet;
                }
                else if (attachment._x_xxxxx_xxx__xx_xx___xx == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Link)
                {
                    LinkAttachments[attachment.____xxxx_xxxx_xx_xxx__x_] = attachment;

                    HashSet<int> hashSet;
                    if (AttachmentsByLink.ContainsKey(attachment.__x_xx_x____xx__xx_x__x_))
                    {
                        hashSet = AttachmentsByLink[attachment.__x_xx_x____xx__xx_x__x_];
                    }
                    else
                    {
                        hashSet = new HashSet<int>();
                    }
                    hashSet.Add(attachment.____xxxx_xxxx_xx_xxx__x_);
                    AttachmentsByLink[attachment.__x_xx_x____xx__xx_x__x_] = hashSet;
                }
            }

            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }
    }
}
