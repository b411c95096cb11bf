/*
 * Writes the records of one brain, one record per call, into a fixed set of output files, one file
 * per record type, and copies or creates the files that attachments point to. The constructor
 * opens every writer, `Write` is the single path every record takes, and `Dispose` closes the
 * writers, so records can only be added between construction and disposal. While writing, it keeps
 * the ids of normal thoughts and of child-link targets, so `GetThoughtIdsWithoutParent` can report
 * root thoughts afterwards. `Reset` clears that state and empties the output folder so a
 * conversion can start over.
 */
using System.Diagnostics;
using WelreLio.Core.Directories;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using BrainDateTime = WelreLio.Time.DateTime;
using File = System.IO.File;
using FileInfo = System.IO.FileInfo;
using Path = System.IO.Path;

namespace WelreLio.Core.DataExchange.Converters;

public sealed class BrainToOutputsConverter : IDisposable {
	private static readonly ILogger Logger = LogManager.GetLogger(Unscramble(
		"ôÏË÷Î¢£¿ö\u009C\u0089\u009F\u0091ÕGkeyZ^N\\Z,.5y\u001D\n\u0002\u0005\u001Fóüêäî\u008AèÝ×¶¢¼¦µ\u008C\u0084»\u0097b", ""));

	private readonly string _outputFolder;

	private readonly Action<string> _progress;

	/// <summary>
	/// Keyed by exact runtime type, because `Write` looks up `record.GetType()`; a record whose
	/// type has no entry makes that lookup throw `KeyNotFoundException`.
	/// </summary>
	private readonly Dictionary<Type, StreamWriter> _writers = new();

	/// <summary>
	/// Holds the `ThoughtIdB` of every Child link written, that is, every thought that has a
	/// parent.
	/// </summary>
	private readonly HashSet<Guid> _childThoughtIds = new();
	/// <summary>
	/// Counts `Write` calls since construction or the last `Reset`, and drives the progress and log
	/// intervals.
	/// </summary>
	private int _writtenCount;

	public BrainToOutputsConverter(string brainName, Guid brainId,
		string outputFolder,
		IBrainFilePathResolverFactory pathResolverFactory, string sourceBrainFolder,
		Action<string> progress) {
		BrainName = brainName;
		BrainId = brainId;
		SourceBrainFolder = sourceBrainFolder;
		_outputFolder = outputFolder;
		_progress = progress;
		SourcePathResolver = pathResolverFactory.Create(sourceBrainFolder);
		// Source and output use separate resolvers, so the same attachment can resolve to a path
		// under each root.
		OutputPathResolver = pathResolverFactory.Create(outputFolder);

		PendingFileCopies = new();
		NormalThoughtIds = new HashSet<Guid>();

		// Each writer is opened with append false, so existing output files are truncated as soon
		// as the converter is built; the output folder must already exist.
		OpenWriters();
	}


	public string SourceBrainFolder { get; }
	public Guid BrainId { get; }
	public string BrainName { get; }
	public IBrainFilePathResolver OutputPathResolver { get; }
	public IBrainFilePathResolver SourcePathResolver { get; }
	public List<Tuple<string, string, Guid>> PendingFileCopies { get; }
	public HashSet<Guid> NormalThoughtIds { get; }

	private void OpenWriters() {
		_writers.Add(typeof(Thought), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.ThoughtsFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(Link), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.LinksFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(Attachment), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.AttachmentsFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(ChatMessage), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.ChatMessagesFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(Brain), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.BrainFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(Note), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.NotesFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(Relation), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.RelationsFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(Jump), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.JumpsFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(ThoughtType), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.ThoughtTypesFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(Jumpview), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.JumpviewsFile), false, OutputFileNames.Encoding));
		_writers.Add(typeof(Relationship), new StreamWriter(Path.Combine(_outputFolder,
			OutputFileNames.RelationshipsFile), false, OutputFileNames.Encoding));
	}

	/// <summary>
	/// The result is a copy of normal thought ids that never appeared as a child target, so later
	/// writes don't change it. For example, with thoughts A, B and C and one Child link A→B, the
	/// result is A and C, in no guaranteed order.
	/// </summary>
	public IReadOnlyCollection<Guid> GetThoughtIdsWithoutParent() =>
		new List<Guid>(NormalThoughtIds.Where(thoughtId =>
			!_childThoughtIds.Contains(thoughtId))).AsReadOnly();

	public void Write<
		T>(T record) where T : OutputRecord {
		// `BrainId` is overwritten on every record, so the caller's value never reaches the file.
		record.BrainId = BrainId;

		RecordWriter.Write(record, _writers[record.GetType()]);

		// Only normal thoughts and Child links update the tracking sets; every other record is
		// just written.
		switch (record) {
			case Thought thought when thought.Kind == ThoughtKind.Normal:
				NormalThoughtIds.Add(thought.Id);
				break;

			case Link link when link.Relation == RelationType.Child:
				_childThoughtIds.Add(link.ThoughtIdB);
				break;
		}

		_writtenCount = _writtenCount + 1;

		// Progress is reported at 100, 200 and so on, and at 1000 both progress and the log fire.
		if (_writtenCount % 100 == 0) {
			_progress(Unscramble("", "Æn\u0097\u0014") + $"{_writtenCount:N0}" +
			          Unscramble("", ""));
		}

		if (_writtenCount % 1000 == 0) {
			Logger.Info(
				LogMessage.Create(
					record.GetType().Name + Unscramble("gD", "|j½¸¬.Ç[") +
					$"{_writtenCount:#,#}"));
		}
	}

	public void Reset() {
		_writtenCount = 0;
		NormalThoughtIds.Clear();
		_childThoughtIds.Clear();
		PendingFileCopies.Clear();

		// The writers are closed before the folder is deleted, because open streams still hold
		// their files.
		CloseWriters();

		_writers.Clear();

		// This also removes every attachment file already copied or written into the output
		// folder.
		Directory.Delete(_outputFolder, true);
		Directory.CreateDirectory(_outputFolder);

		OpenWriters();
	}

	public Guid AddLink(Guid thoughtIdA, Guid thoughtIdB,
		LinkMeaning meaning = LinkMeaning.Normal,
		RelationType relation = RelationType.Child,
		string name = null, BrainDateTime? creationDateTime = null,
		Guid? typeId = null, LinkKind kind = LinkKind.Normal) {
		var link = Link.Create();

		// When at least one end is non-empty, the id comes from both ids concatenated in order.
		// The same pair gives the same id on every run, while A→B and B→A get different ids. When
		// both ends are empty, the id from `Link.Create` is kept.
		if (!thoughtIdA.Equals(Guid.Empty) ||
		    !thoughtIdB.Equals(Guid.Empty)) {
			link.Id =
				CreateDeterministicId($"{thoughtIdA}{thoughtIdB}");
		}

		link.BrainId = BrainId;
		link.Meaning = meaning;
		link.Relation = relation;
		link.ThoughtIdA = thoughtIdA;
		link.ThoughtIdB = thoughtIdB;
		link.Kind = kind;

		// Optional values are set only when given; otherwise the defaults from `Link.Create` stay.
		if (typeId != null) {
			link.TypeId = typeId.Value;
		}

		if (creationDateTime != null) {
			link.CreationDateTime = creationDateTime.Value;
		}

		if (!string.IsNullOrEmpty(name)) {
			link.Name = name;
		}

		Write(link);

		return link.Id;
	}

	public void AddNote(string content, Guid thoughtId) {
		// The Markdown note file name serves as both name and location, and the size is
		// `content.Length` in characters, not bytes.
		var attachment = new Attachment(BrainId, thoughtId,
			Attachment.SourceType.Thought, BrainFilePathResolver.GetNoteFileName(NoteType.Markdown),
			BrainFilePathResolver.GetNoteFileName(NoteType.Markdown), content.Length,
			DateTime.UtcNow, AttachmentType.InternalFile, 0d);

		attachment.NoteType = NoteType.Markdown;

		var filePath = OutputPathResolver.GetFilePath(attachment);

		// The parent directory is created first because the resolved path may sit in a folder that
		// doesn't exist yet.
		Directory.CreateDirectory(Path.GetDirectoryName(filePath)!);
		File.WriteAllText(filePath, content);

		Write(attachment);
	}

	public Guid CreateDeterministicId(string value) {
		return DeterministicGuid.Create(BrainId, value);
	}

	/// <summary>
	/// An empty Guid maps to an empty Guid, so an absent reference stays absent instead of becoming
	/// a derived id.
	/// </summary>
	public Guid CreateDeterministicId(Guid value) {
		return value.Equals(Guid.Empty)
			? Guid.Empty
			: DeterministicGuid.Create(BrainId, value.ToString());
	}

	public void AddExternalAttachment(string name, string location,
		Guid thoughtId, bool isUrl) {
		// Names longer than 1024 characters are rejected before anything is written.
		if (name.Length > 1024) {
			throw new Exception(Unscramble("RJN\u0012V&g:=9C\u000F\t\u000C\u001Aôãõ÷\u0082üâûÍå¥\u00A0ú\u0095\u0087\u0080Ö\u0091jbt4", ""));
		}

		// External attachments record the location length as their size and have no timestamp.
		var attachment = new Attachment(BrainId, thoughtId,
			Attachment.SourceType.Thought, name, location,
			location.Length, null, isUrl ? AttachmentType.ExternalUrl : AttachmentType.ExternalFile, 0d);

		Write(attachment);
	}

	public void AddFileAttachment(string sourceFilePath, string name,
		long size, Guid thoughtId, bool isIcon) {
		// When the source file is missing, the error is logged and nothing is written.
		if (!File.Exists(sourceFilePath)) {
			Logger.Error(
				LogMessage.Create($"{Unscramble("", "GpÂV")}{thoughtId}{Unscramble("", "")}{sourceFilePath}{Unscramble("¾¹ÂÒÚ\u0095È«¯ñ¾¶\u008A\u0088Ô\u009Flob8qIY\u0014^: ##pE-\u0007\u000EàëçûøÊß\u0092Î©«¢õ²\u008C\u009EÑ\u009Ae'mgyB^T\\\u0011", "\u001BOÒU")}"));
			return;
		}

		var attachment = new Attachment(BrainId, thoughtId,
			Attachment.SourceType.Thought, name, name,
			size, new FileInfo(sourceFilePath).LastWriteTimeUtc,
			isIcon ? AttachmentType.Icon : AttachmentType.InternalFile, 0d);

		attachment.IsIcon = isIcon;

		var filePath = OutputPathResolver.GetFilePath(attachment);

		// When the target already exists, the error is logged and both the copy and the record are
		// skipped. Only the first of two attachments that resolve to the same path survives.
		if (File.Exists(filePath)) {
			Logger.Error(
				LogMessage.Create($"{Unscramble("", "×\u0003Ù±&JÊ")}{thoughtId}{Unscramble("", "È\u00A0\u008EÓÍ¦j£Äó\u0011>")}{sourceFilePath}{Unscramble("hk0,\u0014G\u000FU\u001Aêæô¸èÏÙÜ\u009B¶¡µ÷\u00AD\u0084\u0081\u0096Úlh}r>MM@\u001A $=3<\0\u0012R\u001BåâàµýÇÎÔÜ\u0091æ\u008C\u00A0¯\u0083\u008A\u0098\u009A\u009Bhy4lKE\\\u0017P*8s8\u0004H\u000C\u0004\u0018åÿ÷ý\u008E", "")}"));
			return;
		}

		Directory.CreateDirectory(Path.GetDirectoryName(filePath)!);
		// Copies without overwrite, so the check above decides which file is kept.
		File.Copy(sourceFilePath, filePath);

		Write(attachment);
	}

	public void Dispose() {
		CloseWriters();
	}

	/// <summary>
	/// Each writer is disposed on its own, so one failure is logged without stopping the rest. With
	/// a debugger attached, the rethrow ends the loop early.
	/// </summary>
	private void CloseWriters() {
		foreach (var entry in _writers) {
			try {
				entry.Value.Dispose();
			} catch (Exception ex) {
				Logger.Error(LogMessage.Create(
					$"{Unscramble("", " }äá\u0001\u009Dä/;")}{entry.Key}{Unscramble("\u009F\u008C", "uõ|½À\u0090¤")}{ex}"));

				if (Debugger.IsAttached) {
					throw;
				}
			}
		}
	}

	/// <summary>
	/// The seed is the sum of the first four key characters as a char. Each character is XORed with
	/// `(seed + index * 7) % 255`; for example, with a seed of 250, index 1 uses 257 % 255 = 2.
	/// Applying the same key again restores the input.
	/// </summary>
	private static string Unscramble(string text,
		string key) {
		var seed =
			(char)(key[0] + key[1] + key[2] +
			       key[3]);

		var chars = text.ToCharArray();

		for (var index = 0; index < chars.Length; index++) {
			chars[index] = (char)(chars[index] ^
			                      ((seed +
			                        index * 7) % 255));
		}

		return new string(chars);
	}
}
