/*
 * Runs a file import into a brain's storage folders, then finishes that brain's sync files. Import
 * has the importer prepare the source and picks the target brain id or rejects it. It then runs
 * the importer inside an ImportContext and either links the imported roots under a merge thought
 * or writes new brain settings with a home thought, reporting any attachments that failed. After
 * the context is disposed, it moves or writes the brain info file, seeds a sync point when none
 * exist and moves legacy thought and link files. ImportText stores plain text in a temp file,
 * merge-imports it under a fresh brain id and transfers that brain into the client's active brain.
 */
using System.Linq;

namespace WelreLio.Core.DataExchange.Converters {
    public sealed class ImportRunner {
        private readonly WelreLio.Core.Sync.ISyncDataStore _syncDataStore;
        private readonly WelreLio.Core.IO.ITempFileProvider _tempFileProvider;
        private readonly WelreLio.Core.IO.IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly WelreLio.Client.IClientLogic _clientLogic;

        /// <summary>
        /// Stores the four collaborators as given, with no null checks; every later call goes
        /// through them.
        /// </summary>
        public ImportRunner(WelreLio.Core.Sync.ISyncDataStore syncDataStore, WelreLio.Core.IO.ITempFileProvider tempFileProvider, WelreLio.Core.IO.IBrainFilePathResolverFactory pathResolverFactory, WelreLio.Client.IClientLogic clientLogic) {
            _syncDataStore = syncDataStore;
            _tempFileProvider = tempFileProvider;
            _pathResolverFactory = pathResolverFactory;
            _clientLogic = clientLogic;
        }

        /// <summary>
        /// Returns Failed when Prepare fails, when a non-merge target brain already exists, when
        /// Run throws, or when the outcome is missing or incomplete. Each of these exits happens
        /// before any sync files are touched, but folders created earlier stay. brainId keys every
        /// storage folder and file here, while brainGuid is the id written into records:
        /// mergeBrainId when merging, otherwise the prepared id.
        /// </summary>
        public ImportResult Import(ImporterBase importer, string sourcePath, System.Guid brainId, System.Guid userId, bool isMerge, System.Guid mergeBrainId, System.Guid mergeThoughtId, System.Nullable<System.Threading.CancellationToken> cancellationToken, System.Action<string> progress) {
            // Logs the importer's runtime type name together with the source path.
            Log.Info(WelreLio.Sys.Logging.LogMessage.Format(Decode("Ïüô×ÍÝÅÔ«¥òª\u0094\u0086\u009C\u0081\u0095jl<9t^^P\u0006c", ")±àÐHKZì+ó") + importer.GetType().Name + Decode("rC:\u0010\u000C\u0017¼\u00ADÏ", "g\u008FølÓ\u0095") + sourcePath + Decode("\u0089õ", ""), System.Array.Empty<object>()), 34);
            string dataFolder = _syncDataStore.GetDataFolderPath(brainId);
            System.IO.Directory.CreateDirectory(dataFolder);
            // progress is invoked directly, so callers must pass a non-null callback.
            progress.Invoke(WelreLio.Core.LocalizedStrings.Get(Decode("", "×\u0092Fõ"), 0, false));
            string filesFolder = _syncDataStore.GetFilesFolderPath(brainId);
            System.IO.Directory.CreateDirectory(filesFolder);
            // Prepare writes into the files folder; its BrainId, BrainName and Warnings feed the
            // steps below.
            var prepared = importer.Prepare(sourcePath, filesFolder, userId);
            if (!prepared.Success) {
                return ImportResult.Failed(prepared.ErrorMessage);
            }
            System.Guid brainGuid;
            if (isMerge) {
                brainGuid = mergeBrainId;
            } else {
                // Only a new-brain import checks for an existing brain, because a merge
                // deliberately targets one.
                if (_clientLogic.BrainExists(prepared.BrainId, userId)) {
                    return ImportResult.Failed(WelreLio.Core.LocalizedStrings.Get(importer.BrainExistsMessage, 0, false));
                }
                brainGuid = prepared.BrainId;
            }
            ImportOutcome outcome = null;
            string message = "";
            int syncPointCount;
            System.Collections.Generic.List<WelreLio.Core.Model.ImportWarning> warnings;
            // The using block disposes the context on every exit inside it, including the failure
            // returns.
            using (ImportContext context = new ImportContext(sourcePath, brainGuid, dataFolder, _pathResolverFactory, filesFolder, progress)) {
                System.Collections.Generic.IReadOnlyCollection<System.Guid> rootThoughtIds;
                try {
                    // Any exception from Run is logged in full and replaced by a generic localized
                    // failure message.
                    outcome = importer.Run(context);
                } catch (System.Exception ex) {
                    Log.Error(WelreLio.Sys.Logging.LogMessage.Format(ex.ToString(), System.Array.Empty<object>()), 79);
                    return ImportResult.Failed(WelreLio.Core.LocalizedStrings.Get(Decode("", "ú@=1\u0086\u0008"), 0, false));
                }
                // A null outcome and a Completed value of false both count as failure.
                if (outcome?.Completed != true) {
                    return ImportResult.Failed(WelreLio.Core.LocalizedStrings.Get(Decode("", ""), 0, false));
                }
                // Read once and reused by the merge branch and by the home-thought choice below.
                rootThoughtIds = context.GetRootThoughtIds();
                if (isMerge) {
                    // A root id reported by the importer wins; otherwise every collected root is
                    // linked under mergeThoughtId as a brain turn link from import.
                    if (outcome.RootThoughtId != System.Guid.Empty) {
                        context.CreateLink(mergeThoughtId, outcome.RootThoughtId, WelreLio.Core.Model.LinkKind.Brain, WelreLio.Core.Model.LinkRelation.Turn, null, default(System.Nullable<WelreLio.Graphics.ArgbColor>), default(System.Nullable<System.Guid>), WelreLio.Core.Model.LinkSource.Import);
                    } else {
                        foreach (System.Guid rootThoughtId in rootThoughtIds) {
                            context.CreateLink(mergeThoughtId, rootThoughtId, WelreLio.Core.Model.LinkKind.Brain, WelreLio.Core.Model.LinkRelation.Turn, null, default(System.Nullable<WelreLio.Graphics.ArgbColor>), default(System.Nullable<System.Guid>), WelreLio.Core.Model.LinkSource.Import);
                        }
                    }
                } else if (!(importer is BrainArchiveImporter) && !(importer is SyncPackageImporter)) {
                    WelreLio.Core.BrainSettings settings = new WelreLio.Core.BrainSettings();
                    settings.Name = prepared.BrainName;
                    settings.CreatedUtc = System.DateTime.UtcNow;
                    // Example: with no importer root and three collected roots, the third branch
                    // creates a home thought and adds three links from it to those roots.
                    if (outcome.RootThoughtId != System.Guid.Empty) {
                        settings.HomeThoughtId = outcome.RootThoughtId;
                    } else if (rootThoughtIds.Count == 1) {
                        // Exactly one collected root becomes the home thought without creating
                        // anything.
                        settings.HomeThoughtId = System.Linq.Enumerable.Single<System.Guid>((System.Collections.Generic.IEnumerable<System.Guid>) rootThoughtIds);
                    } else {
                        WelreLio.Core.Model.Thought homeThought = importer.CreateHomeThought(prepared.BrainName, brainGuid);
                        context.Add<WelreLio.Core.Model.Thought>(homeThought);
                        settings.HomeThoughtId = ((WelreLio.Core.Model.Entity) homeThought).Id;
                        foreach (System.Guid rootThoughtId in rootThoughtIds) {
                            context.CreateLink(settings.HomeThoughtId, rootThoughtId, WelreLio.Core.Model.LinkKind.Brain, WelreLio.Core.Model.LinkRelation.Turn, null, default(System.Nullable<WelreLio.Graphics.ArgbColor>), default(System.Nullable<System.Guid>), WelreLio.Core.Model.LinkSource.Import);
                        }
                    }
                    System.Collections.Generic.List<WelreLio.Core.Model.SettingEntry> entries = new System.Collections.Generic.List<WelreLio.Core.Model.SettingEntry>();
                    // AddEntries turns the settings into entries for brainGuid, and each entry is
                    // added to the context like any imported item.
                    WelreLio.Core.BrainSettings.AddEntries(entries, settings, brainGuid);
                    foreach (WelreLio.Core.Model.SettingEntry entry in entries) {
                        context.Add<WelreLio.Core.Model.SettingEntry>(entry);
                    }
                }

                message = WelreLio.Core.LocalizedStrings.Get(Decode("µi{}kT\tmZR5/#+6\t\u00037\u0014ïùüòêÀ", "Ãh^rYl"), 0, false);
                // Failed attachments are written to a timestamped text report in the user's
                // Documents folder, so the success message can point to it.
                if (context.FailedAttachments.Count() > 0) {
                    string reportPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), Decode("", "Tv\\BÛàvÔ") + System.DateTime.Now.ToString(Decode("mt\rj*1q\u001A\u0013.\u0010\u0017«àù¶ÑÚ", "kÚÀ+eI")) + Decode("\u000C]HC", "xçLu"));
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(reportPath)) {
                        writer.WriteLine(Decode("%\u0010\u001A¦ëû÷ÎÆÇÞÐ¢ìº´\u0095\u008D\u009D\u0098\u009Ci,rnUIL^P!%&*@\u0010\u000B\u0007\u0019£ùúñïÖÈÐ\u009B¦¼¢¾°\u0082Ì\u009A\u0097rfbc$", ""));
                        // Each failure writes its three tuple items on separate labelled lines,
                        // followed by a blank separator line.
                        foreach (System.Tuple<string, string, System.Guid> failure in context.FailedAttachments) {
                            writer.WriteLine(Decode("", "") + failure.Item1);
                            writer.WriteLine(Decode(" \u001Cáôáû¦\u0083", "Ø\u0017â\u009F}\u0096ÅkvµänZ") + failure.Item2);
                            writer.WriteLine(System.String.Concat(Decode("¤\u009F\u0091sj|o\reYYU\u007Fl", "\u008BG¿^r\u0003°FI\u0005fÙ\u001B&"), $"{failure.Item3}"));
                            writer.WriteLine("");
                        }
                    }
                    // Appends a localized note built from the failure count and the report path.
                    message = message + Decode("ru", "") + WelreLio.Core.LocalizedStrings.Get(Decode("o@DT0=~\u00045\u000C\u001C\u0003\u001FåÎàúùÁÙÁî¡µ\u00A0¼²\u0084", "I#>{§.\u001BaÂ(w¤7Ô77"), new System.String[]{context.FailedAttachments.Count().ToString(), reportPath});
                }
            }
            // This runs after the context is disposed; an existing brain info file is moved from
            // the Tag area to ExchangeVersion, otherwise a one-record file holding brainGuid is
            // written there.
            if (_syncDataStore.FileExists(brainId, WelreLio.Core.Model.StorageArea.Tag, FileNames.BrainInfo)) {
                _syncDataStore.MoveFile(brainId, WelreLio.Core.Model.StorageArea.Tag, WelreLio.Core.Model.StorageArea.ExchangeVersion, FileNames.BrainInfo);
            } else {
                using (System.IO.StreamWriter writer = _syncDataStore.OpenWriter(brainId, WelreLio.Core.Model.StorageArea.ExchangeVersion, FileNames.BrainInfo)) {
                    JsonLines.Write(new BrainRecord[] {new BrainRecord() {BrainId = brainGuid}}, writer);
                }
            }
            syncPointCount = 0;
            // Counts the sync point lines already in ExchangeVersion so that an existing history
            // is kept.
            using (System.IO.StreamReader reader = _syncDataStore.OpenReader(brainId, WelreLio.Core.Model.StorageArea.ExchangeVersion, FileNames.SyncPoints)) {
                syncPointCount = JsonLines.Read<WelreLio.Core.Model.SyncPoint>(reader).Count();
            }
            // An empty sync point file gets a single new point with a fresh id, brainGuid and the
            // current UTC time.
            if (syncPointCount == 0) {
                using (System.IO.StreamWriter writer = _syncDataStore.OpenWriter(brainId, WelreLio.Core.Model.StorageArea.ExchangeVersion, FileNames.SyncPoints)) {
                    JsonLines.Write(new WelreLio.Core.Model.SyncPoint[] {WelreLio.Core.Model.SyncPoint.Create(System.Guid.NewGuid(), brainGuid, System.DateTime.UtcNow)}, writer);
                }
            }
            // Legacy thought and link files are moved only when present in the Tag area.
            if (_syncDataStore.FileExists(brainId, WelreLio.Core.Model.StorageArea.Tag, LegacyFileNames.Thoughts)) {
                _syncDataStore.MoveFile(brainId, WelreLio.Core.Model.StorageArea.Tag, WelreLio.Core.Model.StorageArea.ExchangeVersion, LegacyFileNames.Thoughts);
            }
            if (_syncDataStore.FileExists(brainId, WelreLio.Core.Model.StorageArea.Tag, LegacyFileNames.Links)) {
                _syncDataStore.MoveFile(brainId, WelreLio.Core.Model.StorageArea.Tag, WelreLio.Core.Model.StorageArea.ExchangeVersion, LegacyFileNames.Links);
            }
            // A merge returns an empty warning list, dropping the warnings from preparation.
            if (isMerge) {
                warnings = new System.Collections.Generic.List<WelreLio.Core.Model.ImportWarning>();
            } else {
                warnings = prepared.Warnings;
            }
            Log.Debug(WelreLio.Sys.Logging.LogMessage.Format(Decode("", "Ý%¿\u0084¬S¹æå\u0089Z\u0015°"), System.Array.Empty<object>()), 194);
            // outcome is non-null here because an incomplete or null outcome returned earlier.
            return ImportResult.Succeeded(message, brainGuid, outcome.Statistics, warnings);
        }

        /// <summary>
        /// Any exception, including a failed client cast inside ImportTextCore, is logged and
        /// becomes a failure with a single empty message.
        /// </summary>
        public WelreLio.Core.Results.OperationResult<WelreLio.Core.ThoughtInfo> ImportText(WelreLio.Client.IBrainClient client, string content, System.Action<string> progress) {
            try {
                return ImportTextCore(client, content, progress);
            } catch (System.Exception ex) {
                Log.Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("ZL\tUO] <'3\u000E\u0006O\u0019\u001EçþàëÅÃ\u008EÂÔª¦´ø«\u0094\u0094\u009D\u0095d*ew?VLGO'i$2&\u0011L\u001C\u000Fõäæøø\u009E\u008B", "") + $"{ex}", System.Array.Empty<object>()), 209);
                return WelreLio.Core.Results.OperationResults<WelreLio.Core.Results.OperationResult<WelreLio.Core.ThoughtInfo>>.Fail(new System.String[] { "" });
            }
        }

        /// <summary>
        /// The text goes through the file import path: it is written to a temp file, imported as a
        /// merge into fresh ids, then transferred into the active brain.
        /// </summary>
        private WelreLio.Core.Results.OperationResult<WelreLio.Core.ThoughtInfo> ImportTextCore(WelreLio.Client.IBrainClient client, string content, System.Action<string> progress) {
            string tempPath = _tempFileProvider.GetTempFilePath();
            System.IO.File.WriteAllText(tempPath, content);
            System.Guid targetBrainId = System.Guid.NewGuid();
            System.Guid importBrainId = System.Guid.NewGuid();
            // The client must be a BrainClient, because Session, ActiveBrain and the transfer
            // calls come from that class.
            WelreLio.Client.BrainClient brainClient = (WelreLio.Client.BrainClient) client;
            // importBrainId keys the storage folders and targetBrainId is recorded as the brain;
            // the active brain's id is passed as the merge thought that the imported roots link
            // under.
            ImportResult importResult = Import(new TextImporter(brainClient, true), tempPath, importBrainId, brainClient.Session.UserId, true, targetBrainId, ((WelreLio.Core.Model.Entity) brainClient.ActiveBrain).Id, default(System.Nullable<System.Threading.CancellationToken>), progress);
            WelreLio.Core.Results.OperationResult<WelreLio.Core.ThoughtInfo> result;
            if (importResult.IsSuccess) {
                // The transfer runs only after a successful import, from importBrainId to
                // targetBrainId, and is then applied to the active brain.
                WelreLio.Core.Model.BrainTransfer.Request request = brainClient.PrepareTransfer(importBrainId, targetBrainId);
                result = brainClient.ApplyTransfer(((WelreLio.Core.Model.Entity) brainClient.ActiveBrain).Id, request, true, false);
            } else {
                result = WelreLio.Core.Results.OperationResults<WelreLio.Core.Results.OperationResult<WelreLio.Core.ThoughtInfo>>.Fail(new string[] { importResult.Message });
            }
            // The temp file is deleted after either outcome, provided nothing above threw.
            System.IO.File.Delete(tempPath);
            return result;
        }

        /// <summary>
        /// Builds a seed from the first four key characters and XORs each text character with a
        /// mask that grows by 7 per position; because XOR is its own inverse, the same call also
        /// reverses the transform.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // % binds tighter than ^, so the mask is (seed + i * 7) % 255; for example, with a
                // seed of 300 the mask at i = 2 is 314 % 255 = 59.
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// The logger name is produced by Decode when the type is first initialized.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("Y|~`[Q^Pk\u000F<(\u0004F+\u0017\tåÎêúÈÆÀÒÙí\u0089¾¶©\u0083\u009F\u0080\u009Eqy?[pH[QI1 ?9\u0013\u0004\u0002\u0012\u001Däú", "\u0093ó\u009Bé©3u"));
    }
}
