/*
 * Turns a transferred data file into brain content and records the outcome in a per-sync store.
 * ConvertTransferredDataToBrainFile drives one converter through preparation, conversion inside a
 * disposable context, linking of root thoughts, an optional issue report and bookkeeping of
 * Incoming and Local entries for the sync id, and returns a ConversionResult. ConvertTextToBrain
 * writes text to a temporary file, runs that same path in local mode under the session's active
 * thought, and applies the resulting sync updates to the session. Many literals for messages, file
 * names and the logger name pass through Unscramble, a keyed XOR routine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio;
using WelreLio.__xx_xxxxx__x_____x__x_x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxxxxxx_xxxx__xx__x._x__x_x__xx_x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio.____xx__x__x__x__x._xx_x__x_x___x_xx_x____;
using WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio.____xx__x__x__x__x.__xx___x__x_x__xx_x;
using static WelreLio._x_x___x_xx_xx_xx______x.__x_xxxxxxx___x__xxx_x_x;
using static WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxxxxxx_xxxx__xx__x._x__xx___xxxxx__xxx;
using static WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxxxxxx_xxxx__xx__x._x__xx__xxxxx_____x;
using static WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxxxxxx_xxxx__xx__x._x_xxxxxxxxxxx__x_x__xx;
using static WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx___x_x_xxx_____x;
using static WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx;
using static WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx____xxx_x_xx;
using static WelreLio.__xx_xxxxx__x_____x__x_x._x_x_________x_x_xx;

namespace WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x._xx__x_x__xx_x_xx_xxx_x;

public sealed class TransferredDataConverter
{
	private readonly ISyncDataStore _syncDataStore;
	private readonly __xx_x__xxx_x_xx__x__xx_ _syncFolderResolver;
	private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
	private readonly IClientLogic _clientLogic;
	public TransferredDataConverter(ISyncDataStore syncDataStore, __xx_x__xxx_x_xx__x__xx_ syncFolderResolver, IBrainFilePathResolverFactory brainFilePathResolverFactory, IClientLogic clientLogic)
	{
		_syncDataStore = syncDataStore;
		_syncFolderResolver = syncFolderResolver;
		_brainFilePathResolverFactory = brainFilePathResolverFactory;
		_clientLogic = clientLogic;
	}
	/// <summary>
	/// XORs each character with a mask taken from the first four key characters, so running it
	/// twice with the same key gives back the input. For example, key "ABCD" sums to
	/// 65+66+67+68=266; index 0 uses 266%255=11 and index 1 uses 273%255=18. The key must hold at
	/// least four characters.
	/// </summary>
	private static string Unscramble(string text, string key)
	{
		// The sum is cast to char, so a total above 65535 wraps around.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			// Because % binds tighter than ^, the mask is (seed + i*7) % 255, which stays in
			// 0..254, and only that mask is XORed with the character.
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
	public ConversionResult ConvertTransferredDataToBrainFile(_xx____xx_x_x__x_xx__x_ converter, string brainFileTempPath, Guid syncId, Guid ownerId, bool runAsLocal, Guid localBrainId, Guid parentThoughtId, CancellationToken? cancellationToken, Action<string> progress)
	{
		_logger._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__("ConvertTransferredDataToBrainFile RunAsLocal:" + converter.GetType().Name + " brainFileTempPath:" + brainFileTempPath + Unscramble("é\u0095", "d\n\u008Bº\u00874")), 35);
		// Both the sync folder and the work folder are created before preparation runs, and they
		// stay in place even when a later step returns a failure.
		string syncFolder = _syncDataStore._x___x_xxxxx_x___xxx_x_x(syncId);
		Directory.CreateDirectory(syncFolder);
		progress(_x__x__x_xx_x__x_x.__x_xx____xxx__xx_xx_xx(Unscramble("ZwQG]B\u0013\u0016.3=\t\t\t1\u001D÷ë", "ç2\u00A0X\u0099"), 0, false));
		string workFolder = _syncDataStore._xx_x_xxxx_______xxxxx__(syncId);
		Directory.CreateDirectory(workFolder);
		Guid brainId;
		// Preparation reads the temp file into the work folder for the given owner. When it
		// reports failure, the method returns its message and touches nothing else.
		_xxx_xxxxx___x_x__xxx_x_ preparation = converter._xxxxxx_xx__xx_xxxx_x_x(brainFileTempPath, workFolder, ownerId);
		if (!preparation._xx_x_xxxxx_x__x__xxxx_x)
		{
			return ConversionResult.Failed(preparation.__xx____x_x____xxx_x_);
		}
		// In local mode the caller's brain id is used as is. Otherwise the id comes from
		// preparation, and a true answer from the client-logic check on that id and owner stops
		// the run with the converter's own message.
		if (runAsLocal)
		{
			brainId = localBrainId;
		}
		else
		{
			if (_clientLogic.__x__x_xx_x_xxxxxx__xxx(preparation.____xxxx_x_xxxx_xx___, ownerId))
			{
				return ConversionResult.Failed(_x__x__x_xx_x__x_x.__x_xx____xxx__xx_xx_xx(converter._x__x____x__xx_x___xx__, 0, false));
			}
			brainId = preparation.____xxxx_x_xxxx_xx___;
		}
		____xx_x__x_x_xxx_x__xx conversion = null;
		string message = "";
		int updateCount;
		List<_x_x_x_x_x___xx__x_xxx_> updates;
		// The context is disposed at the end of this block on every path, including the early
		// returns after a conversion exception or failure.
		using (_x_x_xx____x_xx__xx___x context = new _x_x_xx____x_xx__xx___x(brainFileTempPath, brainId, syncFolder, _brainFilePathResolverFactory, workFolder, progress))
		{
			IReadOnlyCollection<Guid> rootThoughtIds;
			try
			{
				conversion = converter._xx_x_xx_______xx_x_xxx_(context);
			}
			catch (Exception ex)
			{
				_logger._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(ex.ToString()), 80);
				return ConversionResult.Failed(_x__x__x_xx_x__x_x.__x_xx____xxx__xx_xx_xx(Unscramble("·\u008Bsg}8ZAEWK)$\u000B'.\u000C\u00185\u001D\u000BçäøèîÆ×ÐÛ¡", "ª\u008E0\u0089U"), 0, false));
			}
			// A null conversion and a false flag both fall into this failure. That is why later
			// code can read conversion's members without a null check.
			if (conversion?._xxx_xxxx___xx_xxx_xxx__ != true)
			{
				return ConversionResult.Failed(_x__x__x_xx_x__x_x.__x_xx____xxx__xx_xx_xx(Unscramble("~0;?%p\"\t\u001D\u001FóáìÓïÖÄÀý¥³¯¼°\u0090¦\u009E\u009Fgbj", ""), 0, false));
			}
			// Root thought ids are read only after conversion has filled the context.
			rootThoughtIds = context._x_xxxxxx_x_x_x_x_x_x__();
			if (runAsLocal)
			{
				// In local mode a single non-empty thought id from the conversion is linked as a
				// Child of parentThoughtId. Failing that, every root thought is linked there
				// instead.
				if (conversion.____x_xxxxxxx___xxxxx != Guid.Empty)
				{
					context._xx__x_xx_xx____x_x_x_x_(parentThoughtId, conversion.____x_xxxxxxx___xxxxx, _xxx_xx____xx____xxx_x_x.Child, _______x___x_xx____x_x_.Normal, null, null, null, _x___x_xxx_x_xx_xx_x_xx_.Created);
				}
				else
				{
					foreach (Guid thoughtId in rootThoughtIds)
					{
						context._xx__x_xx_xx____x_x_x_x_(parentThoughtId, thoughtId, _xxx_xx____xx____xxx_x_x.Child, _______x___x_xx____x_x_.Normal, null, null, null, _x___x_xxx_x_xx_xx_x_xx_.Created);
					}
				}
			}
			else if (!(converter is _x_xxxxxxxxxxx__x_x__xx) && !(converter is __x_x_x_x_x_x_xx_xxxxxxx))
			{
				_x_x___x___x_x_x___xx_xx settings = new _x_x___x___x_x_x___xx_xx();
				settings._xxx__xxx____xx__x__xx = preparation._x___x_xxxx_xx__x____xx;
				settings.__x__xxx__xxxx_x_______x = DateTime.UtcNow;
				// The home thought is chosen in this order: the conversion's thought id, then the
				// only root when there is exactly one, then a new thought from the converter. For
				// example, three roots give a new home thought with three Child links. Zero roots
				// also give a new home thought, but it has no children.
				if (conversion.____x_xxxxxxx___xxxxx != Guid.Empty)
				{
					settings.____x__xx_x_x_xx_xx_x_x_ = conversion.____x_xxxxxxx___xxxxx;
				}
				else if (rootThoughtIds.Count == 1)
				{
					settings.____x__xx_x_x_xx_xx_x_x_ = rootThoughtIds.Single();
				}
				else
				{
					___x______x_xx__x__x__ homeThought = converter.___x_x_xxxx_xxx___x_x__(preparation._x___x_xxxx_xx__x____xx, brainId);
					context.___xx_____x__xx____xx_x_<___x______x_xx__x__x__>(homeThought);
					settings.____x__xx_x_x_xx_xx_x_x_ = ((_xx_xx__xxx____xxx__x)homeThought).Id;
					foreach (Guid thoughtId in rootThoughtIds)
					{
						context._xx__x_xx_xx____x_x_x_x_(settings.____x__xx_x_x_xx_xx_x_x_, thoughtId, _xxx_xx____xx____xxx_x_x.Child, _______x___x_xx____x_x_.Normal, null, null, null, _x___x_xxx_x_xx_xx_x_xx_.Created);
					}
				}
				// Records derived from the settings for this brain are added to the context one by
				// one.
				List<_x_________x_x_xxx_x_xx> records = new List<_x_________x_x_xxx_x_xx>();
				_x_x___x___x_x_x___xx_xx.__x_xxxxx_x_xxx__x_x___x(records, settings, brainId);
				foreach (_x_________x_x_xxx_x_xx record in records)
				{
					context.___xx_____x__xx____xx_x_<_x_________x_x_xxx_x_xx>(record);
				}
			}
			message = _x__x__x_xx_x__x_x.__x_xx____xxx__xx_xx_xx(Unscramble("§\u0098\u008Ckyf7cH@CY19871%\u0002\u0019\u000Bîìäò", "å\u00A0·°0'æ\u00887Á"), 0, false);
			// A report file is written only when the context collected issues. Its path in
			// MyDocuments is built from a prefix, the current local time and a suffix.
			if (context.___xx______x______xx_x_x.Count() > 0)
			{
				string reportPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Unscramble("þ«¥¤¼\u0092\u0094\u0087\u009A\u0092W`{iPBJsS/.4*,", "×L\u009Eúi\u0008") + DateTime.Now.ToString(Unscramble("", "")) + Unscramble("µÖÑÄ", "V·N?I\u0005ûêc\t\u0019"));
				using (StreamWriter writer = new StreamWriter(reportPath))
				{
					writer.WriteLine(Unscramble("ÈËÏ\u0091ÞÐª¡»¬\u008B\u0087\u0097×\u0097hyqiLH\\\u0017_1829\t\u0005\n\u0018\t÷«åüÒÂ\u008EÆ×ªº¡½»Æ\u0089\u0081\u0089jdv8vK][I6s", "î5o\t¾"));
					// Each issue is written as three labelled lines for its two strings and its
					// Guid, then a blank line.
					foreach (Tuple<string, string, Guid> issue in context.___xx______x______xx_x_x)
					{
						writer.WriteLine(Unscramble("óËÅÐ\u0085æ", "n!ÒA\u000E®ù¿;eO\u0096ô") + issue.Item1);
						writer.WriteLine(Unscramble("", "kt\u0013é\u00AD\u0013ÕQsX2×") + issue.Item2);
						writer.WriteLine(Unscramble("üÇÙÈ££¦ö¬\u008E\u0080\u009EÆ$", "±5\u0080A¤d\u0085\"à") + issue.Item3);
						writer.WriteLine("");
					}
				}
				// The success message is extended with the issue count and the report path.
				message = message + Unscramble("ÈÃ", "") + _x__x__x_xx_x__x_x.__x_xx____xxx__xx_xx_xx(Unscramble("ûÔ°¨¼¡ò°\u0081\u0098\u0088pbjSsONTJL\u0011,&5\u000B\u0007\u0017", ""), new string[] { context.___xx______x______xx_x_x.Count().ToString(), reportPath });
			}
		}
		// If Incoming already holds this entry for the sync id, the store's call taking Incoming
		// then Local is used. Otherwise a new Local entry is written with one record that sets
		// only BrainId.
		if (_syncDataStore._xx_x_x_x__xx___xx_x_x_x(syncId, __x_____xxxxx___xx__xx_x.Incoming, _x___xxxx__xx___xxx__x__.__xx___xxxxxxxx__xx_xx__))
		{
			_syncDataStore._x_x_______xx_x_x____xx(syncId, __x_____xxxxx___xx__xx_x.Incoming, __x_____xxxxx___xx__xx_x.Local, _x___xxxx__xx___xxx__x__.__xx___xxxxxxxx__xx_xx__);
		}
		else
		{
			using (StreamWriter brainWriter = _syncDataStore._x_xxxxx_x____xx___xx(syncId, __x_____xxxxx___xx__xx_x.Local, _x___xxxx__xx___xxx__x__.__xx___xxxxxxxx__xx_xx__))
			{
				___xx__x_x_xxx__xxx_xxxx.__xxx______x__xxx_xx___(new ____xx___xx_x_x____xxxx_[] { new ____xx___xx_x_x____xxxx_ { BrainId = brainId } }, brainWriter);
			}
		}
		// Existing Local entries of the second kind are counted first. When there are none, one
		// entry with a fresh Guid, the brain id and the current UTC time is written, so at least
		// one is always present.
		updateCount = 0;
		using (StreamReader updatesReader = _syncDataStore._x_x__xxxxxx_x__xxxx_(syncId, __x_____xxxxx___xx__xx_x.Local, _x___xxxx__xx___xxx__x__.__xx_x_xxx_x_xx_x_x____x))
		{
			updateCount = ___xx__x_x_xxx__xxx_xxxx._x_xxx___xx_x_x_xxx_x_x<_xx_x__x_xx___xx_x_xx_x>(updatesReader).Count();
		}
		if (updateCount == 0)
		{
			using (StreamWriter updatesWriter = _syncDataStore._x_xxxxx_x____xx___xx(syncId, __x_____xxxxx___xx__xx_x.Local, _x___xxxx__xx___xxx__x__.__xx_x_xxx_x_xx_x_x____x))
			{
				___xx__x_x_xxx__xxx_xxxx.__xxx______x__xxx_xx___(new _xx_x__x_xx___xx_x_xx_x[] { _xx_x__x_xx___xx_x_xx_x.__xxxx___x_xxx__x__x__x_(Guid.NewGuid(), brainId, DateTime.UtcNow) }, updatesWriter);
			}
		}
		// The next two kinds are passed from Incoming to Local only when Incoming has them.
		// Nothing is created when they are absent.
		if (_syncDataStore._xx_x_x_x__xx___xx_x_x_x(syncId, __x_____xxxxx___xx__xx_x.Incoming, _xxxxxx_xx_xxxxxxxx__x_x._x___x__xxxxx___x))
		{
			_syncDataStore._x_x_______xx_x_x____xx(syncId, __x_____xxxxx___xx__xx_x.Incoming, __x_____xxxxx___xx__xx_x.Local, _xxxxxx_xx_xxxxxxxx__x_x._x___x__xxxxx___x);
		}
		if (_syncDataStore._xx_x_x_x__xx___xx_x_x_x(syncId, __x_____xxxxx___xx__xx_x.Incoming, _xxxxxx_xx_xxxxxxxx__x_x._x__x_xxx_x__xxx_xx))
		{
			_syncDataStore._x_x_______xx_x_x____xx(syncId, __x_____xxxxx___xx__xx_x.Incoming, __x_____xxxxx___xx__xx_x.Local, _xxxxxx_xx_xxxxxxxx__x_x._x__x_xxx_x__xxx_xx);
		}
		// Local runs return an empty update list. Other runs return the list produced by
		// preparation.
		if (runAsLocal)
		{
			updates = new List<_x_x_x_x_x___xx__x_xxx_>();
		}
		else
		{
			updates = preparation.______xxxx__x___x____;
		}
		_logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("{P(;1)\u0011\0\u001F\u0019^òíàºÇÁÁßÎ¬®¶ù\u0093\u0092\u008D\u0096\u0099wxtlLKW\u0014", "Lp\u0099á®R\u008DR")), 195);
		// Reaching this line means the check at the conversion step passed, so conversion is
		// non-null here.
		return ConversionResult.Succeeded(message, brainId, conversion.__xxx_xxxx______x___x___, updates);
	}
	/// <summary>
	/// Any exception from the core path, including a failed session cast, is logged and turned into
	/// a failure outcome carrying one empty message string.
	/// </summary>
	public _x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<_x_x_x____x__x_x__x_x___> ConvertTextToBrain(__x_xxx_x_xx_xx__x__x_x_ session, string fileContent, Action<string> progress)
	{
		try
		{
			return ConvertTextToBrainCore(session, fileContent, progress);
		}
		catch (Exception ex)
		{
			_logger._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("Îø½ÁÓÑÜ°³§º²Ã\u0085\u0092\u009Buu|px\u0003]YQS#m )\u001B\0\u001E\u0010^ñã³êÀÛÛÓ\u009D°®ª\u00ADÀ\u0088\u009B\u0081\u0090mew#\0", "yw~ ÃyÐÜ\u0084Î_e") + ex), 210);
			return _x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<_x_x_x____x__x_x__x_x___>>._xx_x__x__x__x_x_____xxx(new string[] { "" });
		}
	}
	private _x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<_x_x_x____x__x_x__x_x___> ConvertTextToBrainCore(__x_xxx_x_xx_xx__x__x_x_ session, string fileContent, Action<string> progress)
	{
		// The text is written to a resolver-supplied temp path so it can pass through the same
		// file-based conversion.
		string tempFilePath = _syncFolderResolver.____x__xx_x_x_x_xx_x();
		File.WriteAllText(tempFilePath, fileContent);
		// A new brain id and sync id are made for each call, so separate calls never share sync
		// folders.
		Guid brainId = Guid.NewGuid();
		Guid syncId = Guid.NewGuid();
		__xxxxx_xxx__x_x_xxx_xxx brainSession = (__xxxxx_xxx__x_x_xxx_xxx)session;
		Guid activeThoughtId = ((_xx_xx__xxx____xxx__x)brainSession._x_x_x_xx_xx__xx___x_x_).Id;
		// Runs in local mode with the session's owner id. The active thought serves as parent, so
		// converted roots become its children.
		ConversionResult result = ConvertTransferredDataToBrainFile(new ___x__x_x_xx__xx_x_xx__(brainSession, true), tempFilePath, syncId, brainSession.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, true, brainId, activeThoughtId, null, progress);
		_x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<_x_x_x____x__x_x__x_x___> outcome;
		if (result.Success)
		{
			// Only on success are the sync updates for this sync and brain fetched and applied to
			// the session against the active thought. On failure the result's message is passed
			// on.
			_x__x_xx___x_xx_____x.____x__xx_xxxx_x___x__ syncUpdates = brainSession.__x_xxx__xxx__x____x_x_x(syncId, brainId);
			outcome = brainSession.__xx__xxx_x____x_xxx_(((_xx_xx__xxx____xxx__x)brainSession._x_x_x_xx_xx__xx___x_x_).Id, syncUpdates, true, false);
		}
		else
		{
			outcome = _x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<_x_x_x____x__x_x__x_x___>>._xx_x__x__x__x_x_____xxx(new string[] { result.Message });
		}
		// The temp file is deleted on both the success and failure outcomes before returning.
		File.Delete(tempFilePath);
		return outcome;
	}
	/// <summary>
	/// The logger is created once when the type initializes, with a name produced by Unscramble.
	/// </summary>
	private static readonly ILogger _logger = _xxxxxxxxxx_xx_x___xxx_x.__x__xx_xx__x_x__x_xx__(Unscramble("ËÎÈöÉ£\u00A0¾ù\u009D\u008A\u009E\u0096ÔFhdv[]O[[//*x\u001E\u000B\u0005\u0004\u001Còóëçï\u008DéÞÖÉ£¿§²\u008D\u0087½\u0096\u0090gjqi", "Ý§ñ(ü\tm"));
}
/// <summary>
/// Immutable outcome of a conversion, built only through Failed or Succeeded.
/// </summary>
public sealed class ConversionResult
{
	public bool Success { get; }
	public string Message { get; }
	public Guid BrainId { get; }
	public int ImportedCount { get; }
	public List<_x_x_x_x_x___xx__x_xxx_> Updates { get; }
	private ConversionResult(bool success,
							string message,
							Guid brainId,
							int importedCount,
							List<_x_x_x_x_x___xx__x_xxx_> updates)
	{
		Success = success;
		Message = message;
		BrainId = brainId;
		ImportedCount = importedCount;
		Updates = updates;
	}
	/// <summary>
	/// A failure always carries Guid.Empty, a count of zero and a new empty update list, so Updates
	/// is never null on this path.
	/// </summary>
	public static ConversionResult Failed(string message)
	{
		return new ConversionResult(false,
									message,
									Guid.Empty, 0,
									new List<_x_x_x_x_x___xx__x_xxx_>());
	}
	/// <summary>
	/// Passes the given values through unchanged, so Updates here is whatever list the caller
	/// supplies.
	/// </summary>
	public static ConversionResult Succeeded(string message,
											Guid brainId,
											int importedCount,
											List<_x_x_x_x_x___xx__x_xxx_> updates)
	{
		return new ConversionResult(true,
									message,
									brainId,
									importedCount,
									updates);
	}
}
