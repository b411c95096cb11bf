/*
 * Converts an input file into world data by running an exchange activity, then records the outcome
 * in the sync data store. RunDataExchange guards ExecuteDataExchange. ExecuteDataExchange writes
 * the given path into a temp file and calls StartDataExchange in restore mode. StartDataExchange
 * builds the activity's logic, settles the resulting brain id and imports the XML through a
 * disposable activity manager. After the manager is disposed, it copies or writes the sync records
 * keyed by brainId and returns a success or failure result. All readable log and message text
 * passes through DecodeString, and the static logger is built the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;

namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x {
  /// <summary>
  /// Logic class for ConvertingFileFromCore.
  /// </summary>
  public sealed class ConvertingFileFromCoreLogic {
    /// <summary>The sync data store</summary>
    private readonly WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__.ISyncDataStore _syncDataStore;

    /// <summary>The xml data store</summary>
    private readonly WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__xx_x_x__xxxx_xx__x____ _xmlDataStore;

    /// <summary>The client part</summary>
    private readonly WelreLio._x____xx_x__x_____x__.IClientLogic _clientLogic;

    /// <summary>Welrelio file path resolver factory</summary>
    private readonly WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.IBrainFilePathResolverFactory _brainFilePathResolverFactory;

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="syncDataStore">The sync data store.</param>
    /// <param name="xmlDataStore">The xml data store.</param>
    /// <param name="brainFilePathResolverFactory">Welrelio file path resolver factory.</param>
    /// <param name="clientLogic">The client part</param>
     public ConvertingFileFromCoreLogic(
       WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__.ISyncDataStore syncDataStore,
       WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__xx_x_x__xxxx_xx__x____ xmlDataStore,
       WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.IBrainFilePathResolverFactory brainFilePathResolverFactory,
       WelreLio._x____xx_x__x_____x__.IClientLogic clientLogic) {
      // The constructor stores the collaborators without checking them, so a null argument
      // surfaces only when the first exchange uses it.
      _syncDataStore = syncDataStore;
      _xmlDataStore = xmlDataStore;
      _brainFilePathResolverFactory = brainFilePathResolverFactory;
      _clientLogic = clientLogic;
    }

    /// <summary>
    /// Starts the data exchange.
    /// </summary>
    /// <param name="activity">the xml activity.</param>
    /// <param name="exchangeLocalPath">The path used to put exchange xml files.</param>
    /// <param name="brainId">Welrelio id.</param>
    /// <param name="cloudId">The cloud id.</param>
    /// <param name="isRestoreWorld">if set to <c>true</c> if it is a data restoration.</param>
    /// <param name="instanceId">The instance identifier.</param>
    /// <param name="linkId">The link identifier.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="progressLogAction">The progress log action.</param>
    /// <returns>The exchange result.</returns>
    public __xxx_x_x_xx___x_xxx___x StartDataExchange(
      _x__x____xxx_x_x_xxxx_xx activity,
      string exchangeLocalPath,
      Guid brainId,
      Guid cloudId,
      bool isRestoreWorld,
      Guid instanceId,
      Guid linkId,
      CancellationToken? cancellationToken = null,
      Action<string> progressLogAction = null) {
      // The start log joins the activity's runtime type name and the exchange path between decoded
      // text fragments.
      _log._x____xxx__xxxxxxxx_x(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
        DecodeString("×ôÌßÕÅÍ¬£½ú\u0092\u009C\u008E\u0084\u0089lbt4\u0001|VFX~k", "Ä×\u008Fh+¼") + activity.GetType().Name +
        DecodeString("", "^¤\u0004ÅÛ¡") + exchangeLocalPath +
        DecodeString("Éµ", "ezcQÈB\u000C~\u0089"), Array.Empty<object>()), 34);

      // Both folders are created before the activity runs because the activity and the activity
      // manager are given these paths; CreateDirectory does nothing when a folder already exists.
      var localPathSource = _syncDataStore._x____x_x__xx__x_x_xxxxx(brainId);
      Directory.CreateDirectory(localPathSource);
      progressLogAction?.Invoke(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_._x_xx___x_x___x_x__xxx_x(DecodeString("\u0087¸¬\u008C\u0098\u0085ÖRboquMMuYK'", ""), 0, false));
      var activityFilesLocalPath = _syncDataStore._x_xxx__xx_x__xx__xxx_x(brainId);
      Directory.CreateDirectory(activityFilesLocalPath);
      Guid resultBrainId;
      // The activity builds its logic from the exchange path, the activity-files folder and
      // cloudId. The logic's flags, ids and messages drive every later branch.
      _x_xxx_xxxx_________x__ logic = activity.__x_x_x_____x__xx___xx(exchangeLocalPath, activityFilesLocalPath, cloudId);

      // When the logic reports failure, the method returns at once with the logic's own message;
      // no manager is created and no sync records are touched.
      if (!logic.____xxx__x_x_x_x__x___) {
        return __xxx_x_x_xx___x_xxx___x.__xx_x_____x_xxx_xx__xx(
          logic.__x_xx_xxxx_xx_xxxx_);
      }

      // Restore runs always take instanceId as the result brain id and skip the client check
      // entirely.
      if (isRestoreWorld) {
        resultBrainId = instanceId;
      }
      else if (_clientLogic.____xx_x_xx__x_xx_x__x_x(logic._______x__xxx_x______,
        cloudId)) {
        // When the client logic accepts the logic's id together with cloudId, the exchange stops
        // and returns a failure built from the activity's message.
        return __xxx_x_x_xx___x_xxx___x.__xx_x_____x_xxx_xx__xx(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_._x_xx___x_x___x_x__xxx_x(
          activity._xxxx__xxx_x____xx__x___, 0, false));
      }
      else {
        resultBrainId = logic._______x__xxx_x______;
      }

      // These are declared outside the using block because the sync steps and the final return
      // read them after the manager is disposed.
      _x__xx__xx_xx_x__x_xxxx_ xmlActivity = null;
      var sourceFolder = "";
      List<____x_xx_xx__xxxx___x_._xx__x_x_xxx_x_x__xx_x> cloudBrains;

      // The manager owns its resources for the import and linking steps only; everything inside
      // this block relies on it still being undisposed.
      using (var activityManager = new ______x_xx__x_xx___x(exchangeLocalPath, resultBrainId, localPathSource, _brainFilePathResolverFactory, activityFilesLocalPath, progressLogAction)) {
        try {
          // Any exception while the activity processes through the manager is logged in full and
          // turned into a failure result, so a broken import never reaches the sync store.
          xmlActivity = activity._x_x__xx__xxxxxxx_x__xxx(activityManager);
        }
        catch (Exception e) {
          _log.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
            e.ToString(), Array.Empty<object>()), 79);
          return __xxx_x_x_xx___x_xxx___x.__xx_x_____x_xxx_xx__xx(
            WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_._x_xx___x_x___x_x__xxx_x(
              DecodeString("\u0004:=9/J,\u0017\u0017åõçöÙÑØÞÊû£¹µ²\u008E\u009A¼\u0098\u0099ahp", ""), 0, false));
        }

        // A null result and a false flag are handled alike, so past this check xmlActivity is
        // known to be non-null, which the final return relies on.
        if (xmlActivity?.__x____xxxxx_x_x__x__x_ != true) {
          return __xxx_x_x_xx___x_xxx___x.__xx_x_____x_xxx_xx__xx(
            WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_._x_xx___x_x___x_x__xxx_x(
              DecodeString("µ\u0085\u008Ci\u007F:\\GGUEW&\t!(\u000E\u001A+\u0013\tåâþêìÈÉÒÙ§", ""),
              0, false));
        }

        // The manager supplies the brain ids it knows about; they are used for linking in both
        // branches below.
        var brains = activityManager.__xxxx_xx___x___xx__x_xx();
        if (isRestoreWorld) {
          // On restore, linkId is linked to the single id carried by the XML activity when it has
          // one. Otherwise it is linked to every brain the manager reports, and an empty list
          // links nothing.
          if (xmlActivity.___xxxxxxx____xxx_xx_x__ != Guid.Empty) {
            activityManager._xx_x_x_x_____xx_x__xxx(linkId, xmlActivity.___xxxxxxx____xxx_xx_x__, ____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx._xx_____xx_x_x_xxxx, ____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____._xxxx_xxxx_______xxx_x);
          }
          else {
            foreach (var brainIdR in brains) {
              activityManager._xx_x_x_x_____xx_x__xxx(linkId, brainIdR, ____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx._xx_____xx_x_x_xxxx, ____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____._xxxx_xxxx_______xxx_x);
            }
          }
        }
        else {
          // Activities of the two excluded types skip entry creation entirely; all other
          // activities get one entry stamped with the current UTC time.
          if (!(activity is _xx__xxx___xx_x_x_x_xx_) && !(activity is _x__x___x_x___xx___x_)) {
            var entry = new _x_x____xxxxxx__xx_x____ {
              __x_x_x__xxx___xx__xxx_x = logic._xxxx_x__xx_xxxxxx_x_x_,
              _x_x_____x___x_x_xxxxxxx = DateTime.UtcNow
            };
            // The entry's target id is chosen in order: the XML activity's id if it is set; else
            // the only brain when exactly one exists; else a new item from the activity. For
            // example, with three brains a new item is created and each of the three is linked to
            // its Id.
            if (xmlActivity.___xxxxxxx____xxx_xx_x__ != Guid.Empty) {
              entry._x__xx_xxxx__xx_x_xx_xxx = xmlActivity.___xxxxxxx____xxx_xx_x__;
            }
            else if (brains.Count == 1) {
              entry._x__xx_xxxx__xx_x_xx_xxx = brains.Single();
            }
            else {
              var unknown = activity._x_xx__xxxx__xxxxx_xx_x(logic._xxxx_x__xx_xxxxxx_x_x_, resultBrainId);

              // The new item is added to the manager before its Id is used as the link source, so
              // each link below points at an item the manager already holds.
              activityManager.___xx_xxx______xx_xx(unknown);
              entry._x__xx_xxxx__xx_x_xx_xxx = ((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)unknown).Id;

              foreach (var brainIdR in brains) {
                activityManager._xx_x_x_x_____xx_x__xxx(entry._x__xx_xxxx__xx_x_xx_xxx, brainIdR, ____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx._xx_____xx_x_x_xxxx, ____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____._xxxx_xxxx_______xxx_x);
              }
            }

            // The static helper fills this list from the entry and resultBrainId, and each
            // produced item is then added to the manager in the order the helper gave.
            var entriesMutable = new List<____x_xx_xx__xxxx___x_.__________x____xx___x___>();

            _x_x____xxxxxx__xx_x____.___x__x__xxxxx_____x_xxx(entriesMutable, entry, resultBrainId);

            foreach (var entryMutable in entriesMutable) {
              activityManager.___xx_xxx______xx_xx(entryMutable);
            }
          }
        }

        // sourceFolder starts as a resource text; it is the first value handed back in the success
        // result.
        sourceFolder = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_._x_xx___x_x___x_x__xxx_x(DecodeString("", "æÖz\u00A0\u0018ùºâ\"}"), 0, false);

        // Only when the manager has collected tuples is a log file written to the user's Documents
        // folder. Its name holds the local time, so runs normally write separate files.
        if (activityManager._x_x_xx__xx___xxx_x_x_xx.Count() > 0) {
          var enumeratorsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
            DecodeString("", "x\u0090¦ãþ") +
            DateTime.Now.ToString(DecodeString("ùàù\u0096¦\u00ADý®§º\u0084\u009B×od=dm", "tÅ*B5Ï¢é5¾©")) +
            DecodeString("î³¶¡", "\u001AkøB\u009AøÀ"));
          // The file gets a header line, then three lines for each tuple (one per item) followed
          // by a blank separator line.
          using (var logFileWriter = new StreamWriter(enumeratorsPath)) {
            logFileWriter.WriteLine(
              DecodeString("¿\u009A\u009C!n`zqK\\[W'g';(\u0006\u0018\u001F\u0019\u0013¦ìàïÃÊØÚÛ«¸\u00A0ú\u0096\u008D\u009D\u0093ÝvgzjQMK\u0016Y19;7\u0007G\u0007\u0018\u000Cìøå¢", ""));
            foreach (var enumerator in activityManager._x_x_xx__xx___xxx_x_x_xx) {
              logFileWriter.WriteLine(DecodeString("BxTO\u0014\u0015", "") + enumerator.Item1);
              logFileWriter.WriteLine(DecodeString("¸\u0094\u0099sh`/<", "") + enumerator.Item2);
              logFileWriter.WriteLine(string.Concat(DecodeString("KNBA\\*=\u007F\u001B7\u000B\u0007IZ", "\u0092P\u0095¦V+¯"), $"{enumerator.Item3}"));
              logFileWriter.WriteLine("");
            }
          }
          // The tuple count and the log file path are formatted into a resource text and appended
          // to sourceFolder, so the caller learns where the details were written.
          sourceFolder += DecodeString("¶É", "W\u0082H\u009ASX¹\u001B") +
                          WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_._x_xx___x_x___x_x__xxx_x(DecodeString("", ""), new string[] {
                            activityManager._x_x_xx__xx___xxx_x_x_xx.Count().ToString(), enumeratorsPath
                          });
        }
      }

      // When the store's check on brainId for value 0x5 with this key returns true, the store call
      // taking both 0x5 and 0x4 is used. Otherwise a fresh record holding only resultBrainId is
      // written under 0x4.
      if (_syncDataStore.__xx_x__xx___xx_xxxxxx_(brainId, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x5, __x_xxx_xxx______x__x___.__xx___x_xx_xx___xxx_x)) {
        _syncDataStore._xx_____xx_x__x_xxxx(brainId, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x5, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x4, __x_xxx_xxx______x__x___.__xx___x_xx_xx___xxx_x);
      }
      else {
        using (var sw = _syncDataStore.__xxxxxxx_xx_x_x_xxx__x_(brainId, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x4, __x_xxx_xxx______x__x___.__xx___x_xx_xx___xxx_x)) {
          _xx_xxxxx_xx__x_xx_x____.__x_x_xx_______xxxx_(new __x_xx_xx_x__xxxx___xxx[] {
            new __x_xx_xx_x__xxxx___xxx {
              BrainId = resultBrainId
            }
          }, sw);
        }
      }

      // Existing 0x4 records under the second key are counted so that a first record is written
      // only when none exist; a later run that finds records adds none.
      var recordCount = 0;

      using (var sr = _syncDataStore._xx_____x_xx_x_x_x_x_x_x(brainId, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x4, __x_xxx_xxx______x__x___._xxxx__x_xxxxxx__x_x___)) {
        recordCount = _xx_xxxxx_xx__x_xx_x____._____xx_xx___x__x__xx_x_<____x_xx_xx__xxxx___x_._x_xx_xx_xx_xx__x__x_x_>(sr).Count();
      }

      if (recordCount == 0) {
        // The seeded record gets a new Guid, resultBrainId and the current UTC time.
        using (var sw = _syncDataStore.__xxxxxxx_xx_x_x_xxx__x_(brainId, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x4, __x_xxx_xxx______x__x___._xxxx__x_xxxxxx__x_x___)) {
          _xx_xxxxx_xx__x_xx_x____.__x_x_xx_______xxxx_(new ____x_xx_xx__xxxx___x_._x_xx_xx_xx_xx__x__x_x_[] {
            ____x_xx_xx__xxxx___x_._x_xx_xx_xx_xx__x__x_x_._x___x_xxx_xxxx___xx_xx(Guid.NewGuid(), resultBrainId, DateTime.UtcNow)
          }, sw);
        }
      }

      // The same conditional 0x5-to-0x4 call is repeated for two further keys; each runs
      // independently of the others.
      if (_syncDataStore.__xx_x__xx___xx_xxxxxx_(brainId, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x5, _x_x_xxx__x__xxx_x____x._x_xx__xx__xxx____x)) {
        _syncDataStore._xx_____xx_x__x_xxxx(brainId, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x5, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x4, _x_x_xxx__x__xxx_x____x._x_xx__xx__xxx____x);
      }

      if (_syncDataStore.__xx_x__xx___xx_xxxxxx_(brainId, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x5, _x_x_xxx__x__xxx_x____x._xx_x_xxxx_x__x_x_______)) {
        _syncDataStore._xx_____xx_x__x_xxxx(brainId, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x5, (____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_)0x4, _x_x_xxx__x__xxx_x____x._xx_x_xxxx_x__x_x_______);
      }

      // Restore runs return an empty cloud brain list rather than the logic's list.
      if (isRestoreWorld) {
        cloudBrains = new List<____x_xx_xx__xxxx___x_._xx__x_x_xxx_x_x__xx_x>();
      } else {
        cloudBrains = logic.__x____x_xx_xx____xx_x_x;
      }

      _log._x_x__xx___x_x___x__xx_x(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
        DecodeString("ñÖ®±«§¯\u008A\u0085\u009FØwf}5zJDXKW#)t(\u0017\n\u0013\u0012\röêæöÍÑ\u008E", ",¿ëÚ¦\u0094{\u0008")
        , Array.Empty<object>()), 194);
      // Success carries sourceFolder, the result brain id, a value from the XML activity and the
      // cloud brain list; the earlier check guarantees xmlActivity is not null here.
      return __xxx_x_x_xx___x_xxx___x._x_____x______x__xx_____(sourceFolder, resultBrainId, xmlActivity._xx_x__x__xx_xxx__x_xx, cloudBrains);
    }

    /// <summary>
    /// Runs the data exchange and logs any failure.
    /// </summary>
    /// <param name="request">The conversion request.</param>
    /// <param name="filePath">The full path to the file that need to process.</param>
    /// <param name="progressLogAction">The progress log action.</param>
    /// <returns>The conversion result.</returns>
    public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<WelreLio._xx_xx_x___xxx_x_xx__._____xx_x_xx__x__x___x_> RunDataExchange(
      WelreLio._x____xx_x__x_____x__._xx_xx___x_xx_x__x__xx request, string filePath, Action<String> progressLogAction) {
        // Any exception from the exchange, including a failed request cast, is caught here.
        // Callers therefore get a failure result instead of an exception.
        try {

          return ExecuteDataExchange(request, filePath, progressLogAction);
        }
        catch (Exception ex) {
          // The full exception text is logged after a decoded prefix; the returned failure itself
          // carries a one-element message array.
          _log.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
            string.Concat(DecodeString("", "¹áPeÃànñÎ¸"), $"{ex}"), Array.Empty<object>()), 209);
          return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<
                                                                   WelreLio._xx_xx_x___xxx_x_xx__._____xx_x_xx__x__x___x_>>._x_xxx_x__xx____xx_xxx__(new string[]
          {
            ""
          });
        }
    }

    /// <summary>
    /// Runs the data exchange for the specified request.
    /// </summary>
    /// <param name="request">The conversion request.</param>
    /// <param name="filePath">The full path to the file that need to process.</param>
    /// <param name="progressLogAction">The progress log action.</param>
    /// <returns>The conversion result.</returns>
    private WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<WelreLio._xx_xx_x___xxx_x_xx__._____xx_x_xx__x__x___x_> ExecuteDataExchange(
      WelreLio._x____xx_x__x_____x__._xx_xx___x_xx_x__x__xx request, string filePath, Action<String> progressLogAction) {
      // The XML data store supplies the temp file path; the file's content is the incoming file
      // path itself, and StartDataExchange receives the temp path as its exchange path.
      var tempFilePath = _xmlDataStore._x_______x_xxx__xxx__();

      File.WriteAllText(tempFilePath, filePath);

      // Both ids are new for each call. Because StartDataExchange runs in restore mode here,
      // activityId becomes the result brain id, while brainId keys the sync store records.
      var activityId = Guid.NewGuid();
      var brainId = Guid.NewGuid();
      // The cast throws InvalidCastException for other request types, and RunDataExchange turns
      // that into a failure result.
      var conversionRequest = (WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)request;

      // Restore mode is set, so the client check and entry creation are skipped; the link source
      // is the request's item Id.
      var logic = StartDataExchange(
        new _xx__x_xx__x_x_xx_xxx__x(conversionRequest, true),
        tempFilePath,
        brainId,
        conversionRequest.__x_x_x_x_x_x___x_xx._xxx_x__x_xxxx_x___x_,
        true,
        activityId,
        ((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)conversionRequest.__x_xx_x________xx__x_x_).Id,
        progressLogAction: progressLogAction);

      _x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<WelreLio._xx_xx_x___xxx_x_xx__._____xx_x_xx__x__x___x_> result;

      // On success the request builds an activity from the same brainId and activityId passed
      // above, so the result refers to the records just written.
      if (logic._xx__x_xxx_x_x___x__) {
        var activity = conversionRequest._xx____x__xx__x_x__x__(brainId, activityId);
        result = conversionRequest._x_xx___x_xx_____x___xxx(((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)conversionRequest.__x_xx_x________xx__x_x_).Id, activity, true, false);
      } else {
        // On failure the logic's message becomes the only entry of the failure result.
        result = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<
                                                                       WelreLio._xx_xx_x___xxx_x_xx__._____xx_x_xx__x__x___x_>>._x_xxx_x__xx____xx_xxx__(
          new string[] {logic._x_xxxxxxxxxxxx_xxxx_xxx});
      }

      // The temp file is removed after the result is built, but this line is reached only when no
      // exception was thrown above.
      File.Delete(tempFilePath);
      return result;
    }

    /// <summary>
    /// Decodes an encoded string with the given key.
    /// </summary>
    /// <param name="data">The encoded text.</param>
    /// <param name="key">The key.</param>
    /// <returns>The decoded text.</returns>
    private static string DecodeString(string data, string key) {
      // The seed is the sum of the first four key character codes, wrapped to 16 bits by the char
      // cast; keys shorter than four characters throw IndexOutOfRangeException. With example codes
      // 65, 66, 67 and 68 the seed is 266, and later characters of the key are ignored.
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = data.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        // Each character is XORed with (seed + 7·i) mod 255, since % binds tighter than ^. With
        // seed 266 the masks are 11, 18, 25 and so on. Because XOR undoes itself, running the
        // output through the same key restores the input.
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    /// <summary>
    /// The log
    /// </summary>
    private static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger _log = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(
      DecodeString("ê\u00AD©\u0091¨\u0080\u0081\u0081Ø¾j~v4eI[Wx<(:8\u000E\0\u000B[?ìäçýíÒÈÆÈì\u008A¿¹¨\u0080\u009E\u0080\u0093mg]vpDKVH", ""));

  }
}
