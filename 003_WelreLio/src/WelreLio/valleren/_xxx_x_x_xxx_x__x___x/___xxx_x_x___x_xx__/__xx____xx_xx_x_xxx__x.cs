using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using WelreLio.Core.DataExchange.Export.Brain._x__x____x___x_xx_x_xxxxx._______xx_x_x_x___x__;
using WelreLio.Core.DataExchange.Import;
using WelreLio.Core.DataExchange.Import.Brain.Xml;
using WelreLio.Core.DataExchange.Import.Brain.Xml.Messages;
using WelreLio.Core.Diagnostics;
using WelreLio.Core.Serialization;
using WelreLio.Files.Attachments;
using WelreLio.Files.Attachments.Previews;
using WelreLio.Implementation.Logging;
using WelreLio.Model;
using WelreLio.Model.Abstractions;
using WelreLio.Model.Implementation;
using WelreLio.Phantoms;
using WelreLio.Storage;

namespace WelreLio.valleren._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__
{
	public partial class __xx____xx_xx_x_xxx__x : _x_x____x_____x______x_
	{
		/// <summary>
		/// Builds its value by running Unscramble on fixed text each time it is read; nothing is
		/// cached.
		/// </summary>
		public override string ___x__xxxxx_xxx_xxxx_xx_
		{
			get
			{
				return Unscramble("õ®º¾ª«È¬\u0098\u0089fkuaVK][I6,4\u001D?\u0013\r", "×Ýf\u00A0\u0008Ò£\tB¦°");
			}
		}

		public override string _xx_xx__x_xx____xx_x__x
		{
			get
			{
				return Unscramble("", "");
			}
		}

		public override bool __xxx__xx____x_xxxx_xx__
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Builds a seed by adding the first four key characters and truncating the sum to a char.
		/// It then XORs each text character with (seed + 7 * index) % 255, because % binds tighter
		/// than ^, so every mask lies between 0 and 254. For example, a key whose first four codes
		/// sum to 300 masks position 0 with 45 and position 1 with 52. XOR undoes itself, so the
		/// same key applied to the output gives back the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Returns a new one-element array on each read, so a caller that changes it does not
		/// affect later reads.
		/// </summary>
		public override string[] _x___xxx_x_x______xxx_xx
		{
			get
			{
				return new string[]
				{
					Unscramble("äÿõòÌÓÙÇ", "")
				};
			}
		}

		public override __xx____x____x_______xxx __x___xxx_x__xxxxx__x___(string sourcePath, string targetFolder, Guid brainId)
		{
			string headerFile;
			// Ordinal comparison, so the suffix must match case exactly.
			if (sourcePath.EndsWith(Unscramble("", "2\u0001×ÐxYH"), StringComparison.Ordinal))
			{
				// This flag is passed on to every later file transfer call in this class; it stays
				// false when this branch is not taken.
				this.moveFiles = true;
				_xx___xxx__x_xxxx__x_x__._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("\u0003#?\u0017\u0018\u001A\u0014æ¨êîéÖÊÑÍ©¨\u00A0õ³\u0085ÊÙ\u00830z';", "\u0012?Â<["), new object[]
				{
					sourcePath
				}), 74);
				try
				{
					// The helper receives the source, the target folder, a limit of 150 and a
					// progress callback that does nothing. It returns a map from file name to
					// replacement name, which ImportBrain later uses to correct attachment
					// locations.
					this.renamedPaths = WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_._x___xx_x__xxx_____x_xxx(sourcePath, targetFolder, 150, (int progress) =>
					{
					});
				}
				catch (PathTooLongException)
				{
					// A PathTooLongException becomes a logged error result. Any other exception
					// from the extraction is not caught here and reaches the caller.
					_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("g_1$\u00075\u000E$\0\u0018\u001AÁóñüÐÓÇÚÒã½¹½±Æ\u008C\u0080\u008FfgalvHJ\u0014O-i%9$\u000C\u001CS", "ïª§ô`\u0091ªÝ9M[") + sourcePath + Unscramble("\u0006Y[\u001B", "ÈU§`p\u001DV\u000E;fuÒ\u0018î") + targetFolder, Array.Empty<object>()), 82);
					return __xx____x____x_______xxx._x__xxxx_xx________xxx(Unscramble("ô©»½«\u0094É«\u0087\u008EkyBxTOzZS\u000F%??", "×8ÚÒ"));
				}
				_xx___xxx__x_xxxx__x_x__._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("\0%<(3\u0003\u0019\u0011\u001F¢ìèãìÄÏÇÓ®¦ï¹»ÄÃ\u0089É|!/br\u0004P\u0003Dn", "H\u00AD5\u0018Þ\u0085ûÖ"), new object[]
				{
					sourcePath,
					targetFolder
				}), 87);
				// Searches only the top level of the target folder with a fixed pattern.
				string[] files = Directory.GetFiles(targetFolder, Unscramble("\u009A\u0099Ü·\u00ADº´", ""));
				// Zero matches or several matches are both treated as a broken archive, because
				// the header file cannot be chosen.
				if (files.Length != 1)
				{
					return __xx____x____x_______xxx._x__xxxx_xx________xxx(Unscramble("]TL]Ub/9;;E\u0002\u001C\u000E¡îàãóÀ", "¼\u008FÜõ\u000BWì"));
				}
				headerFile = files[0];
			}
			else
			{
				return __xx____x____x_______xxx._x__xxxx_xx________xxx(Unscramble("ÜþåûÆÃÔÔ¨²ª²ý\u0082\u0082\u009E\u009C!mwbxJX[V.", "Gë¬©×$"));
			}
			// Parse can throw on a malformed header, for example a missing element or a bad Guid.
			// It is outside the try, so such exceptions reach the caller.
			this.header = BrainHeader.Parse(headerFile);
			// A header whose version could not be parsed stays at 0 and is rejected here; for
			// example, version 7999 fails and 8000 passes.
			if (this.header.Version < MinimumVersion)
			{
				_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("n,:%'.\n\u001E\u0007\u001Få¨Ùóï×ÂÝ×úç", "Õgf\u0097ûS\u0094") + string.Format("{0}", this.header.Version) + Unscramble("", "\"\u0093\u0092ö¥") + string.Format("{0}", MinimumVersion), Array.Empty<object>()), 107);
				return __xx____x____x_______xxx._x__xxxx_xx________xxx(_x___xx__x_____x__xxxxxx.__xxx_x______x__x_x_x_x(Unscramble("ÿÐ´¤\u00A0\u00ADÎ¨\u0082\u0091ªayapOI", "\u00A0\u0019C¹\u0006Oq.i\u0019øn\u00AD}tJ\u001A"), 0, false));
			}
			return __xx____x____x_______xxx.___x_x__x_x___x_x______x(this.header.BrainId, this.header.Brain._x___x_xxx___xxxxx_x_xx, brainId);
		}

		/// <summary>
		/// Runs the full import with the context's working folder and a new reader. On success it
		/// returns the home thought id chosen during import together with the count of attachments
		/// whose owner could not be resolved. On failure it returns the message produced inside
		/// ImportBrain.
		/// </summary>
		public override __x_x___xx_xx_xx__xxxx_ _xxx_xx_xx_x_xxx_x_x__xx(__xx___x___x_xx_x__x_x context)
		{
			bool success;
			string exceptionMessage;
			int count;
			this.ImportBrain(context, context.___xxx______xxx_xx_xxx, new _x___xxx_xx_____xxx_xxxx(), out success, out exceptionMessage, out count);
			if (success)
			{
				return __x_x___xx_xx_xx__xxxx_.____xx____xx_x__xxx__xx_(this.header.Brain.__xxx___x__x_x_xx_x____, count);
			}
			return __x_x___xx_xx_xx__xxxx_.__x_xx__xxxx___xx____x_(exceptionMessage);
		}

		/// <summary>
		/// Copies a directory tree into storage breadth-first and records one attachment per
		/// accepted file and subfolder. Paths are made relative to the parent of folderPath, so
		/// they begin with the folder's own name. For example, "/x/files/Docs/a.txt" under
		/// folderPath "/x/files/Docs" becomes "Docs/a.txt". An entry that breaks a length limit is
		/// logged and added to the context's problem list with its path, a message and the
		/// converted source id. A rejected subfolder is never queued, so nothing beneath it is
		/// visited.
		/// </summary>
		public static void _x_xx_xx___x__x_xx_xx_x_(__xx___x___x_xx_x__x_x context, __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ folderAttachment, string folderPath, bool moveFiles, Guid sourceId)
		{
			// Converted once and reused for every problem entry this walk reports.
			Guid reportedSourceId = context.___xxxxxxxx___xxxx_x_(sourceId);
			string baseFolder = Path.GetDirectoryName(folderPath);
			// The root folder attachment is stored before any of its contents.
			context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(folderAttachment);
			Queue<string> queue = new Queue<string>();
			queue.Enqueue(folderPath);
			while (queue.Count > 0)
			{
				string currentFolder = queue.Dequeue();
				// A queued folder that no longer exists is skipped silently rather than throwing.
				if (Directory.Exists(currentFolder))
				{
					foreach (string filePath in Directory.EnumerateFiles(currentFolder))
					{
						string fileName = Path.GetFileName(filePath);
						if (fileName[0] != '.')
						{
							string relativePath = filePath.Substring(baseFolder.Length + 1);
							// The 150-character limit applies to the relative path, that is the
							// folder name plus the file's path below it.
							if (relativePath.Length > 150)
							{
								_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("GdguDI\tA\u001C*'!7-\u0012M\u0015\u0015¢àþãû×ÂÒÖá®¦º¸ÞË", "") + filePath + Unscramble("", "5&à¨c4") + string.Format("{0}", 150) + Unscramble("X", "&¨\u0085\"É¥â"), Array.Empty<object>()), 164);
								context.__xx_xx_____x__x__xx__.Add(new Tuple<string, string, Guid>(filePath, Unscramble("òÅÑ\u009B¤\u00A0¼²ù\u0096Ì\u0081\u009Fnhd~h@\u000CC[5 o5<\nK\u001C\u0016ô§ìð¼ÏÅßßÚ´í\u00A0³\u0083\u0087Ð", "õ-§Û\u0088n") + string.Format("{0}", 150) + Unscramble("\u0016", ""), reportedSourceId));
							}
							else
							{
								// Stored relative paths always use forward slashes, whatever the
								// platform separator is.
								if (Path.DirectorySeparatorChar == '\\')
								{
									relativePath = relativePath.Replace('\\', '/');
								}
								// The 260-character checks on absolute source and target paths
								// apply only when this static flag is true. When it is false, only
								// the relative-length check limits what is copied.
								if (_____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx && filePath.Length > 260)
								{
									_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("", "") + filePath + Unscramble("ºåÍÛ×Ô¨¸èù´\u008F\u008BÕ\u009Amgw9PFZ]\u001C*9q40\u0008\n\u0011\t¢ýøöð\u0085ûÚÔ¥§¸¥ý\u0089\u008A\u008A\u0090l}b6mE_Z\u0019,\" 2(\u000BJY", "") + string.Format("{0}", 260) + Unscramble("ßÓ", "X\u0099s\u00910Øû"), Array.Empty<object>()), 174);
									context.__xx_xx_____x__x__xx__.Add(new Tuple<string, string, Guid>(filePath, Unscramble("", "Û\rJO") + string.Format("{0}", 260) + Unscramble("£¿", "ó¡Ë)\u009B·Ï$"), reportedSourceId));
								}
								else
								{
									FileInfo fileInfo = new FileInfo(filePath);
									// The file attachment takes its source id and source type from
									// the folder attachment, so every file in the tree belongs to
									// the same owner as the root. Its size and last-write time
									// come from the source file.
									__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ fileAttachment = new __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______(context.___xxx_____xxxx___x__x_, folderAttachment.SourceId, folderAttachment.SourceType, fileName, relativePath, fileInfo.Length, new DateTime?(fileInfo.LastWriteTimeUtc), __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.SubFile, 0.0);
									// The target path is computed from the attachment itself, so
									// the attachment must be built before the length check that
									// follows.
									string targetPath = context._x_x__x___xx_x__xxx_x__x.__xx_xxxxx__xxxx________(fileAttachment);
									if (_____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx && targetPath.Length > 260)
									{
										_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("", "") + filePath + Unscramble("", "\u0095:N¦«º+°Dé'") + string.Format("{0}", 260) + Unscramble("õÍ", "t.Eôt\u008F¡"), Array.Empty<object>()), 184);
										context.__xx_xx_____x__x__xx__.Add(new Tuple<string, string, Guid>(filePath, Unscramble("!\u0014æªåýòÖÂÆÚ°°ð±·\u0089\u0089Ó\u008Ac}x7jMMG\u001A(;o#.\u0001\u000FR\u001Fïõ®üñÓÅÃÌ\u009F¯¾ô·\u008D\u0087\u0097\u0092\u008C&y|zL\tg^P!#$)A\u0005\u000E\u000E\u0014éþÿ¹ÐÆÚÝ\u009C¯¯¿¿«\u008EÍÜ", "¥ ¹õ5") + string.Format("{0}", 260) + Unscramble("\u008A\u0084", "®£G\n\u001FÒöh¾G«"), reportedSourceId));
									}
									else
									{
										// The target's parent directory is created before the
										// transfer, because the transfer call itself does not
										// create it.
										Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
										_x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x_xx__x__xxxx________(filePath, targetPath, moveFiles);
										// The attachment is stored only after its file has been
										// transferred.
										context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(fileAttachment);
									}
								}
							}
						}
					}
					foreach (string subFolder in Directory.EnumerateDirectories(currentFolder))
					{
						string folderName = Path.GetFileName(subFolder);
						if (folderName[0] != '.')
						{
							string relativeFolder = subFolder.Substring(baseFolder.Length + 1);
							if (relativeFolder.Length > 150)
							{
								_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("þ«¾¾½\u008EÀ\u009AÕ\u0095i{}kT\u0007O[\u001C*$%=-\u0008\u000C\u0018[æàâòýÑÃÁÃûè", "") + subFolder + Unscramble("", "6½ë£{D") + string.Format("{0}", 150) + Unscramble("\u009F", ""), Array.Empty<object>()), 208);
								context.__xx_xx_____x__x__xx__.Add(new Tuple<string, string, Guid>(subFolder, Unscramble("þ±\u0084\u0096Úf`br}QCACf;o$8\u0008\n\u0006\u0010öâ®åý×Â\u0091ÛÞ¨íº´\u0096É\u0092\u0092Þjbz|G[\u0010CV$\"s", "-\u0017ªï\u0081rË") + string.Format("{0}", 150) + Unscramble("\u0018", "º\u0097xk"), reportedSourceId));
							}
							else
							{
								if (Path.DirectorySeparatorChar == '\\')
								{
									relativeFolder = relativeFolder.Replace('\\', '/');
								}
								__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ folderEntry = new __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______(context.___xxx_____xxxx___x__x_, folderAttachment.SourceId, folderAttachment.SourceType, folderName, relativeFolder, 0L, null, __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.SubDirectory, 0.0);
								string targetFolder = context._x_x__x___xx_x__xxx_x__x.__xx_xxxxx__xxxx________(folderEntry);
								// Folders use 247 rather than 260, which leaves room for file
								// names to be added under the new target folder.
								if (_____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx && targetFolder.Length > 247)
								{
									_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("öÓ¶¦µ¶ø\u0092Í\u009D\u0096secl?GC\u0014R,=5%0\u0004\0S\u001EèúêõéËÙË\u0083à", "") + subFolder + Unscramble("} \u000E\u0006\u0018éëý¯¼÷ÂÔ\u0098Ë£\u00A0¤´\u0090\u0088\u0082\u008EÞbdf~A]_EGe<2.\tH\u001B\u001E\u001Cð«ûê\u0080ÒÝÐØã¾¾ø¼\u0089\u009D\u008DÛwbxk?BDF^!=?%'E\u0005\0ZíçáñøÖ\u008BÆÑ¡©î\u0082µ\u008D\u008E\u009E\u008Fs'ctdJGDU\u001F6, 3B\u0005\u0015\u0019\u0019ñä³²", "û\u008E\u0086L\u001B´z¢") + string.Format("{0}", 247) + Unscramble("ø", ""), Array.Empty<object>()), 222);
									context.__xx_xx_____x__x__xx__.Add(new Tuple<string, string, Guid>(subFolder, Unscramble("Øûÿ\u0081ÜÊÛÍ«¹³«\u0099Ç\u008A\u009C\u008EahfvR^\u000EE]7\"q,7\u0007\u0019T\u0012ñ©åäûÁ\u008CÇÕá«\u00A0¦¤Ä\u009F\u009A\u0090r(k\u007FoAHFV2>n</C\u0006\u001E\u0016\u0018ãÿ´ïÊÈÞ\u0097é¬¢·µ\u0096\u009BÏ\u009B\u009C}e~oL\u0008_WI,k><\u000E\0\u001A\u001D\\«", "f\u009A¸Òw¥@û_") + string.Format("{0}", 247) + Unscramble("K", "~$}B4¢»"), reportedSourceId));
								}
								else
								{
									// The target directory is created even if the source folder
									// turns out to be empty, so empty subfolders survive the
									// import.
									Directory.CreateDirectory(targetFolder);
									context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(folderEntry);
									// Only accepted subfolders are queued, which limits the walk
									// to folders that already have a stored record.
									queue.Enqueue(subFolder);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the sections of the extracted data in a fixed order: sources, thoughts, links,
		/// source entries, icons, attachments, notes, then brain entries, deleted records and
		/// settings, and finally the brain file and event properties. The order matters because
		/// each section resolves integer keys through maps filled by earlier ones, such as
		/// thoughtIds, linkIds and events. Any exception is caught at the end and reported through
		/// success and message. The reader's cleanup call runs in every case.
		/// </summary>
		private void ImportBrain(__xx___x___x_xx_x__x_x context, string importFolder, _x___xxx_xx_____xxx_xxxx reader, out bool success, out string message, out int orphanedAttachmentCount)
		{
			// Set before the try so the out parameter holds a value on every exit path.
			orphanedAttachmentCount = 0;
			bool importingIntoOtherBrain = context.___xxx_____xxxx___x__x_ != this.header.BrainId;
			try
			{
				_xx___xxx__x_xxxx__x_x__._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("", "y&º+¤+Ç\u001A"), new object[]
				{
					reader.GetType().Name
				}), 243);
				_xx___xxx__x_xxxx__x_x__._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("ÌùóÒÎÀÍ©©©õ\u009E\u0091\u008B\u0098\u0096 /u%a\n\nJ\tBf+&4\u000FIX\u000CLø¥", "¹e\u0080ïEB/¿Sã\u001AsCÑ"), new object[]
				{
					this.header.BrainId,
					this.header.Brain._x___x_xxx___xxxxx_x_xx,
					importFolder
				}), 244);
				string filesFolder = Path.Combine(importFolder, _x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.__x___xxxxx___xxxxx_x_x_);
				// An early return here still runs the finally block, so the reader is cleaned up.
				if (!reader.___xxxxx_x_______x_x(importFolder))
				{
					success = false;
					message = _x___xx__x_____x__xxxxxx.__xxx_x______x__x_x_x_x(Unscramble("Kd`xlQ\u0002fT$0?3>\u0010\u000E\u0016?áîâàîÆ", "z·q^\u0002\u008CÓ!ËP¤¢"), 0, false);
					return;
				}
				reader.__x_xxx_x__xx_xx___x__(this.header.OptionEnabled);
				AttachmentSourceIndex sourceIndex = new AttachmentSourceIndex();
				// Selecting a section sets what the count call in each loop condition refers to.
				// That count is called again on every iteration.
				reader._x_x_x____x__xxxx___xxx(Unscramble("\u0012\u00101>*.ÎÇÍÜØçÿ", "åÓµçÒ1\u001409\u008Ae"));
				// All attachment sources are indexed before thoughts and links are read, so that
				// each thought or link can write its new id into the sources that point to it.
				for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
				{
					sourceIndex.Add(reader.________x__xx__x__x_x());
				}
				List<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx> deletedRecords = new List<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>();
				Dictionary<int, Guid> thoughtIds = new Dictionary<int, Guid>();
				Dictionary<int, __xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx> events = new Dictionary<int, __xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>();
				Dictionary<int, __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x> recurrences = new Dictionary<int, __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x>();
				reader._x_x_x____x__xxxx___xxx(Unscramble("=88+ÂÄÇÉ", ""));
				// The map file is overwritten, not appended. Each line pairs a value from the
				// record with the new thought id, joined by a fixed separator.
				using (StreamWriter thoughtMapWriter = new StreamWriter(Path.Combine(context.___xxx______xxx_xx_xxx, _x_xxx_xxx____x_xx_xxx_x._x_x__xxxx__xxxx____x_xx), false, _x___x__xxxxx_x_x_______._xxx_xx__x__xxxx_x_x_x__))
				{
					// The tag root thought for this brain is stored before any imported thought.
					__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx tagRoot = _x_xxx___xxx___x_x_xx_x_.__x_xxx_xxxxxx__xx_x_xx(this.header.BrainId);
					context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(tagRoot);
					for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
					{
						__x_x__xxxxxxxxx__x____x thoughtRecord = reader.__x_x_xxxx_xxxxx___xx___(this.header.BrainId);
						// A null record is skipped without logging and is not written to the map
						// file.
						if (thoughtRecord != null)
						{
							__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought = thoughtRecord._x__xx____x_xxx____x_xx;
							thoughtMapWriter.WriteLine(thoughtRecord._x_x______x__xxx_xx_xxx.ToString() + Unscramble("ûþ", "L\u0008ÀÂû÷V}Ì\u0095¾P") + thought.Id.ToString());
							// Every source listed under this record's key receives the new thought
							// id and a value from the record. A later record with the same key
							// overwrites these values again.
							if (sourceIndex.ThoughtSourceKeys.ContainsKey(thoughtRecord.__xx__xxx_x_xxxx__x_x_))
							{
								foreach (int attachmentKey in sourceIndex.ThoughtSourceKeys[thoughtRecord.__xx__xxx_x_xxxx__x_x_])
								{
									sourceIndex.ThoughtSources[attachmentKey]._____xx_xx_x___x_xx_x__ = thought.Id;
									sourceIndex.ThoughtSources[attachmentKey].____x_x_x______x_xxx__x = thoughtRecord._x_x______x__xxx_xx_xxx;
								}
							}
							// The header's brain id replaces whatever the record carried, so all
							// imported thoughts belong to the archive's brain.
							thought.BrainId = this.header.BrainId;
							// On a duplicate key the first mapping wins; the later thought is
							// logged and not stored.
							if (thoughtIds.ContainsKey(thoughtRecord.__xx__xxx_x_xxxx__x_x_))
							{
								WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger logger = _xx___xxx__x_xxxx__x_x__;
								string[] array = new string[9];
								array[0] = Unscramble("tBN)%0;\u0015\rO<\u001Còê²Ðä\u0087ÊÐÈ¦©¥½»Æ\u008B\u009B\u0089#", "ö\u001Bè5¥ÄÒ\u008A_\u00A0º\u0014");
								array[1] = thought.Name;
								array[2] = Unscramble("<\u0019\n", "");
								array[3] = thoughtRecord.__xx__xxx_x_xxxx__x_x_.ToString();
								array[4] = Unscramble("", "\u0003j¤¨\u0010£ª'\\");
								array[5] = thoughtIds[thoughtRecord.__xx__xxx_x_xxxx__x_x_].ToString();
								array[6] = Unscramble("", "ü\u001Cuµ\u0014ÚÌînq!");
								array[7] = thought.Id.ToString();
								array[8] = Unscramble("", "");
								logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(string.Concat(array), Array.Empty<object>()), 306);
							}
							else
							{
								thoughtIds.Add(thoughtRecord.__xx__xxx_x_xxxx__x_x_, thought.Id);
								if (thought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Tag)
								{
									thought.__x_xxx_x_____x_xx__xx = new __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.Tag, "", 0, thoughtRecord.___xxx__x_xx__xx___x, false, 0, null);
								}
								// A thought of Event kind is never stored as a thought here. When
								// its nullable date field is empty it becomes a calendar event and
								// a matching empty recurrence, both keyed by the record key. The
								// two dictionaries keep identical key sets, which the later event
								// section relies on.
								if (thought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Event)
								{
									if (!thoughtRecord._x_xxx________xx__x__xx_.HasValue)
									{
										events[thoughtRecord.__xx__xxx_x_xxxx__x_x_] = this.CreateEvent(thought);
										recurrences[thoughtRecord.__xx__xxx_x_xxxx__x_x_] = new __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x();
									}
								}
								else if (thoughtRecord._x_xxx________xx__x__xx_.HasValue)
								{
									__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx deletedRecord = __xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx.__x__x_x_x___xx___xxxx_(thought);
									deletedRecord.CreationDateTime = thoughtRecord._x_xxx________xx__x__xx_.Value;
									deletedRecords.Add(deletedRecord);
								}
								else
								{
									context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(thought);
								}
							}
						}
					}
				}
				// If the header's home key was never mapped, the first value the dictionary
				// enumerates is used. With no thoughts mapped at all, First throws and the outer
				// catch reports failure.
				if (thoughtIds.ContainsKey(this.header.HomeThoughtKey))
				{
					this.header.Brain.__xxx___x__x_x_xx_x____ = thoughtIds[this.header.HomeThoughtKey];
				}
				else
				{
					this.header.Brain.__xxx___x__x_x_xx_x____ = thoughtIds.Values.First();
					_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(string.Concat(new string[]
					{
						Unscramble("ÑøÎÉÁÁ\u009C¥£¿¼ÿ\u0095\u009D\u0091\u0098jlx}{\u0006E[V'i$?1\u0010\u000B\u001B\u000E»¨", ""),
						string.Format("{0}", this.header.HomeThoughtKey),
						Unscramble("\\YÕôçûû\u0083ÞÙÝ\u009F\u00A0¤¦¨\u0096É\u0099\u009A\u008Ei\u007F`~F\tD_Q0+;.[H", "]¢\u000Fcró\u000C&\u0097´\u0092åù"),
						string.Format("{0}", this.header.Brain.__xxx___x__x_x_xx_x____),
						Unscramble("¸", "Uü½\u0086øå&\u0007")
					}), Array.Empty<object>()), 340);
				}
				Dictionary<int, Guid> linkIds = new Dictionary<int, Guid>();
				// Holds links whose type link key had no mapping yet when they were read; these
				// are resolved after all links.
				HashSet<_x_x___xx_x__x_x_x_xx___> pendingTypeLinks = new HashSet<_x_x___xx_x__x_x_x_xx___>();
				reader._x_x_x____x__xxxx___xxx(Unscramble("", "¸ÝUÇTÃ¢\u008F\u008B"));
				using (StreamWriter linkMapWriter = new StreamWriter(Path.Combine(context.___xxx______xxx_xx_xxx, _x_xxx_xxx____x_xx_xxx_x._x_xxxxx_xx__xx__x_), false, _x___x__xxxxx_x_x_______._xxx_xx__x__xxxx_x_x_x__))
				{
					// Each extra thought id listed in the header is linked as a child of the root
					// thought. This happens before any archive link is read.
					Guid rootThoughtId = _x_xxx___xxx___x_x_xx_x_.___x__xxx____xx_xx_xxxxx(this.header.BrainId);
					foreach (string extraThoughtId in this.header.ExtraThoughtIds)
					{
						context.___xxxxxx___x_xx_xx__(rootThoughtId, context.___xxxxxxxx___xxxx_x_(extraThoughtId), __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_.System, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_.Child, null, null, null, __xx_xxxxx___xxxx_x__x_.___xx__x_xx_x__x__xxxxx.Normal);
					}
					for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
					{
						_x_x___xx_x__x_x_x_xx___ linkRecord = reader.__xxx__xxx__x___xxx__xx_(this.header.BrainId);
						if (linkRecord != null)
						{
							__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x link = linkRecord._xxxx___x_x__xx________;
							// The map line is written before the filter on the next line, so even
							// skipped link records appear in the map file.
							linkMapWriter.WriteLine(linkRecord._x___xxx_xxxxxxxxx_x__x.ToString() + Unscramble("ÉÌ", "") + link.Id.ToString());
							// Only records with this field equal to 0 are imported; all others are
							// dropped silently.
							if (linkRecord.__x__xx__xx_x_xx_xxx____ == 0)
							{
								if (sourceIndex.LinkSourceKeys.ContainsKey(linkRecord.___xxxxx_x__xxx_____xxx))
								{
									foreach (int attachmentKey in sourceIndex.LinkSourceKeys[linkRecord.___xxxxx_x__xxx_____xxx])
									{
										sourceIndex.LinkSources[attachmentKey]._____xx_xx_x___x_xx_x__ = link.Id;
									}
								}
								Guid thoughtIdA;
								Guid thoughtIdB;
								// Endpoints are resolved only when the nullable date field is
								// empty and both endpoint keys are positive. A link that names an
								// unmapped endpoint is logged and skipped.
								if (!linkRecord._____x__x___xxx___x____.HasValue && linkRecord._______x_x____xxxx__x > 0 && linkRecord._xx__x__x_x__xx__x_xx__ > 0)
								{
									if (!thoughtIds.TryGetValue(linkRecord._______x_x____xxxx__x, out thoughtIdA))
									{
										_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("\u000C\u000E\0\u001E\\øºì¸¥\u0086ÄÐúê²áª÷Å\u0084\u0092\u0089\"g\u007F7\u007FV_\\Y();39D\u001F\u001A\u0016õàæáÛÖÃÕ", ""), new object[]
										{
											linkRecord.___xxxxx_x__xxx_____xxx,
											linkRecord._______x_x____xxxx__x
										}), 386);
										continue;
									}
									if (!thoughtIds.TryGetValue(linkRecord._xx__x__x_x__xx__x_xx__, out thoughtIdB))
									{
										_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("OC_S\u001F/)\u0016s\u0019Y\r^^ííàºÏÇ\u008F×Î·¤±°\u0081\u0093\u008B\u0091Üpc}lGOZrI*.", ""), new object[]
										{
											linkRecord._xx__x__x_x__xx__x_xx__
										}), 390);
										continue;
									}
								}
								else
								{
									// All other links get empty endpoints, for example those with
									// a date value that only become deleted records.
									thoughtIdA = Guid.Empty;
									thoughtIdB = Guid.Empty;
								}
								link.BrainId = this.header.BrainId;
								// The record value 3 becomes direction 5 and 2 becomes 1. Any
								// other value keeps the direction the reader already set.
								if (linkRecord.__x_xxx___xxx________x_x == 3)
								{
									link.Direction = 5;
								}
								else if (linkRecord.__x_xxx___xxx________x_x == 2)
								{
									link.Direction = 1;
								}
								// Parent links are reversed into Child links by swapping the
								// endpoints. When the record value is positive, 2 is added to the
								// direction: 3 gives 5 + 2 = 7, and 2 gives 1 + 2 = 3.
								if (link.Relation == __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_.Parent)
								{
									link.ThoughtIdA = thoughtIdB;
									link.ThoughtIdB = thoughtIdA;
									link.Relation = __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_.Child;
									if (linkRecord.__x_xxx___xxx________x_x > 0)
									{
										link.Direction += 2;
									}
								}
								else
								{
									link.ThoughtIdA = thoughtIdA;
									link.ThoughtIdB = thoughtIdB;
								}
								// A duplicate link key is logged and the link dropped; the first
								// id stays in linkIds.
								if (linkIds.ContainsKey(linkRecord.___xxxxx_x__xxx_____xxx))
								{
									WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger logger = _xx___xxx__x_xxxx__x_x__;
									string[] array2 = new string[9];
									array2[0] = Unscramble("ÈæêÍÁÌ×É¡ë\u0098¸\u0096\u0086Î¼¸$owmEDZPXc,>*\u007F*\u0004\u001A\u0010¢", "");
									array2[1] = link.Name;
									array2[2] = Unscramble("ÔÁ#", "");
									array2[3] = linkRecord.___xxxxx_x__xxx_____xxx.ToString();
									array2[4] = Unscramble("", "uý\u001D¯Ñz¹ñ¦I8");
									array2[5] = linkIds[linkRecord.___xxxxx_x__xxx_____xxx].ToString();
									array2[6] = Unscramble("\u00A0éëâ¼ÕËÝÍÚüí", "\\Øª\u00A0p{:");
									array2[7] = link.Id.ToString();
									array2[8] = Unscramble("Ò$XypPWG[[m", "\u008D#\u0005G±°0kÌ£");
									logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(string.Concat(array2), Array.Empty<object>()), 423);
								}
								else
								{
									linkIds.Add(linkRecord.___xxxxx_x__xxx_____xxx, link.Id);
									if (linkRecord._____x__x___xxx___x____.HasValue)
									{
										// A dated link becomes a deleted record unless its meaning
										// is HasEvent; a dated HasEvent link is dropped entirely.
										if (link.Meaning != __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_.HasEvent)
										{
											__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx deletedRecord = __xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx.__x__x_x_x___xx___xxxx_(link);
											deletedRecord.CreationDateTime = linkRecord._____x__x___xxx___x____.Value;
											deletedRecords.Add(deletedRecord);
										}
									}
									else if (link.Meaning == __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_.HasEvent)
									{
										if (events.ContainsKey(linkRecord._xx__x__x_x__xx__x_xx__))
										{
											events[linkRecord._xx__x__x_x__xx__x_xx__].SourceId = new Guid?(link.ThoughtIdA);
											events[linkRecord._xx__x__x_x__xx__x_xx__].SourceType = __xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.Thought;
										}
									}
									else
									{
										Guid typeId = Guid.Empty;
										// A type key of 0 or less leaves typeId as Guid.Empty, and
										// the link is stored with TypeId set to an empty Guid, not
										// null. A positive key not yet mapped defers the link to
										// the pending set.
										if (linkRecord._xxxxx___xxx___x__xx_ > 0 && !linkIds.TryGetValue(linkRecord._xxxxx___xxx___x__xx_, out typeId))
										{
											_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("uIIE\u0015P*$:\u000C&\u0016\u0008=\u001Fªò\u00A0ê·\u0085ÄÒÉá¦\u00A0ö¼\u0097\u0098\u009D\u009Ahi{sy\u0004G[W+\0;<8OJ\u0003\u001D\u001Céÿð»ËÝ\u0090ÖÐ¡ì°²\u0084\u008B\u0084Ö\u0094q,\u007F{UM]", ""), new object[]
											{
												linkRecord._xxxxx___xxx___x__xx_
											}), 448);
											pendingTypeLinks.Add(linkRecord);
										}
										else
										{
											link.TypeId = new Guid?(typeId);
											context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(link);
										}
									}
								}
							}
						}
					}
					// Pending links are stored even when their type key is still unmapped; in that
					// case TypeId stays as the reader set it and the miss is logged.
					foreach (_x_x___xx_x__x_x_x_xx___ pendingLink in pendingTypeLinks)
					{
						Guid typeId;
						if (!linkIds.TryGetValue(pendingLink._xxxxx___xxx___x__xx_, out typeId))
						{
							_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("}qqM\rXR,\"\u0004..\0%\u0017Rú¸ò¿½ÌÊÁ\u0099®¨î´¯\u0090\u0085\u0092\u0091askq<OC_Sx3$0", "\"\u0083uõ§\u000Bb¥°\u0086_"), new object[]
							{
								pendingLink._xxxxx___xxx___x__xx_
							}), 467);
						}
						else
						{
							pendingLink._xxxx___x_x__xx________.TypeId = new Guid?(typeId);
						}
						context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(pendingLink._xxxx___x_x__xx________);
					}
				}
				// Maps each attachment key to the list of source keys that refer to it, in reading
				// order; duplicates are kept.
				Dictionary<int, List<int>> sourcesByAttachment = new Dictionary<int, List<int>>();
				reader._x_x_x____x__xxxx___xxx(Unscramble("yk\u0012\u000C\u0017\u0013/,>#*ÊÉÝÎóñ", "\"ÇÕxÒçÀã5·\u0088\u00AD"));
				for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
				{
					__x___x__x_x__x_x_xx_xx entry = reader.__xxxx_x_x_xxx____x_x__();
					// Entries with either key equal to -1 are ignored entirely.
					if (entry._x_xx__x_x_xx_x_x____x > -1 && entry.__x_xxxx_____x__x_x_xxx_ > -1)
					{
						if (sourceIndex.ThoughtSources.ContainsKey(entry.__x_xxxx_____x__x_x_xxx_))
						{
							__x_x_x__xx______x_x_xx thoughtSource = sourceIndex.ThoughtSources[entry.__x_xxxx_____x__x_x_xxx_];
							// Each source's target id is set again from its owner's new id, using
							// the owner key field. This repeats the assignments made while reading
							// thoughts and links.
							if (thoughtIds.ContainsKey(thoughtSource._x___x__x_x_xxx_x_xxx_))
							{
								thoughtSource._____xx_xx_x___x_xx_x__ = thoughtIds[thoughtSource._x___x__x_x_xxx_x_xxx_];
							}
						}
						else if (sourceIndex.LinkSources.ContainsKey(entry.__x_xxxx_____x__x_x_xxx_))
						{
							__x_x_x__xx______x_x_xx linkSource = sourceIndex.LinkSources[entry.__x_xxxx_____x__x_x_xxx_];
							if (linkIds.ContainsKey(linkSource._x___x__x_x_xxx_x_xxx_))
							{
								linkSource._____xx_xx_x___x_xx_x__ = linkIds[linkSource._x___x__x_x_xxx_x_xxx_];
							}
						}
						if (!sourcesByAttachment.ContainsKey(entry._x_xx__x_x_xx_x_x____x))
						{
							sourcesByAttachment[entry._x_xx__x_x_xx_x_x____x] = new List<int>
							{
								entry.__x_xxxx_____x__x_x_xxx_
							};
						}
						else
						{
							sourcesByAttachment[entry._x_xx__x_x_xx_x_x____x].Add(entry.__x_xxxx_____x__x_x_xxx_);
						}
					}
				}
				List<string> iconFiles = new List<string>();
				if (Directory.Exists(filesFolder))
				{
					// Three recursive searches with fixed patterns are concatenated, so files from
					// one search are not interleaved with those of another.
					string[] files = Directory.GetFiles(filesFolder, Unscramble("", ""), SearchOption.AllDirectories);
					string[] files2 = Directory.GetFiles(filesFolder, Unscramble("\u001BlW#\u000F&:\u000B\u00079\u0014\u0011ë¢ùêÆ", "ññkáÅª¸{\u009Aì,"), SearchOption.AllDirectories);
					string[] files3 = Directory.GetFiles(filesFolder, Unscramble("", ""), SearchOption.AllDirectories);
					iconFiles.AddRange(files);
					iconFiles.AddRange(files2);
					iconFiles.AddRange(files3);
				}
				List<string> selectedIconFiles = new List<string>();
				string previousFile = null;
				for (int i = 0; i < iconFiles.Count; i++)
				{
					string iconFile = iconFiles[i];
					bool sameIcon = false;
					// Two paths count as the same icon when they are equal apart from their last
					// three characters. For example, "x/icon.abc" and "x/icon.def" match. Only the
					// most recently kept path is compared, so only neighbouring entries in the
					// combined list collapse.
					if (previousFile != null && iconFile.Substring(0, iconFile.Length - 3).Equals(previousFile.Substring(0, previousFile.Length - 3)))
					{
						sameIcon = true;
					}
					if (!sameIcon)
					{
						previousFile = iconFile;
						selectedIconFiles.Add(iconFile);
					}
					else if (iconFile.ToLower().EndsWith(Unscramble("rgw", "ÊL\u0007ãÑ\u001C")))
					{
						selectedIconFiles.RemoveAt(selectedIconFiles.Count - 1);
						previousFile = iconFile;
						selectedIconFiles.Add(iconFile);
					}
				}
				iconFiles = selectedIconFiles;
				if (iconFiles.Count > 0)
				{
					for (int j = 0; j < iconFiles.Count<string>(); j++)
					{
						string iconFile = iconFiles[j];
						string[] pathParts = iconFile.Split(new char[]
						{
							Path.DirectorySeparatorChar
						});
						Guid folderGuid;
						Guid iconThoughtId;
						// The icon's thought id is derived from the brain id and the name of the
						// file's parent folder. A folder name that parses as a Guid is first put
						// into upper-case canonical form, so different spellings of the same Guid
						// give the same id.
						if (Guid.TryParse(pathParts[pathParts.Length - 2], out folderGuid))
						{
							iconThoughtId = WelreLio.___x_xxx_x__x_x_____xxx._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(this.header.BrainId, folderGuid.ToString().ToUpper());
						}
						else
						{
							iconThoughtId = WelreLio.___x_xxx_x__x_x_____xxx._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(this.header.BrainId, pathParts[pathParts.Length - 2]);
						}
						FileInfo iconInfo = new FileInfo(iconFile);
						if (!iconInfo.Exists)
						{
							_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("BSV6==5\u0005I\u001E\u0018\u0010¨éëóÒÜÊØÉä¢±¶\u008EÝÎ\u008EÌy", "ç\u001Dò9.\u0008"), new object[]
							{
								iconFile
							}), 567);
						}
						else
						{
							string iconPath = context._x_x__x___xx_x__xxx_x__x.__xxx_xx_x_xxx__x_x_x_xx(iconThoughtId);
							// An existing target icon is never overwritten; the duplicate is
							// logged and no attachment is created for it.
							if (!File.Exists(iconPath))
							{
								Directory.CreateDirectory(Path.GetDirectoryName(iconPath));
								_x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x_xx__x__xxxx________(iconFile, iconPath, this.moveFiles);
							}
							else
							{
								_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("\u007FxsQXFXZd; <M\u0002\u0016\u001C\u000F÷ãÿÿ¿ÏÎÛÕøé«ç£", "ô#Ü\u0017XÂOµ\u0096¨vÔ"), new object[]
								{
									iconFile
								}), 576);
								continue;
							}
							// Icon attachments use one fixed name for both name and location, and
							// a Thought source type.
							__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ iconAttachment = new __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______(this.header.BrainId, iconThoughtId, __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought, _x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.___xxx_xx___xx_x_xx_x_x, _x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.___xxx_xx___xx_x_xx_x_x, iconInfo.Length, new DateTime?(iconInfo.LastWriteTimeUtc), __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.Icon, 0.0);
							iconAttachment.IsIcon = true;
							context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(iconAttachment);
						}
					}
				}
				reader._x_x_x____x__xxxx___xxx(Unscramble("\u009A¶½±´¶KHZOq", "\u0003³UÏ\u0017Î77\u0099nnÖs@éö"));
				for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
				{
					_______x_x____xxxx_xx___ attachmentRecord = reader._xx_x___xx_x__x____x_x_x(this.header.BrainId);
					if (attachmentRecord != null)
					{
						__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ attachment = attachmentRecord._x_x_x_x____x_xxxx__xx_;
						// A record with neither location nor name is logged and skipped. One with
						// only a name gets an empty location and continues.
						if (attachment.Location == null && attachment.Name == null)
						{
							_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("5ääþêöÈÊ\u0094Ú¬é±£ª\u0084\u008F\u009B\u0097ggd7iLX[\u001A &o30\u0014\u001F\u000BYîæãð¼ÂÄÕ\u0098Ó©®µ¯\u008B\u0086\u009EÙ", "æ®×\u000F\u000FË"), Array.Empty<object>()), 601);
						}
						else
						{
							if (attachment.Location == null)
							{
								_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("\u0017)\u0010\n\u0011\u0011íâàá¼ÔÃÅÐ\u009F£\u00A0¤¯\u009BÉ\u009C\u0098\u009Dgy}tL\tGVMe*</\u000F\u000CAV3åæ÷£\u0080Ü\u009EÈ", "{ù¼$ó"), new object[]
								{
									attachment.Name
								}), 606);
								attachment.Location = "";
							}
							attachment.BrainId = this.header.BrainId;
							// An attachment with no entries in sourcesByAttachment is never
							// stored, because the loop below is its only path to storage.
							if (sourcesByAttachment.ContainsKey(attachmentRecord._x____x_x_xx__xxx__xxxx))
							{
								List<int> sourceKeys = sourcesByAttachment[attachmentRecord._x____x_x_xx__xxx__xxxx];
								// The same attachment object is set up and stored once per source
								// key, so one archive attachment can yield several stored
								// attachments.
								for (int j = 0; j < sourceKeys.Count; j++)
								{
									int sourceKey = sourceKeys[j];
									__x_x_x__xx______x_x_xx source = null;
									if (sourceIndex.ThoughtSources.ContainsKey(sourceKey))
									{
										source = sourceIndex.ThoughtSources[sourceKey];
									}
									else if (source == null && sourceIndex.LinkSources.ContainsKey(sourceKey))
									{
										source = sourceIndex.LinkSources[sourceKey];
									}
									// When neither index holds the source key and the attachment
									// has no date, it is attached to a fixed thought of the brain
									// and counted as orphaned. With a date it keeps the source
									// from the record or from the previous iteration.
									if (source == null)
									{
										if (!attachmentRecord.__xx_x_x_xxx_xx_xxxxxx.HasValue)
										{
											_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("\u0094m)d\u007FqPK[Nn$&86D\u0018\u001D\u000CòäëµúÌßßÜ\u009F\u00A0¢¦û\u0083\u009D\u0084\u0096\u009Dn`quV`T\r\u001E>|.zI\u0013^\u000BT", "¶a-µlöR·\u0095vJ¢þ¥\u008C"), new object[]
											{
												attachment.Id,
												attachmentRecord._x____x_x_xx__xxx__xxxx
											}), 633);
											attachment.SourceId = _x_xxx___xxx___x_x_xx_x_.__x_xx__xx_xxx__x____x_(this.header.BrainId);
											attachment.SourceType = __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought;
											orphanedAttachmentCount = orphanedAttachmentCount + 1;
										}
									}
									else
									{
										attachment.SourceId = source._____xx_xx_x___x_xx_x__;
										attachment.SourceType = source._x___xx__xx_xx____xx___x;
									}
									// Every copy after the first gets an id derived from the
									// previous id and the current source id. Its timestamps are
									// reset, so ids differ between copies and repeated imports
									// give the same ids.
									if (j > 0)
									{
										Guid previousId = attachment.Id;
										Guid currentSourceId = attachment.SourceId;
										attachment.Id = WelreLio.___x_xxx_x__x_x_____xxx._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(previousId, currentSourceId.ToString());
										attachment.CreationDateTime = DateTime.UtcNow;
										attachment.ModificationDateTime = DateTime.UtcNow;
										attachment.SyncUpdateDateTime = null;
									}
									if (attachmentRecord.__xx_x_x_xxx_xx_xxxxxx.HasValue)
									{
										__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx deletedRecord = __xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx.__x__x_x_x___xx___xxxx_(attachment);
										deletedRecord.CreationDateTime = attachmentRecord.__xx_x_x_xxx_xx_xxxxxx.Value;
										deletedRecords.Add(deletedRecord);
									}
									else
									{
										if (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.InternalFile)
										{
											// If the file name was renamed during extraction, the
											// last segment of both the record path and the
											// location is replaced with the new name.
											string fileName = Path.GetFileName(attachmentRecord._x_x_xx_x__x___x_xx__x_);
											if (this.renamedPaths.ContainsKey(fileName))
											{
												attachmentRecord._x_x_xx_x__x___x_xx__x_ = Path.Combine(attachmentRecord._x_x_xx_x__x___x_xx__x_.Substring(0, attachmentRecord._x_x_xx_x__x___x_xx__x_.LastIndexOf('/')), this.renamedPaths[fileName]);
												attachment.Location = this.renamedPaths[fileName];
											}
											string sourceFile = Path.Combine(filesFolder, attachmentRecord._x_x_xx_x__x___x_xx__x_);
											// A record path such as "../other" resolves outside
											// filesFolder. It is then neither copied nor stored
											// here, only logged by the final else branch.
											bool sourceInFilesFolder = IsWithinFolder(filesFolder, sourceFile);
											if (sourceInFilesFolder && File.Exists(sourceFile))
											{
												// The attachment is stored before its file is
												// transferred. If the target already exists it stays
												// stored, but the existing file is kept and the case
												// is logged.
												context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment);
												string targetFile = context._x_x__x___xx_x__xxx_x__x.__xx_xxxxx__xxxx________(attachment);
												if (File.Exists(targetFile))
												{
													_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("ÖêÑÍÐÒ¬\u00AD¡¢\u0094\u0080ËÚ\u00821u&6{MGW\u0019!+<0=\u0007\u0013Q\u001D\u0007ïþàè\u0082ÈÄ\u008D\u009E¾ý®", "\u009BD\u00870ÚªÚ"), new object[]
													{
														attachmentRecord._x____x_x_xx__xxx__xxxx,
														targetFile
													}), 671);
												}
												else
												{
													Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
													_x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x_xx__x__xxxx________(sourceFile, targetFile, this.moveFiles);
												}
											}
											else if (sourceInFilesFolder && Directory.Exists(sourceFile))
											{
												attachment.Type = __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.InternalDirectory;
												_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("B~ey|N@QU6\04wv\u001E\\\u000ES¡äàõüÐÎÖ\u0099¡³ôõ§Ò\u0097Ñ\u008Fat.yuP^T\\\u001F'>t:B\u000F\u0019\u001B\u001B©¬ñïÕ\u0088ÆØ\u009D¢ª±\u00ADÀ\u008E\u009DÕ\u009D$o{kEDZZN:d", "t|ÀQ\u009CaúaÄl"), new object[]
												{
													attachmentRecord._x____x_x_xx__xxx__xxxx,
													sourceFile
												}), 679);
											}
											else
											{
												_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("e_FX#/#02\u0017#\u0015XWý½é²\u0082ÏÙÛÛå¢¼®Á\u008E\u0080\u0083\u0093a,rn\u001B\u0008T\u0007@", "EA\u0091\u000Cò°\u0001wÁ"), new object[]
												{
													attachmentRecord._x____x_x_xx__xxx__xxxx,
													sourceFile
												}), 681);
											}
										}
										if (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.InternalDirectory)
										{
											// When the path's part checked by the helper was
											// renamed during extraction, both the record path and
											// the location are rewritten through renamedPaths.
											if (this.renamedPaths.ContainsKey(WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_._xxx_x_xx___x____x_xxx__(attachmentRecord._x_x_xx_x__x___x_xx__x_)))
											{
												attachmentRecord._x_x_xx_x__x___x_xx__x_ = WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_._x_x_xx___xx_xxx__xxx_(attachmentRecord._x_x_xx_x__x___x_xx__x_, this.renamedPaths);
												attachment.Location = WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_._x_x_xx___xx_xxx__xxx_(attachment.Location, this.renamedPaths);
											}
											string sourceFolder = Path.Combine(filesFolder, attachmentRecord._x_x_xx_x__x___x_xx__x_);
											try
											{
												// Throwing here reuses the catch below, so an
												// escaping path is logged and reported in the
												// context's problem list like any failed folder
												// walk.
												if (!IsWithinFolder(filesFolder, sourceFolder))
												{
													throw new DirectoryNotFoundException(sourceFolder);
												}
												__xx____xx_xx_x_xxx__x._x_xx_xx___x__x_xx_xx_x_(context, attachment, sourceFolder, this.moveFiles, attachment.SourceId);
											}
											catch (Exception ex)
											{
												_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("âØ²´«\u009C²\u0097\u008F\u0083\u0096akJ|nFIEWM?m;=B", "É¥%\u001E") + string.Format("{0}", attachmentRecord._x____x_x_xx__xxx__xxxx) + Unscramble("", "\"OJªø\u00938") + ex.Message, Array.Empty<object>()), 698);
												context.__xx_xx_____x__x__xx__.Add(new Tuple<string, string, Guid>(sourceFolder, string.Concat(new string[]
												{
													Unscramble("", "ú!hLú£\u0011m$1"),
													string.Format("{0}", attachmentRecord._x____x_x_xx__xxx__xxxx),
													Unscramble("", ""),
													ex.Message,
													Unscramble("º", "=\u008EñÖ\u0013÷e")
												}), context.___xxxxxxxx___xxxx_x_(attachment.SourceId)));
											}
										}
										// Internal files and directories are stored in their own
										// branches above; every other type is stored here once per
										// source.
										if (attachment.Type != __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.InternalFile && attachment.Type != __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.InternalDirectory)
										{
											context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment);
										}
									}
								}
							}
						}
					}
				}
				// Only when at least one attachment was orphaned is a holder thought created and
				// linked as a normal child of the home thought chosen earlier.
				if (orphanedAttachmentCount > 0)
				{
					__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx orphanThought = _x_xxx___xxx___x_x_xx_x_.______xx_xxxx_x__x___xxx(this.header.BrainId);
					context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(orphanThought);
					context.___xxxxxx___x_xx_xx__(this.header.Brain.__xxx___x__x_x_xx_x____, orphanThought.Id, __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_.Normal, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_.Child, null, null, null, __xx_xxxxx___xxxx_x__x_.___xx__x_xx_x__x__xxxxx.Normal);
				}
				// Removing a key from this set marks that key's text as used. The set is checked
				// to decide whether a note's text is written, and the removal stops a key from
				// being handled twice.
				HashSet<int> pendingNotes = reader.__xx__x_xxxx__x__xx_xx();
				reader._x_x_x____x__xxxx___xxx(Unscramble("ÉÝÎóáêå", "ûÍ6\u008CL1\n*"));
				for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
				{
					_______x_x____xxxx_xx___ noteRecord = reader.___x__x_xxx__xxx__x___x(this.header.BrainId);
					if (noteRecord != null)
					{
						__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ note = noteRecord._x_x_x_x____x_xxxx__xx_;
						note.BrainId = this.header.BrainId;
						// Every imported note is forced to the same type, note type and fixed
						// location, whatever the record held.
						note.Type = __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.NotesV9;
						note.Location = _x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(__xx_xxxxx___xxxx_x__x_._x_x_x___x__x___x__x_xx.Markdown);
						note.NoteType = __xx_xxxxx___xxxx_x__x_._x_x_x___x__x___x__x_xx.Markdown;
						int noteKey = noteRecord._x____x_x_xx__xxx__xxxx;
						if (noteRecord.__xx_x_x_xxx_xx_xxxxxx.HasValue)
						{
							__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx deletedRecord = __xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx.__x__x_x_x___xx___xxxx_(note);
							deletedRecord.CreationDateTime = noteRecord.__xx_x_x_xxx_xx_xxxxxx.Value;
							deletedRecords.Add(deletedRecord);
							pendingNotes.Remove(noteKey);
						}
						else
						{
							__x_x_x__xx______x_x_xx source = null;
							if (sourceIndex.ThoughtSources.ContainsKey(noteKey))
							{
								source = sourceIndex.ThoughtSources[noteKey];
								// A note whose owner key belongs to an event and whose text is
								// still pending becomes that event's description; the note itself
								// is not stored.
								if (events.ContainsKey(source._x___x__x_x_xxx_x_xxx_) && pendingNotes.Contains(noteKey))
								{
									pendingNotes.Remove(noteKey);
									events[source._x___x__x_x_xxx_x_xxx_].Description = reader._x______x_____x____xx__x(noteKey);
									continue;
								}
							}
							else if (sourceIndex.LinkSources.ContainsKey(noteKey))
							{
								source = sourceIndex.LinkSources[noteKey];
							}
							else
							{
								_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("", "8\u0093i<=1"), new object[]
								{
									noteKey
								}), 761);
								continue;
							}
							note.SourceId = source._____xx_xx_x___x_xx_x__;
							noteRecord.___xx______x_xxxx_x_xxx_ = source.____x_x_x______x_xxx__x;
							note.SourceType = source._x___xx__xx_xx____xx___x;
							// Notes whose key is no longer pending store nothing. This includes
							// keys already used by an event or by an earlier note with the same
							// key.
							if (pendingNotes.Remove(noteKey))
							{
								try
								{
									string notePath = context._x_x__x___xx_x__xxx_x__x._xx__xx_x_xxxxxx_x_xx___(note);
									// An existing note file is never overwritten; the note is
									// logged and not stored.
									if (File.Exists(notePath))
									{
										_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("\u0011)\u0013\u0006\u0018\u001B\u001Eòè´õÍÝÕ\u0097Û«¸¡£¨\u008CÕ\u008DÍx,uuS\u0008FBX)k)h\u001DG\u0007\u0006\\áïøöø\u0086ÄÓÕ\u00AD»µ³ð", ""), new object[]
										{
											noteKey,
											note.SourceId
										}), 778);
										continue;
									}
									_xx___xxx__x_xxxx__x_x__._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("", "\u0007Ã0èøÖø Ò¥\u0012"), new object[]
									{
										noteKey,
										notePath
									}), 782);
									Directory.CreateDirectory(Path.GetDirectoryName(notePath));
									note.BrainId = this.header.BrainId;
									string noteText = reader._x______x_____x____xx__x(noteKey);
									Dictionary<string, string> assetNames = new Dictionary<string, string>();
									// The text is transformed before writing, and the call fills
									// assetNames with a map from file name to new asset name that
									// the asset copy below relies on.
									noteText = this.___x_x_xxx_x_____xx_x_x(noteText, note, assetNames);
									File.WriteAllText(notePath, noteText);
									// The data length is taken from the written file, not from the
									// text length, so it reflects the encoding File.WriteAllText
									// uses.
									note.DataLength = new FileInfo(notePath).Length;
									context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(note);
									// The asset folder lies under filesFolder, in a subfolder
									// named by the upper-case form of the record value that was
									// set from the source.
									string assetsFolder = Path.Combine(filesFolder, noteRecord.___xx______x_xxxx_x_xxx_.ToString().ToUpper(), Unscramble("\u0012,\"$1\u000B\r\u001F8óéæø½êÄÆÜ³", ""));
									if (Directory.Exists(assetsFolder))
									{
										string noteFolder = Path.GetDirectoryName(notePath);
										foreach (string assetFile in Directory.GetFiles(assetsFolder))
										{
											FileInfo assetInfo = new FileInfo(assetFile);
											if (assetNames.ContainsKey(assetInfo.Name))
											{
												string assetName = assetNames[assetInfo.Name];
												// The asset's id is parsed from the new name without
												// its extension. A name that is not a Guid throws
												// here and is caught below, which ends that note's
												// asset copy.
												Guid assetId = Guid.Parse(Path.GetFileNameWithoutExtension(assetName));
												__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ asset = new __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______(this.header.BrainId, source._____xx_xx_x___x_xx_x__, source._x___xx__xx_xx____xx___x, assetName, assetName, assetInfo.Length, new DateTime?(assetInfo.LastWriteTimeUtc), __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.NotesAsset, 0.0);
												asset.Id = assetId;
												string assetPath = Path.Combine(noteFolder, assetName);
												Directory.CreateDirectory(noteFolder);
												_x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x_xx__x__xxxx________(assetInfo.FullName, assetPath, this.moveFiles);
												context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(asset);
											}
										}
									}
								}
								catch (Exception ex)
								{
									_xx___xxx__x_xxxx__x_x__._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble(":x2", "SÙ8Û\u008AÔ\u009Dy"), new object[]
									{
										ex
									}), 839);
									// Outside a debugger a failed note is only logged. With a
									// debugger attached the exception is rethrown and the outer
									// catch fails the whole import.
									if (Debugger.IsAttached)
									{
										throw;
									}
								}
							}
						}
					}
				}
				if (!importingIntoOtherBrain)
				{
					reader._x_x_x____x__xxxx___xxx(Unscramble("¦¥JHBViizf", "\u0085§Oyõã£ÌBJ)´\u007F"));
					for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
					{
						__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx brainEntry = reader._____xxx_x__xx_x_xxx___x(this.header.BrainId);
						if (brainEntry != null)
						{
							brainEntry.BrainId = this.header.BrainId;
							context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx>(brainEntry);
						}
					}
					// Deleted records gathered from thoughts, links, attachments and notes are
					// stored only when importing into the same brain.
					foreach (__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx deletedRecord in deletedRecords)
					{
						context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(deletedRecord);
					}
					List<__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__> settings = new List<__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__>();
					// Settings are produced from the header's brain object and brain id and then
					// stored one by one.
					__xxx_xx____xxx__xxx__xx._xxx_______x________x(settings, this.header.Brain, this.header.BrainId);
					foreach (__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__ setting in settings)
					{
						context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__>(setting);
					}
				}
				// The brain file is optional. When present it is transferred into the brain's
				// storage folder and recorded as an internal file owned by the brain itself.
				string brainFile = Path.Combine(importFolder, Unscramble("RM_V1)?3/J\u001B\u001C\u001E", "¼õò\u007F¢"));
				if (File.Exists(brainFile))
				{
					string targetPath = Path.Combine(context._x_x__x___xx_x__xxx_x__x.__x__xxxx__xxx__xxxxx__x(this.header.BrainId), __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______.______x_xx___x__xx__);
					Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
					_x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x_xx__x__xxxx________(brainFile, targetPath, this.moveFiles);
					FileInfo brainFileInfo = new FileInfo(targetPath);
					__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ brainAttachment = new __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______(this.header.BrainId, this.header.BrainId, __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Brain, __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______.______x_xx___x__xx__, __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______.______x_xx___x__xx__, brainFileInfo.Length, new DateTime?(brainFileInfo.LastWriteTimeUtc), __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.InternalFile, 0.0);
					context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(brainAttachment);
				}
				// Event property sections are read only when at least one event exists; otherwise
				// they stay unread.
				if (events.Count > 0)
				{
					_xx___xxx__x_xxxx__x_x__._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("f^#-999E\r\u0007\u000EóáíãéÁ\u008BÆØ¢««¦ü\u0085\u0085\u0083Øeqk{hP\u0004", ""), Array.Empty<object>()), 903);
					reader._x_x_x____x__xxxx___xxx(Unscramble("8ÔÓÜÜÞöþôüð\u0093\u008F\u0098\u009E¦¨¤¶", ""));
					for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
					{
						___x_x__xx____x___xx____ numberProperty = (___x_x__xx____x___xx____)reader._x____x_____x_x__xxx_xAttribute(new ___x_x__xx____x___xx____());
						if (events.ContainsKey(numberProperty.__xxx___x_xxxxx_x_xx___))
						{
							// Numeric property 4 sets a recurrence field by casting the stored
							// number to the enum.
							if (numberProperty.___xxxx__xxxxxxx_x___ == 4)
							{
								recurrences[numberProperty.__xxx___x_xxxxx_x_xx___].__xxx___xx___xxxx_x__x_ = (__xx_xxxxx___xxxx_x__x_.__xxx_x__x__x_xx_xxx____)(int)numberProperty._xxxx___x___x_x_x_xx__x_;
							}
						}
					}
					reader._x_x_x____x__xxxx___xxx(Unscramble("L@Op`rbj\0\u0018\u001A\u0017$;;70ÔÏÓÍá", ""));
					for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
					{
						__x__x_xxxxxx___xx_x_xxx dateProperty = (__x__x_xxxxxx___xx_x_xxx)reader._x____x_____x_x__xxx_xAttribute(new __x__x_xxxxxx___xx_x_xxx());
						if (events.ContainsKey(dateProperty.__xxx___x_xxxxx_x_xx___))
						{
							// A date property without a value is logged. For properties 1 and 7
							// the event and its recurrence are removed together, which keeps both
							// dictionaries on the same keys.
							if (!dateProperty.__xxx_x_xx____xx_xx_x.HasValue)
							{
								_xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(string.Concat(new string[]
								{
									Unscramble("a]WW4g", "\u001D©\u0017F\u00A0}"),
									events[dateProperty.__xxx___x_xxxxx_x_xx___].Summary,
									Unscramble("", "Jú}Y¸uüí³éj\u0090"),
									string.Format("{0}", dateProperty.___xxxx__xxxxxxx_x___),
									Unscramble("4\u0001a[\u0016P-,:-@\t\u0001\u0001\\áï±ñòÖÂÆÏ§\u00ADð¶\u00ADÅ\u0089\u008B\u008Agjdrz\u000B", "æe·\u0016È\u000E")
								}), Array.Empty<object>()), 926);
								if (dateProperty.___xxxx__xxxxxxx_x___ == 1 || dateProperty.___xxxx__xxxxxxx_x___ == 7)
								{
									events.Remove(dateProperty.__xxx___x_xxxxx_x_xx___);
									recurrences.Remove(dateProperty.__xxx___x_xxxxx_x_xx___);
								}
							}
							else
							{
								switch (dateProperty.___xxxx__xxxxxxx_x___)
								{
								case 1:
									events[dateProperty.__xxx___x_xxxxx_x_xx___].EndDateTime = dateProperty.__xxx_x_xx____xx_xx_x.Value;
									break;
								case 2:
									recurrences[dateProperty.__xxx___x_xxxxx_x_xx___].__x_xx_____x_____xx___ = new DateTime?(dateProperty.__xxx_x_xx____xx_xx_x.Value);
									recurrences[dateProperty.__xxx___x_xxxxx_x_xx___]._x__x_________x___x____x = __xx_xxxxx___xxxx_x__x_.___xx_x_____x___xxxxxx.EndDate;
									break;
								// The reminder is the start minus the property date, rounded to
								// whole minutes; for example, a 10:00 start with a 09:45 value
								// gives 15. A result of 0 becomes null. This uses the start time
								// set so far, so a property 7 row read later does not change it.
								case 6:
								{
									DateTime startDateTime = events[dateProperty.__xxx___x_xxxxx_x_xx___].StartDateTime;
									int minutes = (int)Math.Round((startDateTime - dateProperty.__xxx_x_xx____xx_xx_x.Value).TotalMinutes);
									int? reminderMinutes;
									if (minutes != 0)
									{
										reminderMinutes = new int?(minutes);
									}
									else
									{
										reminderMinutes = null;
									}
									events[dateProperty.__xxx___x_xxxxx_x_xx___].ReminderMinutes = reminderMinutes;
									break;
								}
								case 7:
									events[dateProperty.__xxx___x_xxxxx_x_xx___].StartDateTime = dateProperty.__xxx_x_xx____xx_xx_x.Value;
									recurrences[dateProperty.__xxx___x_xxxxx_x_xx___]._x____x_xxx__xx_xxx_x_ = dateProperty.__xxx_x_xx____xx_xx_x.Value;
									break;
								}
							}
						}
					}
					reader._x_x_x____x__xxxx___xxx(Unscramble("®¢©WEQOum|bo\r\u0005\u0015\u001D!3/", ""));
					for (int i = 0; i < reader._x_xx_xxx_xx___xxx_____(); i++)
					{
						_xx_xx__xx_x______x__ textProperty = (_xx_xx__xx_x______x__)reader._x____x_____x_x__xxx_xAttribute(new _xx_xx__xx_x______x__());
						if (events.ContainsKey(textProperty.__xxx___x_xxxxx_x_xx___))
						{
							switch (textProperty.___xxxx__xxxxxxx_x___)
							{
							case 9:
								recurrences[textProperty.__xxx___x_xxxxx_x_xx___]._xx_x__x____x_xx_xx_x___(textProperty._x_xxx_x_xxxxxx__x__x_x_);
								break;
							case 10:
								events[textProperty.__xxx___x_xxxxx_x_xx___].Location = (textProperty._x_xxx_x_xxxxxx__x__x_x_ ?? "");
								break;
							case 12:
								// The event is all-day only when the text equals a fixed value
								// exactly; null or any other text gives false.
								events[textProperty.__xxx___x_xxxxx_x_xx___].IsAllDay = (textProperty._x_xxx_x_xxxxxx__x__x_x_ == Unscramble(".\u0013\u001D\n", "1K¯./\u008Cq\u001B\u009A"));
								break;
							}
						}
					}
					foreach (KeyValuePair<int, __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x> keyValuePair in recurrences)
					{
						// Indexing events by every recurrence key is valid because the two
						// dictionaries are always filled and emptied in pairs.
						events[keyValuePair.Key].RecurrenceData = keyValuePair.Value.____xxx_x__xxx_x_xxxx__x();
					}
					foreach (__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent in events.Values)
					{
						context.____xx_xxx_xx_x___x___xx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(calendarEvent);
					}
				}
				success = true;
				message = "";
			}
			catch (Exception ex)
			{
				// The exception is kept in a field and its full text is logged. The caller
				// receives only a fixed failure message.
				this.lastException = ex;
				_xx___xxx__x_xxxx__x_x__._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(string.Concat(new string[]
				{
					Unscramble("", "Ò\u0012ãzþ#U\u0086$"),
					reader.GetType().Name,
					Unscramble(",)Br\u007FVC]\0a", "ßáûDÙÕy"),
					ex.Message,
					Unscramble("\u009A±", "w×Ö\u008Eô\u0096_J"),
					string.Format("{0}", ex)
				}), Array.Empty<object>()), 988);
				success = false;
				message = _x___xx__x_____x__xxxxxx.__xxx_x______x__x_x_x_x(Unscramble("", ""), 0, false);
			}
			finally
			{
				// Runs after success, failure and the early return alike.
				if (reader != null)
				{
					reader.__xx_x_xxx__xx__x__xx_();
				}
			}
		}

		/// <summary>
		/// Creates an event from the thought's id and brain id and copies the thought's name into
		/// Summary. Other event fields are filled later from the property sections.
		/// </summary>
		private __xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx CreateEvent(__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought)
		{
			__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent = __xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx._xx_xxxxxx___xxx_xx__(thought.Id, thought.BrainId);
			calendarEvent.Summary = thought.Name;
			return calendarEvent;
		}

		/// <summary>
		/// Both paths are made absolute, and the folder gets exactly one trailing separator, so
		/// "/a/files2/x" does not count as inside "/a/files". The folder path itself returns false.
		/// The comparison is ordinal, so a difference in letter case counts as outside.
		/// </summary>
		private static bool IsWithinFolder(string folder, string path)
		{
			string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal);
		}

		/// <summary>
		/// Set only when ImportBrain fails.
		/// </summary>
		private Exception lastException;

		private bool moveFiles;

		private __xx____xx_xx_x_xxx__x.BrainHeader header;

		/// <summary>
		/// Null until extraction runs, and read by ImportBrain for internal files and directories.
		/// </summary>
		private Dictionary<string, string> renamedPaths;

		private const int MinimumVersion = 8000;

		protected static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _xx___xxx__x_xxxx__x_x__ = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__._x_x_x_x_x_xx___xxxx_x_x(Unscramble("LwCoFZ+'~\u00141\u0017\t]>àüîÓåÇÃÓ×§¢à\u0096³\u008D\u009C\u0094\u008Atb|f2iKGY}4,=5!\u0006\u001E\u0001\u001B÷øöè", "\u001Eqé\u009Ek»|\n"));

		private static readonly string AuxiliaryText = Unscramble("\u0004sI0+'6=\u0017\u0003\u001E\u0016\u000C©ÙüþàÛÑÞÐë\u00AD£ªÎ«\u0080\u0098\u0089`bgi\u000EzJER191<\u0013H\u000F\u0005\u000C¬", "");

		/// <summary>
		/// Holds the values Parse reads from the header file; the default constructor leaves
		/// Version at 0 and HomeThoughtKey at 0.
		/// </summary>
		private class BrainHeader
		{
			public int Version
			{
				get;
				set;
			}

			public Guid BrainId
			{
				get;
				set;
			}

			public int HomeThoughtKey
			{
				get;
				set;
			}

			public bool OptionEnabled
			{
				get;
				set;
			}

			public WelreLio.valleren.__xxx_xx____xxx__xxx__xx Brain
			{
				get;
				set;
			}

			public List<string> ExtraThoughtIds
			{
				get;
				set;
			}

			public BrainHeader()
			{
				// Always non-null, so callers can iterate it even when the settings block fails to
				// parse.
				this.ExtraThoughtIds = new List<string>();
				this.OptionEnabled = false;
			}

			/// <summary>
			/// The whole file is HTML-decoded before XML parsing. Version, brain id, name and home
			/// key are read outside any try, so a missing element or bad value throws to the
			/// caller. An unparsable version only leaves 0. Everything read from settings is inside
			/// a try: a failure is logged, and the header keeps whatever was set before the
			/// failure. For example, colors set before a bad hex value stay, and ExtraThoughtIds
			/// stays empty.
			/// </summary>
			public static __xx____xx_xx_x_xxx__x.BrainHeader Parse(string path)
			{
				XDocument document = BrainHeader.ParseDocument(System.Net.WebUtility.HtmlDecode(File.ReadAllText(path)));
				__xx____xx_xx_x_xxx__x.BrainHeader header = new __xx____xx_xx_x_xxx__x.BrainHeader();
				XElement root = document.Element(Unscramble("", "½&\u007FÐ0\u0083¯"));
				int version;
				if (int.TryParse(root.Element(Unscramble("", "sézìR3\u0017")).Value, out version))
				{
					header.Version = version;
				}
				__xx____xx_xx_x_xxx__x._xx___xxx__x_xxxx__x_x__._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("", "h\u0090U\u0093"), new object[]
				{
					version
				}), 1040);
				header.BrainId = new Guid(root.Element(Unscramble("vmv\u0002", ".3\u0085JO'qUmpP\u0011\u00AD")).Value);
				header.Brain = new WelreLio.valleren.__xxx_xx____xxx__xxx__xx();
				header.Brain._x___x_xxx___xxxxx_x_xx = root.Element(Unscramble("ÃõöÇ", "")).Value;
				header.HomeThoughtKey = int.Parse(root.Element(Unscramble("\t'\"3\u0014 ", "")).Value);
				try
				{
					string text = root.Element(Unscramble("ÖØÐ\u0093¸´¾¬", "Ôþ¼\u001E")).Value;
					// The settings element's text is HTML-decoded a second time before it is
					// parsed as its own document.
					text = System.Net.WebUtility.HtmlDecode(text);
					XDocument settingsDocument;
					try
					{
						settingsDocument = BrainHeader.ParseDocument(text);
					}
					catch (XmlException)
					{
						// On a first XmlException, the text from the first occurrence of one fixed
						// marker to 21 characters past the last occurrence of another is cut out,
						// and parsing is retried once. A second failure goes to the outer catch.
						int start = text.IndexOf(Unscramble("µÒåÿÌÂðÕ¯¼ª®©·\u009F\u0080\u0090oo/", "ÀÇ²N¥qu"), StringComparison.Ordinal);
						if (start != -1)
						{
							int end = text.LastIndexOf(Unscramble("", "")) + 21;
							string before = text.Substring(0, start);
							string after = text.Substring(end);
							text = before + after;
						}
						settingsDocument = BrainHeader.ParseDocument(text);
					}
					XElement settings = settingsDocument.Element(Unscramble("", "d©\u008F\u0080|Ý¦"));
					// OptionEnabled becomes true only on an exact, case-sensitive match; otherwise
					// it keeps the false set by the constructor.
					if (settings.Element(Unscramble("", "+Î»3P8*`\u0094·¯")).Element(Unscramble("]XXK\"$'\u0018\0\u000B\u0004\u0011\u000FëþüýãÈÂÚÎ°", "¸¶Ðè\u0017(")).Value.Equals(Unscramble("ÙÆÎ§", "")))
					{
						header.OptionEnabled = true;
					}
					XElement colors = settings.Element(Unscramble("ÛÒÆÇÛÿ¬¦¾ª¬", ""));
					if (colors != null)
					{
						foreach (XElement colorElement in colors.Elements())
						{
							int colorIndex;
							// Children whose index attribute is not an integer are skipped; a
							// child without that attribute throws and ends the settings block.
							if (int.TryParse(colorElement.Attribute(Unscramble("ÃáöÀÌÂ", "*O\u0016ýfLáE/")).Value, out colorIndex))
							{
								// The element text is read as hexadecimal RGB; for example,
								// "FF0000" gives 16711680. A fully opaque color with alpha 255 is
								// then built from it.
								int rgb = int.Parse(colorElement.Value, System.Globalization.NumberStyles.HexNumber);
								WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x color = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(255, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(rgb));
								// Only the listed indexes set a color; any other index is ignored.
								switch (colorIndex)
								{
								case 0:
									header.Brain.__x_x_x_xxxx_____xxx____._xx_xxx_xx__x_xxxx_xx___ = color;
									break;
								case 1:
									header.Brain.__x_x_x_xxxx_____xxx____._xxxx_xx_xxxx_________ = color;
									break;
								case 2:
									header.Brain.__x_x_x_xxxx_____xxx____.___x____x_xxxxxx_x___ = color;
									break;
								case 7:
									header.Brain.__x_x_x_xxxx_____xxx____.__x___x_xx___x__xxxx_x = color;
									break;
								case 9:
									header.Brain.__x_x_x_xxxx_____xxx____._xxxx_x__xxxx___xxx_____ = color;
									break;
								case 11:
									header.Brain.__x_x_x_xxxx_____xxx____._xx_x__x_xxxxx__x_xxxx__ = color;
									break;
								case 12:
									header.Brain.__x_x_x_xxxx_____xxx____.__x__xx___xx___x__x_ = color;
									break;
								case 13:
									header.Brain.__x_x_x_xxxx_____xxx____.__x___x_x_xxx___xxx___ = color;
									break;
								case 15:
									header.Brain.__x_x_x_xxxx_____xxx____._x_xx___x__x_xx_x__xxx_ = color;
									break;
								case 16:
									header.Brain.__x_x_x_xxxx_____xxx____._xx___x_xx___x_x_xx__x = color;
									break;
								case 17:
									header.Brain.__x_x_x_xxxx_____xxx____._x___x_xx____x__x_x__xx_ = color;
									break;
								case 23:
									header.Brain.__x_x_x_xxxx_____xxx____.____x_x____xxx_x_xx_xxx_ = color;
									break;
								case 25:
									header.Brain.__x_x_x_xxxx_____xxx____._x_x_xx__x____x_x__x_x = color;
									break;
								case 26:
									header.Brain.__x_x_x_xxxx_____xxx____._xxxxx_xx__x__xx__x___x = color;
									break;
								case 33:
									header.Brain.__x_x_x_xxxx_____xxx____._xx________xxx_xxxxx__x = color;
									break;
								case 34:
									header.Brain.__x_x_x_xxxx_____xxx____._xxxxx_x_x_x_xxxxx_xxxx = color;
									break;
								case 35:
									header.Brain.__x_x_x_xxxx_____xxx____._xx________x_x_x__x__x__ = color;
									break;
								}
							}
						}
					}
					// Each child's text is added as it stands; the import later converts each one
					// through the context.
					foreach (XElement thoughtIdElement in settings.Element(Unscramble("¬\u0087\u009DmeBpNT", "{÷\u0015fÍûÌDAâ")).Elements())
					{
						header.ExtraThoughtIds.Add(thoughtIdElement.Value);
					}
				}
				catch (Exception ex)
				{
					__xx____xx_xx_x_xxx__x._xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("ÏéûúÖÙÝÔ¬é³¶«\u0082\u0084\u0087Úuay{{\u0005XAC(&(v)\u000BK\u0002\u0018òôëµÄîæ\u0091ÈÍ£«±©\u0087\u0087\u0093\u0092\u008D<-o+_", "wÜòC\u00ADIls"), new object[]
					{
						ex
					}), 1153);
				}
				return header;
			}

			/// <summary>
			/// Internal DTDs are parsed and their entities expanded up to 10,000,000 characters.
			/// With XmlResolver null no external entity or DTD is fetched. Whitespace-only nodes
			/// are dropped. The reader is disposed once XDocument.Load has built the tree.
			/// </summary>
			private static XDocument ParseDocument(string text)
			{
				XmlReaderSettings settings = new XmlReaderSettings
				{
					DtdProcessing = DtdProcessing.Parse,
					XmlResolver = null,
					MaxCharactersFromEntities = 10000000L,
					IgnoreWhitespace = true
				};
				using (XmlReader xmlReader = XmlReader.Create(new StringReader(text), settings))
				{
					return XDocument.Load(xmlReader);
				}
			}

			/// <summary>
			/// Same computation as the outer Unscramble, so the nested class can call it directly.
			/// </summary>
			private static string Unscramble(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] array = text.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
				}
				return new string(array);
			}
		}

		/// <summary>
		/// Indexes attachment sources two ways: by the source's own key, and from each owner key to
		/// the set of source keys that point at that owner. Thought owners and link owners are kept
		/// apart.
		/// </summary>
		private class AttachmentSourceIndex
		{
			public Dictionary<int, __x_x_x__xx______x_x_xx> ThoughtSources
			{
				get;
				set;
			}

			public Dictionary<int, __x_x_x__xx______x_x_xx> LinkSources
			{
				get;
				set;
			}

			public Dictionary<int, HashSet<int>> ThoughtSourceKeys
			{
				get;
				set;
			}

			public Dictionary<int, HashSet<int>> LinkSourceKeys
			{
				get;
				set;
			}

			public AttachmentSourceIndex()
			{
				this.ThoughtSources = new Dictionary<int, __x_x_x__xx______x_x_xx>();
				this.LinkSources = new Dictionary<int, __x_x_x__xx______x_x_xx>();
				this.ThoughtSourceKeys = new Dictionary<int, HashSet<int>>();
				this.LinkSourceKeys = new Dictionary<int, HashSet<int>>();
			}

			/// <summary>
			/// A null source is ignored. A source with either key equal to -1 is logged and
			/// dropped. Thought sources go into the thought maps and link sources into the link
			/// maps; any other source type is dropped silently. For example, sources 5 and 6 with
			/// owner 12 give ThoughtSourceKeys[12] = {5, 6}. A repeated source key replaces the
			/// earlier entry in the primary map, but the earlier owner's set still lists it.
			/// </summary>
			public void Add(__x_x_x__xx______x_x_xx source)
			{
				if (source == null)
				{
					return;
				}
				if (source._xx__xx_x_xx___xxx == -1)
				{
					__xx____xx_xx_x_xxx__x._xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("\n\u0005\u0019\u001C\u0010îà´µùÍÞÃÁö¢íéæÂÄÁ", "ªMsñGÔ\u0017\u0095"), Array.Empty<object>()), 1195);
					return;
				}
				if (source._x___x__x_x_xxx_x_xxx_ == -1)
				{
					__xx____xx_xx_x_xxx__x._xx___xxx__x_xxxx__x_x__.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("âÝ±¤¸¶¸ÜÍ\u009BÕLh{}|RdP\u001B\u007Ftpzo", "\u0088\u0013l\u00ADK÷âfòS·k"), Array.Empty<object>()), 1199);
					return;
				}
				if (source._x___xx__xx_xx____xx___x == WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought)
				{
					this.ThoughtSources[source._xx__xx_x_xx___xxx] = source;
					HashSet<int> hashSet;
					if (this.ThoughtSourceKeys.ContainsKey(source._x___x__x_x_xxx_x_xxx_))
					{
						hashSet = this.ThoughtSourceKeys[source._x___x__x_x_xxx_x_xxx_];
					}
					else
					{
						hashSet = new HashSet<int>();
					}
					hashSet.Add(source._xx__xx_x_xx___xxx);
					// Writing back the set is needed only for a new set; an existing set was
					// already updated in place.
					this.ThoughtSourceKeys[source._x___x__x_x_xxx_x_xxx_] = hashSet;
					return;
				}
				if (source._x___xx__xx_xx____xx___x == WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Link)
				{
					this.LinkSources[source._xx__xx_x_xx___xxx] = source;
					HashSet<int> hashSet2;
					if (this.LinkSourceKeys.ContainsKey(source._x___x__x_x_xxx_x_xxx_))
					{
						hashSet2 = this.LinkSourceKeys[source._x___x__x_x_xxx_x_xxx_];
					}
					else
					{
						hashSet2 = new HashSet<int>();
					}
					hashSet2.Add(source._xx__xx_x_xx___xxx);
					this.LinkSourceKeys[source._x___x__x_x_xxx_x_xxx_] = hashSet2;
				}
			}

			/// <summary>
			/// Same computation as the outer Unscramble, so the nested class can call it directly.
			/// </summary>
			private static string Unscramble(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] array = text.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
				}
				return new string(array);
			}
		}
	}
}
