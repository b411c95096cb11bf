/*
 * Imports a source into a per-job sync-merge directory with a converter, then prepares that
 * directory for a later exchange. Convert calls the converter's Initialize against a per-job
 * import directory, picks the destination brain, and runs the converter inside a ConversionJob. It
 * then links the home thought or orphan thoughts, or adds brain settings, and writes a report of
 * skipped attachments. After the job is disposed it copies or creates meta.json, ensures a sync
 * point and copies the GUID maps. PasteTextOutline writes text to a temp file, runs Convert in
 * add-to-existing-brain mode, and pastes the result under the active thought.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Database;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class ConversionManager
    {
        private static readonly ILogger logger =
            LogManager.GetLogger("WelreLio.Core.DataExchange.Converters.ConversionManager");

        /// <summary>
        /// Resolves the per-job sync-merge, import and temp paths; the factory and client logic are
        /// used only inside Convert.
        /// </summary>
        private readonly CoreFilePathResolver coreFilePathResolver;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly ClientLogic clientLogic;

        public ConversionManager(CoreFilePathResolver coreFilePathResolver,
            IBrainFilePathResolverFactory brainFilePathResolverFactory, ClientLogic clientLogic)
        {
            this.coreFilePathResolver = coreFilePathResolver;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.clientLogic = clientLogic;
        }


        /// <summary>
        /// Every failure returns an error result with a localized message instead of throwing,
        /// except for exceptions from the steps outside the converter call. existingBrainId and
        /// existingThoughtId are read only when isAddedToOtherBrain is true.
        /// </summary>
        public ConversionManagerResult Convert(ConverterBase converter, string sourcePath,
            // The "id" of the import job, not the destinationBrainId
            Guid jobId, Guid userId, bool isAddedToOtherBrain, Guid existingBrainId, Guid existingThoughtId,
            CancellationToken? cancellationToken, Action<string> notificationDelegate)
        {
            logger.Debug(LogMessage.Create(
                $"Conversion starting. Type: {converter.GetType().Name}. Path: [{sourcePath}].", new object[] { }));
            // Both per-job directories are created before the converter runs, and CreateDirectory
            // does nothing if a directory already exists.
            var destinationDirectory = coreFilePathResolver.GetSyncMergeDir(jobId);
            Directory.CreateDirectory(destinationDirectory);


            // Initialize
            notificationDelegate(Localization.GetText("Import.ReadingData"));
            var importDirectory = coreFilePathResolver.GetSyncImportDir(jobId);
            Directory.CreateDirectory(importDirectory);
            // The converter reads the source and may write files into importDirectory, such as
            // meta.json or the GUID maps copied further down. It also reports the brain id and
            // name.
            var initializationResult = converter.Initialize(sourcePath, importDirectory, userId);
            if (!initializationResult.DidSucceed) return ConversionManagerResult.CreateError(initializationResult.Message);

            Guid destinationBrainId;
            // Add mode targets the caller's brain as given and skips the existence check. Create
            // mode refuses the import when this user already has a client brain with the id the
            // converter reported. SingleOrDefault throws if more than one brain matches.
            if (isAddedToOtherBrain)
                destinationBrainId = existingBrainId;
            else
            {
                // Check if this brain exists
                var existingBrain =
                    clientLogic.ClientBrains.SingleOrDefault(
                        b => b.BrainId == initializationResult.BrainId && b.UserId == userId);
                if (existingBrain != null)
                    return
                        ConversionManagerResult.CreateError(Localization.GetText(converter.BrainExistsLocalizationId));

                destinationBrainId = initializationResult.BrainId;
            }


            // Process
            ConversionResult result = null;
            var completionMessage = "";
            List<BrainAccessEntry> brainAccessEntries;
            // Leaving the using block, including through an early return, disposes the job before
            // the metadata and sync files are written.
            using (var conversionJob = new ConversionJob(sourcePath, destinationBrainId, destinationDirectory,
                brainFilePathResolverFactory, importDirectory, notificationDelegate))
            {
                try
                {
                    result = converter.Convert(conversionJob);
                }
                catch (Exception e)
                {
                    // The full exception goes only to the log; the caller gets the generic
                    // message.
                    logger.Error(LogMessage.Create(e.ToString(), new object[] { }));
                    return ConversionManagerResult.CreateError(Localization.GetText("Error.GenericErrorDetailsLogged"));
                }

                // A null result and a failed result are handled alike. An empty ErrorMessage, as
                // ConversionResult.CreateError() produces, is replaced by the generic message.
                if (result?.DidSucceed != true)
                    return ConversionManagerResult.CreateError(string.IsNullOrEmpty(result?.ErrorMessage)
                        ? Localization.GetText("Error.GenericErrorDetailsLogged") : result.ErrorMessage);
                // Orphans are read before any links below are added.
                var orphanThoughtIds = conversionJob.GetOrphanThoughtIds();

                // Edit mode. Just add child to existing brain

                if (isAddedToOtherBrain)
                {
                    // Normal case: create child to active thought
                    if (result.HomeThoughtId != Guid.Empty)
                    {
                        conversionJob.AddLink(existingThoughtId, result.HomeThoughtId);
                    }
                    // Otl import case: link orphans to active thought
                    else
                    {
                        foreach (var id in orphanThoughtIds)
                        {
                            conversionJob.AddLink(existingThoughtId, id);
                        }
                    }
                }
                // Create mode with non-Brain DB.
                // Create settings object and home thought, or link into existing.
                else if (!(converter is BRZConverter) && !(converter is JavaBrainConverter))
                {
                    var settings = new BrainSettings();
                    settings.BrainName = initializationResult.BrainName;
                    settings.ThumbnailDate = DateTime.UtcNow;

                    // User specified Home Thought case.
                    if (result.HomeThoughtId != Guid.Empty)
                    {
                        settings.HomeThoughtId = result.HomeThoughtId;
                    }
                    // OTL case. If only one, make it the home thought.
                    else if (orphanThoughtIds.Count == 1)
                    {
                        settings.HomeThoughtId = orphanThoughtIds.Single();
                    }
                    // OTL case. Create home thought and link orphans.
                    else
                    {
                        var homeThought = converter.CreateSimpleThought(initializationResult.BrainName, destinationBrainId);
                        conversionJob.AddEntity(homeThought);

                        settings.HomeThoughtId = homeThought.Id;

                        foreach (var id in orphanThoughtIds)
                        {
                            conversionJob.AddLink(settings.HomeThoughtId, id);
                        }
                    }

                    // BrainSettings.Update fills the list with BrainSetting entities for the
                    // destination brain, and each one is added to the job.
                    var entities = new List<BrainSetting>();
                    BrainSettings.Update(entities, settings, destinationBrainId);
                    foreach (var entity in entities)
                    {
                        conversionJob.AddEntity(entity);
                    }
                }

                completionMessage = Localization.GetText("Import.ConversionComplete");
                // The report goes to the user's Personal folder. Its name carries a local-time
                // stamp to the second, and hh is the 12-hour clock with no AM/PM marker. Each
                // entry is written as path, reason, thought or link, then a blank line.
                if (conversionJob.SkippedAttachmentPaths.Count() > 0)
                {
                    var logOuputPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                        "ConversionSkippedFolders" + DateTime.Now.ToString("_MM-dd-yy_hh-mm-ss") + ".txt");
                    using (var sw = new StreamWriter(logOuputPath))
                    {
                        sw.WriteLine("The following internal attachments were skipped during import:");
                        foreach (var entry in conversionJob.SkippedAttachmentPaths)
                        {
                            sw.WriteLine("Path: " + entry.Item1);
                            sw.WriteLine("Reason: " + entry.Item2);
                            sw.WriteLine($"Thought/Link: {entry.Item3}");
                            sw.WriteLine("");
                        }
                    }

                    // The warning is formatted with two arguments: the number of skipped entries
                    // and the report path.
                    completionMessage += "\n\n" + Localization.GetText("Import.SkippedFoldersWarning",
                        new string[]
                        {
                            conversionJob.SkippedAttachmentPaths.Count().ToString(), logOuputPath
                        });
                }
            }

            // Copy files generated by importer
            var metadataPath = Path.Combine(importDirectory, "meta.json");
            var destinationMetaDataPath = Path.Combine(destinationDirectory, "meta.json");
            // meta.json produced by the importer is copied as is; otherwise a metadata record
            // holding only BrainId is written. File.Copy is called without overwrite, so it throws
            // if the destination file already exists.
            if (File.Exists(metadataPath))
                File.Copy(metadataPath, Path.Combine(destinationDirectory, "meta.json"));
            else
                JsonFileEntityStore.WriteEntities(new[]
                {
                    new DataExchangeMetaData
                    {
                        BrainId = destinationBrainId
                    }
                }, destinationMetaDataPath);


            // Ensure SyncPoint exists
            var syncPointPath = Path.Combine(destinationDirectory, "syncpoints.json");
            // A new sync point, with a fresh id and the current UTC time, is written only when
            // reading the file yields no entries.
            var existingSyncPoints = JsonFileEntityStore.ReadEntities<SyncPoint>(syncPointPath);
            if (existingSyncPoints.Count() == 0)
            {
                var newSyncPoint = SyncPoint.CreateNew(Guid.NewGuid(), destinationBrainId, DateTime.UtcNow);
                JsonFileEntityStore.WriteEntities(new[]
                {
                    newSyncPoint
                }, syncPointPath);
            }

            // Copy files that are needed only for the first exchage
            var guidMapThoughtsPath = Path.Combine(importDirectory, "ImportGuidMapThoughts.txt");
            // The two GUID map files are copied only when the importer produced them.
            if (File.Exists(guidMapThoughtsPath))
            {
                File.Copy(guidMapThoughtsPath, Path.Combine(destinationDirectory, "ImportGuidMapThoughts.txt"));
            }
            var guidMapLinksPath = Path.Combine(importDirectory, "ImportGuidMapLinks.txt");
            if (File.Exists(guidMapLinksPath))
            {
                File.Copy(guidMapLinksPath, Path.Combine(destinationDirectory, "ImportGuidMapLinks.txt"));
            }
            // Add mode reports no access entries; create mode passes on those from initialization.
            if (isAddedToOtherBrain)
                brainAccessEntries = new List<BrainAccessEntry>();
            else
                brainAccessEntries = initializationResult.BrainAccessEntries;

            logger.Info(LogMessage.Create("Conversion was finished successfully!", new object[] { }));

            // result is non-null here because null and failed results returned earlier.
            return ConversionManagerResult.CreateSuccess(completionMessage, destinationBrainId,
                result.OrphanedAttachmentCount, brainAccessEntries);
        }


        /// <summary>
        /// Any exception, including one from the file steps or the paste, is logged and returned as
        /// an error holding a single empty message.
        /// </summary>
        public GenericResponse<ThoughtPasteResponseData> PasteTextOutline(BrainContext brainContext, string textOutline,
            Action<string> notificationDelegate)
        {
            try
            {
                return PasteTextOutlineInternal(brainContext, textOutline, notificationDelegate);
            }
            catch (Exception e)
            {
                logger.Error(
                    LogMessage.Create($"An exception occurred while trying to paste text outline: {e}",
                        new object[] { }));
                return Response.Response<GenericResponse<ThoughtPasteResponseData>>.CreateError(new[] { "" });
            }
        }

        private GenericResponse<ThoughtPasteResponseData> PasteTextOutlineInternal(BrainContext brainContext,
            string textOutline, Action<string> notificationDelegate)
        {
            var tempPath = coreFilePathResolver.GetTempFilePath();
            File.WriteAllText(tempPath, textOutline);

            // A fresh brain id is passed as existingBrainId with add mode on, so Convert skips the
            // existence check and writes output for that id under jobId. The same two ids then
            // build the clipboard bundle.
            var destinationBrainId = Guid.NewGuid();
            var jobId = Guid.NewGuid();
            // No cancellation token is passed.
            var result = Convert(new PlainTextConverter(brainContext), tempPath, jobId, brainContext.Brain.UserId, true,
                destinationBrainId, brainContext.ActiveThought.Id, null, notificationDelegate);
            GenericResponse<ThoughtPasteResponseData> resultResponse;
            if (result.DidSucceed)
            {
                var bundle = brainContext.CreateThoughtClipboardBundle(jobId, destinationBrainId);
                resultResponse = brainContext.PasteThoughts(brainContext.ActiveThought.Id, bundle, true);
            }
            else
            {
                resultResponse = Response<GenericResponse<ThoughtPasteResponseData>>.CreateError(new[]
                    { result.Message });
            }

            // The temp file is deleted after either branch, but not when an exception escapes to
            // PasteTextOutline.
            File.Delete(tempPath);

            return resultResponse;
        }
    }
}
