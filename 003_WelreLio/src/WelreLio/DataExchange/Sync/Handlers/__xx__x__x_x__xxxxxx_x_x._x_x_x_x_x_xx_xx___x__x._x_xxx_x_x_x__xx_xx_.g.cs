using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.ClientServices;
using WelreLio.Common;
using WelreLio.DataExchange;
using WelreLio.DataExchange.Files;
using WelreLio.DataExchange.Model;
using WelreLio.DataExchange.Model.Slices;
using WelreLio.DataExchange.Results;
using WelreLio.DataExchange.SyncStore;
using WelreLio.Infrastructure.Logging;
namespace WelreLio.DataExchange.Sync.Handlers
{
    /// <summary>
    /// Handler that orchestrates the synchronization of a brain file: it prepares the sync files
    /// through a converter, runs a file sync operation, updates welrelio metadata and releases
    /// the operation afterwards. It can also export a brain slice.
    /// </summary>
    public sealed class SyncOrchestrationHandler
    {
        private readonly ISyncDataStore syncDataStore;
        private readonly IBrainFileRepository fileRepository;
        private readonly IBrainFilePathResolverFactory filePathResolverFactory;
        private readonly IClientLogic clientLogic;
        public SyncOrchestrationHandler(ISyncDataStore syncDataStore, IBrainFileRepository fileRepository, IBrainFilePathResolverFactory filePathResolverFactory, IClientLogic clientLogic)
        {
            this.syncDataStore = syncDataStore;
            this.fileRepository = fileRepository;
            this.filePathResolverFactory = filePathResolverFactory;
            this.clientLogic = clientLogic;
        }
        public SyncResult Synchronize(BrainFileConverter converter, string sourceFilePath, Guid storeBrainId, Guid userId, bool isSlice, Guid sliceBrainId, Guid sliceParentId, CancellationToken? cancellationToken, Action<string> reportProgress)
        {
            Log.Debug(LogMessage.Format(DecodeString("ïÜÔ·\u00AD½¥´\u008B\u0085Ò\u008Aui}btJL\u001C\u0019\u0014>>0fC", "\u008E½ýb\u0014lÅ¥f") + converter.GetType().Name + DecodeString("", "") + sourceFilePath + DecodeString("²Ø", "\u0089!æ^È\u009F"), Array.Empty<object>()), 34);
            string syncFolder = syncDataStore.GetSyncFolder(storeBrainId);
            Directory.CreateDirectory(syncFolder);
            reportProgress(Localizer.Localize(DecodeString("!\u0002\u0006\u0012öÿ¼ËÅÆÊÜÒ¤\u008E°¬¾", "o:\u009A$c2Ã¬¿2b"), 0, false));
            string workingFolder = syncDataStore.GetWorkingFolder(storeBrainId);
            Directory.CreateDirectory(workingFolder);
            Guid brainId;
            PreparedSyncFiles prepared = converter.PrepareSyncFiles(sourceFilePath, workingFolder, userId);
            if (!prepared.Succeeded)
            {
                return SyncResult.Failed(prepared.ErrorMessage);
            }
            if (isSlice)
            {
                brainId = sliceBrainId;
            }
            else
            {
                if (clientLogic.IsBrainBlocked(prepared.BrainId, userId))
                {
                    return SyncResult.Failed(Localizer.Localize(converter.BlockedBrainMessage, 0, false));
                }
                brainId = prepared.BrainId;
            }
            MetadataCollectionResult metadata = null;
            string message = "";
            int associationCount;
            List<IconSet> iconSets;
            using (FileSyncOperation operation = new FileSyncOperation(sourceFilePath, brainId, syncFolder, filePathResolverFactory, workingFolder, reportProgress))
            {
                IReadOnlyCollection<Guid> topLevelIds;
                try
                {
                    metadata = converter.CollectMetadata(operation);
                }
                catch (Exception ex)
                {
                    Log.Error(LogMessage.Format(ex.ToString(), Array.Empty<object>()), 79);
                    return SyncResult.Failed(Localizer.Localize(DecodeString("WkRH\\\u001B{&$4*6\u0005(\u0006\tíûÔòêÄÅßÉ\u008D§¨±¸\u0080", "<\u0085gè"), 0, false));
                }
                if (metadata?.Succeeded != true)
                {
                    return SyncResult.Failed(Localizer.Localize(DecodeString("", ""), 0, false));
                }
                topLevelIds = operation.GetTopLevelBrainIds();
                if (isSlice)
                {
                    if (metadata.SourceBrainId != Guid.Empty)
                    {
                        operation.SyncElement(sliceParentId, metadata.SourceBrainId, ElementSyncMode.Full, ElementDeletionBehavior.Propagate, null, default(LinkKind?), default(Guid?), ElementSyncMergeConflictMode.TargetWins);
                    }
                    else
                    {
                        foreach (Guid item in topLevelIds)
                        {
                            operation.SyncElement(sliceParentId, item, ElementSyncMode.Full, ElementDeletionBehavior.Propagate, null, default(LinkKind?), default(Guid?), ElementSyncMergeConflictMode.TargetWins);
                        }
                    }
                }
                else if (!(converter is SqliteBrainFileConverter) && !(converter is SqliteBrainFileConverterV10))
                {
                    BrainSqlInfo sqlInfo = new BrainSqlInfo();
                    sqlInfo.Name = prepared.BrainName;
                    sqlInfo.ModificationDateTime = DateTime.UtcNow;
                    if (metadata.SourceBrainId != Guid.Empty)
                    {
                        sqlInfo.RootId = metadata.SourceBrainId;
                    }
                    else if (topLevelIds.Count == 1)
                    {
                        sqlInfo.RootId = topLevelIds.Single();
                    }
                    else
                    {
                        BrainRecord brainRecord = converter.CreateBrainRecord(prepared.BrainName, brainId);
                        operation.AddRecord<BrainRecord>(brainRecord);
                        sqlInfo.RootId = ((Brain)brainRecord).Id;
                        foreach (Guid item2 in topLevelIds)
                        {
                            operation.SyncElement(sqlInfo.RootId, item2, ElementSyncMode.Full, ElementDeletionBehavior.Propagate, null, default(LinkKind?), default(Guid?), ElementSyncMergeConflictMode.TargetWins);
                        }
                    }
                    List<ThoughtRecord> thoughts = new List<ThoughtRecord>();
                    BrainSqlInfo.AddThoughtRecords(thoughts, sqlInfo, brainId);
                    foreach (ThoughtRecord item3 in thoughts)
                    {
                        operation.AddRecord<ThoughtRecord>(item3);
                    }
                }
                message = Localizer.Localize(DecodeString("\"Qr©µ¶ÈÃ°£¯¾Š¼¯¥b¥ ©O{bC—K«³«ÀÛÍÞÔ¸}nDÜ®SX¾“‚ôðÀÚ¯®±©È­ž.¾es​¥œ“šeâì–ƒpOsjcJ§áôæ¶‚‡", "0_\u000C·\u0095ò"), 0, false);
                if (operation.FailedItems.Count() > 0)
                {
                    string csvFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), DecodeString("Èý÷ÖÂÜÆÕ¬¤\u0082³¶\u0096\u009D\u0091\u009FEe}|zT^", "") + DateTime.Now.ToString(DecodeString("lв\u008d곿•`z\u000e\u008b‡:#", "ô°Z\u0007ù\u0003Ü\n0U")) + DecodeString("¬ýèã", ""));
                    using (StreamWriter streamWriter = new StreamWriter(csvFile))
                    {
                        streamWriter.WriteLine(DecodeString("Äÿû\u0085ÊÜÖ\u00AD§¸¿³\u0083Ë\u009B\u0097um}x|H\u000BSM4&-=1\u0006\u0004\u0005\u000B_ñèæþ\u0082ÚÛÞÎµ©·ú\u0085\u009D\u009D\u009F\u0093b,zwQG]B\u0007", "¶\u0005Úùsâa6"));
                        foreach (Tuple<string, string, Guid> item4 in operation.FailedItems)
                        {
                            streamWriter.WriteLine(DecodeString("Ó°î˜ÖާÁ¸²¹ÂÐȼ²¤Œ‹ŠÍºãñÓ×ÇÎȤÞÛÞ—Ñ¤ž’›‡¡¬€ÜÑØâ´ƒ„|µÆ¾¢©©£„“À©ÝçèÐø­¤°û°”Y•ª‚w}m.!10I#", "²ÃI(") + item4.Item1);
                            streamWriter.WriteLine(DecodeString("lÜתŠÆŽà•Õo[oðáçÞ¾‘‰‹ˆ¾Ðß³º¸º©§®¡!ги і†zį™åæÌ®Ù1ª s(&šŽ‰ªž4,(Kb™ ,<‡jdež¤©ú¶‰‚šœ—‚‹k_3lŽ¯„ç¡Ž[ ýJb³™½Žv¯×/+:<L']9", "ByéÒ\u0083g\u009Dô9¢aà") + item4.Item2);
                            streamWriter.WriteLine(DecodeString("D\u007FqPK[Nn\u0004&86^K", " ÃZÑ\u008B#£\u0011m+") + item4.Item3);
                            streamWriter.WriteLine("");
                        }
                    }
                    message = message + DecodeString("\u0089\u0080", "ñ$\u0017V\u00AD") + Localizer.Localize(DecodeString("e^J.:;x\u000E\u000F\u0002\u0002\tåãÈúðÇÏÃËè§¿º²\u008C\u008E", "D®\u00036w\n\u001Bî"), new string[]
                    {
                        operation.FailedItems.Count().ToString(),
                        csvFile
                    });
                }
            }
            if (syncDataStore.HasMetadataVersion(storeBrainId, MetadataFormatVersion.Outdated, BrainMetadataFiles.Brains))
            {
                syncDataStore.ConvertMetadata(storeBrainId, MetadataFormatVersion.Outdated, MetadataFormatVersion.Current, BrainMetadataFiles.Brains);
            }
            else
            {
                using (StreamWriter writer = syncDataStore.OpenMetadataWriter(storeBrainId, MetadataFormatVersion.Current, BrainMetadataFiles.Brains))
                {
                    MetadataSerializer.Serialize((IEnumerable)new BrainMetadataEntry[]
                    {
                        new BrainMetadataEntry
                        {
                            BrainId = brainId
                        }
                    }, writer);
                }
            }
            associationCount = 0;
            using (StreamReader reader = syncDataStore.OpenMetadataReader(storeBrainId, MetadataFormatVersion.Current, BrainMetadataFiles.Associations))
            {
                associationCount = MetadataSerializer.Deserialize<BrainAssociation>(reader).Count();
            }
            if (associationCount == 0)
            {
                using (StreamWriter writer2 = syncDataStore.OpenMetadataWriter(storeBrainId, MetadataFormatVersion.Current, BrainMetadataFiles.Associations))
                {
                    MetadataSerializer.Serialize((IEnumerable)new BrainAssociation[]
                    {
                        BrainAssociation.Create(Guid.NewGuid(), brainId, DateTime.UtcNow)
                    }, writer2);
                }
            }
            if (syncDataStore.HasMetadataVersion(storeBrainId, MetadataFormatVersion.Outdated, IconMetadataFiles.IconSets))
            {
                syncDataStore.ConvertMetadata(storeBrainId, MetadataFormatVersion.Outdated, MetadataFormatVersion.Current, IconMetadataFiles.IconSets);
            }
            if (syncDataStore.HasMetadataVersion(storeBrainId, MetadataFormatVersion.Outdated, IconMetadataFiles.IconCatalog))
            {
                syncDataStore.ConvertMetadata(storeBrainId, MetadataFormatVersion.Outdated, MetadataFormatVersion.Current, IconMetadataFiles.IconCatalog);
            }
            if (isSlice)
            {
                iconSets = new List<IconSet>();
            }
            else
            {
                iconSets = prepared.IconSets;
            }
            Log.Info(LogMessage.Format(DecodeString("ØÍÇÆÒÌ¶¥¼´Á\u009F\u008E\u0085Ýce}sR@JR\u001D7>1:\u0005\u0014\u001D\u0013\tïæè¹", ""), Array.Empty<object>()), 194);
            return SyncResult.Succeeded(message, brainId, metadata.Summary, iconSets);
        }
        private static string DecodeString(string encoded, string key)
        {
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }
        public OperationResult<BrainSlice> ExportSlice(IBrainSession session, string content, Action<string> reportProgress)
        {
            try
            {
                return ExportSliceCore(session, content, reportProgress);
            }
            catch (Exception ex)
            {
                Log.Error(LogMessage.Format(DecodeString("7\u0013¤îêúÅ×ÚÜÓ\u00ADê¾»¼\u0093\u009F\u0086\u009Eg*fpvJH\u0014O00999E\u0018\u001CZñéüâø\u0084ß×Á´ç¡\u00A0¨\u008F\u0083\u009F\u009D:'", "") + ex, Array.Empty<object>()), 219);
                return ResultFactory<OperationResult<BrainSlice>>.Failure(new string[]
                {
                    ""
                });
            }
        }
        private OperationResult<BrainSlice> ExportSliceCore(IBrainSession session, string content, Action<string> reportProgress)
        {
            string tempFile = fileRepository.CreateTempFilePath();
            File.WriteAllText(tempFile, content);
            Guid publicId = Guid.NewGuid();
            Guid sliceStoreId = Guid.NewGuid();
            SyncResult syncResult = Synchronize(new SessionBrainConverter((BrainSession)session, true), tempFile, sliceStoreId, ((BrainSession)session).Account.UserId, true, publicId, ((Brain)((BrainSession)session).CurrentBrain).Id, default(CancellationToken?), reportProgress);
            OperationResult<BrainSlice> result;
            if (syncResult.WasSuccessful)
            {
                SliceSample sample = ((BrainSession)session).GetSliceSample(sliceStoreId, publicId);
                result = ((BrainSession)session).BuildSlice(((Brain)((BrainSession)session).CurrentBrain).Id, sample, true, false);
            }
            else
            {
                result = ResultFactory<OperationResult<BrainSlice>>.Failure(new string[]
                {
                    syncResult.ErrorMessage
                });
            }
            File.Delete(tempFile);
            return result;
        }
        private static readonly ILogger Log = LogManager.GetLogger(DecodeString("ùÜÞ\u0080»±¾°Ë¯\u009C\u0088g'TvjDiKY))!18J(\u001D\u0017öâüáùÑÙ\u009FûÐ¨»±©\u0091\u0080\u009F\u0099³gcu|G[", "å<ñ\u00992R¼Y"));
    }
}
