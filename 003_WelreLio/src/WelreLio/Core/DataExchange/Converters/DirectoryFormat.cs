/*
 * Turns a folder tree into upload entries. CreateConversionContext scans the subdirectories under
 * a path and returns a redirect plan as soon as one matches a set of name tests, or else a fresh
 * plan named after the folder. ToUpload walks the tree under the builder's root. It makes one text
 * entry per directory, a ChildOf link from each known parent to its child, and a file entry for
 * each visible file. Files of one extension instead yield extracted paths that are linked or added
 * after the walk. Every link passes through SeenBcePair, so _seenPairs suppresses repeats for the
 * life of the instance.
 */
namespace WelreLio.Core.DataExchange.Converters;

using WelreLio.Api.Data.Constants.Enums;
using System;
using WelreLio.Api.Data.Objects.Activities;
using WelreLio.Core.Util.Validation;
using System.IO;
using WelreLio.Client.Data.EncodedData;
using System.Collections.Generic;
using IxlerioCore.Core.Extensions;
using WelreLio.Client.Data.Objects;
using System.Linq;
using WelreLio.Api.Data.Constants.Structs;
using WelreLio.Api.Data;
using WelreLio.Api.Data.Constants;

public class DirectoryFormat : Format
{

	/// <summary>
	/// Sums the first four key characters into one value k, then XORs each input character at
	/// position i with (k + 7i) % 255. For example, if k is 100, the character at position 2 is
	/// XORed with 114.
	/// </summary>
	static string Decode(string input, string key = "")
  {
    char keyChar = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
    char[] chars = input.ToCharArray();
    for (int i = 0; i < chars.Length; ++i)
      chars[i] = (char)((int)chars[i] ^ ((int)keyChar + i * 7) % 255);
    return new string(chars);
  }

	public override string Path
	{
		get => Decode("þÐª©±©\u0091", "üqyÐ6¬¹ð©Ò!");
	}


	/// <summary>
	/// The format matches a folder as a whole, so it lists no file extensions.
	/// </summary>
	public override bool IsDirectory => true;

	public override string[] Exts => Array.Empty<string>();

	/// <summary>
	/// Holds every ordered (from, to) pair already linked; nothing in this class clears it, so
	/// pairs persist across ToUpload calls on the same instance.
	/// </summary>
	HashSet<BatchCreateEntry> _seenPairs = new HashSet<BatchCreateEntry>();

	

	/// <summary>
	/// A value key for a link; order matters, so (A, B) and (B, A) are different entries.
	/// </summary>
	public struct BatchCreateEntry
	{
		public Guid FromId { get; }
		public Guid ToId { get; }

		public BatchCreateEntry(Guid fromId, Guid toId)
		{
			FromId = fromId;
			ToId = toId;
		}

		public override bool Equals(object obj)
		{
			if (obj is BatchCreateEntry bce)
			{
				return FromId == bce.FromId && ToId == bce.ToId;
			}

			return false;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(FromId, ToId);
		}
	}

	/// <summary>
	/// Test-and-record: the first call for a pair stores it and returns false, and every later call
	/// for the same pair returns true.
	/// </summary>
	bool SeenBcePair(Guid fromThoughtId, Guid toThoughtId)
	{
		var bce = new BatchCreateEntry(fromThoughtId, toThoughtId);
		if (_seenPairs.Contains(bce))
		{
			return true;
		}
		_seenPairs.Add(bce);
		return false;
	}

	/// <summary>
	/// Returns on the first subdirectory judged ignorable, so later directories are not inspected;
	/// the redirect hands the whole folder to another format.
	/// </summary>
	public override ConversionPlan CreateConversionContext(string path, string filename,Guid parentId)
  {
		foreach (var subDir in new IxlerioLinq<DirectoryInfo>(x => x.EnumerateDirectories()).All(new DirectoryInfo(path)))
		{
			var isIgnorable = subDir.Name.EndsWith(Decode("", "qBÙN\u0001Ó("),StringComparison.OrdinalIgnoreCase)
			|| subDir.Name.Equals(Decode("ËÂÖ×«\u0093·¸", ""), StringComparison.OrdinalIgnoreCase)
			|| subDir.Name.Equals(Decode("\\7-:4>\u000B\u000B\u0014\u001F","\n¯ÙªêÐ\\\"Á\u0093\u0098"), StringComparison.OrdinalIgnoreCase);
			// A GUID-named folder is also ignorable when its parent's name starts with a
			// one-character prefix and the rest parses as an integer. With that prefix, a parent
			// whose remaining characters are 42 qualifies, but one whose remaining characters are
			// 4a does not.
			if (!isIgnorable && Guid.TryParseExact(subDir.Name,Decode("À","õâ£\u0008\u0012W0\n"),out _))
			{
				var parent = subDir.Parent.Name;
				if (parent.StartsWith(Decode("\u00A0","\u0016hiú\u008EV"), StringComparison.OrdinalIgnoreCase))
				{
					if (Int32.TryParse(parent.Substring(1),out _))
					{
						isIgnorable = true;
					}
				}
			}

			if (isIgnorable)
			{
				return ConversionPlan.Redirect(FormatDescriptor.Create(Decode("/\0\u0004\u0014ðý¾ÔÿËÂÜÎ\u0088¥¿¹¯\u0090©\u0080\u0098hfNe[KGV\\2", "F\u009Aê\u009AÚ±P"), 0, false));
			}

		}
		// No ignorable subdirectory was found, so a plan gets a new random id, the folder's own
		// name and the caller's parent id.
		return ConversionPlan.Create(Guid.NewGuid(),new DirectoryInfo(path).Name,parentId);
	}

	public override ConversionContext ToUpload(UploadBuilder builder)
	{
		// urlThoughtSources maps each directory's full path to its entry id; the deferred pass
		// after the walk depends on this map.
		var urlThoughtSources = new Dictionary<string, Guid>();
		var delayedThoughtsFromBaseFiles = new List<Tuple<string, Guid>>();
		var rootIdentifier = Guid.Empty;
		// Trimming the trailing separator gives the root DirectoryInfo the same FullName form that
		// child Parent.FullName lookups produce.
		foreach (var subDir in new IxlerioLinq<DirectoryInfo>(x => x.EnumerateDirectories()).All(new DirectoryInfo(System.IO.Path.TrimEndingDirectorySeparator(builder.RootPath))))
		{
			var name = subDir.Name;

			// The entry's text is just the directory name, and its id is read back through
			// IBrainEntry.
			var thoughtEntry = WriteFile(name, builder.BrainId);
			// The first directory yielded supplies the id returned at the end; if none is yielded,
			// Guid.Empty is returned.
			if (rootIdentifier == Guid.Empty)
			{
				rootIdentifier = ((IBrainEntry)thoughtEntry).Id;
			}
			urlThoughtSources[subDir.FullName] = ((IBrainEntry)thoughtEntry).Id;
			builder.AddEntry(thoughtEntry);

			// A link is made only when the parent directory was already recorded, so a parent
			// yielded later or outside the walk gets no ChildOf edge.
			if (subDir.Parent != null && urlThoughtSources.TryGetValue(subDir.Parent.FullName, out var parentThoughtId))
			{
				if (!SeenBcePair(parentThoughtId, ((IBrainEntry)thoughtEntry).Id))
				{
					builder.AddLink(parentThoughtId, ((IBrainEntry)thoughtEntry).Id, BatchJumpType.ChildOf, BatchLinkType.Regular, null, null, null, BatchBooleanOp.NullValue);
				}
			}
			foreach (var subFile in subDir.EnumerateFiles().Where(_x => !_x.Attributes.HasFlag(FileAttributes.Hidden)))
			{
				// Files with this extension are never uploaded as files, even when the extractor
				// returns nothing; a non-empty result is kept as a path paired with this
				// directory's id.
				if (ExportFileUtil.LoadFormatByFiles && System.IO.Path.GetExtension(subFile.FullName).ToLower() == Decode("8qJ@",""))
				{
					var logicString = _logicExtractor(subFile.FullName);
					if (!string.IsNullOrEmpty(logicString))
					{
						delayedThoughtsFromBaseFiles.Add(new Tuple<string, Guid>(logicString, ((IBrainEntry)thoughtEntry).Id));
					}					
					continue;
				}

				builder.AddFileEntry(subFile.FullName, subFile.Name, subFile.Length, ((IBrainEntry)thoughtEntry).Id, false);
			}
		}

		// These links run after the walk, when every directory path is in the map. The extracted
		// string only matches if it uses the same FullName form.
		if (ExportFileUtil.LoadFormatByFiles && delayedThoughtsFromBaseFiles.Count > 0)
		{
			//if we find it, just create the batch create edge
			foreach (var _delayedThoughtFromBaseFile in delayedThoughtsFromBaseFiles)
			{
				if (urlThoughtSources.ContainsKey(_delayedThoughtFromBaseFile.Item1))
				{
					if (!SeenBcePair(_delayedThoughtFromBaseFile.Item2, urlThoughtSources[_delayedThoughtFromBaseFile.Item1]))
					{
						builder.AddLink(_delayedThoughtFromBaseFile.Item2, urlThoughtSources[_delayedThoughtFromBaseFile.Item1], BatchJumpType.ChildOf, BatchLinkType.Regular, null, null, null, BatchBooleanOp.NullValue);
					}
				}
				else
				{
					//if we don't find it, just create the thought and edge
					builder.AddThought(new DirectoryInfo(_delayedThoughtFromBaseFile.Item1).Name, _delayedThoughtFromBaseFile.Item1, _delayedThoughtFromBaseFile.Item2, false);
				}
				
			}
		}
		return ConversionContext.WithSpecificVersion(rootIdentifier, 0);
	}

	/// <summary>
	/// The default extractor returns an empty string, so nothing is deferred until another
	/// extractor is assigned to this public static field.
	/// </summary>
	public static Func<string,string> _logicExtractor = new Func<string,string>( _ =>  ""); 

}
