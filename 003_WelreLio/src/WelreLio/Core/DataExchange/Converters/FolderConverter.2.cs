/*
 * Imports a folder tree through an import context. Analyze walks the tree first and returns early
 * on the first flagged directory; otherwise it returns a result built from a new id, the root
 * folder name and the brain id. Import walks the tree again and creates one thought per directory,
 * linked under its parent's thought. Each visible file goes to the context with its path, name and
 * size. Shortcut files are resolved and collected during the walk, then linked once every
 * directory path has its thought id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core._x_x_____x_xx_xx___x_x_;

namespace WelreLio.Core.DataExchange.Converters {
	public class FolderConverter: ImportConverter {
		public override string Name {
			get {
				return Unscramble("", "\u0004üqcßS\u0015dùe");
			}
		}
		public override bool IsFolderSource {
			get {
				return true;
			}
		}
		public override string[] FileExtensions {
			get {
				return new string[0];
			}
		}
		public override _xx_xxxx__xxxxx__xxx___ Analyze(string sourcePath, string brainName, Guid brainId) {
			// The enumeration checks every directory it yields, and the first flagged one ends the
			// scan.
			foreach (DirectoryInfo directory in new WelreLio._x__x_xx___x___xxx__xxx_.__x_xx_xx____xx_xxxxxx<DirectoryInfo>(parent => parent.EnumerateDirectories())._x_xxx_x_x_x_xxx___x_xx_(new DirectoryInfo(sourcePath))) {
				bool isDataFolder = false;
				isDataFolder |= directory.Name.EndsWith(Unscramble("", "\u0008ñÒ\u0091²¤÷ý]û"), StringComparison.OrdinalIgnoreCase) || directory.Name.Equals(Unscramble("ZM'$:\u0004\u0006\u000B", "Rìl\u008C¬\u0081'l"), StringComparison.OrdinalIgnoreCase) || directory.Name.Equals(Unscramble("", ""), StringComparison.OrdinalIgnoreCase);
				Guid folderId;
				// A directory is also flagged when three things hold: its name parses as a Guid in
				// the given format, its parent's name starts with the checked prefix, and that
				// parent name parses as an integer after its first character.
				if (Guid.TryParseExact(directory.Name, Unscramble("O", "»RÎ.µ"), out folderId)) {
					string parentName = directory.Parent.Name;
					int number = 0;
					if (parentName.StartsWith(Unscramble("\u001E", "«§$ä\u00A0vÅ\u000F£!\u0099"), StringComparison.OrdinalIgnoreCase) && int.TryParse(parentName.Substring(1), out number)) {
						isDataFolder = true;
					}
				}
				if (isDataFolder) {
					return _xx_xxxx__xxxxx__xxx___._xx_x_xx_x____xxx_x__x(WelreLio.Core._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(Unscramble("~S5#!.O+\u000E\u0018\u0013ëÿÛôÐÈÜÁþ±«¸¶\u009E\u0095«\u009B\u0097goc", "£\u008Dý\u0008"), 0, false));
				}
			}
			return _xx_xxxx__xxxxx__xxx___._xxxx__x____xxx_xx_____x(Guid.NewGuid(), new DirectoryInfo(sourcePath).Name, brainId);
		}
		public override ConversionResult Import(_xx_xx____xx_x_x__xx____ context) {
			Dictionary<string, Guid> thoughtIdsByPath = new Dictionary<string, Guid> ();
			List<Tuple<string, Guid>> shortcuts = new List<Tuple<string, Guid>>();
			Guid rootThoughtId = Guid.Empty;
			foreach (DirectoryInfo directory in new WelreLio._x__x_xx___x___xxx__xxx_.__x_xx_xx____xx_xxxxxx<DirectoryInfo>(parent => parent.EnumerateDirectories())._x_xxx_x_x_x_xxx___x_xx_(new DirectoryInfo(Path.TrimEndingDirectorySeparator(context._x_xxxx_xx___x__xx__xx__)))) {
				string directoryName = directory.Name;
				__xx_____x_xx___x___xx_ thought = CreateThought(directoryName, context.___xxxx_xx_____xx___xx_x);
				// The first directory the enumeration yields supplies the root thought id returned
				// at the end.
				if (rootThoughtId == Guid.Empty) {
					rootThoughtId = thought.Id;
				}
				// Keys are full paths in the default case-sensitive comparer, so a shortcut target
				// is linked only if it matches one of them exactly.
				thoughtIdsByPath[directory.FullName] = thought.Id;
				context.__xx_x___xxx__x__x___(thought);
				Guid parentThoughtId;
				// A parent is linked only if its thought was recorded earlier, so each directory
				// has to be yielded before its subdirectories.
				if (directory.Parent != null && thoughtIdsByPath.TryGetValue(directory.Parent.FullName, out parentThoughtId)) {
					context.__x_x__xx_xxx_x___xx__x_(parentThoughtId, thought.Id, _____x____xx_xx_x__xx___.Child, _xxx___x_xx_xx__x__x_x_x.Normal, null, default(WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___?), default(Guid?), _xxx__xxx__x__x_xx___xxx.Normal);
				}
				foreach (FileInfo file in directory.EnumerateFiles().Where(candidate => !candidate.Attributes.HasFlag(FileAttributes.Hidden))) {
					if (WelreLio.Core._____x_xxxxxxxx_x__xx__._xxx_x__x____xxxx______x && Path.GetExtension(file.FullName).ToLower() == Unscramble("", "\u009C0\u0019ó1+")) {
						// An empty target drops the file entirely, neither passed on nor linked.
						// The default ResolveShortcut below always returns an empty string.
						string targetPath = ResolveShortcut(file.FullName);
						if (!string.IsNullOrEmpty(targetPath)) {
							shortcuts.Add(new Tuple<string, Guid>(targetPath, thought.Id));
						}
					} else {
						context._x__xx__x__x__xx_xxx_(file.FullName, file.Name, file.Length, thought.Id, false);
					}
				}
			}
			if (WelreLio.Core._____x_xxxxxxxx_x__xx__._xxx_x__x____xxxx______x) {
				foreach (Tuple<string, Guid> shortcut in shortcuts) {
					if (thoughtIdsByPath.ContainsKey(shortcut.Item1)) {
						context.__x_x__xx_xxx_x___xx__x_(shortcut.Item2, thoughtIdsByPath[shortcut.Item1], _____x____xx_xx_x__xx___.Child, _xxx___x_xx_xx__x__x_x_x.Normal, null, default(WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___?), default(Guid?), _xxx__xxx__x__x_xx___xxx.Normal);
					} else {
						// Targets outside the imported tree are passed with their folder name,
						// full path and the id of the thought that held the shortcut.
						context.__x__x_xxxx_xx____x_xx_(new DirectoryInfo(shortcut.Item1).Name, shortcut.Item1, shortcut.Item2, false);
					}
				}
			}
			return ConversionResult.Success(rootThoughtId, 0);
		}
		/// <summary>
		/// Seeds from the sum of the key's first four characters, wrapped to a char. Each text
		/// character is then XORed with (seed + index * 7) % 255; for seed 100 at index 2 the mask
		/// is 114.
		/// </summary>
		private static string Unscramble(string text, string key){char seed = (char)(key[0] + key[1] + key[2] + key[3]);char[] chars = text.ToCharArray();for (int index = 0; index < chars.Length; index++){chars[index] = (char)(chars[index] ^(seed + index * 7) % 255);}return new string(chars);}
		public static Func<string, string> ResolveShortcut = shortcutPath => "";
	}
}
