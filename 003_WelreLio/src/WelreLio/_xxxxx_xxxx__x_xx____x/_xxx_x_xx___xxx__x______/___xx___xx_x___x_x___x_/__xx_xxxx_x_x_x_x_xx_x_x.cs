/*
 * Imports a packed archive into a target store and decides who may access it. The first overridden
 * method extracts the archive, reads its single brain info record and its access rules, and makes
 * sure the importing user ends up with a rule, or returns a failure result. The second overridden
 * method reads each record file from the extract directory in a fixed order. When the target brain
 * id differs from the archived one, it remaps ids through the import context. It also moves stored
 * attachment files, rewrites links inside notes files, and recovers missing files by the closest
 * matching path. Both methods share the static logger and the _grantAccessWhenMissing flag set in
 * the static constructor.
 */
using Keza;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using WelreLio;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______.___xx___xx_x___x_x___x_ {
    /// <summary>
    /// Derives from _xx_x_x__xx__x_xx_x____ and overrides its members. The string members are
    /// produced at call time by DecodeString rather than stored as literals.
    /// </summary>
    public class __xx_xxxx_x_x_x_x_xx_x_x : _xx_x_x__xx__x_xx_x____ {
        /// <summary>
        /// Shared by every instance; created once in the static constructor and used for all import
        /// messages below.
        /// </summary>
        protected static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger ___xxx_xxx__xxx__x___xx_;

        /// <summary>
        /// Chooses what happens when the archive's rules give the importing user no access. When
        /// true, an Owner rule for that user is added and a message is logged. When false, the
        /// import is refused. The static constructor sets it to false.
        /// </summary>
        private static readonly bool _grantAccessWhenMissing;

        /// <summary>
        /// Runs once, before the class is first used, so both static fields are set before either
        /// import method runs.
        /// </summary>
        static __xx_xxxx_x_x_x_x_xx_x_x() {
            ___xxx_xxx__xxx__x___xx_ = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.____xxxxx_x__x_x_xx__xx(DecodeString("", "\u0088µJ\u00175¯."));
            _grantAccessWhenMissing = false;
        }

        /// <summary>
        /// Sums key[0] through key[3] into a 16-bit seed. Each character i is then XORed with (seed
        /// + 7·i) % 255. For example, a seed of 300 gives masks 45, 52 and 59 for the first three
        /// characters. The mask is always below 255, so only the low eight bits of each character
        /// change. Because XOR undoes itself, running the result through again with the same key
        /// restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public override string __x_x__x_x_xxx_xxxx_x__x {
            get {
                return DecodeString("£\u009C\u0088ouz;]OXTY[?\u00049+\r\u001B\u0004\u0012\u001AÇÞÉ", "");
            }
        }

        public override string __x__x_x_xxxx_x_x_xxx_ {
            get {
                return DecodeString("", "_Þì\u0087&\u0085,¯");
            }
        }

        /// <summary>
        /// Constant false for every instance.
        /// </summary>
        public override bool _xx__x_____xx_______x_ {
            get {
                return false;
            }
        }

        /// <summary>
        /// Builds a new one-element array on each read, so callers may change it without affecting
        /// later reads.
        /// </summary>
        public override string[] __x__x__x_xx____xx_____ {
            get {
                return new string[] {
                    DecodeString("\u000B\u0002\r", "\u000E2w±Ì9}!qqJ\u00A0!*")
                };
            }
        }

        /// <summary>
        /// Extracts the archive into extractDirectory; the third argument is false. It then reads
        /// the brain info file, where Single throws unless there is exactly one record. The rules
        /// returned carry the archived BrainId. Every rule for the special accessor id is dropped,
        /// and the import fails when userId is left without a rule and _grantAccessWhenMissing is
        /// false.
        /// </summary>
        public override _xxx___x_xx_x__x__xxxxx_ ___x_xxxxx__xx__x__x_xx_(string archivePath, string extractDirectory, Guid userId) {
            ___x_x___xxxx__x_xxx__x._xx_xx______x_xx___xxxx_(archivePath, extractDirectory, false);
            __xxxxx___x_x_x_xxx_xxx brainInfo = _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<__xxxxx___x_x_x_xxx_xxx>(Path.Combine(extractDirectory, __xx_x__x_xx_x__xx__xx._xx____x___xx_xx_x__xxx)).Single();
            List<_x_xx_xx_____x______x_> accessRules = _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<_x_xx_xx_____x______x_>(Path.Combine(extractDirectory, __xx_x__x_xx_x__xx__xx.__x_xx_x_____xxxx_x____x)).ToList();
            // Keeps every rule except those whose AccessorId is the special constant accessor id,
            // so that id never reaches the returned rule list.
            List<_x_xx_xx_____x______x_> importedRules = accessRules.Where((_x_xx_xx_____x______x_ rule) => {
                return rule.AccessorId != _x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_.__x__xxx_x__x___x__xxx_x;
            }).ToList();
            // Both flags are computed from the unfiltered list. For example, [special] gives
            // onlyDefaultRule true and adds an Owner rule for userId. [special, X] adds nothing
            // here, because X is real access.
            bool noRules = accessRules.Count == 0;
            bool onlyDefaultRule = accessRules.Count == 1 && accessRules[0].AccessorId == _x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_.__x__xxx_x__x___x__xxx_x;
            // The non-short-circuit | evaluates both flags; since both are plain bools already
            // computed, the result matches ||.
            if (noRules | onlyDefaultRule) {
                importedRules.Add(new _x_xx_xx_____x______x_(brainInfo.BrainId, userId, _x_xxx_xxx__x_x_x_x_.Owner));
            }
            // SingleOrDefault returns null when no rule names userId and throws if more than one
            // does.
            if (importedRules.SingleOrDefault((_x_xx_xx_____x______x_ rule) => {
                return rule.AccessorId == userId;
            }) == null) {
                if (_grantAccessWhenMissing) {
                    importedRules.Add(new _x_xx_xx_____x______x_(brainInfo.BrainId, userId, _x_xxx_xxx__x_x_x_x_.Owner));
                    ___xxx_xxx__xxx__x___xx_._xx_x_x_xxxx_x_x__x__xxx(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("kR[Z5>t<\u0010\u0008\u001E\u0003\u001Bá¬çõ\u0081ýÜÓÏä", "") + $"{userId}" + DecodeString("", "È\u0082%`¸\u0092Iit")));
                } else {
                    // Logs before refusing, then returns a failure result built from a message, 0
                    // and false instead of the rule list.
                    ___xxx_xxx__xxx__x___xx_.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("º\u0097rfbc>CMZV$,uv)\u000C\u000ER\u001Aõõüðò×\u008AÄËÚ´í½¨Â\u0087\u009F\u0083ÞbhrrLLT\u0017W+l'2\u0004H\u000E\u0015\u001Eáøá¹ÅÉÚÇÕ¦¹ÿ", "y@uÄ\u000E{\u008Bû\u001Cç+¨ÐY")));
                    return _xxx___x_xx_x__x__xxxxx_.__xxx_x_xxxxxx_x__xx_xxx(_xxx_xx_x_x__xx__x_____x.__x_xxx___x_x_x_x____(DecodeString("çØÌ¬¸¥ö\u009A\u0094\u009F\u009B\u0089MeeYjRE[I+353\u000B\u0016\t\u0001", "MR|\u0092\u0088Ï¯.ØÈ-\u001C¨µv"), 0, false));
                }
            }
            // Success result carrying the archived BrainId, an empty string and the filtered
            // rules, including any Owner rule added above.
            return _xxx___x_xx_x__x__xxxxx_.__xx__x_______xx_x_x_x__(brainInfo.BrainId, "", importedRules);
        }

        public override ___x___________x_xx_xx_x __x__xxx_____x_____x_x_(____x___x_xx_xx___x_____ importContext) {
            // Every record file below is resolved against the context directory
            // _x__x_x_x_x___x_x__xx__, and each record kind is added through the generic context
            // method after its ids are adjusted.
            string brainInfoPath = Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx._xx____x___xx_xx_x__xxx);
            __xxxxx___x_x_x_xxx_xxx brainInfo = _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<__xxxxx___x_x_x_xxx_xxx>(brainInfoPath).Single();
            // Ids are remapped only when importing under a brain id different from the archived
            // one. The same flag later decides whether settings and access entries are imported at
            // all.
            bool remapIds = importContext._x__x__x____x____xx_xxx != brainInfo.BrainId;
            if (remapIds) {
                // Rebuilds AttachmentFileStates with each key passed through the context's mapping
                // and each value kept. Two old keys mapping to one new key would leave only the
                // later value.
                Dictionary<Guid, _xx_x_x___xxx_xxxx___x> fileStates = new Dictionary<Guid, _xx_x_x___xxx_xxxx___x>();
                foreach (KeyValuePair<Guid, _xx_x_x___xxx_xxxx___x> entry in brainInfo.AttachmentFileStates) {
                    fileStates[importContext.___xxxx_xxx_x_xx_x_xx_xx(entry.Key)] = entry.Value;
                }
                brainInfo.AttachmentFileStates = fileStates;
                // The old file is deleted before writing, so the rewritten file holds just the one
                // updated record.
                File.Delete(brainInfoPath);
                _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__(new [] { brainInfo }, brainInfoPath);
            }
            // Thoughts are added first. The Id lives on the base type _x___xx___x___x_x_x___x_, so
            // each record is cast to reach it.
            foreach (_x_x__xxxx_xxxx_____x thought in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<_x_x__xxxx_xxxx_____x>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx._xxxx_x_______xxxxx__xx))) {
                if (remapIds) {
                    ((_x___xx___x___x_x_x___x_)thought).Id = importContext.___xxxx_xxx_x_xx_x_xx_xx(((_x___xx___x___x_x_x___x_)thought).Id);
                }
                importContext._x_x_xx___x_x__x__xxx___<_x_x__xxxx_xxxx_____x>(thought);
            }
            // For links, the Id, the optional TypeId and both endpoint ids go through the same
            // mapping used for thought ids above.
            foreach (__xxxx__xxx__xx_xxx_xx_x link in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<__xxxx__xxx__xx_xxx_xx_x>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx.__xx__x_x_x_x__x__xxxx))) {
                if (remapIds) {
                    ((_x___xx___x___x_x_x___x_)link).Id = importContext.___xxxx_xxx_x_xx_x_xx_xx(((_x___xx___x___x_x_x___x_)link).Id);
                    if (link.TypeId.HasValue) {
                        link.TypeId = new Guid?(importContext.___xxxx_xxx_x_xx_x_xx_xx(link.TypeId.Value));
                    }
                    link.ThoughtIdA = importContext.___xxxx_xxx_x_xx_x_xx_xx(link.ThoughtIdA);
                    link.ThoughtIdB = importContext.___xxxx_xxx_x_xx_x_xx_xx(link.ThoughtIdB);
                }
                importContext._x_x_xx___x_x__x__xxx___<__xxxx__xxx__xx_xxx_xx_x>(link);
            }
            // Collects each stored attachment whose source file is absent, with the path it was
            // expected at, for the recovery pass after this loop.
            List<Tuple<_x__x_xx__x_x_xxx_xx_x, string>> missingAttachments = new List<Tuple<_x__x_xx__x_x_xxx_xx_x, string>>();
            foreach (_x__x_xx__x_x_xxx_xx_x attachment in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<_x__x_xx__x_x_xxx_xx_x>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx._xxx__xx_x__x_xxxxx_xxx_))) {
                // These eight attachment types have content on disk that must be moved; other
                // types skip the path handling.
                bool isStoredFile = attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.InternalFile ||
                    attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.InternalDirectory ||
                    attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.Icon ||
                    attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.NotesFile ||
                    attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.NotesAsset ||
                    attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.MarkdownImage ||
                    attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.NotesImage ||
                    attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.SavedReport;
                // The old path is resolved through the source locator while the attachment still
                // carries its archived ids. The new path is resolved through the target locator
                // only after remapping.
                string oldPath = "";
                if (isStoredFile) {
                    oldPath = importContext.__x___x____xxx__x_xxxx_.___xxxxxx_xxxxx_x_x_x_(attachment);
                }
                if (remapIds) {
                    ((_x___xx___x___x_x_x___x_)attachment).Id = importContext.___xxxx_xxx_x_xx_x_xx_xx(((_x___xx___x___x_x_x___x_)attachment).Id);
                    attachment.SourceId = importContext.___xxxx_xxx_x_xx_x_xx_xx(attachment.SourceId);
                }
                if (isStoredFile) {
                    string newPath = importContext.__x_x__xxx_x_x___x____x_.___xxxxxx_xxxxx_x_x_x_(attachment);
                    // Creates the parent folder of the new location so the later Move call has a
                    // target directory.
                    Directory.CreateDirectory(Path.GetDirectoryName(newPath));
                    if (attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.InternalDirectory) {
                        if (Directory.Exists(oldPath)) {
                            if (Directory.Exists(newPath)) {
                                // An existing target directory is not overwritten. The continue
                                // skips the rest of this iteration, including adding the
                                // attachment at the end.
                                ___xxx_xxx__xxx__x___xx_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("", "Tî£ê×§½\u009E") + newPath + DecodeString("²øÌÕËÔØºê´\u00A0¶\u0095\u0099\u0087Ûbdu8hOAX\u001B,&$w<\0L\u001E\u0015÷íë¶ü\u0084Ø×Ú¯©ªõ¨\u008A\u0087\u0094Ö CkfhJDPLV)#t>\u000C\u001D\u0019\u0003\u0007¥ËæóÅ\u0088", "") + $"{attachment.SourceId}"));
                                continue;
                            }
                            Directory.Move(oldPath, newPath);
                        } else {
                            // A missing source directory is only logged; execution falls through,
                            // and the attachment record is still added.
                            ___xxx_xxx__xxx__x___xx_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("X{\u007F\u0001N@ZY!9r", "!\u0011-¬Í\u008A÷¶") + oldPath + DecodeString("©ù¸÷÷åÞ¾\u008AÀöóÐ\u008A«©µÜÅâÚÑÙs}vyHRzxh\u001B9.*:2ÄïÈñÝÇÕß½©Ç¬Ó¨¿³Òqpi'+#).8;¯Ó©¹ÔÚÛ,;,1 Æ", "Ú¬\u0084R÷Ðgç³\u0098") + $"{attachment.SourceId}"));
                        }
                    } else {
                        if (File.Exists(oldPath)) {
                            if (File.Exists(newPath)) {
                                // As with directories, an existing target file is kept. This
                                // attachment is logged and not added.
                                ___xxx_xxx__xxx__x___xx_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("pCW\u0019&.\"0|", "8`&eÁü\u0081÷iF®") + newPath + DecodeString("", "Ð\u0094`\u0006×sy") + $"{attachment.SourceId}"));
                                continue;
                            }
                            File.Move(oldPath, newPath);
                        } else {
                            // Missing plain files are not logged here; they are retried by path
                            // similarity after all attachments are processed.
                            missingAttachments.Add(Tuple.Create(attachment, oldPath));
                        }
                    }
                }
                // When this flag is set, the attachment's file at its new location is read as
                // UTF-8 and scanned for links. An absent file scans as empty text, with no
                // matches.
                if (attachment.___x___x__x_xxx___x____) {
                    string content = "";
                    string notesPath = importContext.__x_x__xxx_x_x___x____x_.___xxxxxx_xxxxx_x_x_x_(attachment);
                    if (File.Exists(notesPath)) {
                        content = File.ReadAllText(notesPath, Encoding.UTF8);
                    }
                    MatchCollection matches = Keza._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____._xxxx_x_x_xx_xxx___x____.Matches(content);
                    if (matches.Count > 0) {
                        StringBuilder builder = new StringBuilder();
                        builder.Append(content);
                        foreach (Match match in matches) {
                            // Skips the match start, one more character and the prefix string
                            // _x_x___xxx_____x_x__xxx. For example, a match at index 10 with a
                            // five-character prefix gives start 16.
                            int start = match.Index + 1 + _xxx__x_xx____x__x___xxx._x_x___xxx_____x_x__xxx.Length;
                            string replacement = "";
                            // The end index is relative to start. A value of -1 (delimiter not
                            // found) or 0 (empty link text) leaves the link untouched.
                            int end = content.Substring(start).IndexOf(DecodeString("*", "·¢Äã\u0010ÇÙÚÜ%\u0006Ê("));
                            if (end >= 1) {
                                string linkText = content.Substring(start, end);
                                bool hasHost = false;
                                int separatorIndex = linkText.IndexOf(DecodeString("\u001F", "]ävw.\u0007EÖ7x!\u0012Ý\u0086"));
                                // Only link text that does not repeat the prefix and has its
                                // separator past the first character is rewritten.
                                if (!linkText.Contains(_xxx__x_xx____x__x___xxx._x_x___xxx_____x_x__xxx) && separatorIndex >= 1) {
                                    // The link counts as having a host only when two more
                                    // delimiters follow the separator, each at a positive offset.
                                    int firstIndex = linkText.Substring(separatorIndex + 1).IndexOf(DecodeString("Æ", "\u00852áP"));
                                    int secondIndex = linkText.Substring(separatorIndex + 1 + firstIndex + 1).IndexOf(DecodeString("x", ""));
                                    if (firstIndex > 0 && secondIndex > 0) {
                                        hasHost = true;
                                    }
                                    // The target brain id is encoded once. Its length is also used
                                    // as the width of the brain and thought id segments read from
                                    // the link text.
                                    string encodedBrainId = _x__x_xx_x_x_xx____xxxxx.__xxx__x___x_xx_x__xxx_(importContext._x__x__x____x____xx_xxx);
                                    string thoughtIdText;
                                    if (hasHost) {
                                        string host = null;
                                        string brainIdText = null;
                                        try {
                                            // Prepending the prefix lets Uri parse the host. The
                                            // brain id segment starts one character after the
                                            // host.
                                            host = new Uri(_xxx__x_xx____x__x___xxx._x_x___xxx_____x_x__xxx + linkText).Host;
                                            brainIdText = linkText.Substring((host + DecodeString("\"", "²g¼6-")).Length, encodedBrainId.Length);
                                            // A link to a different brain than the archived one is
                                            // left as it is, and the loop moves to the next match.
                                            if (_x__x_xx_x_x_xx____xxxxx.__x_x_xx_x_x_x__x__xx_x(brainIdText) != brainInfo.BrainId) {
                                                continue;
                                            }
                                            thoughtIdText = linkText.Substring((host + DecodeString("V", "åPÀ\u0082dËÅ;ÄxÙ")).Length + (brainIdText + DecodeString("Õ", "o¶É\u000BouB")).Length, encodedBrainId.Length);
                                        } catch (Exception) {
                                            ___xxx_xxx__xxx__x___xx_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("cS%)><@\u0013\u0001U,âøâý¿õÅÛÉ¶\u008E¥¾ºÅ", "o\u008EhÏc»\u009D") + brainIdText + DecodeString("",
                                                "") + linkText + DecodeString("t", "\u000Cõ\u0004Txö3\u0013")));
                                            continue;
                                        }
                                        // The host link is rebuilt around the target brain id; the
                                        // thought id is appended below.
                                        replacement = host + DecodeString("A", "\u000CÅ$x\u001Ev!Íº@Kðln\u000F") + encodedBrainId + DecodeString("Å", "ì\u008A)Jh\n>Ñ\u0001");
                                    } else {
                                        // Without a host, the thought id is read from the start of
                                        // the link text, truncated if the text is shorter.
                                        thoughtIdText = linkText.Substring(0, Math.Min(encodedBrainId.Length, linkText.Length));
                                    }
                                    Guid thoughtId;
                                    try {
                                        // The mapping is applied here whether or not remapIds is
                                        // set. Links to thoughts the context does not hold are
                                        // skipped.
                                        thoughtId = importContext.___xxxx_xxx_x_xx_x_xx_xx(_x__x_xx_x_x_xx____xxxxx.__x_x_xx_x_x_x__x__xx_x(thoughtIdText));
                                        if (!importContext._x___x__x_x_x____x_xx_xx.Contains(thoughtId)) {
                                            continue;
                                        }
                                    } catch (Exception) {
                                        ___xxx_xxx__xxx__x___xx_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("¿\u009F\u0099bkk5hL\naYM5(t\u0008\n\u0006\u0002\u00039ðå÷º", "ªL\u001DÖ1õ°Ü\u009DX") + thoughtIdText + DecodeString("¡áá¶ÉÌÄÇÞ¨³î\u0099µ\u008D\u0081Ñ", "") + linkText + DecodeString("4", "")));
                                        continue;
                                    }
                                    string encodedThoughtId = _x__x_xx_x_x_xx____xxxxx.__xxx__x___x_xx_x__xxx_(thoughtId);
                                    replacement += encodedThoughtId;
                                    // Removes exactly as many characters as it inserts, so the
                                    // builder keeps the length of content. Later match offsets,
                                    // taken from content, stay aligned only while each replacement
                                    // has that fixed width.
                                    builder.Remove(start, replacement.Length);
                                    builder.Insert(start, replacement);
                                }
                            }
                        }
                        // Rewrites the file whenever any match was found, even if every match was
                        // skipped.
                        File.WriteAllText(notesPath, builder.ToString());
                    }
                }
                // Reached only when the attachment was not skipped by an existing target above.
                importContext._x_x_xx___x_x__x__xxx___<_x__x_xx__x_x_xxx_xx_x>(attachment);
            }
            // Recovery pass, run only when the expected folder still exists. An exact match on the
            // normalized full name wins at once. Otherwise only files whose full path has the same
            // length are scored by _xx__xx__xxxx__x__x___xx. For example, distances 3 then 1 pick
            // the second file, and a tie keeps the earlier file because the test is strictly less.
            foreach ((_x__x_xx__x_x_xxx_xx_x attachment, string expectedPath) in missingAttachments) {
                string targetPath = importContext.__x_x__xxx_x_x___x____x_.___xxxxxx_xxxxx_x_x_x_(attachment);
                DirectoryInfo directory = new DirectoryInfo(Path.GetDirectoryName(expectedPath));
                if (directory.Exists) {
                    FileInfo[] files = directory.GetFiles();
                    string bestMatch = null;
                    int bestDistance = -1;
                    bool exactMatch = false;
                    foreach (FileInfo file in files) {
                        if (file.FullName.Normalize() == expectedPath) {
                            exactMatch = true;
                            bestMatch = file.FullName;
                            break;
                        }
                        if (file.FullName.Length == expectedPath.Length) {
                            int distance = _x___xx_xxx_xxx_xx_x__x._xx__xx__xxxx__x__x___xx(file.FullName, expectedPath);
                            if (bestMatch == null || distance < bestDistance) {
                                bestMatch = file.FullName;
                                bestDistance = distance;
                            }
                        }
                    }
                    if (bestMatch != null) {
                        if (exactMatch) {
                            ___xxx_xxx__xxx__x___xx_.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("Ú÷ÖßÚÔ¦è©¿±\u0081ÑÒ", "\u008C(Y\u0089B3Þ7(") + expectedPath + DecodeString("", "Q<\u0090\u0098?Ì>´Y£")));
                        } else {
                            ___xxx_xxx__xxx__x___xx_.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("", "¬xÜ)7ÁdD") + expectedPath + DecodeString("öÿ³\u009E\u009D\u0095d*rtpUHGOb$1#=\rL", "") + bestMatch + DecodeString("N]", "2J\u001EÓGF\u0083") + $"{bestDistance}" +
                                DecodeString("\u0010TV$>29\u0015\r\u001D\u0005]àâôÿÅÕËÛÈêä", "HçF¹éu\u0012")));
                        }
                        // The chosen file is moved to the attachment's remapped target path, after
                        // a log entry that for an inexact match includes the distance.
                        File.Move(bestMatch, targetPath);
                    } else {
                        // No file of equal path length and no exact match: the attachment stays
                        // without content, and only a message is logged.
                        ___xxx_xxx__xxx__x___xx_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("zW6?:4\u0006H\t\u001F\u0011á±²", "çý()Ùò@V\u009Co×") + expectedPath + DecodeString("", "\u008Bºqù\u0091ß")));
                    }
                }
            }
            // Runs after all attachments are placed, with the context directory.
            brainInfo.__x__xxxx__x__x____xx_x(importContext._x__x_x_x_x___x_x__xx__);
            // The four loops that follow remap their Id fields, and source ids where present, the
            // same way. Optional and Guid.Empty ids are left as they are, so an empty id is never
            // mapped.
            foreach (_xxxxx_x____x_x_x__xxxx entry in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<_xxxxx_x____x_x_x__xxxx>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx.__x__xx__x_x_xxxx__x_x_))) {
                if (remapIds) {
                    ((_x___xx___x___x_x_x___x_)entry).Id = importContext.___xxxx_xxx_x_xx_x_xx_xx(((_x___xx___x___x_x_x___x_)entry).Id);
                }
                importContext._x_x_xx___x_x__x__xxx___<_xxxxx_x____x_x_x__xxxx>(entry);
            }
            foreach (___x___x__x_xxxx_x__x___ sourcedEntry in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<___x___x__x_xxxx_x__x___>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx.__xxx_x____x_x_xxx______))) {
                if (remapIds) {
                    ((_x___xx___x___x_x_x___x_)sourcedEntry).Id = importContext.___xxxx_xxx_x_xx_x_xx_xx(((_x___xx___x___x_x_x___x_)sourcedEntry).Id);
                    sourcedEntry.SourceId = importContext.___xxxx_xxx_x_xx_x_xx_xx(sourcedEntry.SourceId);
                }
                importContext._x_x_xx___x_x__x__xxx___<___x___x__x_xxxx_x__x___>(sourcedEntry);
            }
            foreach (__x___xx_xxxxxx__xx___x_ optionalSourceEntry in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<__x___xx_xxxxxx__xx___x_>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx.__x_x___xx_x_x__xxxxx__))) {
                if (remapIds) {
                    ((_x___xx___x___x_x_x___x_)optionalSourceEntry).Id = importContext.___xxxx_xxx_x_xx_x_xx_xx(((_x___xx___x___x_x_x___x_)optionalSourceEntry).Id);
                    if (optionalSourceEntry.SourceId.HasValue) {
                        optionalSourceEntry.SourceId = new Guid?(importContext.___xxxx_xxx_x_xx_x_xx_xx(optionalSourceEntry.SourceId.Value));
                    }
                }
                importContext._x_x_xx___x_x__x__xxx___<__x___xx_xxxxxx__xx___x_>(optionalSourceEntry);
            }
            foreach (_x_x__x___x____xx__xxxx_ extraEntry in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<_x_x__x___x____xx__xxxx_>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx._________xxx__x_xx____x_))) {
                if (remapIds) {
                    ((_x___xx___x___x_x_x___x_)extraEntry).Id = importContext.___xxxx_xxx_x_xx_x_xx_xx(((_x___xx___x___x_x_x___x_)extraEntry).Id);
                    extraEntry.SourceId = importContext.___xxxx_xxx_x_xx_x_xx_xx(extraEntry.SourceId);
                    if (extraEntry.ExtraAId != Guid.Empty) {
                        extraEntry.ExtraAId = importContext.___xxxx_xxx_x_xx_x_xx_xx(extraEntry.ExtraAId);
                    }
                    if (extraEntry.ExtraBId != Guid.Empty) {
                        extraEntry.ExtraBId = importContext.___xxxx_xxx_x_xx_x_xx_xx(extraEntry.ExtraBId);
                    }
                }
                importContext._x_x_xx___x_x__x__xxx___<_x_x__x___x____xx__xxxx_>(extraEntry);
            }
            foreach (__x__xxx_xx_x_x_xxxxxxxx plainEntry in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<__x__xxx_xx_x_x_xxxxxxxx>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx.___xx___xxxxx___x___xxx_))) {
                if (remapIds) {
                    ((_x___xx___x___x_x_x___x_)plainEntry).Id = importContext.___xxxx_xxx_x_xx_x_xx_xx(((_x___xx___x___x_x_x___x_)plainEntry).Id);
                }
                importContext._x_x_xx___x_x__x__xxx___<__x__xxx_xx_x_x_xxxxxxxx>(plainEntry);
            }
            // Settings, access entries and the last record kind are imported only into the same
            // brain id, never under a remapped one.
            if (!remapIds) {
                foreach (_____x____xx__xxxxxx_ setting in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<_____x____xx__xxxxxx_>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx._xxxx_xx_xx_xxxx__x_x_x_))) {
                    importContext._x_x_xx___x_x__x__xxx___<_____x____xx__xxxxxx_>(setting);
                }
                foreach (__xxx__x____xxxx_xxx__ accessEntry in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<__xxx__x____xxxx_xxx__>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx._x_xx___x_x_x__xx__xx__))) {
                    importContext._x_x_xx___x_x__x__xxx___<__xxx__x____xxxx_xxx__>(accessEntry);
                }
                foreach (__x_xx__x__xx__xxxx_x_xx otherEntry in _xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<__x_xx__x__xx__xxxx_x_xx>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx._____xxxx__xx_xx__x____x))) {
                    importContext._x_x_xx___x_x__x__xxx___<__x_xx__x__xx__xxxx_x_xx>(otherEntry);
                }
            }
            // The access file is read again here, whatever remapIds is, and combined with the
            // archived BrainId. The chosen id is remapped so it matches the ids written above, and
            // the result is returned with 0.
            ______x__xx_x____x_x_xx result = ______x__xx_x____x_x_xx._xx____xx__xx__x_x_xxx__(_xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<__xxx__x____xxxx_xxx__>(Path.Combine(importContext._x__x_x_x_x___x_x__xx__, __xx_x__x_xx_x__xx__xx._x_xx___x_x_x__xx__xx__)).ToList(), brainInfo.BrainId);
            return ___x___________x_xx_xx_x._x_xxxx_x_x_____x__xxx_(remapIds ? importContext.___xxxx_xxx_x_xx_x_xx_xx(result.___x________xx____x_x_x) : result.___x________xx____x_x_x, 0);
        }
    }
}
