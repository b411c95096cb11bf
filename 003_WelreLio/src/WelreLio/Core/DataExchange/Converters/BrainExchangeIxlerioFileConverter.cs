/*
 * Imports an external file into brain storage and can also turn pasted text into thoughts under
 * the active thought. Import prepares the source in a per-storage import folder and picks the
 * target brain id. It then streams entities through a BrainImportWriter and links the imported
 * roots to a parent or home thought. Once the writer is disposed, it fills in the identity,
 * version, settings and style files. ImportText writes text to a temp file and imports it into
 * fresh storage through Import. It then copies the resulting thoughts into the open session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;
using WelreLio.Core.Storage;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
	public sealed class BrainExchangeIxlerioFileConverter
	{
		/// <summary>
		/// Supplies the brain, import and temp locations, all keyed by storage id.
		/// </summary>
		private readonly BrainStoragePaths _storagePaths;

		private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

		/// <summary>
		/// Used only to reject a new-brain import whose prepared brain id this user already owns.
		/// </summary>
		private readonly BrainRegistry _brainRegistry;

		private static readonly ILogger Logger = LoggerFactory.GetLogger(Decode("\u00025\u0001)\0\u0018éé\u00A0ÖóÑÏ\u009FüÞ²¬\u0091£\u0081\u0081\u0091\u0099\u0099c#WtL_UEJ > t\"\u0007\u0001\0\u0018öøûöÎêÏÛÝ¤¯£", "\u000Bê5+\u0015À\u009B>Ñuô,çÀü"));

		public BrainExchangeIxlerioFileConverter(BrainStoragePaths storagePaths, IBrainFilePathResolverFactory filePathResolverFactory, BrainRegistry brainRegistry)
		{
			_storagePaths = storagePaths;
			_filePathResolverFactory = filePathResolverFactory;
			_brainRegistry = brainRegistry;
		}

		/// <summary>
		/// Returns a failure result for a failed preparation, a duplicate brain, an importer
		/// exception or an unsuccessful outcome. With importIntoExistingBrain set, targetBrainId is
		/// used and the top-level imported thoughts are linked as children of parentThoughtId.
		/// Otherwise the brain id comes from the prepared file.
		/// </summary>
		public BrainImportResult Import(IBrainImporter importer, string filePath, Guid storageId, Guid userId, bool importIntoExistingBrain, Guid targetBrainId, Guid parentThoughtId, CancellationToken? cancellationToken, Action<string> reportProgress)
		{
			Logger.Debug(LogMessage.Create(Decode("", "±o¶ó\n\u00AD\u00A0") + importer.GetType().Name + Decode("\u0083\u0094ë£½¸íþ¾", "°5Ôò_v\u00AD@") + filePath + Decode("\u0082È", ".\u0018m,_\u000B¼\u0094Y"), new object[0]), 31);
			string brainFolder = _storagePaths.GetBrainFolder(storageId);
			Directory.CreateDirectory(brainFolder);
			reportProgress(Localizer.Translate(Decode("", "\u007F5·\u0011Ù.³Û"), (object)0, (object)false));
			string importFolder = _storagePaths.GetImportFolder(storageId);
			Directory.CreateDirectory(importFolder);
			// The importer unpacks or parses the source into importFolder here; the identity,
			// settings and styles files it leaves there are copied further down.
			ImportPreparation preparation = importer.Prepare(filePath, importFolder, userId);
			if (!preparation.Succeeded)
			{
				return BrainImportResult.Failure(preparation.ErrorMessage);
			}
			Guid brainId;
			if (importIntoExistingBrain)
			{
				brainId = targetBrainId;
			}
			else
			{
				// SingleOrDefault throws if more than one registry entry has the same brain id and
				// owner.
				if (_brainRegistry.Brains.SingleOrDefault((LocalBrains.BrainEntry entry) => entry.BrainId == preparation.BrainId && entry.OwnerId == userId) != null)
				{
					return BrainImportResult.Failure(Localizer.Translate(importer.BrainAlreadyExistsMessage, (object)0, (object)false));
				}
				brainId = preparation.BrainId;
			}
			ImportOutcome outcome = null;
			string message = "";
			List<ImportIssue> issues;
			// The writer is disposed on every path out of this block, including the early failure
			// returns below.
			using (BrainImportWriter writer = new BrainImportWriter(filePath, brainId, brainFolder, _filePathResolverFactory, importFolder, reportProgress))
			{
				IReadOnlyCollection<Guid> rootThoughtIds;
				try
				{
					outcome = importer.Import(writer);
				}
				catch (Exception ex)
				{
					Logger.Error(LogMessage.Create(ex.ToString(), new object[0]), 76);
					return BrainImportResult.Failure(Localizer.Translate(Decode(">ðûÿå°âÉÝß³¡¬\u0093¯\u0096\u0084\u0080½d|n\u007FqWg]^'\"*", "ÕF\u008CÒ\u000B)"), (object)0, (object)false));
				}
				// A null outcome also counts as failure, because null?.Succeeded is not equal to
				// true.
				if (outcome?.Succeeded != true)
				{
					return BrainImportResult.Failure(Localizer.Translate(Decode("´\u008Arh|;[FDTJV%\u0008&)\r\u001B4\u0012\näåÿéíÇÈÑØ\u00A0", ""), (object)0, (object)false));
				}
				// Captured before any links are added, so it holds only thoughts produced by the
				// importer.
				rootThoughtIds = writer.GetRootThoughtIds();
				if (importIntoExistingBrain)
				{
					// A single home thought from the importer is linked on its own; otherwise
					// every root is linked, so two roots give two child links from
					// parentThoughtId.
					if (outcome.HomeThoughtId != Guid.Empty)
					{
						writer.AddLink(parentThoughtId, outcome.HomeThoughtId, LinkRelation.Child, LinkDirection.Forward, null, null, null, LinkKind.Normal);
					}
					else
					{
						foreach (Guid rootThoughtId in rootThoughtIds)
						{
							writer.AddLink(parentThoughtId, rootThoughtId, LinkRelation.Child, LinkDirection.Forward, null, null, null, LinkKind.Normal);
						}
					}
				}
				else if (!(importer is BrainZipImporter) && !(importer is BrainXmlImporter))
				{
					BrainInfo brainInfo = new BrainInfo();
					brainInfo.Name = preparation.BrainName;
					brainInfo.CreatedUtc = DateTime.UtcNow;
					// The home thought is chosen in order: the importer's own home, then the sole
					// root. When the roots number zero or two or more, a new home thought is
					// written and each root is linked under it.
					if (outcome.HomeThoughtId != Guid.Empty)
					{
						brainInfo.HomeThoughtId = outcome.HomeThoughtId;
					}
					else if (rootThoughtIds.Count == 1)
					{
						brainInfo.HomeThoughtId = rootThoughtIds.Single();
					}
					else
					{
						Thought homeThought = importer.CreateHomeThought(preparation.BrainName, brainId);
						writer.Write<Thought>(homeThought);
						brainInfo.HomeThoughtId = ((Entity)homeThought).Id;
						foreach (Guid rootThoughtId in rootThoughtIds)
						{
							writer.AddLink(brainInfo.HomeThoughtId, rootThoughtId, LinkRelation.Child, LinkDirection.Forward, null, null, null, LinkKind.Normal);
						}
					}
					List<BrainAttribute> attributes = new List<BrainAttribute>();
					// Fills the list with the attribute entities that describe brainInfo; each is
					// written as a separate entity.
					BrainInfo.CreateEntities(attributes, brainInfo, brainId);
					foreach (BrainAttribute attribute in attributes)
					{
						writer.Write<BrainAttribute>(attribute);
					}
				}
				message = Localizer.Translate(Decode("üÑ³¥£¬ñ¥\u0082\u009A\u008DfxbqpHn[V2%5#;", "¤2ðí\u0083"), (object)0, (object)false);
				// Each failed item is a pair of strings plus a Guid, written as three labelled
				// lines followed by a blank line.
				if (writer.FailedItems.Count() > 0)
				{
					// The report goes to the user's Documents folder, and the current local time
					// is part of its file name.
					string reportPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Decode("", ";2ò^³g\u00A0Î\u008C\u0019o\u009A\rQüÄ6") + DateTime.Now.ToString(Decode("JQn\u0007U\\\u0012?4\u000B3\nD\u001D\u001ASöÿ", "ñUgfq;F")) + Decode("û¨\u009B\u009E", "Ó\u0093¸µYKM*û"));
					using (StreamWriter streamWriter = new StreamWriter(reportPath))
					{
						streamWriter.WriteLine(Decode("?\u001A\u001C\u00A0ááùðÌÝØÖØæ¤º¯\u0087\u009B\u009E\u0096\u0092&l`oCJXZ[+8 z\u0016\r\u001D\u0013]÷àûéÐÂÊ\u0095Ø¶¸¸¶¸Æ\u0084\u0099\u008Blxe\"", "\u0007Õ·ÖÔ\u0006"));
						foreach (Tuple<string, string, Guid> failedItem in writer.FailedItems)
						{
							streamWriter.WriteLine(Decode("\u0010&:=fC", "") + failedItem.Item1);
							streamWriter.WriteLine(Decode("7\t\u0012\tîæµ¶", "'ø\u009C¨") + failedItem.Item2);
							streamWriter.WriteLine(Decode("ÇòÎÝÈÞÉë\u0087»·\u008BÝÎ", "ïÈ\u0012È°") + $"{failedItem.Item3}");
							streamWriter.WriteLine("");
						}
					}
					// The translated text receives the failure count and the report path as its
					// two arguments.
					message = message + Decode("|w", "") + Localizer.Translate(Decode("³oy\u007Fej\u000B\u007FXS18*2\u001B\u000B\u0007\u0016\u001CòôÙôîÍÃßß", "\t9\t¯\tv¹·"), new string[] { writer.FailedItems.Count().ToString(), reportPath });
				}
			}
			// These file steps run after the writer has been disposed. File.Copy without an
			// overwrite flag throws if the destination file already exists.
			if (File.Exists(Path.Combine(importFolder, BrainFileNames.BrainIdentity)))
			{
				File.Copy(Path.Combine(importFolder, BrainFileNames.BrainIdentity), Path.Combine(brainFolder, BrainFileNames.BrainIdentity));
			}
			else
			{
				BrainJsonFile.Save((IEnumerable)new BrainIdentity[1]
				{
					new BrainIdentity
					{
						BrainId = brainId
					}
				}, Path.Combine(brainFolder, BrainFileNames.BrainIdentity));
			}
			// A version entry is created only when loading the versions file yields none.
			if (BrainJsonFile.Load<BrainVersion>(Path.Combine(brainFolder, BrainFileNames.Versions)).Count() == 0)
			{
				BrainJsonFile.Save((IEnumerable)new BrainVersion[1]
				{
					BrainVersion.Create(Guid.NewGuid(), brainId, DateTime.UtcNow)
				}, Path.Combine(brainFolder, BrainFileNames.Versions));
			}
			if (File.Exists(Path.Combine(importFolder, BrainDataFileNames.Settings)))
			{
				File.Copy(Path.Combine(importFolder, BrainDataFileNames.Settings), Path.Combine(brainFolder, BrainDataFileNames.Settings));
			}
			if (File.Exists(Path.Combine(importFolder, BrainDataFileNames.Styles)))
			{
				File.Copy(Path.Combine(importFolder, BrainDataFileNames.Styles), Path.Combine(brainFolder, BrainDataFileNames.Styles));
			}
			// Preparation issues are reported only for a new brain; imports into an existing brain
			// return an empty list.
			if (importIntoExistingBrain)
			{
				issues = new List<ImportIssue>();
			}
			else
			{
				issues = preparation.Issues;
			}
			Logger.Info(LogMessage.Create(Decode("êßÙÈ\u00A0¾\u00A0³\u008E\u0086Ï\u0081\u009Cv,usOA\\^X k!,\u0003\u0004\u000B\u0006\u000Fåÿýôæ\u0087", "\u009DYÒß"), new object[0]), 185);
			return BrainImportResult.Success(message, brainId, outcome.ThoughtCount, issues);
		}

		/// <summary>
		/// Builds a seed by adding the first four key characters and truncating the sum to a char.
		/// It then XORs each character with (seed + 7*i) % 255. For example, with a seed of 300,
		/// the character at index 2 is XORed with (300 + 14) % 255 = 59. Applying it twice with the
		/// same key returns the input.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((seed + i * 7) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// Any exception from the text import, the copy or the temp-file handling is logged and
		/// turned into a failure result instead of propagating.
		/// </summary>
		public OperationResult<PasteResult> ImportText(BrainSession session, string content, Action<string> reportProgress)
		{
			try
			{
				return ImportTextCore(session, content, reportProgress);
			}
			catch (Exception ex)
			{
				Logger.Error(LogMessage.Create(Decode("¨\u009E×\u009B~nqkV@_Y\u001E*/0/\u0013\u001A\n\u0012]óãûõÅ\u0087ÚÇÅª¤¶ø«\u0089Í\u0084\u009Ap~t8kCU@\u001B-<$;7\u000B\tIZ", "") + $"{ex}", new object[0]), 210);
				return ResultFactory<OperationResult<PasteResult>>.Failure(new string[] { "" });
			}
		}

		private OperationResult<PasteResult> ImportTextCore(BrainSession session, string content, Action<string> reportProgress)
		{
			// Import reads from a file path, so the pasted content is first written to a temp
			// file.
			string tempFile = _storagePaths.GetTempFileName();
			File.WriteAllText(tempFile, content);
			// Fresh ids give the text its own storage and brain. Passing importIntoExistingBrain
			// as true skips the registry duplicate check and links the imported roots under the
			// active thought's id.
			Guid brainId = Guid.NewGuid();
			Guid storageId = Guid.NewGuid();
			BrainImportResult importResult = Import(new TextImporter(session), tempFile, storageId, session.CurrentUser.Id, true, brainId, ((Entity)session.ActiveThought).Id, null, reportProgress);
			OperationResult<PasteResult> result;
			if (importResult.Succeeded)
			{
				// The imported thoughts are read back from the new storage and copied into the
				// session under the active thought.
				BrainSource.Reader source = session.OpenBrainSource(storageId, brainId);
				result = session.CopyThoughts(((Entity)session.ActiveThought).Id, source, true, false);
			}
			else
			{
				result = ResultFactory<OperationResult<PasteResult>>.Failure(new string[] { importResult.Message });
			}
			// Reached only when neither the import nor the copy has thrown.
			File.Delete(tempFile);
			return result;
		}
	}

	/// <summary>
	/// Immutable outcome of Import, built only through Failure and Success.
	/// </summary>
	public sealed class BrainImportResult
	{
		public bool Succeeded
		{
			get;
		}

		public string Message
		{
			get;
		}

		public Guid BrainId
		{
			get;
		}

		public int ThoughtCount
		{
			get;
		}

		public List<ImportIssue> Issues
		{
			get;
		}

		private BrainImportResult(bool succeeded, string message, Guid brainId, int thoughtCount, List<ImportIssue> issues)
		{
			Succeeded = succeeded;
			Message = message;
			BrainId = brainId;
			ThoughtCount = thoughtCount;
			Issues = issues;
		}

		public static BrainImportResult Failure(string message)
		{
			// A failure carries Guid.Empty, a zero count and an empty issue list, so callers can
			// read Issues without a null check.
			return new BrainImportResult(false, message, Guid.Empty, 0, new List<ImportIssue>());
		}

		/// <summary>
		/// The issues list is stored as passed, not copied.
		/// </summary>
		public static BrainImportResult Success(string message, Guid brainId, int thoughtCount, List<ImportIssue> issues)
		{
			return new BrainImportResult(true, message, brainId, thoughtCount, issues);
		}
	}
}
