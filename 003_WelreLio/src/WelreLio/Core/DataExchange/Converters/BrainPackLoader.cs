/*
 * Imports a brain pack into a profile's sync data store. Load opens the pack into a work folder
 * and settles the brain id. It then runs the pack's own load inside a BrainPackImportContext,
 * links the loaded models under a root model or an exclusion model, and writes an issue report if
 * the context collected any issues. Last, it activates the model, peep and character signature
 * types. ImportJson reuses Load for a JSON string by writing it to a temp file, loading it as a
 * new brain under a fresh profile id, and merging the result into the client's current brain.
 * Unscramble turns each paired string argument into the text that is logged, translated or
 * written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using WelreLio.Client;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Sync;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters;

/// <summary>
/// Loading a BrainPack into memory and resolving issues
/// </summary>
public sealed class BrainPackLoader
{
    private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("", ""));

    private readonly ISyncDataStore _dataStore;
    private readonly ILocalFileFactory _localFileFactory;
    private readonly IBrainFilePathResolverFactory _pathResolverFactory;
    private readonly IClientLogic _clientLogic;

    public BrainPackLoader(
        ISyncDataStore dataStore,
        ILocalFileFactory localFileFactory,
        IBrainFilePathResolverFactory pathResolverFactory,
        IClientLogic clientLogic
    )
    {
        _dataStore = dataStore;
        _localFileFactory = localFileFactory;
        _pathResolverFactory = pathResolverFactory;
        _clientLogic = clientLogic;
    }

    /// <summary>
    /// Early problems (pack cannot be opened, brain already exists, pack load throws or fails)
    /// return a Failure result before anything is written to the data store. The activation steps
    /// below run only after a successful load.
    /// </summary>
    public BrainPackLoadResult Load(
        IBrainPack brainPack,
        string sourcePath,
        Guid profileId,
        Guid userId,
        bool isNewBrain,
        Guid newBrainId,
        Guid rootModelId,
        CancellationToken? cancellationToken,
        Action<string> progress
    )
    {
        Logger.Info(LogMessage.Format(Unscramble(">ëåäüÒÔÇÚÒã¹¥¹\u00AD\u0092\u0084\u009A\u009C-*EaoC\u0017\u0014", "5\r¡\u0099\u001Cî") + brainPack.GetType().Name + Unscramble("R£Úðì÷\u009C\u008Dï", "?Xëødìõ¨\u009D") + sourcePath + Unscramble("Ç\u008F", "g@×\u001B?z\u0081")));

        var dataFolder = _dataStore.GetDataFolder(profileId);
        // CreateDirectory does nothing if the folder already exists, so repeated imports for one
        // profile reuse the same data and work folders.
        Directory.CreateDirectory(dataFolder);

        progress(Localizer.Translate(Unscramble("@}gqWX\u001Dh$)+?3\u0003/\u0013\rá", "OU\u001CH3{kwjÙ"), 0, false));

        string workFolder = _dataStore.GetWorkFolder(profileId);
        Directory.CreateDirectory(workFolder);

        Guid brainId;
        // Open supplies the brain id, local path and excluded paths used later. It fails before
        // any brain id is chosen.
        var openResult = brainPack.Open(sourcePath, workFolder, userId);
        if (!openResult.IsValid)
        {
            return BrainPackLoadResult.Failure(openResult.ErrorMessage);
        }

        if (isNewBrain)
        {
            // just use passed in brain id
            brainId = newBrainId;
        }
        else
        {
            // Only imports into an existing brain check for a duplicate; a new brain takes
            // newBrainId as given.
            if (_clientLogic.BrainExists(openResult.BrainId, userId))
            {
                return BrainPackLoadResult.Failure(Localizer.Translate(brainPack.BrainExistsMessage, 0, false));
            }

            brainId = openResult.BrainId;
        }

        BrainLoadResult? loadResult = default;

        var report = "";

        using (var context = new BrainPackImportContext(
            sourcePath, brainId,
                dataFolder,
                _pathResolverFactory, workFolder, progress))
        {
            IReadOnlyCollection<Guid> modelIds;
            try
            {
                // Any exception from the pack's load is logged in full and becomes a translated
                // Failure, so callers never see it thrown.
                loadResult = brainPack.Load(context);
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Format(ex.ToString()));
                return BrainPackLoadResult.Failure(Localizer.Translate(Unscramble("", "H,RTº·\u009F\u00ADñ"), 0, false));
            }

            // A null result and an unsuccessful result are treated alike, which also guarantees
            // loadResult is non-null from here to the final return.
            if (loadResult?.Succeeded != true)
            {
                return BrainPackLoadResult.Failure(Localizer.Translate(Unscramble("", "\u0097£b>b["), 0, false));
            }

            modelIds = context.GetModelIds();

            // For a new brain, models are linked as full-access children of rootModelId. If the
            // pack found an existing model, only that one is linked; otherwise every loaded model
            // is. For an existing brain, only packs that are neither SyncedBrainPack nor
            // TemplateBrainPack get exclusion settings, and those two types add nothing at this
            // step.
            if (isNewBrain)
            {
                // brain is new so ignore all exclusions
                if (loadResult.ExistingModelId != Guid.Empty)
                {
                    // brain already exists

                    // but we don't have its model in our data, so just add it (at least)
                    context.AddLink(rootModelId, loadResult.ExistingModelId, ModelRelation.Child, ModelAccess.Full, null, null, null, LinkOrigin.Import);
                }
                else
                {
                    // add all the models and resources!
                    // possible models (at least!)
                    foreach (var modelId in modelIds)
                    {
                        context.AddLink(rootModelId, modelId, ModelRelation.Child, ModelAccess.Full, null, null, null, LinkOrigin.Import);
                    }
                }
            }

            else if (brainPack is not SyncedBrainPack
                && brainPack is not TemplateBrainPack)
            {
                // configure the excludes LocalBrainIdExcludes
                var excludes = new LocalBrainIdExcludes();

                // use the local path as the key
                excludes.LocalPath = openResult.LocalPath;

                // the timestamp, to keep track of whats going on
                excludes.Timestamp = DateTime.UtcNow;

                // the data we wish to exclude
                if (loadResult.ExistingModelId != Guid.Empty)
                {
                    // brain already exists
                    excludes.DynamicModelId = loadResult.ExistingModelId;
                }
                else
                {
                    // With no existing model, exactly one loaded model becomes the dynamic model
                    // directly. Zero or several models instead get a dynamic model created by the
                    // pack and added to the context, then linked to each loaded model; with three
                    // models that makes three child links.
                    if (modelIds.Count == 1)
                    {
                        // only one model, so its the dynamic one
                        excludes.DynamicModelId = modelIds.Single();
                    }
                    else
                    {
                        // no dynamic model! add one with the paths to the models
                        var dynamicModel = brainPack.CreateDynamicModel(openResult.LocalPath, brainId);
                        context.AddEntity(dynamicModel);
                        excludes.DynamicModelId = dynamicModel.Id;

                        // add all the paths which have been resolved using keza model json folders
                        foreach (var modelId in modelIds)
                        {
                            context.AddLink(excludes.DynamicModelId, modelId, ModelRelation.Child, ModelAccess.Full, null, null, null, LinkOrigin.Import);
                        }
                    }
                }

                // ok, we're going to turn the exclude IDs into the profile specific ones
                // the list of signature types is immutable in keza library, but we need to create new versions that, for each included type, the model ids are swapped out per profile
                var signatureTypes = new List<SignatureType>();

                // The empty list is filled from the excludes and the brain id, and each resulting
                // signature type is added to the context as an entity.
                LocalBrainIdExcludes.CreateProfileSignatureTypes(signatureTypes, excludes, brainId);

                foreach (var signatureType in signatureTypes)
                {
                    context.AddEntity(signatureType);
                }
            }

            // The report starts as translated base text and gains an issue summary only when
            // issues exist.
            report = Localizer.Translate(Unscramble("", "â\u008Dlúõæ,\u0087oßqî~"), 0, false);
            if (context.Issues.Count() > 0)
            {
                // The report file goes into the user's Documents folder, named from a fixed
                // prefix, the current local time in a fixed format, and a fixed suffix.
                var reportPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    Unscramble("", "\u008AÄv Þ/IÐ") + DateTime.Now.ToString(Unscramble("", "o\n®\u001A°")) + Unscramble("\u001BH;>", "\u0088½\u001EÐÒ'wñ")
                );

                using (var writer = new StreamWriter(reportPath))
                {
                    // A header line precedes the issues.
                    writer.WriteLine(Unscramble("$\u001F\u001B¥êüöÍÇØßÓ£ë»·\u0094\u0082\u009C\u009B\u009Dh+smTFM]Q&$%+\u007F\u0011\u0008\u0006\u001E¢úûþîÕÉ×\u009A¥½½¿³\u0083Ë\u009B\u0094qg}b'", "ê\u0087\nó£¹"));
                    foreach (var issue in context.Issues)
                    {
                        // Each issue is written as three labelled lines holding its three tuple
                        // items, followed by a blank separator line.
                        writer.WriteLine(Unscramble("", "FÌ\u001E©") + issue.Item1);
                        writer.WriteLine(Unscramble("ýÓÜ·¤¼ãÀ", "rÐ¦Å\u00153öd\u0098½¢ÁÎ") + issue.Item2);
                        writer.WriteLine(Unscramble("fQ/2)=(L&\u0018\u0016\u0014¼\u00AD", "ã\u008AùÉm{\u001B\u009BÉ=Ä\u0081º") + $"{issue.Item3}");
                        writer.WriteLine("");
                    }
                }

                // The translated summary receives the issue count and the report path as
                // arguments.
                report += Unscramble("·Î", "ù§x£\u0094}&") + Localizer.Translate(Unscramble("O`dtP]\u001EdU,<#?\u0005.\0\u001A\u0019áùáÎÁÕÀÜÒ¤", ""), context.Issues.Count().ToString(), reportPath);
            }
        }

        // activate models
        if (_dataStore.HasSignatureType(profileId, SyncFileState.Inactive, SignatureTypes.Models))
        {
            // If an inactive Models signature type exists it is moved to active. Otherwise a new
            // active Models writer gets a single ModelEntry carrying only the brain id.
            _dataStore.MoveSignatureType(profileId, SyncFileState.Inactive, SyncFileState.Active, SignatureTypes.Models);
        }
        else
        {
            using (var writer = _dataStore.OpenWriter(profileId, SyncFileState.Active, SignatureTypes.Models))
            {
                LineSerializer.Write(new[]
                {
                    new ModelEntry
                    {
                        BrainId = brainId,
                    },
                }, writer);
            }
        }

        int peepCount;
        using (var reader = _dataStore.OpenReader(profileId, SyncFileState.Active, SignatureTypes.Peeps))
        {
            // Reads every line of the active Peeps signature just to count them.
            peepCount = LineSerializer.Read<Peep>(reader).Count();
        }

        // add a base peep if not there
        if (peepCount == 0)
        {
            // When no peep exists, exactly one is created with a new id, the brain id and the
            // current UTC time.
            using (var writer = _dataStore.OpenWriter(profileId, SyncFileState.Active, SignatureTypes.Peeps))
            {
                LineSerializer.Write(new[]
                    {
                        Peep.Create(Guid.NewGuid(), brainId, DateTime.UtcNow),
                    },
                    writer);
            }
        }

        // and include the peep signature type
        if (_dataStore.HasSignatureType(profileId, SyncFileState.Inactive, PeepSignatureTypes.Peep))
        {
            // Peep and character types are activated only if an inactive copy exists; nothing is
            // created for them otherwise.
            _dataStore.MoveSignatureType(profileId, SyncFileState.Inactive, SyncFileState.Active, PeepSignatureTypes.Peep);
        }

        // and include the character signature type
        if (_dataStore.HasSignatureType(profileId, SyncFileState.Inactive, PeepSignatureTypes.Character))
        {
            _dataStore.MoveSignatureType(profileId, SyncFileState.Inactive, SyncFileState.Active, PeepSignatureTypes.Character);
        }

        List<ExcludedPath> excludedPaths;
        // New brains report no excluded paths; imports into an existing brain pass on the paths
        // from the open result.
        if (isNewBrain)
        {
            // nothing
            excludedPaths = new List<ExcludedPath>();
        }
        else
        {
            // exclude the local model paths
            excludedPaths = openResult.ExcludedPaths;
        }

        Logger.Debug(LogMessage.Format(Unscramble("", "þ\u009AXé%ÄÑeß\u0007")));

        // HomeThoughtId comes from the pack's load result, and report holds at least the base
        // text.
        return BrainPackLoadResult.Success(report, brainId, loadResult.HomeThoughtId, excludedPaths);
    }

    /// <summary>
    /// Wraps ImportJsonCore so that any exception is logged and returned as a failed Result instead
    /// of thrown.
    /// </summary>
    public Result<ImportSummary> ImportJson(IBrainClient client, string json, Action<string> progress)
    {
        try
        {
            return ImportJsonCore(client, json, progress);
        }
        catch (Exception ex)
        {
            Logger.Error(LogMessage.Format(Unscramble("K\u007F8z^NQK6 ?9~\n\u000F\u0010\u000Fóúêò½ÓÃÛÕ¥çº§¥\u008A\u0084\u0096Øth.e}P^T\u0018K#5 {\r\u001C\u0004\u001B\u0017ëé©º", "\u0015ÄLã`õÎÂ\u0086à\\") + ex));
            // The failure carries one empty message; the exception details go only to the log.
            return ResultFactory<Result<ImportSummary>>.Failure(new[]
            {
                "",
            });
        }
    }

    private Result<ImportSummary> ImportJsonCore(
        IBrainClient client,
        string json,
        Action<string> progress
    )
    {
        // put the json into a temp file, cause this is what the legacy converter uses
        var tempFile = _localFileFactory.GetTempFilePath();
        // Load takes a source path, not text, so the JSON is staged in a file first.
        File.WriteAllText(tempFile, json);

        var brainId = Guid.NewGuid();
        var profileId = Guid.NewGuid();
        // The new-brain flag skips the brain-exists check and links every loaded model under
        // client.Brain.Id. The data and work folders are requested for the freshly generated
        // profile id. No cancellation token is passed.
        var loadResult = Load(
            new LegacyJsonBrainPack(client, true),
                    tempFile,
                    profileId,
                    client.Account.UserId, true,
                    brainId,
                    client.Brain.Id,
                    default,
                    progress
                );

        Result<ImportSummary> result;

        if (loadResult.Succeeded)
        {
            var source = client.CreateImportSource(profileId, brainId);
            // The merge source is built from the same fresh profile and brain ids that Load used,
            // and is merged into the client's current brain.
            result = client.Merge(client.Brain.Id, source, true, false);
        }
        else
        {
            result = ResultFactory<Result<ImportSummary>>.Failure(new[]
            {
                loadResult.Error,
            });
        }

        // Runs whether Load succeeded or not, once the result has been built.
        File.Delete(tempFile);

        return result;
    }

    /// <summary>
    /// Builds each output char by XOR with a value that depends on the key and the position. Only
    /// the first four key characters are read.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        // The seed is the sum of the first four key characters, cast to char. For example, keys
        // summing to 100 give seed 100.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // The % binds before ^, so the mask is (seed + 7i) mod 255. With seed 100, index 0
            // uses 100, index 2 uses 114, and index 40 uses 380 mod 255 = 125.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
