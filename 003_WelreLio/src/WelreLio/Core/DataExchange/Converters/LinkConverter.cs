/*
 * Imports an exported brain package, in a single file extension, into a target brain; export is
 * not supported. Analyze runs first: it unpacks the archive into the working folder and works out
 * the access entries, failing when the importing user ends up without one. Import then reads the
 * unpacked JSON stores in a fixed order, remapping every id through the context when the target
 * brain differs from the exported one. It moves attachment files into place, rewrites links inside
 * notes, and returns the brain's home thought.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Keza.Text;
using WelreLio.Client;
using WelreLio.Core.Entities;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
	public class LinkConverter : EntityConverter
	{
		/// <summary>
		/// Shared by subclasses; created once in the static constructor.
		/// </summary>
		protected static readonly ILogger Logger;

		/// <summary>
		/// Only ever set to false in the static constructor, so Analyze never adds a missing user's
		/// entry on its own and takes the failing branch instead.
		/// </summary>
		private static readonly bool GrantMissingAccess;

		static LinkConverter()
		{
			LinkConverter.Logger = LogManager.GetLogger(Decrypt("ÇòÄêÝ×Ôªå\u0091¶\u0092\u0082À±\u009DpjWaCOO[[&d\u001271\u0010\u0008\u0006\u000Fçûã¹Ü÷öðÕ¯¾ª¤©\u0081\u0099", ""));
			LinkConverter.GrantMissingAccess = false;
		}

		public override string Name => Decrypt("\u001C1\u0013\u0005\u0003\u000CQÇáæþÃÍÉþÓµ£¡®\u0084\u008C\u00AD¤§", "_PªúÌi\u0083");

		public override string Description => Decrypt("G~rsO\u0008nD^,\"$<", "ì`ÛÛ°»\u00807±ÐÎB");

		/// <summary>
		/// Each character is XORed with (w + 7 * index) % 255, where w is the sum of the first four
		/// key characters; because % binds tighter than ^, index 2 is XORed with (w + 14) % 255.
		/// Applying it twice with the same key gives back the input.
		/// </summary>
		private static string Decrypt(string text, string key)
		{
			char w = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] x = text.ToCharArray();
			for (int y = 0; y < x.Length; y++)
			{
				x[y] = (char)(x[y] ^ (w + (y * 7)) % 255);
			}
			return new string(x);
		}

		/// <summary>
		/// Import-only converter.
		/// </summary>
		public override bool SupportsExport => false;

		public override string[] FileExtensions => new string[]
		{
			Decrypt("ÖÉ¸", "\u0082\u008DBblåÆìL")
		};

		/// <summary>
		/// Expects exactly one Link in the link store, since Single throws otherwise. Entries for
		/// the Everyone accessor are dropped from what is granted.
		/// </summary>
		public override AnalyzeResult Analyze(string sourcePath, string workingFolder, Guid userId)
		{
			ZipHelper.Extract(sourcePath, workingFolder, false);
			Link link = Enumerable.Single<Link>(JsonStore.ReadAll<Link>(Path.Combine(workingFolder, ExportFiles.Link)));
			List<AccessEntry> accessEntries = Enumerable.ToList<AccessEntry>(JsonStore.ReadAll<AccessEntry>(Path.Combine(workingFolder, ExportFiles.Access)));
			List<AccessEntry> grantedEntries = Enumerable.ToList<AccessEntry>(Enumerable.Where<AccessEntry>(accessEntries, entry => entry.AccessorId != AccessorMigration.KnownAccessors.Everyone));
			bool noEntries = accessEntries.Count == 0;
			bool onlyEveryone = accessEntries.Count == 1 && accessEntries[0].AccessorId == AccessorMigration.KnownAccessors.Everyone;
			// A package with no entries, or only the Everyone entry, gives the importing user full
			// access.
			if (noEntries || onlyEveryone)
			{
				grantedEntries.Add(new AccessEntry(link.BrainId, userId, AccessLevel.FullAccess));
			}
			// SingleOrDefault throws if the user has more than one entry, so duplicates fail here
			// rather than count as present.
			bool userMissing = Enumerable.SingleOrDefault<AccessEntry>(grantedEntries, entry => entry.AccessorId == userId) == null;
			if (userMissing)
			{
				if (GrantMissingAccess)
				{
					grantedEntries.Add(new AccessEntry(link.BrainId, userId, AccessLevel.FullAccess));
					LinkConverter.Logger.Debug(LogMessage.Create(Decrypt("", "\u00071-E_ï\u009D \råýp9 Ñ") + string.Format("{0}", userId) + Decrypt("ÎÉ\u0084\u009F\u0091sj|;LF\u0010uL$%=\u001B\u0002\u000B\n\u0005\u000EÁåæëÙ\u0087ÙÔÏã¬¾\u00AD±\u0082ÃÔÓWbxk?O^\u0014Zb\r\u0015\u0015\u000B\"L\u0011\u000Fèäë¸´", ""), new object[0]));
				}
				else
				{
					LinkConverter.Logger.Info(LogMessage.Create(Decrypt("NcesQ^\u0011^^/!1?XI\u0004\u001F\u001B¥ïæèÓÍÁÂ\u009D±¸·«À\u008E\u009DÕ\u0092k\u007F2}EAG[Y'j86\u007F\u0012\u0005\u0011[ãêóòíÖ\u008CÖÔµº¦³®Ê", "\u00AD\u000CÃ\u0089õ6"), new object[0]));
					// The user lacks access and GrantMissingAccess is false, so Analyze fails
					// here.
					return AnalyzeResult.Failed(Messages.Get(Decrypt("UNZ^JKh\u0008&)\r\u001B>\u0018\nÄùçòÎÚÆÌØ\u00A0\u009E¡¼\u0092", ""), 0, false));
				}
			}
			// The empty string is passed unchanged as the second argument of Succeeded.
			return AnalyzeResult.Succeeded(link.BrainId, "", grantedEntries);
		}

		public override ImportResult Import(ImportContext context)
		{
			string path = Path.Combine(context.WorkingFolder, ExportFiles.Link);
			Link link = Enumerable.Single<Link>(JsonStore.ReadAll<Link>(path));
			// When false, ids are kept as exported; when true, every id read below goes through
			// context.MapId.
			bool isOtherBrain = context.TargetBrainId != link.BrainId;
			if (isOtherBrain)
			{
				// Keys are remapped but states kept. The link file is deleted and written again,
				// so later readers of the link store see the new keys.
				Dictionary<Guid, AttachmentState> attachmentStates = new Dictionary<Guid, AttachmentState>();
				foreach (KeyValuePair<Guid, AttachmentState> keyValuePair in link.AttachmentFileStates)
				{
					attachmentStates[context.MapId(keyValuePair.Key)] = keyValuePair.Value;
				}
				link.AttachmentFileStates = attachmentStates;
				File.Delete(path);
				JsonStore.WriteAll(new Link[]
				{
					link
				}, path);
			}
			foreach (Thought thought in JsonStore.ReadAll<Thought>(Path.Combine(context.WorkingFolder, ExportFiles.Thoughts)))
			{
				if (isOtherBrain)
				{
					thought.Id = context.MapId(thought.Id);
				}
				context.Add<Thought>(thought);
			}
			foreach (ThoughtLink thoughtLink in JsonStore.ReadAll<ThoughtLink>(Path.Combine(context.WorkingFolder, ExportFiles.Links)))
			{
				if (isOtherBrain)
				{
					thoughtLink.Id = context.MapId(thoughtLink.Id);
					if (thoughtLink.TypeId.HasValue)
					{
						thoughtLink.TypeId = new Guid?(context.MapId(thoughtLink.TypeId.Value));
					}
					thoughtLink.ThoughtIdA = context.MapId(thoughtLink.ThoughtIdA);
					thoughtLink.ThoughtIdB = context.MapId(thoughtLink.ThoughtIdB);
				}
				context.Add<ThoughtLink>(thoughtLink);
			}
			List<Tuple<Attachment, string>> missingFiles = new List<Tuple<Attachment, string>>();
			// The source path is looked up while the attachment still has its exported ids; the
			// target path is looked up only after remapping.
			foreach (Attachment attachment in JsonStore.ReadAll<Attachment>(Path.Combine(context.WorkingFolder, ExportFiles.Attachments)))
			{
				// Only these eight types carry a file or folder on disk; other attachments skip
				// all file handling.
				bool hasFile = attachment.Type == FileType.Attachment || attachment.Type == FileType.Folder || attachment.Type == FileType.Image || attachment.Type == FileType.Audio || attachment.Type == FileType.Video || attachment.Type == FileType.Object || attachment.Type == FileType.Zip || attachment.Type == FileType.Archive;
				string filePath = "";
				if (hasFile)
				{
					filePath = context.SourceFileLocator.GetPath(attachment);
				}
				if (isOtherBrain)
				{
					attachment.Id = context.MapId(attachment.Id);
					attachment.SourceId = context.MapId(attachment.SourceId);
				}
				if (hasFile)
				{
					string targetPath = context.TargetFileLocator.GetPath(attachment);
					Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
					if (attachment.Type == FileType.Folder)
					{
						if (Directory.Exists(filePath))
						{
							if (!Directory.Exists(targetPath))
							{
								// An existing target folder is never overwritten: the attachment
								// is logged and skipped, and is not added to the context.
								Directory.Move(filePath, targetPath);
							}
							else
							{
								LinkConverter.Logger.Warn(LogMessage.Create(Decrypt("", "\u0097!ß7-\n)") + targetPath + Decrypt("", "4L÷fc\u0091f\u008AþáT") + string.Format("{0}", attachment.SourceId), new object[0]));
								continue;
							}
						}
						else
						{
							// A missing source folder is only logged; the attachment is still
							// added.
							LinkConverter.Logger.Warn(LogMessage.Create(Decrypt("", "Ññð\u0097§²~") + filePath + Decrypt("T\u001Fíìã·ðÊØ\u0093ß¹¡¼¢óÄ¯\u0097\u008AuaawiMD\\\u0019%):<(\u001AJ6\r\u0016â\u00AD", "") + string.Format("{0}", attachment.SourceId), new object[0]));
						}
					}
					else
					{
						if (File.Exists(filePath))
						{
							if (!File.Exists(targetPath))
							{
								File.Move(filePath, targetPath);
							}
							else
							{
								LinkConverter.Logger.Warn(LogMessage.Create(Decrypt("", "y6y\u0099Í\u00AD") + targetPath + Decrypt("\rUW0,13'E\t\u000B\u0013òüü¶üÊÏ\u0092Î©«¢õ²\u008C\u009EÑ\u009Ae'czjFN\u0011Y\u001F5(74\u000C\rP\u0003\u0017èé½ºåÍÜÂÔªª¦°\u008F\u0089Î\u0090\u0092pbf`\0`[\\Xc", "¾ï??ÑÞ¾É¾á\u008Cuý\u0010") + string.Format("{0}", attachment.SourceId), new object[0]));
								continue;
							}
						}
						else
						{
							// A missing file is queued and searched for by name after all
							// attachments have been processed.
							missingFiles.Add(Tuple.Create(attachment, filePath));
						}
					}
				}
				// Notes are read from the target location, so any move above has already happened.
				if (attachment.IsNotes)
				{
					string text = "";
					string notesPath = context.TargetFileLocator.GetPath(attachment);
					if (File.Exists(notesPath))
					{
						text = File.ReadAllText(notesPath, Encoding.UTF8);
					}
					MatchCollection matchCollection = LinkPatterns.ItemLinkRegex.Matches(text);
					if (matchCollection.Count > 0)
					{
						StringBuilder stringBuilder = new StringBuilder();
						stringBuilder.Append(text);
						foreach (Match match in matchCollection)
						{
							// Offset of the reference just past the matched prefix; the reference
							// runs up to the next terminator character.
							int start = match.Index + 1 + BrainUri.Prefix.Length;
							string replacement = "";
							int length = text.Substring(start).IndexOf(Decrypt("\u0006", "3¼\u0095©Á4/µ\u0005"));
							if (length >= 1)
							{
								string reference = text.Substring(start, length);
								bool hasBrain = false;
								int separator = reference.IndexOf(Decrypt("3", ""));
								if (!reference.Contains(BrainUri.Prefix) && separator >= 1)
								{
									string thoughtKey;
									Guid thoughtId;
									// first and second find two more delimiters after the
									// separator; both positive means the reference carries a host
									// and a source brain key ahead of the thought key.
									int first = reference.Substring(separator + 1).IndexOf(Decrypt("È", "ªæeð;Ä\u0011ÛN(å\n"));
									int second = reference.Substring(separator + 1 + first + 1).IndexOf(Decrypt("\t", "Ì·³ítlµ~Z"));
									if (first > 0 && second > 0)
									{
										hasBrain = true;
									}
									// Encoded keys are assumed to share this length, so it is used
									// to cut both brain and thought keys out of the reference.
									string brainKey = IdEncoder.Encode(context.TargetBrainId);
									if (hasBrain)
									{
										string host = null;
										string sourceBrainKey = null;
										try
										{
											host = new Uri(BrainUri.Prefix + reference).Host;
											sourceBrainKey = reference.Substring((host + Decrypt("\u009C", "\u008D\u007FI]p")).Length, brainKey.Length);
											// Links pointing to a brain other than the exported
											// one are left untouched; continue moves on to the
											// next match.
											if (IdEncoder.Decode(sourceBrainKey) != link.BrainId)
											{
												continue;
											}
											thoughtKey = reference.Substring((host + Decrypt("»", "")).Length + (sourceBrainKey + Decrypt("Ã", "sò\u0098íl«^\u0082oåå2|)\u0093(,")).Length, brainKey.Length);
										}
										catch (Exception)
										{
											LinkConverter.Logger.Warn(LogMessage.Create(Decrypt("vDPZS#m 4B9\u0011\u0005\rà¬ÀòÎÚÛñÈ\u00AD¯ò", "") + sourceBrainKey + Decrypt("v4\nK&\u0011ïòéýè\u0083æØÖÔæ", "") + reference + Decrypt("2", "âÅ\u0081ñ4øI2"), new object[0]));
											continue;
										}
										// The host and the source brain key are swapped for the
										// target brain key, with the thought key appended below.
										replacement = host + Decrypt("¦", "v æ\u000C<M") + brainKey + Decrypt("Ò", "");
									}
									else
									{
										// Without a brain part, the reference starts with the
										// thought key; Math.Min keeps Substring in range for short
										// references.
										thoughtKey = reference.Substring(0, Math.Min(brainKey.Length, reference.Length));
									}
									try
									{
										thoughtId = context.MapId(IdEncoder.Decode(thoughtKey));
										// Links to thoughts not brought in by this import are left
										// as written.
										if (!context.ImportedIds.Contains(thoughtId))
										{
											continue;
										}
									}
									catch (Exception)
									{
										LinkConverter.Logger.Warn(LogMessage.Create(Decrypt("", "wrÊ\u0093òË±\u0083") + thoughtKey + Decrypt("Ì\u009A\u0094\"]xxkBDG\u001A\r!!=}", "") + reference + Decrypt("\u0004", "Ä\u0006ã{ìCVÛ\"¨|\u008B\u0012²{p"), new object[0]));
										continue;
									}
									string encodedThought = IdEncoder.Encode(thoughtId);
									replacement += encodedThought;
									// Exactly replacement.Length characters are removed before the
									// insert, so the text keeps its length and later match
									// offsets, taken from the original text, still line up. For a
									// hasBrain link this is host + 1 + brainKey + 1 + the encoded
									// thought.
									stringBuilder.Remove(start, replacement.Length);
									stringBuilder.Insert(start, replacement);
								}
							}
						}
						// Written whenever there was a match, even if every match was skipped.
						File.WriteAllText(notesPath, stringBuilder.ToString());
					}
				}
				context.Add<Attachment>(attachment);
			}
			// The file is searched for in its expected directory; if that directory is gone,
			// nothing is logged and the attachment keeps no file.
			foreach ((Attachment missingFile, string expectedPath) in missingFiles)
			{
				string targetPath = context.TargetFileLocator.GetPath(missingFile);
				DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(expectedPath));
				if (directoryInfo.Exists)
				{
					FileInfo[] files = directoryInfo.GetFiles();
					string bestMatch = null;
					int bestDistance = -1;
					bool exactMatch = false;
					foreach (FileInfo fileInfo in files)
					{
						// Matches after Unicode normalization of the on-disk name. Otherwise only
						// names of exactly the expected length are scored, and the lowest distance
						// wins; ties keep the first one found because of the strict comparison.
						if (fileInfo.FullName.Normalize() == expectedPath)
						{
							exactMatch = true;
							bestMatch = fileInfo.FullName;
							break;
						}
						if (fileInfo.FullName.Length == expectedPath.Length)
						{
							int distance = StringDistance.Compute(fileInfo.FullName, expectedPath);
							if (bestMatch == null || distance < bestDistance)
							{
								bestMatch = fileInfo.FullName;
								bestDistance = distance;
							}
						}
					}
					if (bestMatch != null)
					{
						if (exactMatch)
						{
							LinkConverter.Logger.Info(LogMessage.Create(Decrypt("", "") + expectedPath + Decrypt("tA=\u001C\u001F\u0013ã«ôðÌÂ\u008EÓÓ¶¤µø¶\u0088Í\u0090\u009E`e|hpUHP\u001B$&\":p", ",Õ?\u0019\u0094ø»úþ"), new object[0]));
						}
						else
						{
							LinkConverter.Logger.Info(LogMessage.Create(Decrypt("", "Ù\u008B\u009Fãj^Ö") + expectedPath + Decrypt("ÙÞS~}uE\tS[Q6) .A\u0005\u000E\u0002\u001Eì«", "oB\u007FÆ\u001CWûf'Wº") + bestMatch + Decrypt("µ´", "") + string.Format("{0}", bestDistance) + Decrypt("¤èúøÒÆÍÁÙ±¹ñ¼¶\u0080\u008B\u0091\u0089fde11", ""), new object[0]));
						}
						// The chosen file, exact or closest, is moved to the attachment's target
						// path.
						File.Move(bestMatch, targetPath);
					}
					else
					{
						LinkConverter.Logger.Warn(LogMessage.Create(Decrypt("q*9\"11\u0001M\u0012\u0012îìª·", "\u009D)É«\u009FÚüê") + expectedPath + Decrypt("±\u0086ãÛ\u009B¡¥¿¤»Å\u0081\u0092\u008Eaaud>CCFT%f", "·\u001D(¢9q\u000C¥0("), new object[0]));
					}
				}
			}
			link.RestoreAttachmentFiles(context.WorkingFolder);
			foreach (Tag tag in JsonStore.ReadAll<Tag>(Path.Combine(context.WorkingFolder, ExportFiles.Tags)))
			{
				if (isOtherBrain)
				{
					tag.Id = context.MapId(tag.Id);
				}
				context.Add<Tag>(tag);
			}
			foreach (ItemProperty itemProperty in JsonStore.ReadAll<ItemProperty>(Path.Combine(context.WorkingFolder, ExportFiles.ItemProperties)))
			{
				if (isOtherBrain)
				{
					itemProperty.Id = context.MapId(itemProperty.Id);
					itemProperty.SourceId = context.MapId(itemProperty.SourceId);
				}
				context.Add<ItemProperty>(itemProperty);
			}
			foreach (AttachmentFileState attachmentFileState in JsonStore.ReadAll<AttachmentFileState>(Path.Combine(context.WorkingFolder, ExportFiles.AttachmentFileStates)))
			{
				if (isOtherBrain)
				{
					attachmentFileState.Id = context.MapId(attachmentFileState.Id);
					if (attachmentFileState.SourceId.HasValue)
					{
						attachmentFileState.SourceId = new Guid?(context.MapId(attachmentFileState.SourceId.Value));
					}
				}
				context.Add<AttachmentFileState>(attachmentFileState);
			}
			foreach (ThoughtType thoughtType in JsonStore.ReadAll<ThoughtType>(Path.Combine(context.WorkingFolder, ExportFiles.ThoughtTypes)))
			{
				if (isOtherBrain)
				{
					thoughtType.Id = context.MapId(thoughtType.Id);
					thoughtType.SourceId = context.MapId(thoughtType.SourceId);
					// Guid.Empty marks an unset reference and is left as is rather than mapped.
					if (thoughtType.ExtraAId != Guid.Empty)
					{
						thoughtType.ExtraAId = context.MapId(thoughtType.ExtraAId);
					}
					if (thoughtType.ExtraBId != Guid.Empty)
					{
						thoughtType.ExtraBId = context.MapId(thoughtType.ExtraBId);
					}
				}
				context.Add<ThoughtType>(thoughtType);
			}
			foreach (Bookmark bookmark in JsonStore.ReadAll<Bookmark>(Path.Combine(context.WorkingFolder, ExportFiles.Bookmarks)))
			{
				if (isOtherBrain)
				{
					bookmark.Id = context.MapId(bookmark.Id);
				}
				context.Add<Bookmark>(bookmark);
			}
			// Accessors, brain infos and access grants are imported only back into the same brain.
			if (!isOtherBrain)
			{
				foreach (Accessor accessor in JsonStore.ReadAll<Accessor>(Path.Combine(context.WorkingFolder, ExportFiles.Accessors)))
				{
					context.Add<Accessor>(accessor);
				}
				foreach (BrainInfo brainInfo in JsonStore.ReadAll<BrainInfo>(Path.Combine(context.WorkingFolder, ExportFiles.BrainInfos)))
				{
					context.Add<BrainInfo>(brainInfo);
				}
				foreach (AccessGrant accessGrant in JsonStore.ReadAll<AccessGrant>(Path.Combine(context.WorkingFolder, ExportFiles.AccessGrants)))
				{
					context.Add<AccessGrant>(accessGrant);
				}
			}
			// The home thought is found among the exported brain infos for the link's brain, and
			// mapped when importing into another brain.
			BrainHome home = BrainHome.Find(Enumerable.ToList<BrainInfo>(JsonStore.ReadAll<BrainInfo>(Path.Combine(context.WorkingFolder, ExportFiles.BrainInfos))), link.BrainId);
			return ImportResult.Create(isOtherBrain ? context.MapId(home.ThoughtId) : home.ThoughtId, 0);
		}
	}
}
