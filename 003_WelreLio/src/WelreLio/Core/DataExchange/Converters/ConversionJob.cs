/*
 * Collects converted entities into one JSON file per entity type under outputPath, stamping each
 * entity with the destination brain id, and copies note and attachment files into the output tree.
 * The constructor opens every writer through Initialize. Every Add method that writes anything
 * goes through AddEntity, and Dispose or Reset closes the writers. While writing, it records
 * normal thoughts and the targets of child links, so GetOrphanThoughtIds can report normal
 * thoughts that no child link points to. The Async methods do their work synchronously and return
 * completed tasks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using WelreLio.Core.Database;
using WelreLio.Core.Exceptions;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class ConversionJob : IDisposable
    {
        private static readonly ILogger logger =
            LogManager.GetLogger("WelreLio.Core.DataExchange.Converters.ConversionJob");

        private readonly string outputPath;
        private readonly Action<string> notificationDelegate;
        /// <summary>
        /// Writers are keyed by exact runtime type. AddEntity looks them up with GetType(), so a
        /// subclass or an unregistered type causes a KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, StreamWriter> streamWritersByType = new Dictionary<Type, StreamWriter>();
        private readonly HashSet<Guid> normalThoughtIds = new HashSet<Guid>();
        private readonly HashSet<Guid> thoughtIdsWithAParent = new HashSet<Guid>();

        /// <summary>
        /// Counts entities written since construction or the last Reset, and drives progress
        /// reporting.
        /// </summary>
        private int writtenEntityCount;

        public string WorkingDirectory { get; }

        public Guid DestinationBrainId { get; }

        public string SourcePath { get; }

        public BrainFilePathResolver OutputBrainFilePathResolver { get; }

        public BrainFilePathResolver SourceBrainFilePathResolver { get; }

        public List<Tuple<string, string, Guid>> SkippedAttachmentPaths { get; }


        public ConversionJob(string sourcePath, Guid destinationBrainId, string outputPath,
            IBrainFilePathResolverFactory brainFilePathResolverFactory, string workingDirectory,
            Action<string> notificationDelegate)
        {
            SourcePath = sourcePath;
            DestinationBrainId = destinationBrainId;
            WorkingDirectory = workingDirectory;
            this.outputPath = outputPath;
            this.notificationDelegate = notificationDelegate;
            // Source paths resolve against the working directory and output paths against
            // outputPath.
            SourceBrainFilePathResolver = brainFilePathResolverFactory.CreateWithBaseDirectory(workingDirectory);
            OutputBrainFilePathResolver = brainFilePathResolverFactory.CreateWithBaseDirectory(outputPath);
            SkippedAttachmentPaths = new List<Tuple<string, string, Guid>>();
            // The files are opened at once, so outputPath must already exist; StreamWriter does
            // not create directories.
            Initialize();
        }

        private void Initialize()
        {
            // append is false, so any existing file is truncated. Dictionary.Add throws on a
            // duplicate key, which is why Reset clears the dictionary before calling this again.
            streamWritersByType.Add(typeof(Thought),
                new StreamWriter(Path.Combine(outputPath, "thoughts.json"), false, DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(Link),
                new StreamWriter(Path.Combine(outputPath, "links.json"), false, DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(Attachment),
                new StreamWriter(Path.Combine(outputPath, "attachments.json"), false, DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(SyncPoint),
                new StreamWriter(Path.Combine(outputPath, "syncpoints.json"), false, DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(Tombstone),
                new StreamWriter(Path.Combine(outputPath, "tombstones.json"), false, DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(BrainSetting),
                new StreamWriter(Path.Combine(outputPath, "settings.json"), false, DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(ModificationLog),
                new StreamWriter(Path.Combine(outputPath, "modificationlogs.json"), false,
                    DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(BrainUser),
                new StreamWriter(Path.Combine(outputPath, "brainusers.json"), false, DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(CalendarEvent),
                new StreamWriter(Path.Combine(outputPath, "calendarevents.json"), false,
                    DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(FieldDefinition),
                new StreamWriter(Path.Combine(outputPath, "fielddefinitions.json"), false,
                    DataExchangeConstants.ENCODING));
            streamWritersByType.Add(typeof(FieldInstance),
                new StreamWriter(Path.Combine(outputPath, "fieldinstances.json"), false, DataExchangeConstants.ENCODING));
        }

        /// <summary>
        /// A normal thought counts as an orphan when it never appears as ThoughtIdB of a Child
        /// link. With normal thoughts A and B and a Child link from A to B, the result is {A}. Both
        /// sets are checked at call time, so the order in which thoughts and links were added does
        /// not matter. The result is copied to a list, so later writes do not change it.
        /// </summary>
        public IReadOnlyCollection<Guid> GetOrphanThoughtIds()
        {
            return normalThoughtIds.Where(i => !thoughtIdsWithAParent.Contains(i)).ToList().AsReadOnly();
        }

        public void AddEntity<T>(T entity) where T : SyncEntityBase
        {
            // Any BrainId the caller set is overwritten before the entity is written.
            entity.BrainId = DestinationBrainId;
            JsonFileEntityStore.WriteEntity(entity, streamWritersByType[entity.GetType()]);

            // Logic for homeThoughtId on OTL import
            if (entity is Thought thought)
            {
                // Only Normal thoughts are tracked, so thoughts of other kinds are never reported
                // as orphans.
                if (thought.Kind == ThoughtKind.Normal)
                {
                    normalThoughtIds.Add(thought.Id);
                }
            }
            else if (entity is Link link)
            {
                // Only Child links mark a parent; Parent and Jump links leave ThoughtIdB unmarked.
                if (link.Relation == LinkRelation.Child)
                {
                    thoughtIdsWithAParent.Add(link.ThoughtIdB);
                }
            }

            writtenEntityCount++;
            // Progress is reported every 100 entities, for example "Processed 1,200 objects". A
            // debug line is written every 1000, named after the type of the entity that reached
            // that mark.
            if (writtenEntityCount % 100 == 0)
            {
                notificationDelegate($"Processed {writtenEntityCount:N0} objects");
            }
            if (writtenEntityCount % 1000 == 0)
            {
                logger.Debug(LogMessage.Create($"{entity.GetType().Name}: {writtenEntityCount:#,#}", new object[] { }));
            }
        }

        public void Reset()
        {
            writtenEntityCount = 0;
            // Writers are closed before the directory is deleted, because open file handles can
            // block the deletion. If disposal throws, the rest of the reset does not run.
            DisposeWriters();
            streamWritersByType.Clear();
            normalThoughtIds.Clear();
            thoughtIdsWithAParent.Clear();
            SkippedAttachmentPaths.Clear();

            // The recursive delete also removes note and attachment files that were already copied
            // in.
            Directory.Delete(outputPath, true);
            Directory.CreateDirectory(outputPath);

            Initialize();
        }

        public void AddLink(Guid thoughtIdA, Guid thoughtIdB)
        {
            // Uses the default Child relation of the full overload.
            AddLink(thoughtIdA, thoughtIdB, LinkMeaning.UserDefined);
        }

        public void AddLink(Guid thoughtIdA, Guid thoughtIdB, LinkMeaning linkMeaning, LinkRelation linkRelation = LinkRelation.Child)
        {
            var link = Link.CreateNew();
            // The id is built only from the ordered pair of endpoints, so a repeated A to B pair
            // gets the same id, while B to A gets a different one.
            link.Id = GetGuid(thoughtIdA.ToString() + thoughtIdB.ToString());
            link.BrainId = DestinationBrainId;
            link.Meaning = linkMeaning;
            link.Relation = linkRelation;
            link.ThoughtIdA = thoughtIdA;
            link.ThoughtIdB = thoughtIdB;
            this.AddEntity(link);
        }

        public void AddNote(string noteText, Guid sourceThoughtId)
        {
            const string notesFileName = "notes.html";

            // The attachment stores the fixed name notes.html, while the file goes to the
            // resolver's path. The recorded size is the character count of noteText, not its byte
            // count.
            var notesLocation = OutputBrainFilePathResolver.ResolveNotesFilePath(sourceThoughtId);
            var notes = new Attachment(DestinationBrainId, sourceThoughtId, Attachment.EntityType.Thought, notesFileName,
                notesFileName, noteText.Length, DateTime.UtcNow, AttachmentType.Note);
            // The directory is created first because File.WriteAllText does not create
            // directories.
            Directory.CreateDirectory(Path.GetDirectoryName(notesLocation));
            File.WriteAllText(notesLocation, noteText);
            this.AddEntity(notes);
        }

        public Guid GetGuid(string oldValue)
        {
            return GuidUtility.Create(DestinationBrainId, oldValue);
        }

        public Guid GetGuid(Guid oldValue)
        {
            // An empty id stays empty, so "no id" is not turned into an id that looks real.
            if (oldValue.Equals(Guid.Empty)) return Guid.Empty;
            return GuidUtility.Create(DestinationBrainId, oldValue.ToString());
        }

        public void AddExternalAttachment(string name, string location, Guid sourceThoughtId, bool isUrl = false)
        {
            // Only name is checked against 1024 characters. location is stored as it is, and its
            // character count is recorded as the size, with no timestamp.
            if (name.Length > 1024)
            {
                throw new Exception("One of the exteranal URLs is too long.");
            }
            var attachment = new Attachment(DestinationBrainId, sourceThoughtId, Attachment.EntityType.Thought, name,
                location, location.Length, null, isUrl ? AttachmentType.InternetLink : AttachmentType.ExternalFile);
            this.AddEntity(attachment);
        }

        public Guid AddInternalFileAttachment(string path, string fileName, long size, Guid sourceThoughtId,
            bool isIcon = false, AttachmentType type = AttachmentType.File)
        {
            // A missing source file writes nothing and returns Guid.Empty; callers check for that
            // value.
            if (!File.Exists(path))
            {
                logger.Warn(
                    LogMessage.Create(
                        $"Trying to create Attachment for {sourceThoughtId} with file {path}, but the file does not exist. Attachment will not be created.",
                        new object[] { }));
                return Guid.Empty;
            }

            // The attachment's timestamp comes from the source file's last write time.
            var lastWriteTimeUtc = new FileInfo(path).LastWriteTimeUtc;
            var attachment = new Attachment(DestinationBrainId, sourceThoughtId, Attachment.EntityType.Thought, fileName,
                fileName, size, lastWriteTimeUtc, type);
            attachment.IsIcon = isIcon;
            var destinationPath = OutputBrainFilePathResolver.ResolveFullAttachmentLocation(attachment);
            // The destination is derived from the attachment, so a second file with the same name
            // on the same thought collides. It is skipped with Guid.Empty, and the first copy is
            // kept.
            if (File.Exists(destinationPath))
            {
                logger.Warn(LogMessage.Create(
                    $"Trying to create Attachment for {sourceThoughtId} with file {path}, but a file with the same name has already been added. Attachment will not be created.",
                    new object[] { }));
                return Guid.Empty;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
            File.Copy(path, destinationPath);
            this.AddEntity(attachment);
            return attachment.Id;
        }

        /// <summary>
        /// The entity is already written when the completed task is returned.
        /// </summary>
        public Task AddEntityAsync<T>(T entity) where T : SyncEntityBase
        {
            AddEntity(entity);
            return Task.CompletedTask;
        }

        /// <summary>
        /// BrainId is not set here, because AddEntity stamps it anyway. Unlike AddLink, this method
        /// also sets kind, name, color and type id.
        /// </summary>
        public Task AddLinkAsync(Guid thoughtIdA, Guid thoughtIdB, LinkMeaning linkMeaning, LinkRelation linkRelation,
            string name, WelreLio.Graphics.Color? color, Guid? typeId, LinkKind kind)
        {
            var link = Link.CreateNew();
            link.Id = GetGuid(thoughtIdA.ToString() + thoughtIdB.ToString());
            link.Meaning = linkMeaning;
            link.Relation = linkRelation;
            link.Kind = kind;
            link.Name = name;
            link.Color = color;
            link.TypeId = typeId;
            link.ThoughtIdA = thoughtIdA;
            link.ThoughtIdB = thoughtIdB;
            AddEntity(link);
            return Task.CompletedTask;
        }

        public Task AddNoteAsync(string noteText, Guid sourceThoughtId)
        {
            AddNote(noteText, sourceThoughtId);
            return Task.CompletedTask;
        }

        public Task AddExternalAttachmentAsync(string name, string location, Guid sourceThoughtId, bool isUrl)
        {
            AddExternalAttachment(name, location, sourceThoughtId, isUrl);
            return Task.CompletedTask;
        }

        public Task<Guid> AddInternalFileAttachmentAsync(string path, string fileName, long size, Guid sourceThoughtId,
            AttachmentType type)
        {
            // isIcon is always false on this path.
            return Task.FromResult(AddInternalFileAttachment(path, fileName, size, sourceThoughtId, false, type));
        }

        public void Dispose()
        {
            DisposeWriters();
        }

        /// <summary>
        /// Each writer gets its own try, so one failure does not stop the others from being
        /// disposed. The dictionary is not cleared here, so a second Dispose disposes the same
        /// writers again.
        /// </summary>
        private void DisposeWriters()
        {
            ExceptionDispatchInfo failure = null;
            foreach (var streamWriterByType in streamWritersByType)
            {
                try
                {
                    streamWriterByType.Value.Dispose();
                }
                catch (Exception e)
                {
                    logger.Warn(
                        LogMessage.Create(
                            $"Exception caught while trying to dispose StreamWriter for type {streamWriterByType.Key}: {e}",
                            new object[] { }));
                    // When a debugger is attached, the first failure is rethrown at once and the
                    // remaining writers are left open.
                    if (Debugger.IsAttached)
                        throw;
                    // Only the first exception is kept and is rethrown with its original stack;
                    // later failures are only logged.
                    failure = failure ?? ExceptionDispatchInfo.Capture(e);
                }
            }
            failure?.Throw();
        }
    }
}
