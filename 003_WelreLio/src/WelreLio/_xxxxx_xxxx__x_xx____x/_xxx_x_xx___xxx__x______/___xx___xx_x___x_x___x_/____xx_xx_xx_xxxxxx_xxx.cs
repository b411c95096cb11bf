/*
 * Imports a source file into a sync store through an adapter and returns a result object that
 * reports success or the first failure. The main method resolves store and temp directories from
 * ISyncDataStore, lets the adapter prepare the source and picks the brain id to import into. It
 * then runs the adapter's import inside a disposable context that gathers root ids and links them
 * under a parent or a new root thought. After the context is disposed it writes or updates store
 * records and returns the message, brain id and prepared items. The content-based entry writes
 * text to a temporary file, drives the same method with importIntoBrain set, and turns any
 * exception into a failure result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______.___xx___xx_x___x_x___x_
{
    /// <summary>
    /// Keeps only the four injected collaborators as readonly instance state, so separate calls
    /// share nothing except what the store and client logic hold themselves.
    /// </summary>
    public sealed class ____xx_xx_xx_xxxxxx_xxx
    {
        private readonly global::WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x.ISyncDataStore _syncDataStore;
        private readonly global::WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xx_xx_x_xxx_xxxx_x_x_ _tempFileProvider;
        private readonly global::WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.IBrainFilePathResolverFactory _brainFilePathResolverFactory;
        private readonly global::WelreLio._x__xx_____x____xx_xx_x_.IClientLogic _clientLogic;

        /// <summary>
        /// Stores each dependency exactly as passed; every later call goes through these four
        /// references.
        /// </summary>
        public ____xx_xx_xx_xxxxxx_xxx(global::WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x.ISyncDataStore syncDataStore, global::WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xx_xx_x_xxx_xxxx_x_x_ tempFileProvider, global::WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.IBrainFilePathResolverFactory brainFilePathResolverFactory, global::WelreLio._x__xx_____x____xx_xx_x_.IClientLogic clientLogic)
        {
            _syncDataStore = syncDataStore;
            _tempFileProvider = tempFileProvider;
            _brainFilePathResolverFactory = brainFilePathResolverFactory;
            _clientLogic = clientLogic;
        }

        /// <summary>
        /// XORs each character of data with a mask built from the key, so the output has the same
        /// length as data.
        /// </summary>
        private static string DecryptString(string data, string key)
        {
            // Only the first four key characters count, and their sum is cast to char, so it wraps
            // modulo 65536 before use.
            var num = (char)(((key[0] + key[1]) + key[2]) + key[3]);
            var array = data.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                // The mask is (num + 7*i) % 255, always between 0 and 254. For example, with num =
                // 300, index 0 uses 45 and index 1 uses 307 % 255 = 52.
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// Runs one import from start to finish: prepare, choose the brain id, import and link
        /// inside a context, update the store, then build the result. Failures from preparation,
        /// the brain check, an adapter exception or an unsuccessful import each return early with a
        /// failure result.
        /// </summary>
        public ____xxxxx______xxxx_x_x _x_xx_x__xx___x__x_x___(_xx_x_x__xx__x_xx_x____ adapter, string sourcePath, global::System.Guid storeId, global::System.Guid brainId, bool importIntoBrain, global::System.Guid targetBrainId, global::System.Guid parentThoughtId, global::System.Nullable<global::System.Threading.CancellationToken> cancellationToken, global::System.Action<string> progress)
        {
            Logger._x_____xx______xx_x__x_x(global::WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecryptString("", "#YN\u0088~±`ú¥") + adapter.GetType().Name + DecryptString("", "\u0012Ó(=\u0007_") + sourcePath + DecryptString("\tu", "`x\u001AaÆQÜá÷"), global::System.Array.Empty<object>()), 35);
            var storePath = _syncDataStore._____xxx_x____xxxx_x__x(storeId);
            // CreateDirectory does nothing when the directory already exists, so repeated imports
            // into one store are fine.
            global::System.IO.Directory.CreateDirectory(storePath);
            progress.Invoke(global::WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.__x_xxx___x_x_x_x____(DecryptString("\u008C¡£µ\u0093\u009CÁ¤\u0098dhztFlNB\\", "B÷\u000B\u0080Ù\u001DÆ"), 0, false));
            var tempDirectory = _syncDataStore.____x___x_xxx_x__x__x(storeId);
            global::System.IO.Directory.CreateDirectory(tempDirectory);
            // The adapter prepares the source inside the per-store temp directory, and its result
            // supplies the brain id, root information and item list used further down.
            var prepareResult = adapter.___x_xxxxx__xx__x__x_xx_(sourcePath, tempDirectory, brainId);
            // Returns before any store record is written, so a failed preparation leaves only the
            // created directories behind.
            if (!prepareResult.__x_xx____x____x_x_x__xx)
            {
                return ____xxxxx______xxxx_x_x._xx_x_xxxx_xxx_xxx_____x(prepareResult._xx__x__x_xxxx__xx__x___);
            }
            global::System.Guid importBrainId;
            // When importing into an existing brain, the caller's targetBrainId is used. Otherwise
            // the id comes from the prepare result and must first pass the client-logic check.
            if (importIntoBrain)
            {
                importBrainId = targetBrainId;
            }
            else
            {
                // If the check on the prepared id and brainId returns true, the import stops with
                // the adapter's own message as the failure.
                if (_clientLogic.__xxxxx_x______xx_xx__x_(prepareResult._xx__x_xxxxx_x_x_x_x_xx, brainId))
                {
                    return ____xxxxx______xxxx_x_x._xx_x_xxxx_xxx_xxx_____x(global::WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.__x_xxx___x_x_x_x____(adapter.__x_x__x_x_xxx_xxxx_x__x, 0, false));
                }
                importBrainId = prepareResult._xx__x_xxxxx_x_x_x_x_xx;
            }
            ___x___________x_xx_xx_x importResult = null;
            var value = "";
            int count;
            List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx_xx_____x______x_> items;
            // The context is disposed at the end of this block, including on the early returns
            // inside it, and before any of the store writes after it.
            using (____x___x_xx_xx___x_____ context = new ____x___x_xx_xx___x_____(sourcePath, importBrainId, storePath, _brainFilePathResolverFactory, tempDirectory, progress))
            {
                IReadOnlyCollection<global::System.Guid> rootIds;
                try
                {
                    // Any exception from the adapter's import is logged in full and turned into a
                    // failure result instead of being rethrown.
                    importResult = adapter.__x__xxx_____x_____x_x_(context);
                }
                catch (global::System.Exception ex3)
                {
                    Logger._xx___x__x_x__x___x_x__(global::WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(ex3.ToString(), global::System.Array.Empty<object>()), 80);
                    return ____xxxxx______xxxx_x_x._xx_x_xxxx_xxx_xxx_____x(global::WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.__x_xxx___x_x_x_x____(DecryptString("", "-\\{\u0016K9"), 0, false));
                }
                // The null-conditional compare treats both a null result and a flag that is not
                // true as failure.
                if (importResult?.__xxx____xx__xxxx_x__xxx != true)
                {
                    return ____xxxxx______xxxx_x_x._xx_x_xxxx_xxx_xxx_____x(global::WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.__x_xxx___x_x_x_x____(DecryptString("Ay`vR\tiPR&88;\u001A\u0014\u001F\u001B\tÆìäö÷ÉßÿÕ¦¯ª²", ""), 0, false));
                }
                // Root ids are read only after a successful import, because the linking below
                // depends on them.
                rootIds = context.__x_xxx_xxx_____xxxxxxx();
                if (importIntoBrain)
                {
                    // A non-empty id in the import result is linked under parentThoughtId on its
                    // own. Only when it is Guid.Empty is every collected root id linked instead.
                    if (importResult._x______x_x_xx_x__x_xx__ != Guid.Empty)
                    {
                        context.__x_xx__x_xxx__x___x_x(parentThoughtId, importResult._x______x_x_xx_x__x_xx__, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x.__x_x_x_x__xx_x__xxx_x__, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.__x_xx__x_x_xxxxxx__xx_x__, null, default(global::System.Nullable<global::WelreLio._x_____xx_x___x_x_xx_._____x____xx_xxxxxxxxx_>), default(global::System.Nullable<global::System.Guid>), global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxx__xx_x_xxxxxx_xx.__xx__xx_____x);
                    }
                    else
                    {
                        foreach (global::System.Guid item in rootIds)
                        {
                            context.__x_xx__x_xxx__x___x_x(parentThoughtId, item, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x.__x_x_x_x__xx_x__xxx_x__, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.__x_xx__x_x_xxxxxx__xx_x__, null, default(global::System.Nullable<global::WelreLio._x_____xx_x___x_x_xx_._____x____xx_xxxxxxxxx_>), default(global::System.Nullable<global::System.Guid>), global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxx__xx_x_xxxxxx_xx.__xx__xx_____x);
                        }
                    }
                }
                else
                {
                    // Adapters of these two types skip the root-info step, so nothing extra is
                    // added to the context for them.
                    if (!(adapter is __xx_xxxx_x_x_x_x_xx_x_x) && !(adapter is __x_xx_x___xx_x_xx_x_xx_))
                    {
                        // The new info object records the prepare result's value and the current
                        // UTC time, and the root chosen for it is decided below.
                        var importInfo = new global::WelreLio._xxxxx_xxxx__x_xx____x.______x__xx_x____x_x_xx();
                        importInfo._x_x_xxx___xx___xx__xx_ = prepareResult._xxxx__xxx__x_xx_xx_x_x;
                        importInfo._xxx___x_____xx__xx_x_x_ = global::System.DateTime.UtcNow;
                        if (importResult._x______x_x_xx_x__x_xx__ != Guid.Empty)
                        {
                            // The root is chosen in order: the import result's id if not empty,
                            // then the single root id if exactly one exists, and otherwise a new
                            // root thought.
                            importInfo.___x________xx____x_x_x = importResult._x______x_x_xx_x__x_xx__;
                        }
                        else if (rootIds.Count == 1)
                        {
                            importInfo.___x________xx____x_x_x = rootIds.Single();
                        }
                        else
                        {
                            // With zero or several root ids, the adapter builds a fresh root
                            // thought and adds it to the context. Each existing root id is then
                            // linked under it, so the import ends up with one top node.
                            var rootThought = adapter._xxx_xx___xxx_xxx___xx(prepareResult._xxxx__xxx__x_xx_xx_x_x, importBrainId);
                            context._x_x_xx___x_x__x__xxx___(rootThought);
                            importInfo.___x________xx____x_x_x = rootThought.Id;
                            foreach (global::System.Guid item2 in rootIds)
                            {
                                context.__x_xx__x_xxx__x___x_x(importInfo.___x________xx____x_x_x, item2, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x.__x_x_x_x__xx_x__xxx_x__, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.__x_xx__x_x_xxxxxx__xx_x__, null, default(global::System.Nullable<global::WelreLio._x_____xx_x___x_x_xx_._____x____xx_xxxxxxxxx_>), default(global::System.Nullable<global::System.Guid>), global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxx__xx_x_xxxxxx_xx.__xx__xx_____x);
                            }
                        }
                        // The static helper fills this list from importInfo and the brain id, and
                        // every entry is then added to the context.
                        var list = new List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxx__x____xxxx_xxx__>();
                        global::WelreLio._xxxxx_xxxx__x_xx____x.______x__xx_x____x_x_xx._xx___xxx__x_x_xx___xx_x(list, importInfo, importBrainId);
                        foreach (var item3 in list)
                        {
                            context._x_x_xx___x_x__x__xxx___(item3);
                        }
                    }
                }
                // This is the base success message, and the report text is appended to it only
                // when the context holds entries.
                value = global::WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.__x_xxx___x_x_x_x____(DecryptString("", ""), 0, false);
                // Count() enumerates the context's tuples, so the report file is created only when
                // at least one tuple exists.
                if (context._xx_x__xxx_xx_xx____x__.Count() > 0)
                {
                    // The report goes to the user's Documents folder, with a name built from the
                    // local time, unlike the UTC timestamps stored in records.
                    var logPath = global::System.IO.Path.Combine(System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.MyDocuments), DecryptString("", "") + global::System.DateTime.Now.ToString(DecryptString("º¡¾×fm=ngzD[\u0017,%b%.", "XÂ\u008F;")) + DecryptString("û¨\u009B\u009E", "ÎåRÎ©\u0094kiX"));
                    using (var streamWriter = new global::System.IO.StreamWriter(logPath))
                    {
                        streamWriter.WriteLine(DecryptString("5\0\nV\u001Bëçþö×ÎÀÒ\u009Cª¤¥½\u00AD\u0088\u008C\u0098Ûb~ey|N@QU6:p ;\u0017\tS\têáÿæøÀ\u008BÖÌ²®\u00A0²ü\u008A\u0087\u0081\u0097rs4", "-¦%hÒý,tÁß7"));
                        // Each tuple is written as three lines (Item1, Item2, Item3), followed by
                        // a blank separator line.
                        foreach (global::System.Tuple<string, string, global::System.Guid> item4 in context._xx_x__xxx_xx_xx____x__)
                        {
                            streamWriter.WriteLine(DecryptString("åÝ·¢ëø", "fºÝ¶&\u0083ëYØ;d¼<") + item4.Item1);
                            streamWriter.WriteLine(DecryptString("", "") + item4.Item2);
                            streamWriter.WriteLine(DecryptString("m((;24\u0017E=\u0011\u0011í·´", "é\u008FÂü\u001B") + item4.Item3);
                            streamWriter.WriteLine("");
                        }
                    }
                    // The appended text is formatted with two arguments, the tuple count and the
                    // report path.
                    value = value + DecryptString("£º", "'ú<KÓ1m´t+") + global::WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.__x_xxx___x_x_x_x____(DecryptString("", "f\"8\u0017\u0095"), new string[] { context._xx_x__xxx_xx_xx____x__.Count().ToString(), logPath });
                }
            }
            // If the store already holds an entry of the first kind under this key, the store
            // method is called to change it to the second kind. Otherwise a fresh entry is written
            // holding one record with the import's brain id.
            if (_syncDataStore._xx_xxxxxxx____xxx__x__(storeId, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxx____x_xx_x_x_x, __xx_x__x_xx_x__xx__xx._xx____x___xx_xx_x__xxx))
            {
                _syncDataStore.__x___xxx_________x_x_x_(storeId, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxx____x_xx_x_x_x, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xx_xx____xxx__x_x__xx, __xx_x__x_xx_x__xx__xx._xx____x___xx_xx_x__xxx);
            }
            else
            {
                using (var streamWriter2 = _syncDataStore._xxxx___x_xx___x_xxx_(storeId, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xx_xx____xxx__x_x__xx, __xx_x__x_xx_x__xx__xx._xx____x___xx_xx_x__xxx))
                {
                    _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__(new __xxxxx___x_x_x_xxx_xxx[1]
                    {
                        new __xxxxx___x_x_x_xxx_xxx
                        {
                            BrainId = importBrainId
                        }
                    }, streamWriter2);
                }
            }
            // The records of the second kind under the other key are counted, and that entry is
            // written below only when the count is zero.
            using (var streamReader = _syncDataStore.__x_xx_xxx___x_x_x_____x(storeId, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xx_xx____xxx__x_x__xx, __xx_x__x_xx_x__xx__xx._____xxxx__xx_xx__x____x))
            {
                // Enumerable.Count walks the whole sequence while the reader is still open, so the
                // reader can be disposed right after.
                count = global::System.Linq.Enumerable.Count(_xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x_xx__x__xx__xxxx_x_xx>(streamReader));
            }
            if (count == 0)
            {
                // Writes a single record with a new Guid, the import's brain id and the current
                // UTC time.
                using (var streamWriter3 = _syncDataStore._xxxx___x_xx___x_xxx_(storeId, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xx_xx____xxx__x_x__xx, __xx_x__x_xx_x__xx__xx._____xxxx__xx_xx__x____x))
                {
                    _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__(new global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x_xx__x__xx__xxxx_x_xx[1]
                    {
                        global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x_xx__x__xx__xxxx_x_xx._x_x_xx_xx_x_xx____x_xxx(Guid.NewGuid(), importBrainId, global::System.DateTime.UtcNow)
                    }, streamWriter3);
                }
            }
            // Two more keys go through the same conditional first-kind to second-kind call, each
            // applied only when the store reports that key present.
            if (_syncDataStore._xx_xxxxxxx____xxx__x__(storeId, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxx____x_xx_x_x_x, _xx__x_xx___x_x__x_x_xxx._x__xxxx__xxx__x___xxx__))
            {
                _syncDataStore.__x___xxx_________x_x_x_(storeId, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxx____x_xx_x_x_x, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xx_xx____xxx__x_x__xx, _xx__x_xx___x_x__x_x_xxx._x__xxxx__xxx__x___xxx__);
            }
            if (_syncDataStore._xx_xxxxxxx____xxx__x__(storeId, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxx____x_xx_x_x_x, _xx__x_xx___x_x__x_x_xxx._x____xxx_x__xx_xx_xxxx_))
            {
                _syncDataStore.__x___xxx_________x_x_x_(storeId, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxx____x_xx_x_x_x, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xx_xx____xxx__x_x__xx, _xx__x_xx___x_x__x_x_xxx._x____xxx_x__xx_xx_xxxx_);
            }
            // Importing into an existing brain returns an empty item list, while a new-brain
            // import passes through the items from the prepare result.
            if (importIntoBrain)
            {
                items = new List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx_xx_____x______x_>();
            }
            else
            {
                items = prepareResult._xx__x_x_x_x_x_xxxxx_xx_;
            }
            Logger._xx_x_x_xxxx_x_x__x__xxx(global::WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecryptString("®\u009B\u0095uockvIC\u0014L#:p17\u000B\u0005\0\u0012äì¯åèÇÈ×Ê³¡»¹°\u009AË", ""), global::System.Array.Empty<object>()), 195);
            // The success result bundles the message, with any report text, the resolved brain id,
            // a value from the import result and the item list.
            return ____xxxxx______xxxx_x_x._xxx_x_xx_xxx_____xxxx__(value, importBrainId, importResult._x__xx______x_____xxxxx_, items);
        }

        /// <summary>
        /// Public entry for importing raw content. Any exception from the import, including a
        /// client that cannot be cast, is logged and returned as a failure built from a one-element
        /// message array.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<global::WelreLio._xxxxx_xxxx__x_xx____x._x_x_x__xx____x_xxx_x_xx> ___xx_xxxxxx__x___x_x_x_(global::WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x client, string content, global::System.Action<string> progress)
        {
            try
            {
                return ImportFromContent(client, content, progress);
            }
            catch (global::System.Exception ex)
            {
                Logger._xx___x__x_x__x___x_x__(global::WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecryptString("", "´Ú\u0003:é") + ex, global::System.Array.Empty<object>()), 210);
                return global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<global::WelreLio._xxxxx_xxxx__x_xx____x._x_x_x__xx____x_xxx_x_xx>>._xxx_______x____x_x_xxxx(new string[1]
                {
                    ""
                });
            }
        }

        /// <summary>
        /// Writes the content to a temporary file, imports it into a new brain under the client's
        /// current thought, and on success hands a write store for the new ids back to the client
        /// logic.
        /// </summary>
        private global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<global::WelreLio._xxxxx_xxxx__x_xx____x._x_x_x__xx____x_xxx_x_xx> ImportFromContent(global::WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x client, string content, global::System.Action<string> progress)
        {
            var text = _tempFileProvider._xxx_xx__xxx__x_x_xxxx__();
            // The adapter reads from a file path, so the content is first written to a temp file
            // from the provider.
            global::System.IO.File.WriteAllText(text, content);
            // A new brain id and a new store id are generated, so each call imports into its own
            // store.
            var brainId = Guid.NewGuid();
            var storeId = Guid.NewGuid();
            // A direct cast: a client of another type throws InvalidCastException, which the
            // public wrapper catches.
            var logic = (global::WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)client;
            // Passes importIntoBrain as true, so the root-info step is skipped and the returned
            // item list is empty. Roots are linked under the Id of the client's current thought,
            // and no cancellation token is given.
            var importResult = _x_xx_x__xx___x__x_x___(new _x_xxx___xx_x__xxxxx__xx(logic, true), text, storeId, logic.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_, true, brainId, logic._xx__xx_xxxxx__x_xxx__x.Id, null, progress);
            global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<global::WelreLio._xxxxx_xxxx__x_xx____x._x_x_x__xx____x_xxx_x_xx> result;
            if (importResult._x_____xx__x_x_____xxx_)
            {
                var writeStore = logic.________xx_x__x__x_xxxxx(storeId, brainId);
                // On success, the write store is made from the same storeId and brainId that the
                // import just used, so both calls refer to the same store.
                result = logic.___xxxxxxx_x__xx___x__x_(logic._xx__xx_xxxxx__x_xxx__x.Id, writeStore, true, false);
            }
            else
            {
                // On failure, the import result's message becomes the only entry of the failure
                // result.
                result = global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<global::WelreLio._xxxxx_xxxx__x_xx____x._x_x_x__xx____x_xxx_x_xx>>._xxx_______x____x_x_xxxx(new string[1]
                {
                    importResult.___x____xx_xxx__x__x_x_x
                });
            }
            // The temp file is removed only after the result has been built, whether the import
            // succeeded or failed.
            System.IO.File.Delete(text);
            return result;
        }

        /// <summary>
        /// Created once per type from a string run through DecryptString, and shared by every
        /// instance for all log calls above.
        /// </summary>
        private static readonly global::WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Logger = global::WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.____xxxxx_x__x_x_xx__xx(DecryptString("\u000C7\u0003/\u0006\u001Aëç¾Ôñ×É\u009Dþ\u00A0¼®\u0093¥\u0087\u0083\u0093\u0097fm!UrJ]WK4\"<&r \u0005\u001F\u000E\u001AôþýôÌäÑÙß¢©¡", "·ÒÄ\tpÃÆ!î"));

    }
}
