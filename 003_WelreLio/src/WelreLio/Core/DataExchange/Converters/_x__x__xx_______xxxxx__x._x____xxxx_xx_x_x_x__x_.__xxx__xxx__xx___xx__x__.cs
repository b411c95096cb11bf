/*
 * Base for import converters: each subclass names itself, says whether it reads a folder or files
 * with given extensions, analyzes a source and imports it through a context. ConvertNotes narrows
 * notes to the first capture of a body pattern and runs three text helpers in order. It then
 * rewrites attachment references into links and, when a file-name map is given, rewrites image
 * references and records their new file names. CreateThought cleans a name and builds a normal
 * thought for a brain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using WelreLio.Core._x_x_____x_xx_xx___x_x_;

namespace WelreLio.Core.DataExchange.Converters {
	public abstract class ImportConverter {
		public abstract string Name {
			get;
		}		

		public abstract bool IsFolderSource {
			get;
		}		

		public abstract string[] FileExtensions {
			get;
		}

		public abstract _xx_xxxx__xxxxx__xxx___ Analyze(string sourcePath, string brainName, Guid brainId);

		public abstract ConversionResult Import(_xx_xx____xx_x_x__xx____ context);

		public virtual string Description {
			get {
				return Unscramble("³oy\u007Fej\u000BnA[(&\u000E:/\u0001\n\u0016\0ÅÿçæèÐ", "xíÜ·Ôá");
			}
		}

		protected string ConvertNotes(string notes, __x__xx_x__xx__xx__xx___ brain, Dictionary<string, string> fileNames = null) {
			Regex bodyRegex = new Regex(Unscramble("", ")\u0015*.«ä¥V"));
			var bodyMatch = bodyRegex.Match(notes);
			// If the body pattern does not match, the whole notes string is kept.
			if (bodyMatch != null && bodyMatch.Success && bodyMatch.Groups.Count >= 2) {
				notes = bodyMatch.Groups[1].Value;
			}

			notes = _x__x_xx___x___xxx__xxx_._xxx__xx_x__xxxxx__x_x__._xx_x___xx__xx___x_x_(notes);
			notes = _x__x_xx___x___xxx__xxx_._xxx__xx_x__xxxxx__x_x__.__xxxxx_xxxx_xx__xxx__x_(notes);
			notes = _x__x_xx___x___xxx__xxx_._xxx__xx_x__xxxxx__x_x__.__xx_x___xx_xxxx_xxxx_x_(notes);

			Regex attachmentRegex = new Regex(Unscramble("", ""));
			// Matches come from the notes as they stood before this loop. Each Replace swaps every
			// occurrence of the matched text, not only this match.
			foreach (Match attachmentMatch in attachmentRegex.Matches(notes)) {
				if (attachmentMatch.Success) {
					string matchedText = attachmentMatch.Value;

					string brainIdText = null;
					string attachmentIdText = null;
					string filePath = null;

					if (attachmentMatch.Groups.Count >= 3) {
						brainIdText = attachmentMatch.Groups[1].Value; // Brain ID
						attachmentIdText = attachmentMatch.Groups[2].Value; // Attachment ID
						filePath = attachmentMatch.Groups[3].Value; // File Path
					}

					if (brainIdText != null
					    && attachmentIdText != null
					    && filePath != null) {
						Guid sourceBrainId = Guid.Empty;
						Guid attachmentId = Guid.Empty;

						try {
							Guid.TryParse(brainIdText, out sourceBrainId);
							Guid.TryParse(attachmentIdText, out attachmentId);
						} catch {
						}

						// A reference whose brain or attachment id fails to parse stays Guid.Empty
						// and is left unchanged in the notes.
						if (sourceBrainId != Guid.Empty
						    && attachmentId != Guid.Empty) {
							brainIdText = _x__x_xx___x___xxx__xxx_._x__xx_xxx_x__xxxx_____x.___x____xxx_xxx___x__(sourceBrainId);
							// The helper derives the attachment id from the current brain's id and
							// the original id text instead of keeping the parsed value.
							attachmentId = _x__x_xx___x___xxx__xxx_._x__xx_xxx_x__xxxx_____x._xx_xxx_x_x_x__x_xxx__(brain.BrainId, attachmentIdText);
							attachmentIdText = _x__x_xx___x___xxx__xxx_._x__xx_xxx_x__xxxx_____x.___x____xxx_xxx___x__(attachmentId);
							string encodedFilePath = WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x.__xxx_x_x_x_x__xxx_xx__x(filePath);

							string link;

							// Links to attachments in the same brain leave out the brain id; links
							// to other brains include the formatted source brain id.
							if (sourceBrainId == brain.BrainId) {
								link = Unscramble("", "!µÖ!6") + attachmentIdText
								+ Unscramble("_", "\u00ADïK\u0087Ð«VF|EM\u0013®") + encodedFilePath
								+ Unscramble("âç\u00AD¹½\u0090\u0099ÌÚtoa`{K^\u001CTV(&ve", "=]%\u0001\u0005{ß") + filePath
								+ Unscramble("ÚÂ\u0095Å", "");
							} else {
								link = Unscramble("", "ôB*\u008D") + brainIdText + Unscramble("\r", "Z_^\nûKtâ»") + attachmentIdText
								+ Unscramble("\u0096", "\u009D\n¬e\u0094") + encodedFilePath
								+ Unscramble("sx<\n\u000C\u0007\u0008¿«äÿñÐËÛÎì¤¦¸¶ÆÕ", "kÛ\u0018ñò ã") + filePath
								+ Unscramble("E¯æ°", "#Â\u0016}Í½§ã\u0015ù\u0082@4");
							}

							notes = notes.Replace(matchedText, link);
						}
					}
				}
			}

			// fileNames doubles as output: the caller gets each image path mapped to its new file
			// name.
			if (fileNames != null) {
				Regex imageRegex = new Regex(Unscramble("R\u001C\u0011äª¿²\u00A0Õß×\u0086àõñúó\u0091\u0084\u009C\u008FeadU\u007FVIfh\rebh\r\u0001\u0019\u0001\u0016îæâ×îÂÃß\u0096\u0095ùâüõÈÖÙÕÐ,2;%", "D?\u008C^ñ"));
				foreach (Match imageMatch in imageRegex.Matches(notes)) {
					if (imageMatch.Success) {
						string matchedText = imageMatch.Value;
						string imagePath = null;

						if (imageMatch.Groups.Count >= 2) {
							imagePath = imageMatch.Groups[1].Value; // File Path
						}

						if (imagePath != null) {
							Guid imageId = _x__x_xx___x___xxx__xxx_._x__xx_xxx_x__xxxx_____x._xx_xxx_x_x_x__x_xxx__(brain.SourceId, imagePath);
							string extension = Path.GetExtension(imagePath);

							// The new name is the derived id plus the original extension, so a
							// path ending in .png gives "<id>.png".
							string fileName = imageId.ToString()+extension;

							fileNames[imagePath] = fileName;

							string imageUrl  = __x__xx_x__xx__xx__xx___.__x__xx_x_x_x_x____xxx_x + Unscramble("Æ", "ÈYi^Ç") + fileName;

							string imageTag = Unscramble("", "W\u0093gn\u009Bp") + imageUrl + Unscramble("\u009Fëõ", "ôdå~¯&");

							notes = notes.Replace(matchedText, imageTag);
						}
					}
				}
			}

			return notes;
		}

		public __xx_____x_xx___x___xx_ CreateThought(string name, Guid brainId) {
			// Names longer than 1024 characters are cut to 1024 before cleanup, and the removal
			// below can shorten them further.
			if (name.Length > 1024) {
				name = name.Substring(0, 1024);
			}

			name = name.Replace(Unscramble("¨", "\u000C§@±\u0089\u0083D"), "");
			// Line feeds and tabs become spaces, which keeps the name on one line without changing
			// its length.
			name = name.Replace('\n', ' ');
			name = name.Replace('\t', ' ');

			__xx_____x_xx___x___xx_ thought = __xx_____x_xx___x___xx_._x__x_x_xx__xxxx____xxxx(name);

			thought.BrainId = brainId;
			thought.Kind = _xx____x__xxx____x______.Normal;
			thought._xxxxx__xxxx__x__x__x_x = new ______x_xxx__xx_x_x___.___xx_xxx__xxx__x_x____(_x_x_x_xx_xxx_x__x___x_x.Normal, "", 0, false, false, 0, null);
			return thought;
		}

		/// <summary>
		/// Uses the same scheme as FolderConverter: the mask for index i is (seed + 7i) % 255,
		/// where seed is the first four key characters summed into a char.
		/// </summary>
		private static string Unscramble(string text, string key){char seed = (char)(key[0] + key[1] + key[2] + key[3]);char[] chars = text.ToCharArray();for (int index = 0; index < chars.Length; index++){chars[index] = (char)(chars[index] ^(seed + index * 7) % 255);}return new string(chars);}
	}
}
