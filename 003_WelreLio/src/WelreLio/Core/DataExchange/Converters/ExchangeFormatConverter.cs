/*
 * Imports a source file through an ExchangeConverter into a brain's on-disk directory and reports
 * the outcome. The converter first extracts the source into an import directory, then writes
 * entities through a disposable ExchangeDataWriter. The imported roots are then linked either
 * under a parent thought of an existing brain or under a home thought of a new brain. Once the
 * writer is closed, brain info, access records, preferences and layout files are placed in the
 * brain directory. PasteExchangeData reuses the same path for pasted text by writing it to a
 * temporary file and merging the imported brain into the client brain. Logger names, log text and
 * localization keys pass through DecodeString before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using WelreLio.Client;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class ExchangeFormatConverter
    {
        /// <summary>
        /// Shared by all instances; its name is produced by DecodeString when the type is
        /// initialized.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("cV \u000E!;\u0008\u0006A5\u0012öî¼ÝÁÓÏðÄ\u00A0¢°¶¸\u0083Ã·\u0094m|tjkC_G\u0015\u0001&>!;\u0017\u001F\u001A\u0015ïÅîøüÃÎÀ", ""));

        /// <summary>
        /// Source of the brain, import and temporary file paths used below.
        /// </summary>
        private readonly BrainPathProvider _pathProvider;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        /// <summary>
        /// Consulted only for new-brain imports, to refuse a brain id the same user already has.
        /// </summary>
        private readonly BrainRegistry _brainRegistry;

        public ExchangeFormatConverter(BrainPathProvider pathProvider, IBrainFilePathResolverFactory filePathResolverFactory,
            BrainRegistry brainRegistry)
        {
            _pathProvider = pathProvider;
            _filePathResolverFactory = filePathResolverFactory;
            _brainRegistry = brainRegistry;
        }

        /// <summary>
        /// Runs extraction, the duplicate check, conversion, root linking, writing of brain
        /// metadata files and building of the result, in that order. workingBrainId selects the
        /// directories written to. The brain id given to the writer is targetBrainId when
        /// intoExistingBrain is true, and the extracted brain id otherwise. Failures in extraction,
        /// the duplicate check and conversion return before any metadata file is written.
        /// </summary>
        public ExchangeConversionResult TryConvertToExchangeFormat5Backup(ExchangeConverter converter, string sourceFilePath, Guid workingBrainId,
            Guid userId, bool intoExistingBrain, Guid targetBrainId, Guid parentThoughtId, CancellationToken? cancellationToken,
            Action<string> progress)
        {
            Logger.Info
            (
                LogMessage.Format(DecodeString("ºnfysoWB]W`4:4.\u0017\u0003\u001F\u001FQ¦ÙíëÇ\u0093\u0090", "¸À!_n4Ä³å") + converter.GetType()
                    .Name + DecodeString("\u009F\u0098ï§¹¼áÂ²", "\u0099]ïÊ¸") + sourceFilePath + DecodeString("±Ý", ""))
            );
            string brainDirectory = _pathProvider.GetBrainDirectory(workingBrainId);
            // CreateDirectory does not fail when the directory already exists, so a repeated
            // import into the same working id gets past this step.
            Directory.CreateDirectory(brainDirectory);
            progress.Invoke(Localizer.Get(DecodeString("\u0019:.\n\u001E\u0007TÓíîòôÊÌöØ´¦", "¾¾õÜëAÏ(\u0093ï\u009Eb0")));
            string importDirectory = _pathProvider.GetImportDirectory(workingBrainId);
            Directory.CreateDirectory(importDirectory);
            // Unpacks the source into importDirectory and yields the brain id, name and issues
            // that later steps rely on.
            ExtractionResult extractResult = converter.Extract(
                sourceFilePath,
                importDirectory,
                userId
            );
            if (!extractResult.Succeeded)
                return ExchangeConversionResult.Failure(extractResult.ErrorMessage);
            Guid brainId;
            if (intoExistingBrain)
            {
                brainId = targetBrainId;
            }
            else
            {
                // SingleOrDefault yields null when no entry matches this extracted brain id for
                // this user; any match turns the import into a localized failure.
                if ((from entry in _brainRegistry.Entries
                     where entry.BrainId == extractResult.BrainId &&
                           entry.UserId == userId
                     select entry).SingleOrDefault() != null)
                    return ExchangeConversionResult.Failure(Localizer.Get(converter.AlreadyImportedMessageKey));
                brainId = extractResult.BrainId;
            }

            // Stays null only on paths that return early, so it is set by the time Success reads
            // ThoughtCount.
            ConversionOutcome conversion = null;
            string message = "";
            List<ImportIssue> issues;
            // The writer is disposed when this block exits, including on the early returns inside
            // it, and always before the metadata files below are copied.
            using (ExchangeDataWriter writer = new ExchangeDataWriter(
                       sourceFilePath,
                       brainId,
                       brainDirectory,
                       _filePathResolverFactory,
                       importDirectory,
                       progress
                   ))
            {
                IReadOnlyCollection<Guid> topThoughtIds;
                try
                {
                    // Any exception from the converter is logged and turned into a localized
                    // failure instead of propagating.
                    conversion = converter.Convert(writer);
                }
                catch (Exception ex)
                {
                    Logger.Error
                    (
                        LogMessage.Format(ex.ToString())
                    );
                    return ExchangeConversionResult.Failure(Localizer.Get(DecodeString("", "")));
                }

                // A null conversion and an unsuccessful one are both treated as failure.
                if (conversion?.Succeeded != true)
                    return ExchangeConversionResult.Failure(Localizer.Get(DecodeString("WkRH\\\u001B{&$4*6\u0005(\u0006\tíûÔòêÄÅßÉ\u008D§¨±¸\u0080", "")));
                // Root thoughts of the written data; they are attached directly only when the
                // converter reports no home thought.
                topThoughtIds = writer.GetTopThoughtIds();

                // Existing brain: the converter's home thought, or each top thought when it
                // reports none, becomes a one-way child of parentThoughtId.
                if (intoExistingBrain)
                {
                    if (conversion.HomeThoughtId != Guid.Empty)
                    {
                        writer.AddLink
                        (
                            parentThoughtId,
                            conversion.HomeThoughtId,
                            LinkRelation.Child,
                            LinkDirection.OneWay,
                            null,
                            null,
                            null,
                            LinkKind.Normal
                        );
                    }
                    else
                    {
                        foreach (Guid thoughtId in topThoughtIds)
                        {
                            writer.AddLink
                            (
                                parentThoughtId,
                                thoughtId,
                                LinkRelation.Child,
                                LinkDirection.OneWay,
                                null,
                                null,
                                null,
                                LinkKind.Normal
                            );
                        }
                    }
                }
                else if (!(converter is BrainArchiveConverter || converter is BrainBackupConverter))
                {
                    // New brain from a converter that is neither an archive nor a backup
                    // converter. The home thought is chosen in order: the converter's home
                    // thought, else the single top thought, else a newly created thought named
                    // after the brain. For example, three top thoughts give a new home thought
                    // with three child links. Zero top thoughts also create a new home thought,
                    // but with no children.
                    BrainDefinition brainDefinition = new BrainDefinition();
                    brainDefinition.Name = extractResult.BrainName;
                    brainDefinition.CreatedUtc = DateTime.UtcNow;

                    if (conversion.HomeThoughtId != Guid.Empty)
                    {
                        brainDefinition.HomeThoughtId = conversion.HomeThoughtId;
                    }
                    else
                    {
                        if (topThoughtIds.Count == 1)
                        {
                            brainDefinition.HomeThoughtId = topThoughtIds.Single();
                        }
                        else
                        {
                            ThoughtEntity homeThought = converter.CreateHomeThought
                            (
                                extractResult.BrainName,
                                brainId
                            );
                            writer.Add<ThoughtEntity>(homeThought);
                            // The Id is recorded here so the loop below can use it as the parent
                            // of each child link.
                            brainDefinition.HomeThoughtId = homeThought.Id;

                            foreach (Guid thoughtId in topThoughtIds)
                            {
                                writer.AddLink
                                (
                                    brainDefinition.HomeThoughtId,
                                    thoughtId,
                                    LinkRelation.Child,
                                    LinkDirection.OneWay,
                                    null,
                                    null,
                                    null,
                                    LinkKind.Normal
                                );
                            }
                        }
                    }

                    // CreateEntities fills this list with the property entities describing the
                    // definition, and each one is then written through the writer.
                    List<BrainPropertyEntity> entities = new List<BrainPropertyEntity>();

                    BrainDefinition.CreateEntities
                    (
                        entities,
                        brainDefinition,
                        brainId
                    );

                    foreach (BrainPropertyEntity entity in entities)
                    {
                        writer.Add<BrainPropertyEntity>(entity);
                    }
                }

                message = Localizer.Get
                (
                    DecodeString("", "¡v(\u009Bj\u0091{Q")
                );

                // When the writer recorded missing files, a text report is written to the user's
                // Documents folder with a timestamp in its name. The message then gains a
                // localized note giving the count and the report path.
                if (writer.MissingFiles.Count() > 0)
                {
                    string reportPath = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                        DecodeString("n[U4,\"$7\n\u0002 \u0011èøÿóùâÄÞÝ¥µ½", "K47vÏ÷\u0095") + DateTime.Now.ToString(DecodeString("%ÌÅ¢òù\u0089ÒËæ¨¯ã¸±Î\u0099\u0082", "\u000Eã\u001DkC£")) +
                        DecodeString("¾ãæÑ", "ÜP.5É\u0018ò5C")
                    );

                    using (StreamWriter reportWriter = new StreamWriter(reportPath))
                    {
                        reportWriter.WriteLine(DecodeString("'\u0012ä¨éùñÈÄÅÐ®\u00A0î¼²\u0097\u008F\u0083\u0096ak.thWKRPR## (B\u001E\u0015\u0005\u001B¥ÿøóÑØÊÒ\u009D\u00A0¾\u00A0°\u008E\u0080Î\u009C\u0091td`m\u001A", "T*¸<v«\u0006xx\u001DU"));
                        // Each missing entry is written as three labelled lines (the two strings
                        // and the id), followed by a blank line.
                        foreach (Tuple<string, string, Guid> missingFile in writer.MissingFiles)
                        {
                            reportWriter.WriteLine(DecodeString("Óëåð¥\u0086", "6\"ÒX") + missingFile.Item1);
                            reportWriter.WriteLine(DecodeString("¯`m`uO\u0012\u000F", "\u0089~®Gº\u008E") + missingFile.Item2);
                            reportWriter.WriteLine(DecodeString("", "¨\u0006p8C¥\u0085") + missingFile.Item3);
                            reportWriter.WriteLine("");
                        }
                    }

                    message = message + DecodeString("\r\u0004", "\u0093t\rñ?") + Localizer.Get
                    (
                        DecodeString("ÆûíËÙÆ\u0097\u0093¬§¥¬\u0086\u008E·\u0097lckgotKCVV(*", "#i\u0094n¨ã+ç´lz"),
                        writer.MissingFiles.Count().ToString(),
                        reportPath
                    );
                }
            }

            // Brain info is copied from the extracted files when present. Otherwise a one-record
            // JSON-lines file holding only brainId is written.
            if (File.Exists(Path.Combine(importDirectory, BrainFileNames.BrainInfo)))
                File.Copy
                (
                    Path.Combine(importDirectory, BrainFileNames.BrainInfo),
                    Path.Combine(brainDirectory, BrainFileNames.BrainInfo)
                );
            else
                JsonLinesFile.Write
                (
                    new BrainInfoRecord[]
                    {
                        new BrainInfoRecord
                        {
                            BrainId = brainId
                        },
                    },
                    Path.Combine(brainDirectory, BrainFileNames.BrainInfo)
                );

            // An access record is created only when the access file reads back with no records, so
            // existing records are not joined by another.
            if (JsonLinesFile.Read<BrainAccessRecord>(Path.Combine(brainDirectory, BrainFileNames.AccessRecords)).Count() == 0)
                JsonLinesFile.Write
                (
                    new[] { BrainAccessRecord.Create(Guid.NewGuid(), brainId, DateTime.UtcNow) },
                    Path.Combine(brainDirectory, BrainFileNames.AccessRecords)
                );

            // Preferences and layout are optional; each is copied only if extraction produced it.
            if (File.Exists(Path.Combine(importDirectory, AuxiliaryFileNames.Preferences)))
                File.Copy
                (
                    Path.Combine(importDirectory, AuxiliaryFileNames.Preferences),
                    Path.Combine(brainDirectory, AuxiliaryFileNames.Preferences)
                );

            if (File.Exists(Path.Combine(importDirectory, AuxiliaryFileNames.Layout)))
                File.Copy
                (
                    Path.Combine(importDirectory, AuxiliaryFileNames.Layout),
                    Path.Combine(brainDirectory, AuxiliaryFileNames.Layout)
                );

            // Extraction issues are reported only for new-brain imports; an import into an
            // existing brain returns an empty list.
            if (intoExistingBrain)
            {
                issues = new List<ImportIssue>();
            }
            else
            {
                issues = extractResult.Issues;
            }

            Logger.Debug
            (
                LogMessage.Format(DecodeString("¦\u0083\u009D\u008Cg{c~qK\u000CD[2h)?3\r\u0018\u001A\u001Cä§ýàÿÀÏÂËÙ³¡¸¢Ã", "õxN)\u0091eOÃ<\u001B±¶"))
            );

            return ExchangeConversionResult.Success(
                message,
                brainId,
                conversion.ThoughtCount,
                issues
            );
        }

        #region HelpDes

        /// <summary>
        /// XORs each character with a mask that changes by position. The seed is the sum of the
        /// first four key characters, and character i is XORed with (seed + 7*i) mod 255, so masks
        /// stay in 0..254. For example, a seed of 300 masks the first character with 45 and the
        /// second with 52. XOR is its own inverse, so the same call maps encoded text back to plain
        /// text.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        #endregion

        /// <summary>
        /// Public paste entry point: any exception from the core path is logged and returned as a
        /// failed OperationResult rather than thrown.
        /// </summary>
        public OperationResult<PasteResult>
            PasteExchangeData(ClientBrain brain, string exchangeData, Action<string> progress)
        {
            try
            {
                return PasteExchangeDataCore(brain, exchangeData, progress);
            }
            catch (Exception ex)
            {
                Logger.Error
                (
                    LogMessage.Format(DecodeString("@f/seGNBM)( u3\0\t\u0004\n\rãé´ìÊÀÜÒ\u009E±¾ª³\u008F\u008FÏ\u0082\u0092%|riUM\u000FBX<?r6\u0015\u0013\u0002\u001C\u0012æ°±", "") + ex)
                );
                return ResultFactory<OperationResult<PasteResult>>.Failure(DecodeString("", ""));
            }
        }

        /// <summary>
        /// Writes the pasted text to a temporary file and imports it through ClientBrainConverter
        /// into an existing-brain import parented on the active thought. It then loads the imported
        /// brain from the working directory and merges it under the active thought.
        /// </summary>
        private OperationResult<PasteResult> PasteExchangeDataCore(ClientBrain brain,
                    string exchangeData, Action<string> progress)
        {
            string tempFilePath = _pathProvider.GetTempFilePath();
            File.WriteAllText(tempFilePath, exchangeData);
            // Both ids are new for every paste; because intoExistingBrain is true, the registry
            // check is skipped.
            var targetBrainId = Guid.NewGuid();
            var workingBrainId = Guid.NewGuid();

            var conversion = TryConvertToExchangeFormat5Backup
            (
                new ClientBrainConverter(brain),
                tempFilePath,
                workingBrainId,
                brain.Account.UserId,
                true,
                targetBrainId,
                brain.ActiveThought.Id,
                null,
                progress
            );

            OperationResult<PasteResult> result;
            if (conversion.Succeeded)
            {
                // Uses the same working and target ids passed to the import, matching the
                // directories and the brain id the writer used.
                WelreLio.Core.Model.Imports.ImportedBrain importedBrain = brain.LoadImportedBrain(workingBrainId, targetBrainId);
                result = brain.MergeImportedBrain(
                    brain.ActiveThought.Id,
                    importedBrain,
                    true,
                    false);
            }
            else
            {
                result = ResultFactory<OperationResult<PasteResult>>.Failure
                        (conversion.Message);
            }

            // Reached on both success and conversion failure, so the temporary file is removed in
            // either case.
            File.Delete(tempFilePath);

            return result;
        }
    }
}
