/*
 * Imports an external file into sync storage as a brain, using a pluggable converter, then
 * arranges the storage folders so the brain can be used. ImportData checks the file with the
 * converter and picks the target brain id. It then runs the converter against a SQLite data access
 * object, links or roots the imported thoughts, and writes an error report if any items failed.
 * Last, it moves or creates the brain, history, thoughts and links files. ImportClientData writes
 * client content to a temp file, sends it through ImportData into a fresh storage id, and on
 * success has the client pull the resulting thoughts in beside its active thought. Decode turns
 * each embedded string pair into text at run time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Client;
using WelreLio.Core.Files;
using WelreLio.Core.Storage;
using WelreLio.Core.Sync;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class DataExchangeConvertBLogic {
        /// <summary>
        /// The injected services are stored once and used by every import; ImportData reaches
        /// storage only through the sync data store.
        /// </summary>
        private readonly ISyncDataStore _syncDataStore;
        private readonly TempFileProvider _tempFileProvider;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly IClientLogic _clientLogic;
        public DataExchangeConvertBLogic(ISyncDataStore syncDataStore, TempFileProvider tempFileProvider, IBrainFilePathResolverFactory filePathResolverFactory, IClientLogic clientLogic) {
            _syncDataStore = syncDataStore;
            _tempFileProvider = tempFileProvider;
            _filePathResolverFactory = filePathResolverFactory;
            _clientLogic = clientLogic;
        }

        /// <summary>
        /// Returns a failure outcome, without touching the brain folder, when preparation fails,
        /// the new brain already exists, the converter throws or the search result is not a
        /// success. Later steps run only after all of these checks pass.
        /// </summary>
        public ImportOutcome ImportData(IDataExchangeConverter converter, string filePath, Guid storageId, Guid ownerId, bool addToExistingBrain, Guid existingBrainId,
            Guid parentThoughtId,
            CancellationToken? cancellationToken,
            Action<string> progress) {
            _logger.Info(LogMessage.Format(Decode("ËàøëÁÙÁÐ¯©î¦¨\u0082\u0098\u0085\u0091n` 5HZZT\u0002\u001F", "§\\¾Å×õ»ºðu1\u0096Ü©") + converter.GetType().Name + Decode("óÄ»\u0093\u008Di2/M", "\u0010eÁ¦ëÌ\u001Cv") + filePath + Decode("õ\u0081", "ég5\"=É\u008B\u0007f")), 34);
            
            // Both folders are created before the converter sees them, so PrepareImport and the
            // data access object can write into them straight away.
            var importFolder = _syncDataStore.GetImportFolder(storageId);
            Directory.CreateDirectory(importFolder);
            progress(Localization.GetText(Decode("\u0013\u000C\u0018\0\u0004\tªÙ÷øÄÎÀÒø¢¾°", "îd´RãÖE±eCñ\u008D"), 0, false));

            string workFolder = _syncDataStore.GetWorkFolder(storageId);
            Directory.CreateDirectory(workFolder);
            ImportPreparation preparation = converter.PrepareImport(filePath, workFolder, ownerId);
            // An invalid preparation stops the import before a brain id is chosen, so only the
            // empty import and work folders are left behind.
            if (!preparation.IsValid)
                return ImportOutcome.Failure(preparation.ErrorMessage);

            Guid brainId;
            // When adding to an existing brain, the brain id from preparation is ignored. A new
            // brain is refused if the prepared id already exists for this owner.
            if (addToExistingBrain) brainId=existingBrainId;
            else
            {
                if (_clientLogic.BrainExists(preparation.BrainId, ownerId))
                    return ImportOutcome.Failure(Localization.GetText(converter.BrainExistsMessageKey, 0, false));
                else brainId=preparation.BrainId;
            }
            
            ImportResult searchResult = null;
            var message = "";

            // The data access object is disposed when this block ends, so the file moves below run
            // only after it is closed.
            using (var dataAccess = new SQLiteDataAccess(filePath, brainId, importFolder, _filePathResolverFactory, workFolder, progress))
            {
                try
                {
                    // Any exception from the converter is logged in full and turned into a failure
                    // outcome rather than thrown to the caller.
                    searchResult = converter.Import(dataAccess);
                }
                catch (Exception ex)
                {
                    _logger.Error(LogMessage.Format(ex.ToString()), 79);
                    return ImportOutcome.Failure(Localization.GetText(Decode("ü²µ¡§ò¤\u008F\u009F\u009DrnmPnQEC|Z2,=7\u0011%\u001F\u0010\u0019àè", "ä\u009EÆoú\u0016WH2"), 0, false));
                }
                // A null result counts as failure as well, so searchResult is known to be non-null
                // from here on, including at the final return.
                if (searchResult?.XmlSearchSuccess != true) return ImportOutcome.Failure(Localization.GetText(Decode("\u0087»¢¸¬Ë«\u0096\u0094g{yt[W^\\H\u0005-;74\u0008\u0018>\u0016çàëñ", ""), 0, false));
                // Root ids are read once here and used by both the existing-brain and new-brain
                // branches.
                var ids = dataAccess.GetRootThoughtIds();
                if (addToExistingBrain)
                {
                    // A root reported by the converter takes priority, and only that one is linked
                    // under the parent thought. Otherwise every root is linked, and zero roots
                    // gives no links at all.
                    if (searchResult.RootThoughtId!=Guid.Empty)
                    {
                        dataAccess.CreateLink(parentThoughtId, searchResult.RootThoughtId, LinkKind.Normal, LinkRelation.Child, null, null, null, LinkMeaning.Normal);
                    }
                    else
                    {
                        foreach (Guid rootId in ids)
                        {
                            dataAccess.CreateLink(parentThoughtId, rootId, LinkKind.Normal, LinkRelation.Child, null, null, null, LinkMeaning.Normal);
                        }
                    }
                }
                else
                {
                    // No settings records are written for these two converter types; every other
                    // converter gets a home thought and settings here.
                    if (!(converter is NativeBrainConverter or BrainArchiveConverter))
                    {
                        var settings = new BrainSettings();
                        settings.Name = preparation.BrainName;
                        settings.CreationDateTime = DateTime.UtcNow;
                        // The home thought is the converter's root if set, else the only root.
                        // With, say, three roots or with none, a new root thought is inserted and
                        // each existing root becomes its child.
                        if (searchResult.RootThoughtId!=Guid.Empty) settings.HomeThoughtId = searchResult.RootThoughtId;
                        else if (ids.Count == 1) settings.HomeThoughtId = ids.Single();
                        else
                        {
                            
                            var rootThought = converter.CreateRootThought(preparation.BrainName, brainId);
                            
                            dataAccess.Insert(rootThought);
                            settings.HomeThoughtId = rootThought.Id;

                            foreach (Guid rootId in ids)
                            {
                                dataAccess.CreateLink(settings.HomeThoughtId, rootId, LinkKind.Normal, LinkRelation.Child, null, null, null, LinkMeaning.Normal);
                            }
                        }
                        // Settings are turned into records keyed by brainId and inserted through
                        // the same data access object, so they land in the same import as the
                        // thoughts.
                        var settingRecords = new List<SettingRecord>();
                        BrainSettings.AddSettingRecords(settingRecords, settings, brainId);
                        foreach (var item in settingRecords) dataAccess.Insert(item);
                    }
                }

                message = Localization.GetText(Decode("c\\HP49z\u0018\r\u0007\u0006\u0012\u000CöåüôâÇÂÆÑ¡¿·", "=-\u00878\u0001"), 0, false);
                // Each import error adds one entry to a report file in the user's documents
                // folder, and the file name carries the current local time.
                if (dataAccess.ImportErrors.Count() > 0)
                {
                    var reportPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Decode("ơĬýĲĦĚĻÝĘčĺĽĿĬħĆĚĲĜĠ²¢ÂĞ ïÝ©ļöÏċī", "\u0083j\rÍ)¬+´_") + DateTime.Now.ToString(Decode("·¢»Ðah>cXwG^\u0010)&\u007F*\u0013", "Ðpm:j\u00825§¨\u008A")) + Decode("_\u000C\u0007ò", "\u000C²Àñ\u001B\u0087\u0092åÜ"));
                    using (var sw = new StreamWriter(reportPath))
                    {
                        // A single header line comes first, then for each error one line per tuple
                        // item followed by an empty separator line.
                        sw.WriteLine(Decode("~Y]\u001F \"87\r\u001E\u0019\u0019\u0019¥åýîÄÚÁ×Ñäª¦\u00AD\u0081\u0084\u0086\u0098\u0099j\u007Fa9WB\\P\u001C0!8(/\u0003\tT\u001F÷ûùùù\u0085ÅÞÊ®º»ì", "ºÁÈ»ÃëÐ¼¼ÚØç"));
                        foreach (var rce in dataAccess.ImportErrors)
                        {
                            sw.WriteLine(Decode("º\u0090\u008Ch=.", "\ta\u0088÷G°L\u0001â°Ó{") + rce.Item1);
                            sw.WriteLine(Decode("¥\u009Bg~{u\u0018\t", "3k\u009C¼.m") + rce.Item2);
                            sw.WriteLine(Decode("¸\u009B\u0095wnxc1iE]Q{h", "¦ïï Àʨ©ãᨾ") + $"{rce.Item3}");
                            sw.WriteLine("");
                        }
                    }
                    // The success message is extended with the error count and the report path, so
                    // the caller learns where the report is.
                    message += Decode("\u0017.", "îhÜèx") + Localization.GetText(Decode("Ìɩ£á°ÎÕºÆÍÎùßïõçĊЇȞȞȩŀʢʥģĚżƼƺƨÆͽڥ´ʴ´´", "ƶºÈħ°˶æķŲ±¢¹¸"), new string[]
                        {dataAccess.ImportErrors.Count().ToString(),reportPath});
                }
            }

            // A brain file produced by the import is moved over as is. Otherwise a new one is
            // written holding a single record with just brainId.
            if (_syncDataStore.FileExists(storageId, StorageFolder.Import, SyncFileNames.BrainFile))
            {
                _syncDataStore.MoveFile(storageId, StorageFolder.Import, StorageFolder.Brain, SyncFileNames.BrainFile);
            }
            else
            {
                using (var brainWriter = _syncDataStore.OpenWriter(storageId, StorageFolder.Brain, SyncFileNames.BrainFile))
                {
                    RecordSerializer.Write(new[]
                    {
                        new BrainRecord()
                        {
                            BrainId = brainId
                        }
                    }, brainWriter);
                }
            }
            var brainCount = 0;
            // The sync history is counted here so that a first record is added only when none
            // exist yet.
            using (var historyReader = _syncDataStore.OpenReader(storageId, StorageFolder.Brain, SyncFileNames.SyncHistoryFile))
            {
                brainCount = RecordSerializer.Read<BrainSyncRecord>(historyReader).Count();
            }

            if (brainCount == 0)
            {
                // Writes exactly one history record with a fresh id, brainId and the current UTC
                // time.
                using (var historyWriter = _syncDataStore.OpenWriter(storageId, StorageFolder.Brain, SyncFileNames.SyncHistoryFile))
                {
                    RecordSerializer.Write(new[] 
                    {
                        BrainSyncRecord.Create(
                            Guid.NewGuid(),
                            brainId,
                            DateTime.UtcNow
                        )

                    }, historyWriter);
                }
            }

            // The thoughts and links files are moved only if the import produced them; a missing
            // file is skipped without error.
            if (_syncDataStore.FileExists(storageId, StorageFolder.Import, ContentFileNames.ThoughtsFile))
            {
                _syncDataStore.MoveFile(storageId, StorageFolder.Import, StorageFolder.Brain, ContentFileNames.ThoughtsFile);
            }

            if (_syncDataStore.FileExists(storageId, StorageFolder.Import, ContentFileNames.LinksFile))
            {
                _syncDataStore.MoveFile(storageId, StorageFolder.Import, StorageFolder.Brain, ContentFileNames.LinksFile);
            }


            List<AttachmentFile> attachments;
            // Attachments from preparation are returned only for a new brain; adding to an
            // existing brain returns an empty list.
            if (addToExistingBrain) attachments=new List<AttachmentFile>();
            else attachments = preparation.Attachments;

            _logger.Debug(LogMessage.Format(Decode("©\u009E\u0096vb|fuLD\u0011O^5m22\u000C\0\u0003\u001F\u001Bá¬àïÂËÊÅÎ¢¾¾µ\u0099Æ", "aPhÐòð©¥ÎA")), 194);
            return ImportOutcome.Create(message, brainId, searchResult.Summary, attachments);
        }

        /// <summary>
        /// Wraps the core import so that any exception is logged and becomes a failed result with
        /// one empty message instead of propagating.
        /// </summary>
        public OperationResults.Result<ImportSummary> ImportClientData
        (ClientSession client
            ,string content
            ,Action<string> progress
            )
        {
            try
            {
                return ImportClientDataCore(client, content, progress);
            }
            catch (Exception e)
            {
                _logger.Error(LogMessage.Format(string.Concat(Decode(";ï¨êîþÁÛÆÐ¯©îº¿\u0080\u009F\u0083\u008Aec.btJFT\u0018K44=5\u0005I\u0004\u0018^õíàîÄ\u0088ÛÓÅ°ë½¬\u0094\u008B\u0087\u009B\u0099>+", ":Þrî1\u0091æ\u009C"), $"{e}")), 209);
                
                return OperationResults.Builder<OperationResults.Result<ImportSummary>>.Failed(new string[] { "" });
            }
        }


        private OperationResults.Result<ImportSummary> ImportClientDataCore
        (ClientSession client,
            string content, 
            Action<string> progress)
        {
            // The content goes through a temp file because ImportData and the converter work from
            // a file path.
            var tempPath = _tempFileProvider.CreateTempFilePath();
            File.WriteAllText(tempPath, content);
        
            // This new id is passed as the existing brain id with addToExistingBrain set, so
            // ImportData uses it directly and skips the brain-exists check.
            var brainId = Guid.NewGuid();

            // A fresh storage id gives this import its own import, work and brain folders.
            var storageId = Guid.NewGuid();
        
            // The parent thought is the client's active thought, so imported roots are linked
            // beneath it.
            var outcome = ImportData
                (new ClientDataConverter(client, true), 
                    tempPath,
                    storageId,
                    client.Account.OwnerId,
                    true, 
                    brainId, 
                    client.ActiveThought.Id,
                    null,
                    progress);

            OperationResults.Result<ImportSummary> remoteImportedClients;
            if (outcome.IsSuccess)
            {
                // Opens the database that ImportData just filled under this storage id and brain
                // id.
                var db = client.OpenBrainDatabase(storageId, brainId);

                remoteImportedClients = client.ImportThoughts(
                    client.ActiveThought.Id,
                    db,
                    true,
                    false);
            }
            else
            {
                // On failure the outcome's error text becomes the single message of the failed
                // result.
                remoteImportedClients = OperationResults.Builder<OperationResults.Result<ImportSummary>>.Failed(new string[]
                {
                    outcome.Error
                });
            }
            File.Delete(tempPath);
            return remoteImportedClients;
        }

        /// <summary>
        /// Only the first four key characters are used; their sum is the seed. Character i is XORed
        /// with (seed + 7i) % 255. For example, with seed 300, i = 0 uses 45 and i = 1 uses 52.
        /// Applying the same key again gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        private static readonly ILogger _logger = LogManager.GetLogger(Decode("", ""));
    }
}
