/*
 * Imports a WelreLio 19 brain package into the local brain folders and database, and can also turn
 * raw package text into a rendered canvas. Convert opens the source through the given importer and
 * picks the brain id: either the caller's override id or the source's own id after a duplicate
 * check against the database. It then reads the package through a BrainPackageDataProvider and
 * either links its data under a caller-given data id or builds export tasks. Any import errors are
 * written to a report file. Finally it puts the brain descriptor, data request, settings and style
 * files into the target folder. ConvertPackage writes the package text to a temp file, runs
 * Convert in override mode and renders a canvas from the result, while Decode turns the class's
 * stored strings back into text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using WelreLio.Core.DataExchange;
using WelreLio.Core.Localization;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Canvas;
using WelreLio.Core.Operations;
using WelreLio.Core.Storage;
using WelreLio.Diagnostics.Logging;
using WelreLio.Sys;
using WelreLio.Sys.Entities;
#nullable enable
namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Converts a WelreLio 19 "BrainPackage" to a WelreLio 19 "BrainRaw" using the local db provider.
    /// </summary>
    public sealed class WelreLioPackageToWelreLio19RawConverter
    {
        /// <summary>
        /// Shared by every method of the class; its name comes from Decode when the type is first
        /// used.
        /// </summary>
        static readonly ILogger Log = LogManager.GetLogger(Decode("lW#\u000F&:\u000B\u0007^4\u0011÷é½ÞÀÜÎóÅ§£³·\u0087\u0082À¶\u0093j}wkTB\\F\u0012\0%?.:\u0014\u001E\u001D\u0014ìÄñùÿÂÉÁ", "ôbþáØà\u00AD\u009FïP\u0085¦\u0013"));
        readonly BrainFilePathResolver _brainFilePathResolver;
            readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
            readonly BrainDatabase _brainDatabase;
        /// <summary>
        /// Initializes a new instance of the <see cref="WelreLioPackageToWelreLio19RawConverter"/> class.
        /// </summary>
        /// <param name="brainFilePathResolver">Brain file path resolver.</param>
        /// <param name="brainFilePathResolverFactory">Brain file path resolver factory.</param>
        /// <param name="brainDatabase">Brain database.</param>
        public WelreLioPackageToWelreLio19RawConverter(BrainFilePathResolver brainFilePathResolver, IBrainFilePathResolverFactory brainFilePathResolverFactory, BrainDatabase brainDatabase)
        {
            _brainFilePathResolver = brainFilePathResolver;
            _brainFilePathResolverFactory = brainFilePathResolverFactory;
            _brainDatabase = brainDatabase;
        }
        /// <summary>
        /// Converts the specified WelreLio 19 brain for use with the API.
        /// </summary>
        /// <param name="importer">Brain package importer.</param>
        /// <param name="sourceBrainDbPath">Path to source brain database.</param>
        /// <param name="targetBrainId">Target id of welrelio.</param>
        /// <param name="sourceId">Source id welrelio originates from.</param>
        /// <param name="overrideTargetBrainId">Whether an existing brain should be overriden.</param>
        /// <param name="overrideBrainId">Id of welrelio used when overriding.</param>
        /// <param name="targetDataId">data id for new data row of target brain.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="progress">Progress callback.</param>
        public WelreLioPackageToWelreLio19RawConverterResult Convert(BrainPackageImporter importer, string sourceBrainDbPath, Guid targetBrainId, Guid sourceId, bool overrideTargetBrainId, Guid overrideBrainId, Guid targetDataId, CancellationToken? cancellationToken, Action<string> progress)
        {
            Log.Info(LogMessage.Format(Decode("$\u0001\u001B\næøâñðÈ\u008DÇÏ£»¤¾°\u0082ÂÓ®{yu->", "") + importer.GetType().Name + Decode("ÆÏ¦\u009Cqd):z", "") + sourceBrainDbPath + Decode("ö\u009C", "")));

            // Both the brain folder and the media folder come from targetBrainId, so files that
            // the importer puts in the media folder can be copied into the brain folder later in
            // this method.
            string targetBrainFilePath = _brainFilePathResolver.GetBrainFilePath(targetBrainId);
            // CreateDirectory does nothing if the folder already exists, so running again for the
            // same target id does not fail here.
            Directory.CreateDirectory(targetBrainFilePath);
            progress(Translator.Translate(Decode("\u008F\u00A0¤´\u0090\u009DÞ¥\u009Bgi}uEmQC_", ""), 0, false));

            string sourceBrainMediaFilesPath = _brainFilePathResolver.GetBrainMediaFilesPath(targetBrainId);
            Directory.CreateDirectory(sourceBrainMediaFilesPath);

            // The importer gets the media folder as the place for extracted files; the settings,
            // style and brain files copied at the end of this method are looked for there.
            BrainImportContext sourceBrainProvider = importer.Open(
                sourceBrainDbPath,
                sourceBrainMediaFilesPath,
                sourceId
                );

            // An invalid source stops the run here, leaving the two folders created above in
            // place.
            if (!sourceBrainProvider.IsValid)
            {
                return WelreLioPackageToWelreLio19RawConverterResult.Failure(sourceBrainProvider.ErrorMessage);
            }

            Guid sourceBrainId;
            // In override mode the caller's id is used as is and no duplicate check is done, so an
            // existing brain can be written into.
            if (overrideTargetBrainId)
            {
                sourceBrainId = overrideBrainId;
            }
            else
            {
                // Ensure welrelio doesn't already exist:
                if ((from x in _brainDatabase.Brains
                     where x.BrainId == sourceBrainProvider.BrainId &&
                     x.SourceId == sourceId
                     select x)
                    .SingleOrDefault()
                    != null)
                {
                    return WelreLioPackageToWelreLio19RawConverterResult.Failure(Translator.Translate(importer.BrainAlreadyExistsMessage, 0, false));
                }

                sourceBrainId = sourceBrainProvider.BrainId;
            }

            // Every path that leaves the using block without assigning this returns first, so the
            // dereference at the final Success call only ever sees a package returned by
            // ReadPackage.
            BrainPackage package = null!;
            string message = "";

            using (BrainPackageDataProvider packageWelreLioProvider = new BrainPackageDataProvider(sourceBrainDbPath, sourceBrainId, targetBrainFilePath, _brainFilePathResolverFactory, sourceBrainMediaFilesPath, progress))
            {
                IReadOnlyCollection<Guid> mediaDataIdSubset;
                // Read errors are logged in full but reported to the caller only as a translated
                // generic message.
                try
                {
                    package = importer.ReadPackage(packageWelreLioProvider);
                }
                catch (Exception ex)
                {
                    Log.Error(LogMessage.Format(ex.ToString()));
                    return WelreLioPackageToWelreLio19RawConverterResult.Failure(Translator.Translate(Decode("\u0085µ¼º®Í\u00AD\u0094\u0096eugvYQX^J{#952\u000E\u001A<\u0018\u0019âé÷", "íäF§÷Ê-"), 0, false));
                }
                // The null-conditional check treats a null package the same as one whose IsValid
                // is false.
                if (package?.IsValid != true)
                {
                    return WelreLioPackageToWelreLio19RawConverterResult.Failure(Translator.Translate(Decode("7\u000Bòèü»ÛÆÄÔÊÖ¥\u0088¦©\u008D\u009B´\u0092\u008AgdxhnFWP[!", "¶-ÅÈ½òù¬¤\u008E\u00809\u0001y"), 0, false));
                }

                // Read only after ReadPackage succeeds, since the provider gathers media ids while
                // the package is read.
                mediaDataIdSubset = packageWelreLioProvider.GetMediaDataIds();
                // Override mode hangs the imported content under targetDataId: the root alone if
                // there is one, otherwise each media item. If there is no root and no media,
                // nothing is linked.
                if (overrideTargetBrainId)
                {
                    if (package.RootDataId != Guid.Empty)
                    {
                        packageWelreLioProvider.LinkData(targetDataId, package.RootDataId, LinkRelation.Child, LinkDirection.Outgoing);
                    }
                    else
                    {
                        foreach (Guid dataId in mediaDataIdSubset)
                        {
                            packageWelreLioProvider.LinkData(targetDataId, dataId, LinkRelation.Child, LinkDirection.Outgoing);
                        }
                    }
                }
                else if (!(importer is RemoteBrainImporter)
                      && !(importer is RemoteBrainPackageImporter))
                {
                    ExportDataTask newDataTask;

                    // Add a root Export Data Task with adjusted/linked data IDs
                    newDataTask = new ExportDataTask
                    {
                        UserId = sourceBrainProvider.UserId,
                        CreatedAt = DateTime.UtcNow
                    };

                    // The export task's DataId is chosen in order: the package root, then the only
                    // media item, then a new grouping DataTask. For example, no root and three
                    // media ids gives a new DataTask with three outgoing child links.
                    if (package.RootDataId != Guid.Empty)
                    {
                        newDataTask.DataId = package.RootDataId;
                    }
                    else if (mediaDataIdSubset.Count == 1)
                    {
                        newDataTask.DataId = mediaDataIdSubset.Single();
                    }
                    else
                    {
                        DataTask dataTask = importer.CreateDataTask(
                            sourceBrainProvider.UserId,
                            sourceBrainId
                            );
                        // The DataTask is added to the provider before its Id is used, so the
                        // links below point at a stored entity.
                        packageWelreLioProvider.Add<DataTask>(dataTask);

                        newDataTask.DataId = ((Entity)dataTask).Id;

                        foreach (Guid dataId in mediaDataIdSubset)
                        {
                            packageWelreLioProvider.LinkData(newDataTask.DataId, dataId, LinkRelation.Child, LinkDirection.Outgoing);
                        }
                    }

                    List<ChildExportTask> childExportTasks = new List<ChildExportTask>();
                    // Child tasks are built from newDataTask after its DataId is set and collected
                    // into the list, then each one is added to the provider.
                    ExportDataTask.CreateChildTasks(childExportTasks, newDataTask, sourceBrainId);

                    foreach (var childExportTask in childExportTasks)
                    {
                        packageWelreLioProvider.Add<ChildExportTask>(childExportTask);
                    }
                }

                // This message goes back to the caller as the success message, extended below when
                // import errors exist.
                message = Translator.Translate(Decode("øÕÏ©¿\u00A0õ¡\u0086\u009E\u0081\u009Bt~}tLj_ZN))'?", ""), 0, false);

                // if we have errors, then create a file and write to it
                if (packageWelreLioProvider.ImportErrors.Count() > 0)
                {
                    // The report goes in the user's Documents folder, with a timestamp in the file
                    // name so runs at different times get different files.
                    var fullPath = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                        Decode("ÞËÅÄÜ²´§º²°\u0081\u0098\u0088pbjSsONTJL", "") +
                        DateTime.Now.ToString(Decode("\u000C\u0017,E\u000B\u0012PýòÍñÈ\u008AÃØ\u0091°¹", "hm\u001F^²²\u009AÇ¼@0")) +
                        Decode("", "Wú\u0091yÚPÀÔÇ\u00ADëo"));

                    // StreamWriter with a path creates the file or overwrites an existing one.
                    using (var file = new StreamWriter(fullPath))
                    {
                        file.WriteLine(Decode("", ""));
                        // Each error becomes a record of its two text parts and its Guid, and a
                        // blank line separates records.
                        foreach (Tuple<string, string, Guid> err in packageWelreLioProvider.ImportErrors)
                        {
                            file.WriteLine(Decode("î¤¸»àÁ", "(üÈÐx\u0013Ðº\u0014¿è\tI") + err.Item1);
                            file.WriteLine(Decode("", "") + err.Item2);
                            file.WriteLine(Decode("Toa`{K^\u001EtV(&n{", "Ýþë7ë%i ¶") + string.Format("{0}", err.Item3));
                            file.WriteLine("");
                        }
                    }

                    // The translated note is filled with the error count and the report path, so
                    // the caller can find the file.
                    message += Decode("·Î", "\u0012_\u001F-") +
                        Translator.Translate(Decode("", ""), new[] { packageWelreLioProvider.ImportErrors.Count().ToString(), fullPath });
                }
            }

            // A brain file that the importer put in the media folder is used as is; otherwise a
            // descriptor holding only the brain id is written.
            string packageTargetFilePath = Path.Combine(sourceBrainMediaFilesPath, BrainFileNames.BrainFileName);

            if (File.Exists(packageTargetFilePath))
            {
                // File.Copy without the overwrite flag throws IOException if the target brain file
                // already exists.
                File.Copy(
                    packageTargetFilePath,
                    Path.Combine(targetBrainFilePath, BrainFileNames.BrainFileName));
            }
            else
            {
                RecordFile.Write(
                    new[]
                    {
                        new BrainDescriptor
                        {
                            BrainId = sourceBrainId
                        }
                    }, Path.Combine(targetBrainFilePath, BrainFileNames.BrainFileName)
                    );
            }

            // A new data request with a fresh id and the current UTC time is written only when the
            // file yields no requests, so existing requests are kept.
            if (RecordFile.Read<DataRequest>(Path.Combine(targetBrainFilePath, BrainFileNames.DataRequestsFileName)).Count() == 0)
            {
                RecordFile.Write(new[]
                {
                    DataRequest.Create(Guid.NewGuid(), sourceBrainId, DateTime.UtcNow)
                }, Path.Combine(targetBrainFilePath, BrainFileNames.DataRequestsFileName));
            }

            // Settings and style files are optional: each is copied only if the importer produced
            // it, and like the copy above it throws if the target already exists.
            if (File.Exists(Path.Combine(sourceBrainMediaFilesPath, PackageFileNames.SettingsFileName)))
            {
                File.Copy(Path.Combine(sourceBrainMediaFilesPath, PackageFileNames.SettingsFileName),
                          Path.Combine(targetBrainFilePath, PackageFileNames.SettingsFileName));
            }

            if (File.Exists(Path.Combine(sourceBrainMediaFilesPath, PackageFileNames.StyleFileName)))
            {
                File.Copy(Path.Combine(sourceBrainMediaFilesPath, PackageFileNames.StyleFileName),
                          Path.Combine(targetBrainFilePath, PackageFileNames.StyleFileName));
            }

            List<ExportTask> exportTasks;
            // In override mode the source's export tasks are not handed back and the caller gets
            // an empty list.
            if (overrideTargetBrainId)
            {
                exportTasks = new List<ExportTask>();
            }
            else
            {
                exportTasks = sourceBrainProvider.ExportTasks;
            }

            Log.Debug(LogMessage.Format(Decode("^KED\\24':2C\u001D\u0010\u000B_àäúòÑÁÕÓ\u009E¶¹°¹\u0084\u009B\u009C\u0090\u0088i`j;", "Ò6\"ñ¾\u001F¯¤Ø")));
            // Success stores message in ErrorMessage, so on success that property holds the status
            // text and any error-report note.
            return WelreLioPackageToWelreLio19RawConverterResult.Success(message, sourceBrainId, package.DataRequestId, exportTasks);
        }
        /// <summary>
        /// Converts the specified WelreLio 19 brain package and renders its canvas.
        /// </summary>
        /// <param name="client">WelreLio client.</param>
        /// <param name="packageContent">Content of welrelio package.</param>
        /// <param name="progress">Progress callback.</param>
        public IOperationResult<CanvasResult> ConvertPackage(BrainClient client, string packageContent, Action<string> progress)
        {
            // Any exception from the conversion or rendering is logged and turned into a failed
            // result with one empty message, so callers never see it thrown.
            try
            {
                return ConvertPackageCore(client, packageContent, progress);
            }
            catch (Exception ex)
            {
                Log.Error(LogMessage.Format(Decode("ñÙ\u009E\u00A0´°¿\u0091\u009C\u0086\u0099\u0093%cpyTZ]SYd<:0\u000C\u0002N\u0001\u000Eúãÿÿ¿ÒÂ\u0094Ë£º¤²þ\u0091\u0089\u008B\u008E\"fecrLBV\0a", "«?¦\u001F¨¥dÜy\u008D") + ex.ToString()));
                return OperationResults<IOperationResult<CanvasResult>>.Failed(new string[] { "" });
            }
        }

        IOperationResult<CanvasResult> ConvertPackageCore(BrainClient client, string packageContent, Action<string> progress)
        {
            // The package text is written to a temp file because Convert takes a file path, which
            // it passes to the importer and the data provider.
            string brainPackageZipPath = _brainFilePathResolver.GetTempFilePath();

            File.WriteAllText(brainPackageZipPath, packageContent);

            // Fresh ids for each call: the media id names the target folders and the data id
            // becomes the brain id of the imported content.
            Guid canvas1DataId = Guid.NewGuid();
            Guid canvas1MediaId = Guid.NewGuid();

            // Runs in override mode: sourceBrainId becomes canvas1DataId, the duplicate check is
            // skipped, and the package content is linked under the current brain's id.
            WelreLioPackageToWelreLio19RawConverterResult canvas1 = Convert(
                new ClientBrainPackageImporter(client),
                brainPackageZipPath,
                canvas1MediaId,
                client.Session.SourceId,
                true,
                canvas1DataId,
                ((Entity)client.CurrentBrain).Id,
                null,
                progress
                );

            IOperationResult<CanvasResult> canvasResultTask;
            if (canvas1.Succeeded)
            {
                // The canvas is built from the same two ids passed to Convert, which tie it to the
                // folders and brain id that were just written.
                CanvasParameters parameters = client.CreateCanvasParameters(canvas1MediaId, canvas1DataId);

                canvasResultTask = client.RenderCanvas(
                    ((Entity)client.CurrentBrain).Id,
                    parameters,
                    true,
                    false
                    );
            }
            else
            {
                canvasResultTask = OperationResults<IOperationResult<CanvasResult>>.Failed(new string[] { canvas1.ErrorMessage });
            }

            // Runs after both outcomes, once rendering or the failure result is ready, so the temp
            // file does not outlive this call when nothing throws.
            File.Delete(brainPackageZipPath);

            return canvasResultTask;
        }

        /// <summary>
        /// Sums the first four characters of key into one 16-bit mask base, so key must have at
        /// least four characters. Each character at index i is then XORed with (base + 7i) mod 255,
        /// because % binds tighter than ^. For example, a base of 10 gives masks 10, 17 and 24 at
        /// indexes 0, 1 and 2. Masks stay between 0 and 254, and the output has the same length as
        /// value.
        /// </summary>
        static string Decode(string value, string key)
        {
            char hk = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] name = value.ToCharArray();
            for (int i = 0; i < name.Length; i++)
            {
                name[i] = (char)(name[i] ^ (hk + i * 7) % 255);
            }
            return new string(name);
        }
    }
}
