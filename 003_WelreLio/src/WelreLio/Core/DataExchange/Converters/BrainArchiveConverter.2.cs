/*
 * Imports a brain from a zip archive of JSON files in two calls: Prepare unpacks the archive into
 * a working folder and settles which accessors get the brain, then Import reads the unpacked files
 * and saves each record through the ImportContext. When the target brain id differs from the
 * archived one, record ids and cross-references go through context.MapId, attachment files move to
 * target paths computed after remapping, and brain links inside notes are rewritten to the new
 * ids. Attachment files not found at their expected path are searched for by name similarity after
 * the main loop. Decode supplies the display, extension and log strings.
 */
using Keza.Markdown;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.Client.Security;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
  public class BrainArchiveConverter : BrainConverter
  {
    protected static readonly ILogger Log = LogManager.GetLogger(Decode("o*,\u0012%?\u000C\u0002]9îúê¸ÙÅßÓü¸¤¦´²\u0084\u008Fß»oixpnWOCK\u0011\u0004\u001F\u000E\u0018\r\u0007\u0006\u0012\u000Cñéá", "ô\u0012<÷°RÒ\u0093"));
    /// <summary>
    /// When true, Prepare adds a caller who is absent from the accessor list as owner instead of
    /// failing; as a static readonly false, the failure branch is the one taken.
    /// </summary>
    private static readonly bool GrantMissingAccess = false;


    public override string Name
    {
      get => Decode("", "+â\u0016\u008BÙ\u009A½;¾ÐªF\n");
    }


    public override string Description
    {
      get => Decode("\u0003:.?3D*\0\u001Aèîøð", "(cÌèû3\u008A²+");
    }


    /// <summary>
    /// Import only: the converter reads archives but offers no export.
    /// </summary>
    public override bool CanExport => false;


    /// <summary>
    /// A single accepted file extension.
    /// </summary>
    public override string[] FileExtensions => new string[1]
    {
      Decode("zm\\", "´Ô\u008FþÎ©\u009C")
    };


    public override PrepareResult Prepare(
      string sourcePath,
      string workingFolder,
      Guid accessorId)
    {
      // Unpacks the whole archive into workingFolder; Import later reads the same file names from
      // its context's working folder.
      ZipUtil.Extract(sourcePath, workingFolder, false);
      // Single throws unless the brain info file holds exactly one record.
      BrainInfo brainInfo = JsonFile.ReadAll<BrainInfo>(Path.Combine(workingFolder, FileNames.BrainInfo)).Single<BrainInfo>();
      List<Accessor> allAccessors = JsonFile.ReadAll<Accessor>(Path.Combine(workingFolder, FileNames.Accessors)).ToList<Accessor>();
      // The Everyone entry is dropped from the returned list. An archive with no accessors, or
      // with only Everyone, counts as ownerless and the caller becomes owner; for example,
      // [Everyone] gives noOwner true and a list holding just the caller as Owner.
      List<Accessor> accessors = allAccessors.Where<Accessor>(accessor => accessor.AccessorId != WellKnownAccessors.Everyone).ToList<Accessor>();
      bool noOwner = allAccessors.Count == 0 || allAccessors.Count == 1 && allAccessors[0].AccessorId == WellKnownAccessors.Everyone;
      if (noOwner)
        accessors.Add(new Accessor(brainInfo.BrainId, accessorId, AccessType.Owner));
      // SingleOrDefault throws if the caller appears more than once; if the caller is absent, the
      // grant or failure branch below decides the result.
      if (accessors.SingleOrDefault<Accessor>(accessor => accessor.AccessorId == accessorId) == null)
      {
        if (GrantMissingAccess)
        {
          accessors.Add(new Accessor(brainInfo.BrainId, accessorId, AccessType.Owner));
          Log.Debug(LogText.Format(Decode("", "¦\u0092r8yPäÒlÝ-\u0088 x") + accessorId.ToString() + Decode("", "X¤åôæÊ!Ñ.0`¨")));
        }
        else
        {
          Log.Info(LogText.Format(Decode("", "")));
          return PrepareResult.Failure(Localization.GetString(Decode("", "iQ\"ð\"\u001D\u001B"), 0, false));
        }
      }
      return PrepareResult.Success(brainInfo.BrainId, "", accessors);
    }


    /// <summary>
    /// Reads each JSON file from the working folder in a fixed order and saves every record.
    /// Thoughts are saved before attachments, and the notes pass then checks
    /// context.ImportedThoughtIds for the mapped thought ids.
    /// </summary>
    public override ImportResult Import(
      ImportContext context)
    {
      string brainInfoPath = Path.Combine(context.WorkingFolder, FileNames.BrainInfo);
      BrainInfo brainInfo = JsonFile.ReadAll<BrainInfo>(brainInfoPath).Single<BrainInfo>();
      // Ids are remapped exactly when the target brain differs from the archived one; otherwise
      // every record keeps its archived id.
      bool remapIds = context.BrainId != brainInfo.BrainId;
      if (remapIds)
      {
        // Rekeys the attachment file states by mapped attachment id and replaces the brain info
        // file on disk, deleting it first, so it carries the mapped keys.
        Dictionary<Guid, AttachmentFileState> fileStates = new Dictionary<Guid, AttachmentFileState>();
        foreach (KeyValuePair<Guid, AttachmentFileState> attachmentFileState in brainInfo.AttachmentFileStates)
          fileStates[context.MapId(attachmentFileState.Key)] = attachmentFileState.Value;
        brainInfo.AttachmentFileStates = fileStates;
        File.Delete(brainInfoPath);
        JsonFile.WriteAll(new BrainInfo[] { brainInfo }, brainInfoPath);
      }
      foreach (Thought thought in JsonFile.ReadAll<Thought>(Path.Combine(context.WorkingFolder, FileNames.Thoughts)))
      {
        if (remapIds)
          thought.Id = context.MapId(thought.Id);
        context.Save<Thought>(thought);
      }
      foreach (Link link in JsonFile.ReadAll<Link>(Path.Combine(context.WorkingFolder, FileNames.Links)))
      {
        if (remapIds)
        {
          link.Id = context.MapId(link.Id);
          // TypeId is optional, so only a present value is mapped; both endpoints are mapped so
          // each link still joins the remapped thoughts.
          if (link.TypeId.HasValue)
            link.TypeId = context.MapId(link.TypeId.Value);
          link.ThoughtIdA = context.MapId(link.ThoughtIdA);
          link.ThoughtIdB = context.MapId(link.ThoughtIdB);
        }
        context.Save<Link>(link);
      }
      // Attachments whose file is absent at the source path are still saved; their expected path
      // is kept for the similarity search after this loop.
      List<Tuple<Attachment, string>> missingFiles = new List<Tuple<Attachment, string>>();
      foreach (Attachment attachment in JsonFile.ReadAll<Attachment>(Path.Combine(context.WorkingFolder, FileNames.Attachments)))
      {
        // Only these types have a file or folder on disk to move; other types skip file handling
        // but still go through notes processing and saving.
        bool hasFile = attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.Icon || attachment.Type == AttachmentType.NotesFile || attachment.Type == AttachmentType.NotesAsset || attachment.Type == AttachmentType.Image || attachment.Type == AttachmentType.Markdown || attachment.Type == AttachmentType.Thumbnail;
        string sourcePath = "";
        // The source path is computed before remapping, from the archived ids, while the target
        // path below uses the mapped ids.
        if (hasFile)
          sourcePath = context.SourceAttachmentPaths.GetPath(attachment);
        if (remapIds)
        {
          attachment.Id = context.MapId(attachment.Id);
          attachment.SourceId = context.MapId(attachment.SourceId);
        }
        if (hasFile)
        {
          string targetPath = context.TargetAttachmentPaths.GetPath(attachment);
          Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
          if (attachment.Type == AttachmentType.InternalDirectory)
          {
            if (Directory.Exists(sourcePath))
            {
              if (Directory.Exists(targetPath))
              {
                // An existing target is left untouched and the attachment is skipped entirely, so
                // it is neither notes-processed nor saved.
                Log.Warn(LogText.Format(Decode("", "z¹z!æPEú") + targetPath + Decode("U\u001Dïøôùûß\u008DÑÃ«º¤¤þ\u0084\u0082\u0097Úu`|{>KCG\u001A#-o;2\u0012\u000E\u0016Yá§ýðÿÌÄÕ\u0098Ë¯\u00A0±õÂ\u00AD\u0095\u0084\u008AocuoKF^\u0017[+8:.\u0018H(\u0003\u0014à«", "À/\n{í*Ù\u0083\u008FâO(") + attachment.SourceId.ToString()));
                continue;
              }
              Directory.Move(sourcePath, targetPath);
            }
            else
              Log.Warn(LogText.Format(Decode("Wbt8yIAP^0i", "") + sourcePath + Decode("Ýacvi\u0001F@B\u001D!3;*\u0014IN1\u0019ðþøöþÒÄÛÕâ¬¾£·\u0091\u0095Ó½w`t7", "") + attachment.SourceId.ToString()));
          }
          else if (File.Exists(sourcePath))
          {
            if (File.Exists(targetPath))
            {
              // As with folders, an existing target file makes the attachment skip notes
              // processing and saving.
              Log.Warn(LogText.Format(Decode("rEQ\u001B$ <2~", "Ïþdòå\tíE") + targetPath + Decode("á©£¤¸\u0085\u008F\u008BÙdpfeiW\u000BSW$g9<0\u000FJ\u001F\u0017\u000B¦ïñ»ÏÆÆÒÚå\u00ADó©\u0084\u008B\u0080\u0098\u0099%xzwD\u0006\u000FrX7?;7\u0001\u0013\u0007\u001A\u0012£ïÿìöÒÔ\u0094ü·\u00A0´÷", "n\u0093tKC#Kß4`\r÷ß\u009E") + attachment.SourceId.ToString()));
              continue;
            }
            File.Move(sourcePath, targetPath);
          }
          else
            missingFiles.Add(Tuple.Create(attachment, sourcePath));
        }
        // Notes are read from the target path, after any move above; a missing notes file yields
        // empty text and therefore no matches.
        if (attachment.IsNotes)
        {
          string notes = "";
          string notesPath = context.TargetAttachmentPaths.GetPath(attachment);
          if (File.Exists(notesPath))
            notes = File.ReadAllText(notesPath, Encoding.UTF8);
          MatchCollection matchCollection = MarkdownRegexes.BrainLink.Matches(notes);
          if (matchCollection.Count > 0)
          {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(notes);
            foreach (Match match in matchCollection)
            {
              // start skips the one character before the prefix and the prefix itself, landing on
              // the link body. linkLength is the offset of the first closing delimiter after
              // start; below 1 means none was found or the body is empty, and the match is left
              // alone.
              int start = match.Index + 1 + BrainLinks.UriPrefix.Length;
              string replacement = "";
              int linkLength = notes.Substring(start).IndexOf(Decode("æ", "áý¾18É¥Ú\u001Bg6ª\u008B"));
              if (linkLength >= 1)
              {
                string linkText = notes.Substring(start, linkLength);
                bool hasHost = false;
                int separatorIndex = linkText.IndexOf(Decode("Ñ", "P\u001BªèÅ]eµ\u001A°Ï+ÄV"));
                // A body that still contains the prefix, or lacks the separator at index 1 or
                // later, is not rewritten.
                if (!linkText.Contains(BrainLinks.UriPrefix) && separatorIndex >= 1)
                {
                  int firstIndex = linkText.Substring(separatorIndex + 1).IndexOf(Decode("R", "\u000E&yÏ_Vå\u0094ãQ"));
                  int secondIndex = linkText.Substring(separatorIndex + 1 + firstIndex + 1).IndexOf(Decode("\u000F", ""));
                  // hasHost needs two further delimiters after the separator, each with a
                  // non-empty segment before it.
                  if (firstIndex > 0 && secondIndex > 0)
                    hasHost = true;
                  // The length of the encoded target brain id also fixes how many characters are
                  // cut for the brain id and thought id segments.
                  string targetBrainId = ShortGuid.Encode(context.BrainId);
                  string thoughtId;
                  if (hasHost)
                  {
                    string host = null;
                    string linkBrainId = null;
                    try
                    {
                      host = new Uri(BrainLinks.UriPrefix + linkText).Host;
                      // The brain id segment follows the host and one delimiter; links that name a
                      // brain other than the archived one are skipped.
                      linkBrainId = linkText.Substring((host + Decode("±", "\u0001Èhl")).Length, targetBrainId.Length);
                      if (ShortGuid.Decode(linkBrainId) != brainInfo.BrainId)
                        continue;
                      // The thought id segment follows the brain id segment and one more
                      // delimiter.
                      thoughtId = linkText.Substring((host + Decode("\u009E", "\u0003C¼®è¢Ë\u0097\n")).Length + (linkBrainId + Decode("s", "")).Length, targetBrainId.Length);
                    }
                    catch (Exception)
                    {
                      // A failure from Uri parsing, Substring or ShortGuid.Decode is logged and
                      // the link is kept as written.
                      Log.Warn(LogText.Format(Decode("ì®¦¬¹¹Ã\u009E\u009EØPf|fy\u0003yYWM2\n!2\u0006I", "") + linkBrainId + Decode("C\u0003\u001FX+îâáüÊÝ\u0090û×«§ó", "éçBO£x\u0011") + linkText + Decode("\u001F", "")));
                      continue;
                    }
                    // The replacement keeps the host and swaps in the target brain id; the mapped
                    // thought id is appended below.
                    replacement = host + Decode("\\", "}ª\u0006E\u0097V") + targetBrainId + Decode("¶", "");
                  }
                  else
                    thoughtId = linkText.Substring(0, Math.Min(targetBrainId.Length, linkText.Length));
                  Guid mappedThoughtId;
                  try
                  {
                    mappedThoughtId = context.MapId(ShortGuid.Decode(thoughtId));
                    // Links to thoughts not imported in this run are left as they are.
                    if (!context.ImportedThoughtIds.Contains(mappedThoughtId))
                      continue;
                  }
                  catch (Exception)
                  {
                    Log.Warn(LogText.Format(Decode("JHLVW'i$8~5\r\u0001\tä¨ÜþòÖßõÌ©£î", "") + thoughtId + Decode("", "") + linkText + Decode("I", "")));
                    continue;
                  }
                  replacement += ShortGuid.Encode(mappedThoughtId);
                  // Overwrites in place by removing exactly replacement.Length characters at start
                  // before inserting. Later match Index values refer to the original notes, so
                  // they stay aligned only while each replacement covers the same span it
                  // replaces.
                  stringBuilder.Remove(start, replacement.Length);
                  stringBuilder.Insert(start, replacement);
                }
              }
            }
            // The notes file is rewritten whenever any link matched, even if none was changed;
            // WriteAllText without an encoding writes UTF-8.
            File.WriteAllText(notesPath, stringBuilder.ToString());
          }
        }
        context.Save<Attachment>(attachment);
      }
      // For each missing file, looks in the expected folder for a file whose full name equals the
      // expected path after Unicode normalization, or else the same-length name with the smallest
      // Levenshtein distance, where the first candidate wins ties. Example: when expecting
      // .../a1.png with .../b1.png and .../bb.png present, the distances are 1 and 2, so b1.png is
      // moved to the target path.
      foreach ((Attachment attachment, string expectedPath) in missingFiles)
      {
        string targetPath = context.TargetAttachmentPaths.GetPath(attachment);
        DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(expectedPath));
        // If the expected folder does not exist, the search for this attachment ends without a log
        // entry.
        if (directoryInfo.Exists)
        {
          FileInfo[] files = directoryInfo.GetFiles();
          string foundPath = null;
          int bestDistance = -1;
          bool exactMatch = false;
          foreach (FileInfo file in files)
          {
            if (file.FullName.Normalize() == expectedPath)
            {
              exactMatch = true;
              foundPath = file.FullName;
              break;
            }
            if (file.FullName.Length == expectedPath.Length)
            {
              int distance = StringDistance.Levenshtein(file.FullName, expectedPath);
              if (foundPath == null || distance < bestDistance)
              {
                foundPath = file.FullName;
                bestDistance = distance;
              }
            }
          }
          if (foundPath != null)
          {
            if (exactMatch)
              Log.Info(LogText.Format(Decode("ÁúéÒÁÁÑ\u009D¢¢¾¼ÚÇ", "") + expectedPath + Decode("KL&\tèæè¶ûÍÇ×\u0099¦¨»»¸Ã\u0083\u009FØdbmzqSEB][f+;)\u000FG", "\u0099»<Ó¦¦_\u009Bª")));
            else
              Log.Info(LogText.Format(Decode("", "") + expectedPath + Decode("", "#ìß·´I¹ªý") + foundPath + Decode("'&", "") + bestDistance.ToString() + Decode("S\u0019ééý÷þÐÎÀÊà£§³º\u0086\u0098\u0094\u0096t. ", "Ü6B\u001E\u0097UÀ;\t!P²Q<ß")));
            File.Move(foundPath, targetPath);
          }
          else
            Log.Warn(LogText.Format(Decode("§\u0098\u008Bsn`r<EC]]\u0005f", "nÖE`") + expectedPath + Decode("\n\u000B|V`$\":/\u0006J\u001C\u0019\u000Bååñè\u0082ÏßÂÐ¡â", "")));
        }
      }
      // Node counts are added only after thoughts, links and attachments have been saved.
      brainInfo.AddNodeCounts(context.WorkingFolder);
      foreach (Pin pin in JsonFile.ReadAll<Pin>(Path.Combine(context.WorkingFolder, FileNames.Pins)))
      {
        if (remapIds)
          pin.Id = context.MapId(pin.Id);
        context.Save<Pin>(pin);
      }
      foreach (CalendarEvent calendarEvent in JsonFile.ReadAll<CalendarEvent>(Path.Combine(context.WorkingFolder, FileNames.CalendarEvents)))
      {
        if (remapIds)
        {
          calendarEvent.Id = context.MapId(calendarEvent.Id);
          calendarEvent.SourceId = context.MapId(calendarEvent.SourceId);
        }
        context.Save<CalendarEvent>(calendarEvent);
      }
      foreach (HistoryEntry historyEntry in JsonFile.ReadAll<HistoryEntry>(Path.Combine(context.WorkingFolder, FileNames.HistoryEntries)))
      {
        if (remapIds)
        {
          historyEntry.Id = context.MapId(historyEntry.Id);
          // SourceId is optional, so only a present value is mapped.
          if (historyEntry.SourceId.HasValue)
            historyEntry.SourceId = context.MapId(historyEntry.SourceId.Value);
        }
        context.Save<HistoryEntry>(historyEntry);
      }
      foreach (Modification modification in JsonFile.ReadAll<Modification>(Path.Combine(context.WorkingFolder, FileNames.Modifications)))
      {
        if (remapIds)
        {
          modification.Id = context.MapId(modification.Id);
          modification.SourceId = context.MapId(modification.SourceId);
          // Guid.Empty marks an unused extra reference and is kept as is rather than mapped.
          if (modification.ExtraAId != Guid.Empty)
            modification.ExtraAId = context.MapId(modification.ExtraAId);
          if (modification.ExtraBId != Guid.Empty)
            modification.ExtraBId = context.MapId(modification.ExtraBId);
        }
        context.Save<Modification>(modification);
      }
      foreach (AttachmentFile attachmentFile in JsonFile.ReadAll<AttachmentFile>(Path.Combine(context.WorkingFolder, FileNames.AttachmentFiles)))
      {
        if (remapIds)
          attachmentFile.Id = context.MapId(attachmentFile.Id);
        context.Save<AttachmentFile>(attachmentFile);
      }
      // File key values, settings and node images are saved only when ids are unchanged; a
      // remapped import skips them.
      if (!remapIds)
      {
        foreach (FileKeyValue fileKeyValue in JsonFile.ReadAll<FileKeyValue>(Path.Combine(context.WorkingFolder, FileNames.FileKeyValues)))
          context.Save<FileKeyValue>(fileKeyValue);
        foreach (BrainSetting brainSetting in JsonFile.ReadAll<BrainSetting>(Path.Combine(context.WorkingFolder, FileNames.Settings)))
          context.Save<BrainSetting>(brainSetting);
        foreach (NodeImage nodeImage in JsonFile.ReadAll<NodeImage>(Path.Combine(context.WorkingFolder, FileNames.NodeImages)))
          context.Save<NodeImage>(nodeImage);
      }
      // Settings are read again in every case to find the home thought, whose id is mapped when
      // remapping so it names the imported copy.
      BrainProperties brainProperties = BrainProperties.Load(JsonFile.ReadAll<BrainSetting>(Path.Combine(context.WorkingFolder, FileNames.Settings)).ToList<BrainSetting>(), brainInfo.BrainId);
      return ImportResult.Success(remapIds ? context.MapId(brainProperties.HomeThoughtId) : brainProperties.HomeThoughtId, 0);
    }

    /// <summary>
    /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the first
    /// four key characters wrapped to 16 bits. The output has the same length as the text, and
    /// applying the same key again restores the input. Example: seed 100 gives masks 100, 107 and
    /// 114 for indexes 0 to 2.
    /// </summary>
    private static string Decode(
      string text,
      string key)
    {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] chArray = text.ToCharArray();
      for (int index = 0; index < chArray.Length; ++index)
        chArray[index] = (char) (chArray[index] ^ (seed + index * 7) % byte.MaxValue);
      return new string(chArray);
    }
  }
}
