/*
 * Imports a brain that is stored as a folder of XML record files, and it cannot export.
 * WriteTarget copies the source folder into the target and decides which accessor entries to keep.
 * ReadTarget reads each record file in turn and passes the records to the request, remapping every
 * Guid through request.MapId when the request's brain id differs from the stored one. It also
 * moves attached content files and folders to their target paths, rewrites thought links inside
 * note files, and recovers missing content files by nearest file name. Text literals are produced
 * at run time by the XOR routine Decode.
 */
using Keza.Parsing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
	/// <summary>
	/// Import-only converter whose two overrides rely on the record file names in XMLFileNames and
	/// on the source layout that the request's path resolvers expect.
	/// </summary>
	public class WelreLioImporter : DataConverter
	{
		/// <summary>
		/// The resource ids, the extension list and the logger name are all computed by Decode; the
		/// properties decode again on each get, while Log decodes once when the type initializes.
		/// </summary>
		public override string NameResourceId { get { return Decode("\u0083¼¨°\u0094\u0099Úºoxty{_dYK-;$2:'>)", "ËÁrÊ´\u007Fð\u0086"); } }
		public override string DescriptionResourceId { get { return Decode("", "´R\u0014\u00122Ig"); } }
		protected static readonly ILogger Log = LogManager.GetLogger(Decode(":\u001D\u0019Áøðññ\u0088îÛÉ§ç\u0094¶ª\u0084©\u008B\u0099jh~p{\u000Bo\\T7-=\"8\u0016\u0018\\;ÒÝÍúòÕÏÃÌÚ´", ""));
		/// <summary>
		/// Fixed at false, so a requested accessor that is absent from the kept list makes
		/// WriteTarget return a failure rather than being added.
		/// </summary>
		private static readonly bool AutoAddAccessor = false;
		public override bool CanExport { get { return false; } }
		public override string[] SupportedResourceFileExtensions { get { return new string[] { Decode("qh[", "¢4\u0094§XøÜr") }; } }
		/// <summary>
		/// Copies the whole source folder first, then reads the copied brain and accessor files.
		/// Single throws unless the brain file holds exactly one record.
		/// </summary>
		public override TargetWrite WriteTarget(
			string sourcePath, 
			string targetFolder, 
			Guid accessorId)
		{
			FileUtil.CopyDirectory(sourcePath, targetFolder, false);
			XMLLibrary.XMLPronounceable brainInfo = XMLStore.Read<XMLLibrary.XMLPronounceable>(Path.Combine(targetFolder, XMLFileNames.Brain)).Single();
			List<XMLLibrary.XMLAccessor> accessors = XMLStore.Read<XMLLibrary.XMLAccessor>(Path.Combine(targetFolder, XMLFileNames.Accessors))
				.ToList();
			// Every Public entry is dropped from the kept list, whatever else the list holds.
			List<XMLLibrary.XMLAccessor> keptAccessors = accessors.Where(accessor => accessor.AccessorId != WelreLio.Client.Sharing.KnownAccessors.Public).ToList();
			bool noAccessors = accessors.Count == 0;
			bool onlyPublic = accessors.Count == 1 &&
				accessors[0].AccessorId == WelreLio.Client.Sharing.KnownAccessors.Public;
			// Example: stored accessors [Public] gives an empty kept list, the requested accessor
			// is added, and the check below finds it, so the call succeeds. Stored [Public, A]
			// with requested B keeps [A], adds nothing and then fails.
			if (noAccessors || onlyPublic)
			{
				keptAccessors.Add(new XMLLibrary.XMLAccessor(brainInfo.BrainId, accessorId, XMLLibrary.AccessorInclusionType.Inherit));
			}
			// SingleOrDefault throws if two kept entries carry the requested id.
			if (keptAccessors.SingleOrDefault(accessor => accessor.AccessorId == accessorId) == null)
			{
				if (AutoAddAccessor)
				{
					keptAccessors.Add(new XMLLibrary.XMLAccessor(brainInfo.BrainId, accessorId, XMLLibrary.AccessorInclusionType.Inherit));
					Log.Debug(LogMessage.Format(string.Concat(
						Decode("ý\u00A0©´«¬Æ\u008A\u0086\u009Am~t|?RB\u0014n1,\"w", "\u009F\u0002ªpyÂ"), 
						$"{accessorId}", 
						Decode("", "ë\u008Ecë¼Ø\u008C("))));
				}
				else
				{
					Log.Info(LogMessage.Format(Decode("", "Fy\u009DéÕ\u000B¶\u007FàºH")));
					return TargetWrite.Failure(ErrorMessage.Create(Decode("_pTD@Mn\u0002<'3\u0011$\u001E\u000C>óùüôÐÀÊÒÚ\u0090¿¶¨", ""), 0, false));
				}
			}
			// On success the kept list replaces the stored accessor list in the result, together
			// with the stored brain id.
			return TargetWrite.Success(brainInfo.BrainId, "", keptAccessors);
		}
		/// <summary>
		/// Record files are read in a fixed order: tags, attachments, thoughts (with file moves and
		/// note rewriting), recovery of missing files, then reasons, combinations, thought links,
		/// overrides and labels. The shared label and link files are read last.
		/// </summary>
		public override TargetReadResult ReadTarget(
			RequestRead request)
		{
			string brainPath = Path.Combine(request.SourceFolder, XMLFileNames.Brain);
			XMLLibrary.XMLPronounceable brainInfo = XMLStore.Read<XMLLibrary.XMLPronounceable>(brainPath).Single();
			// When true, each id read from disk passes through request.MapId before it is added.
			// brainInfo.BrainId itself keeps the stored value and is used below to recognise links
			// into this brain.
			bool changeIds = request.BrainId != brainInfo.BrainId;
			List<Tuple<XMLLibrary.XMLThought, string>> missingThoughts;
			XMLBrain brainStart;
			if (changeIds)
			{
				// Attachment file states are re-keyed by mapped id, and the brain file is deleted
				// and rewritten so the copy on disk holds the new keys.
				Dictionary<Guid, XMLLibrary.XMLThoughtAttachmentFileState> fileStates = new Dictionary<Guid, XMLLibrary.XMLThoughtAttachmentFileState>();
				foreach (KeyValuePair<Guid, XMLLibrary.XMLThoughtAttachmentFileState> fileState in brainInfo.AttachmentFileStates)
				{
					fileStates[request.MapId(fileState.Key)] = fileState.Value;
				}
				brainInfo.AttachmentFileStates = fileStates;
				File.Delete(brainPath);
				XMLStore.Write(new XMLLibrary.XMLPronounceable[] { brainInfo }, brainPath);
			}
			foreach (XMLLibrary.XMLThoughtTag thoughtTag in XMLStore.Read<XMLLibrary.XMLThoughtTag>(Path.Combine(request.SourceFolder, XMLFileNames.ThoughtTags)))
			{
				if (changeIds)
				{
					thoughtTag.Id = request.MapId(thoughtTag.Id);
				}
				request.Add<XMLLibrary.XMLThoughtTag>(thoughtTag);
			}
			foreach (XMLLibrary.XMLAttachment attachment in XMLStore.Read<XMLLibrary.XMLAttachment>(Path.Combine(request.SourceFolder, XMLFileNames.Attachments)))
			{
				if (changeIds)
				{
					// Attachment endpoints are remapped together with the id, and TypeId only when
					// present, so a null type stays null.
					attachment.Id = request.MapId(attachment.Id);
					if (attachment.TypeId.HasValue)
					{
						attachment.TypeId = request.MapId(attachment.TypeId.Value);
					}
					attachment.ThoughtIdA = request.MapId(attachment.ThoughtIdA);
					attachment.ThoughtIdB = request.MapId(attachment.ThoughtIdB);
				}
				request.Add<XMLLibrary.XMLAttachment>(attachment);
			}
			// Collects content thoughts whose source file was not found, along with the path that
			// was expected, for the recovery pass after the loop.
			missingThoughts = new List<Tuple<XMLLibrary.XMLThought, string>>();
			foreach (XMLLibrary.XMLThought thought in XMLStore.Read<XMLLibrary.XMLThought>(Path.Combine(request.SourceFolder, XMLFileNames.Thoughts)))
			{
				// Eight thought types carry a file or folder on disk; every other type skips the
				// move step.
				bool hasContent = thought.Type == XMLLibrary.ThoughtType.File ||
					thought.Type == XMLLibrary.ThoughtType.Folder ||
					thought.Type == XMLLibrary.ThoughtType.Image || 
					thought.Type == XMLLibrary.ThoughtType.Icon || 
					thought.Type == XMLLibrary.ThoughtType.Background || 
					thought.Type == XMLLibrary.ThoughtType.NoteFile || 
					thought.Type == XMLLibrary.ThoughtType.Thumbnail || 
					thought.Type == XMLLibrary.ThoughtType.NoteImage;
				string sourceContentPath = "";
				if (hasContent)
				{
					// The source path is resolved before the ids are remapped and the target path
					// after, so the two differ when changeIds is true.
					sourceContentPath = request.SourcePaths.GetPath(thought);
				}
				if (changeIds)
				{
					thought.Id = request.MapId(thought.Id);
					thought.SourceId = request.MapId(thought.SourceId);
				}
				if (hasContent)
				{
					string targetContentPath = request.TargetPaths.GetPath(thought);
					Directory.CreateDirectory(Path.GetDirectoryName(targetContentPath));
					if (thought.Type == XMLLibrary.ThoughtType.Folder)
					{
						// Folders are moved whole. An existing target makes the loop continue,
						// which also skips note rewriting and request.Add for this thought.
						if (Directory.Exists(sourceContentPath))
						{
							if (Directory.Exists(targetContentPath))
							{
								Log.Warn(LogMessage.Format(string.Concat(
									Decode("", "°Ù¯\u001C\u0091?g,8,2"), 
									targetContentPath, 
									Decode("\rUW0,13'E\t\u000B\u0013òüü¶üÊÏ\u0092Î©«¢õ²\u008C\u009EÑ\u009Ae'czjFN\u0011Y\u001F5(74\u000C\rP\u0003\u0017èé½ºåÍÜÂÔªª¦°\u008F\u0089Î\u0090\u0092pbf`\0`[\\Xc", "Øâ&Kùª"), 
									$"{thought.SourceId}")));
								continue;
							}
							Directory.Move(sourceContentPath, targetContentPath);
						}
						else
						{
							// A missing source folder is only logged; the thought is still added
							// and is not queued for recovery.
							Log.Warn(LogMessage.Format(string.Concat(
								Decode("²\u0085\u0091Ûee}|zT\r", "\u0086\r,'Í"), 
								sourceContentPath, 
								Decode("5xLOB\u0018Q)9t>\u001A\0\u0003\u0003P¥ÈöéÕÁÁ×É\u00AD¤¼ù\u0085\u0089\u009A\u009C\u0088}+UlIC\u000E", ""), 
								$"{thought.SourceId}")));
						}
					}
					else
					{
						// Files follow the same rule as folders, except that a missing source file
						// is queued in missingThoughts.
						if (File.Exists(sourceContentPath))
						{
							if (File.Exists(targetContentPath))
							{
								Log.Warn(LogMessage.Format(string.Concat(
									Decode("¥\u0090e'h|pF\n", "¤\u0011\u008F¬úã;è"), 
									targetContentPath, 
									Decode("\u001F'!&>\u0003\r\tW\u001BýåàîÒ\u0088ÎØÙä¼»µ\u008CÇ\u0080\u009A\u0088$iw9MHXPXc+q+:\u0005\u0002\u001A\u001F¢ýùúû\u008B\u008C÷ß²¼¦¸¼\u0090\u0082\u009D\u0097!mabtPR\u0012~5.*u", "Ìê\u009AìL\u0083ú/ø"),
									$"{thought.SourceId}")));
								continue;
							}
							File.Move(sourceContentPath, targetContentPath);
						}
						else
						{
							missingThoughts.Add(Tuple.Create(thought, sourceContentPath));
						}
					}
				}
				// Note files are read from the target path, after any move, and an absent file
				// counts as empty text.
				if (thought.IsNotes)
				{
					string notes = "";
					string notesPath = request.TargetPaths.GetPath(thought);
					if (File.Exists(notesPath))
					{
						notes = File.ReadAllText(notesPath, Encoding.UTF8);
					}
					MatchCollection linkMatches = LinkPatterns.BrainUrl.Matches(notes);
					if (linkMatches.Count > 0)
					{
						// The builder starts as a copy of the notes, and every edit replaces text
						// of equal length, so the match indices taken from the original notes stay
						// valid for later matches.
						StringBuilder notesBuilder = new StringBuilder();
						notesBuilder.Append(notes);
						foreach (Match linkMatch in linkMatches)
						{
							// Skips the match start, one more character and the scheme. Example: a
							// match at index 10 with a scheme of length 8 gives linkStart 19.
							int linkStart = linkMatch.Index + 1 + BrainUrls.Scheme.Length;
							string replacement = "";
							// The link runs from linkStart to the next terminator; a result below
							// 1 (not found, or empty) leaves the link untouched.
							int linkLength = notes.Substring(linkStart).IndexOf(Decode("À", "¤¨ë°Þazß\u0014M+þ"));
							if (linkLength >= 1)
							{
								string link = notes.Substring(linkStart, linkLength);
								bool hasBrainPart = false;
								int separatorIndex = link.IndexOf(Decode("b", ""));
								if (!link.Contains(BrainUrls.Scheme) && separatorIndex >= 1)
								{
									string thoughtText;
									string brainText;
									Guid thoughtId;
									string thoughtIdText;
									// Both indexes are relative to the text after the previous
									// separator, and the link counts as having a brain part only
									// when both are positive.
									int secondSeparatorIndex = link.Substring(separatorIndex + 1).IndexOf(Decode("á", ""));
									int endIndex = link.Substring(separatorIndex + 1 + secondSeparatorIndex + 1).IndexOf(Decode("}", "¹\rÙ±¯Õ2"));
									if (secondSeparatorIndex > 0 && endIndex > 0)
									{
										hasBrainPart = true;
									}
									// The text of the request's brain id is the replacement brain,
									// and its length also serves as the length of a Guid's text
									// when slicing ids out of the link.
									brainText = GuidText.ToText(request.BrainId);
									if (hasBrainPart)
									{
										string host = null;
										string linkBrainText = null;
										try
										{
											// The link's brain text follows the host and one
											// separator. Links into another brain are skipped
											// unchanged, and any failure in Uri parsing or slicing
											// is logged before moving to the next link.
											host = new Uri(BrainUrls.Scheme + link).Host;
											linkBrainText = link.Substring((host + Decode("L", "tU]<\u001C")).Length, brainText.Length);
											if (GuidText.Parse(linkBrainText) != brainInfo.BrainId)
											{
												continue;
											}
											thoughtText = link.Substring((host + Decode("ª", "M|±\nb\t©")).Length + (linkBrainText + Decode("M", "Õ(Y\u000B1\u0004+J")).Length, brainText.Length);
										}
										catch (Exception)
										{
											Log.Warn(LogMessage.Format(Decode("", "") + linkBrainText + Decode("&dz;vA_BY-8s\u0016\u0008\u0006\u0004V", "1Ãø\u0018¥q") + link + Decode("ì", "æ§ìG\u001D\ròHþ")));
											continue;
										}
										// The replacement keeps the host but swaps in the
										// request's brain id, matching the original prefix length
										// because linkBrainText was cut to that same length.
										replacement = host + Decode("»", "ã\u00ADP²\u001F") + brainText + Decode("¯", " Û¥Þ\u00122ìj");
									}
									else
									{
										// Without a brain part the link starts directly with the
										// thought id, which is cut to at most the length of a
										// Guid's text.
										thoughtText = link.Substring(0, Math.Min(brainText.Length, link.Length));
									}
									try
									{
										// MapId is called even when ids are unchanged. A link
										// whose mapped thought is not among the imported thoughts
										// is left as it was, and an id that fails to parse is
										// logged and skipped.
										thoughtId = request.MapId(GuidText.Parse(thoughtText));
										if (!request.ImportedThoughtIds.Contains(thoughtId))
										{
											continue;
										}
									}
									catch (Exception)
									{
										Log.Warn(LogMessage.Format(Decode("k+-16\u0004H\u001B\u0019]ÔêàêÅ\u0087ýÝÓ±¾\u0096\u00AD¶\u0082Í", "") + thoughtText + Decode("+{w\0sFZI$\"%x\u0013\u000F\u0003\u001F[", "Ñ¤e/Jjà=\"") + link + Decode(",", "\u007FB\u00079â")));
										continue;
									}
									thoughtIdText = GuidText.ToText(thoughtId);
									replacement += thoughtIdText;
									// Removing replacement.Length characters before inserting
									// keeps the text length fixed, which the later match indices
									// depend on.
									notesBuilder.Remove(linkStart, replacement.Length);
									notesBuilder.Insert(linkStart, replacement);
								}
							}
						}
						// The note file is rewritten only when at least one link matched.
						File.WriteAllText(notesPath, notesBuilder.ToString());
					}
				}
				request.Add<XMLLibrary.XMLThought>(thought);
			}
			// Recovery looks only in the expected directory, and a directory that does not exist
			// is passed over without a log entry.
			foreach ((XMLLibrary.XMLThought missingThought, string expectedPath) in missingThoughts)
			{
				string targetPath = request.TargetPaths.GetPath(missingThought);
				DirectoryInfo sourceDirectory = new DirectoryInfo(Path.GetDirectoryName(expectedPath));
				if (sourceDirectory.Exists)
				{
					FileInfo[] candidates = sourceDirectory.GetFiles();
					string bestMatch = null;
					int bestDistance = -1;
					bool exactMatch = false;
					foreach (FileInfo candidate in candidates)
					{
						// An exact hit is a candidate whose full name, Unicode-normalized to form
						// C, equals the expected path as stored.
						if (candidate.FullName.Normalize() == expectedPath)
						{
							exactMatch = true;
							bestMatch = candidate.FullName;
							break;
						}
						// Only names of the same length are scored; the strict less-than keeps the
						// first candidate on ties, and bestMatch == null makes the -1 start value
						// irrelevant.
						if (candidate.FullName.Length == expectedPath.Length)
						{
							int distance = StringDistance.Compute(candidate.FullName, expectedPath);
							if (bestMatch == null || distance < bestDistance)
							{
								bestMatch = candidate.FullName;
								bestDistance = distance;
							}
						}
					}
					if (bestMatch != null)
					{
						if (exactMatch)
						{
							Log.Info(LogMessage.Format(Decode("", "") + 
							expectedPath + 
							Decode("ÄÑ\u00ADsn`r<EC]]\u001F \"!5\u0006I\u0019\u0019^áéðõÌØÀÅØ\u00A0ë´¶\u0092\u008AÀ", "øX\u0097\u0002$:")));
						}
						else
						{
							Log.Info(LogMessage.Format(string.Concat(new string[] {
								Decode("", ""),
								expectedPath, 
								Decode("\u001C\u0019\u00154';;C\t\u001D\u0017\u000Cãþà»ÏÈÄÔÖå", ""), 
								bestMatch, 
								Decode("=\u000C", "\u008D·¶!·Å"), 
								$"{bestDistance}",
								Decode("", "\u000CFÑìm\u0083\u00AD\u00ADU\u0092n")
							})));
						}
						// The chosen file is moved to the target path of the thought, which has
						// already been added to the request.
						File.Move(bestMatch, targetPath);
					}
					else
					{
						Log.Warn(LogMessage.Format(
							Decode("", "ÐS\u001EìÈv") +
							expectedPath + 
							Decode("\t\u000E{Sc)=7,\u0003M\u0019\u001Aöêøòí\u0085ÊÜÏ¯¬á", ".\u001F\u00A09å¼")));
						continue;
					}
				}
			}
			// File states are refreshed after all moves and recoveries, from the source folder.
			brainInfo.UpdateFileStates(request.SourceFolder);
			foreach (XMLLibrary.XMLThoughtReason thoughtReason in XMLStore.Read<XMLLibrary.XMLThoughtReason>(Path.Combine(request.SourceFolder, XMLFileNames.ThoughtReasons)))
			{
				if (changeIds)
				{
					thoughtReason.Id = request.MapId(thoughtReason.Id);
				}
				request.Add<XMLLibrary.XMLThoughtReason>(thoughtReason);
			}
			foreach (XMLLibrary.XMLThoughtCombination thoughtCombination in XMLStore.Read<XMLLibrary.XMLThoughtCombination>(Path.Combine(request.SourceFolder, XMLFileNames.ThoughtCombinations)))
			{
				if (changeIds)
				{
					thoughtCombination.Id = request.MapId(thoughtCombination.Id);
					thoughtCombination.SourceId = request.MapId(thoughtCombination.SourceId);
				}
				request.Add<XMLLibrary.XMLThoughtCombination>(thoughtCombination);
			}
			foreach (XMLLibrary.XMLThoughtLink thoughtLink in XMLStore.Read<XMLLibrary.XMLThoughtLink>(Path.Combine(request.SourceFolder, XMLFileNames.ThoughtLinks)))
			{
				if (changeIds)
				{
					thoughtLink.Id = request.MapId(thoughtLink.Id);
					if (thoughtLink.SourceId.HasValue)
					{
						// A thought link with no SourceId keeps null; only present values are
						// mapped.
						thoughtLink.SourceId = 
						request.MapId(thoughtLink.SourceId.Value);
					}
				}
				request.Add<XMLLibrary.XMLThoughtLink>(thoughtLink);
			}
			foreach (XMLLibrary.XMLThoughtLinkOverride linkOverride in XMLStore.Read<XMLLibrary.XMLThoughtLinkOverride>(Path.Combine(request.SourceFolder, XMLFileNames.ThoughtLinkOverrides)))
			{
				if (changeIds)
				{
					linkOverride.Id = request.MapId(linkOverride.Id);
					linkOverride.SourceId = request.MapId(linkOverride.SourceId);
					// Empty extra ids stay Guid.Empty instead of being mapped.
					if (linkOverride.ExtraAId != Guid.Empty)
					{
						linkOverride.ExtraAId = request.MapId(linkOverride.ExtraAId);
					}
					if (linkOverride.ExtraBId != Guid.Empty)
					{
						linkOverride.ExtraBId = request.MapId(linkOverride.ExtraBId);
					}
				}
				request.Add<XMLLibrary.XMLThoughtLinkOverride>(linkOverride);
			}
			foreach (XMLLibrary.XMLThoughtLabel thoughtLabel in XMLStore.Read<XMLLibrary.XMLThoughtLabel>(Path.Combine(request.SourceFolder, XMLFileNames.ThoughtLabels)))
			{
				if (changeIds)
				{
					thoughtLabel.Id = request.MapId(thoughtLabel.Id);
				}
				request.Add<XMLLibrary.XMLThoughtLabel>(thoughtLabel);
			}
			// Labels, links and link sources carry no remapping here, so they are added only when
			// the ids are kept.
			if (!changeIds)
			{
				foreach (XMLLibrary.XMLLabel label in XMLStore.Read<XMLLibrary.XMLLabel>(Path.Combine(request.SourceFolder, XMLFileNames.Labels)))
				{
					request.Add<XMLLibrary.XMLLabel>(label);
				}
				foreach (XMLLibrary.XMLLink link in XMLStore.Read<XMLLibrary.XMLLink>(Path.Combine(request.SourceFolder, XMLFileNames.Links)))
				{
					request.Add<XMLLibrary.XMLLink>(link);
				}
				foreach (XMLLibrary.XMLLinkSource linkSource in XMLStore.Read<XMLLibrary.XMLLinkSource>(Path.Combine(request.SourceFolder, XMLFileNames.LinkSources)))
				{
					request.Add<XMLLibrary.XMLLinkSource>(linkSource);
				}
			}
			// The home thought is found from the stored links file under the stored brain id,
			// whether or not those links were added, and is mapped afterwards when changeIds is
			// true.
			brainStart = XMLBrain.FromLinks(XMLStore.Read<XMLLibrary.XMLLink>(
				Path.Combine(request.SourceFolder, XMLFileNames.Links)).ToList(), 
				brainInfo.BrainId);
			return TargetReadResult.Create(
				changeIds ? request.MapId(brainStart.HomeThoughtId) : brainStart.HomeThoughtId, 0);
		}
		/// <summary>
		/// The seed is the sum of the key's first four chars, cut to 16 bits. Each char is XORed
		/// with (seed + 7 * index) % 255, which % evaluates before ^, so only the low byte changes
		/// and applying the same key twice restores the text. Example: key chars A, B, C, D sum to
		/// 266, giving masks 11 for index 0 and 18 for index 1.
		/// </summary>
		private static string Decode(
			string text,
			string key)
		{
			char seed = (char)(key[0] +
				key[1] +
				key[2] +
				key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}
	}
}
