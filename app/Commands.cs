/*
 * Parses the command line into one of six commands, each working on the data stores of a Services
 * object built on the data folder. Each command prints its results to one writer and returns an
 * exit code: 0 on success, 2 for a misused command line and 1 for other errors. Options are cut
 * out of the argument list by TakeOption before the positional arguments are counted. Thoughts are
 * made active through BrainContext.Open for the local user, and the other connections opened here
 * are closed in finally blocks. Any exception that escapes a command is printed as "Error: " plus
 * its message and gives 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Client;
using WelreLio.Core.Data;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Drawing.Mac;
using WelreLio.Graphics;

namespace WelreLio.App
{
    /// <summary>
    /// The commands of the start. Each prints what it did, or an error, and returns the exit code.
    /// </summary>
    public sealed class Commands
    {
        /// <summary>
        /// Printed with exit code 2 when there is no command, an unknown command, or the wrong
        /// number of arguments for a command.
        /// </summary>
        private const string Usage =
            "usage: welrelio [--data <folder>] <command>\n" +
            "  import                                   list the formats that can be imported\n" +
            "  import <source> [--as <format>] [--into <brainId> <thoughtId>]\n" +
            "  paste <brainId> <thoughtId> <outline.txt>\n" +
            "  brains\n" +
            "  show <brainId> [<thoughtId>]\n" +
            "  search <brainId> <text>\n" +
            "  render <brainId> <out.png> [<thoughtId>]";

        /// <summary>
        /// Fixed width and height handed to the offscreen renderer for each render.
        /// </summary>
        private const int RenderWidth = 1024;
        private const int RenderHeight = 640;

        /// <summary>
        /// Results, the progress of imports and pastes, and error messages all go to this one
        /// writer.
        /// </summary>
        private readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// WELRELIO_DATA wins when it is set; otherwise the folder WelreLio under the user's local
        /// application data folder is used.
        /// </summary>
        public static string DefaultDataDirectory =>
            Environment.GetEnvironmentVariable("WELRELIO_DATA") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WelreLio");

        public int Run(string[] arguments)
        {
            // Copied into a list because TakeOption removes the options it finds from it.
            var args = arguments.ToList();
            try
            {
                // --data is found anywhere in the arguments, before or after the command, and is
                // removed. A missing value throws and ends as "Error: --data needs 1 value(s)."
                // with exit code 1.
                var dataDirectory = TakeOption(args, "--data", 1)?[0] ?? DefaultDataDirectory;
                if (args.Count == 0)
                    return Fail(Usage, 2);
                var services = new Services(dataDirectory);
                // rest holds the command's own arguments, and the counts checked below are counts
                // of these.
                var rest = args.Skip(1).ToList();
                switch (args[0])
                {
                    case "import":
                        return Import(services, rest);
                    case "paste":
                        return rest.Count == 3 ? Paste(services, rest) : Fail(Usage, 2);
                    case "brains":
                        return Brains(services);
                    // show takes a brain id and optionally a thought id; render takes a brain id,
                    // an output path and optionally a thought id.
                    case "show":
                        return rest.Count is 1 or 2 ? Show(services, rest) : Fail(Usage, 2);
                    case "search":
                        return rest.Count == 2 ? Search(services, rest) : Fail(Usage, 2);
                    case "render":
                        return rest.Count is 2 or 3 ? Render(services, rest) : Fail(Usage, 2);
                    default:
                        return Fail(Usage, 2);
                }
            }
            catch (Exception e)
            {
                // Covers exceptions from option parsing, file access and the stores alike; only
                // the message is printed, not the stack trace.
                return Fail("Error: " + e.Message);
            }
        }

        private int Import(Services services, List<string> args)
        {
            var converters = Services.CreateConverters();
            // Both options are removed from args first, so only the source path should be left.
            // --into takes two values, the brain id and then the thought id.
            var displayName = TakeOption(args, "--as", 1)?[0];
            var into = TakeOption(args, "--into", 2);
            // A bare "import" lists each converter with its extensions given a leading dot, so
            // "txt" and ".txt" both print as ".txt".
            if (args.Count == 0 && displayName == null && into == null)
            {
                foreach (var c in converters)
                    output.WriteLine($"{c.DisplayName}: {string.Join(", ", c.FileExtensions.Select(e => "." + e.TrimStart('.')))}");
                return 0;
            }
            // Any leftover argument, such as a repeated option or a second path, makes the count
            // wrong and gives the usage text.
            if (args.Count != 1)
                return Fail(Usage, 2);
            var sourcePath = Path.GetFullPath(args[0]);
            ConverterBase converter;
            if (displayName != null)
            {
                // --as matches a converter's DisplayName ignoring case, and the first match in the
                // converter list wins.
                converter = converters.FirstOrDefault(c => string.Equals(c.DisplayName, displayName, StringComparison.OrdinalIgnoreCase));
                if (converter == null)
                    return Fail($"Error: no format is named \"{displayName}\". \"welrelio import\" lists them.");
            }
            else
            {
                // Without --as the extension chooses the converter: "Notes.OPML" gives "OPML",
                // which matches a converter listing "opml" or ".opml". A folder name with no dot
                // gives an empty extension, which matches only an empty or "." entry.
                var extension = Path.GetExtension(sourcePath).TrimStart('.');
                converter = converters.FirstOrDefault(c => c.FileExtensions.Any(e => string.Equals(e.TrimStart('.'), extension, StringComparison.OrdinalIgnoreCase)));
                if (converter == null)
                    return Fail($"Error: no format takes \"{Path.GetFileName(sourcePath)}\"; name one with --as.");
            }

            // A source folder with no entries is refused before any brain is opened or any job is
            // started.
            if (Directory.Exists(sourcePath) && !Directory.EnumerateFileSystemEntries(sourcePath).Any())
                return Fail($"Error: the folder {sourcePath} is empty.");

            // Both ids stay Guid.Empty when no --into is given, and Convert is then passed false
            // for importing into an existing brain.
            Guid existingBrainId = Guid.Empty, existingThoughtId = Guid.Empty;
            if (into != null)
            {
                if (!TryParseIds(into[0], into[1], out existingBrainId, out existingThoughtId))
                    return Fail("Error: --into takes a brain id and a thought id.");
                // Opening the brain checks that the two ids can be opened together. The context is
                // disposed at once because Convert is given only the ids.
                var opened = OpenBrain(services, existingBrainId, existingThoughtId);
                if (!opened.DidSucceed)
                    return Fail("Error: " + string.Join(" ", opened.Messages));
                opened.Data.Dispose();
            }

            // A fresh job id for each import; the same id later names the merge folder that
            // BrainMerger.Merge reads.
            var jobId = Guid.NewGuid();
            var result = services.ConversionManager.Convert(converter, sourcePath, jobId, Account.LOCAL_USER_ID,
                into != null, existingBrainId, existingThoughtId, null, output.WriteLine);
            if (!result.DidSucceed)
                return Fail(result.Message);

            // Merge runs on the job's folder only after a successful conversion, and its counts
            // are the ones the last line reports.
            var counts = services.BrainMerger.Merge(services.CoreFilePathResolver.GetSyncMergeDir(jobId), result.BrainId,
                Account.LOCAL_USER_ID, result.BrainAccessEntries);
            // Settings are read after the merge, to print the brain's name and home thought.
            var settings = ReadSettings(services, result.BrainId);
            output.WriteLine(result.Message);
            output.WriteLine($"Brain {result.BrainId} \"{settings.BrainName}\", home thought {settings.HomeThoughtId}");
            output.WriteLine($"Added {counts.ThoughtCount} thoughts, {counts.LinkCount} links, {counts.AttachmentCount} attachments.");
            return 0;
        }

        private int Paste(Services services, List<string> args)
        {
            // The ids are checked before the outline file is read. A missing or unreadable file
            // throws, and Run reports it with exit code 1.
            if (!TryParseIds(args[0], args[1], out var brainId, out var thoughtId))
                return Fail("Error: paste takes a brain id and a thought id.");
            var text = File.ReadAllText(args[2]);
            var opened = OpenBrain(services, brainId, thoughtId);
            if (!opened.DidSucceed)
                return Fail("Error: " + string.Join(" ", opened.Messages));
            // The using disposes the context on every path, including the early return when the
            // paste fails.
            using (var context = opened.Data)
            {
                var response = services.ConversionManager.PasteTextOutline(context, text, output.WriteLine);
                if (!response.DidSucceed)
                    return Fail("Error: " + string.Join(" ", response.Messages));
                // Names the context's active thought, the one reached by opening the brain with
                // thoughtId.
                output.WriteLine($"Pasted under \"{context.ActiveThought.Name}\": {response.Data.ThoughtCount} thoughts, " +
                                 $"{response.Data.LinkCount} links, {response.Data.AttachmentCount} attachments.");
            }
            return 0;
        }

        private int Brains(Services services)
        {
            // Only the meta store is read here: each brain's id and name, sorted by name, printed
            // as "id  name". The connection is closed even if listing throws.
            var conn = DataStoreConnections.OpenMeta(services.MetaDataStore);
            try
            {
                foreach (var brain in services.MetaDataStore.GetAll<Brain>(conn).OrderBy(b => b.Name))
                    output.WriteLine($"{brain.Id}  {brain.Name}");
            }
            finally
            {
                conn.Close();
            }
            return 0;
        }

        private int Show(Services services, List<string> args)
        {
            // The optional second argument is the thought; without it OpenThought picks the
            // brain's home thought.
            using (var context = OpenThought(services, args[0], args.Count == 2 ? args[1] : null, "show"))
            {
                // OpenThought has already printed the error, and a using on null disposes nothing.
                if (context == null)
                    return 1;
                var brainId = context.Brain.Id;
                var store = services.BrainDataStore;
                var conn = context.Connection;
                var thought = context.ActiveThought;
                // Colours print as eight hex digits of ARGB, so 0xFF3366CC gives "#ff3366cc". The
                // label and the colours are left out when they are unset.
                output.WriteLine($"{thought.Name}  [{thought.Id}]" + (string.IsNullOrEmpty(thought.Label) ? "" : $"  label: {thought.Label}") +
                                 (thought.ForegroundColor.HasValue ? $"  colour: #{thought.ForegroundColor.Value.Argb:x8}" : "") +
                                 (thought.BackgroundColor.HasValue ? $"  background: #{thought.BackgroundColor.Value.Argb:x8}" : ""));
                // A link's other end is whichever of ThoughtIdA and ThoughtIdB isn't this thought.
                // Those ends are fetched together and kept in a dictionary by id.
                var links = store.GetLinks(thought.Id, conn);
                var others = store.GetThoughts(new HashSet<Guid>(links.Select(l => l.ThoughtIdA == thought.Id ? l.ThoughtIdB : l.ThoughtIdA)), true, conn)
                    .ToDictionary(t => t.Id);
                // Sorted by the Describe text, so children come first, then jumps, then parents.
                foreach (var link in links.OrderBy(l => Describe(l, thought.Id)))
                {
                    var otherId = link.ThoughtIdA == thought.Id ? link.ThoughtIdB : link.ThoughtIdA;
                    // An end that isn't among the fetched thoughts is looked up as a CalendarEvent
                    // and printed as one if found; the end time prints without its date.
                    var calendarEvent = others.ContainsKey(otherId) ? null : store.Get<CalendarEvent>(otherId, conn);
                    if (calendarEvent != null)
                    {
                        output.WriteLine($"  event: {calendarEvent.Summary}, {calendarEvent.StartDateTime:yyyy-MM-dd HH:mm} to " +
                                         $"{calendarEvent.EndDateTime:HH:mm}" + (string.IsNullOrEmpty(calendarEvent.Location) ? "" : $" at {calendarEvent.Location}"));
                        continue;
                    }
                    // When the end is neither a thought nor an event, the name prints as "?" and
                    // the id is still shown.
                    var name = others.TryGetValue(otherId, out var other) ? other.Name : "?";
                    output.WriteLine($"  {Describe(link, thought.Id)}: {name}  [{otherId}]" + (string.IsNullOrEmpty(link.Name) ? "" : $"  \"{link.Name}\""));
                }
                // Attachment paths resolve against this brain's own directory for the local user.
                var resolver = services.BrainFilePathResolverFactory.CreateWithBaseDirectory(
                    services.BrainFilePathResolverFactory.ResolveBrainDirectory(new AccessContext(brainId, Account.LOCAL_USER_ID)));
                foreach (var attachment in store.GetAllAttachments(thought.Id, conn))
                {
                    // A note prints the whole text of its file, or "(file missing)"; other
                    // attachments print their type, name and location.
                    if (attachment.Type == AttachmentType.Note)
                    {
                        var notePath = resolver.ResolveFullAttachmentLocation(attachment);
                        output.WriteLine("  note: " + (File.Exists(notePath) ? File.ReadAllText(notePath) : "(file missing)"));
                    }
                    else
                    {
                        output.WriteLine($"  attachment ({attachment.Type}): {attachment.Name}  {attachment.Location}");
                    }
                }
            }
            return 0;
        }

        private int Search(Services services, List<string> args)
        {
            if (!Guid.TryParse(args[0], out var brainId))
                return Fail("Error: search takes a brain id.");
            // The brain's existence is checked in the meta store first, so an unknown id gives a
            // message before any brain connection is opened.
            if (!BrainExists(services, brainId))
                return Fail($"Error: there is no brain {brainId}.");
            var store = services.BrainDataStore;
            var conn = DataStoreConnections.OpenBrain(store, new AccessContext(brainId, Account.LOCAL_USER_ID));
            try
            {
                var ids = new HashSet<Guid>();
                // Each term taken from the text adds the source ids of its tokens. The union lists
                // a thought once even when several terms match it, and a match on any one term is
                // enough.
                foreach (var term in SearchTokenHelper.GetTerms(new[] { args[1] }))
                    ids.UnionWith(store.GetSearchTokens(term, 0, 1000, conn).Select(t => t.SourceId));
                var found = store.GetThoughts(ids, false, conn);
                foreach (var thought in found.OrderBy(t => t.Name))
                    output.WriteLine($"{thought.Id}  {thought.Name}");
                // Finding nothing still returns 0.
                if (found.Count == 0)
                    output.WriteLine("Nothing found.");
            }
            finally
            {
                conn.Close();
            }
            return 0;
        }

        private int Render(Services services, List<string> args)
        {
            // Here the thought id is the third argument, after the output path.
            using (var context = OpenThought(services, args[0], args.Count == 3 ? args[2] : null, "render"))
            {
                if (context == null)
                    return 1;
                // Called before the Mac graphics manager and its stage are made.
                MacOffscreenStageRenderer.InitializeNSApplication();
                IGraphicsManager graphicsManager = new MacGraphicsManager();
                // The controller ties the new stage to the opened context and to the brain's store
                // and file paths, and the renderer draws through it.
                var controller = new ThoughtStageController(graphicsManager.CreateStage(), context,
                    services.BrainDataStore, services.BrainFilePathResolverFactory);
                var renderer = new MacOffscreenStageRendererFactory().Create(controller, RenderWidth, RenderHeight);
                // File.Create replaces an existing file, and the stream is closed once the PNG is
                // written.
                using (var file = File.Create(args[1]))
                    renderer.RenderToStream(file);
                output.WriteLine($"Rendered \"{context.ActiveThought.Name}\" to {args[1]}");
            }
            return 0;
        }

        /// <summary>
        /// Child and Parent relations are handled alike, with the thought at ThoughtIdA taken as
        /// the parent. For a link with A = X and B = Y, showing X lists Y as "child" and showing Y
        /// lists X as "parent". Every other relation is a jump.
        /// </summary>
        private static string Describe(Link link, Guid thoughtId)
        {
            if (link.Relation == LinkRelation.Child || link.Relation == LinkRelation.Parent)
                return link.ThoughtIdA == thoughtId ? "child" : "parent";
            return "jump";
        }

        /// <summary>
        /// Opens a brain with a thought active: the one named, else the brain's home thought.
        /// Prints the error and gives null when either id is bad or unknown.
        /// </summary>
        private BrainContext OpenThought(Services services, string brainText, string thoughtText, string command)
        {
            // Stays Guid.Empty when no thought text is given.
            var thoughtId = Guid.Empty;
            if (!Guid.TryParse(brainText, out var brainId) || (thoughtText != null && !Guid.TryParse(thoughtText, out thoughtId)))
            {
                // The exit code from Fail is dropped here; callers return 1 when they get null.
                Fail($"Error: {command} takes a brain id and may take a thought id.");
                return null;
            }
            // Without a thought id the brain's home thought is used. For a brain the meta store
            // doesn't list, ReadSettings gives null, so the id stays empty and is passed on as it
            // is.
            if (thoughtId == Guid.Empty)
                thoughtId = ReadSettings(services, brainId)?.HomeThoughtId ?? Guid.Empty;
            var opened = OpenBrain(services, brainId, thoughtId);
            if (!opened.DidSucceed)
            {
                Fail("Error: " + string.Join(" ", opened.Messages));
                return null;
            }
            return opened.Data;
        }

        /// <summary>
        /// Every brain opened here is for the local user, with the stores and merger taken from
        /// services.
        /// </summary>
        private static WelreLio.Core.Response.GenericResponse<BrainContext> OpenBrain(Services services, Guid brainId, Guid thoughtId)
        {
            return BrainContext.Open(services.MetaDataStore, services.BrainDataStore, services.CoreFilePathResolver,
                services.BrainMerger, brainId, Account.LOCAL_USER_ID, thoughtId);
        }

        private static bool BrainExists(Services services, Guid brainId)
        {
            // Opens and closes its own meta connection on each call.
            var conn = DataStoreConnections.OpenMeta(services.MetaDataStore);
            try
            {
                return services.MetaDataStore.BrainExists(brainId, conn);
            }
            finally
            {
                conn.Close();
            }
        }

        private static BrainSettings ReadSettings(Services services, Guid brainId)
        {
            // Gives null for a brain the meta store doesn't list, so no brain connection is opened
            // for it.
            if (!BrainExists(services, brainId))
                return null;
            var conn = DataStoreConnections.OpenBrain(services.BrainDataStore, new AccessContext(brainId, Account.LOCAL_USER_ID));
            try
            {
                return BrainSettings.Build(services.BrainDataStore.GetBrainSettings(conn), brainId);
            }
            finally
            {
                conn.Close();
            }
        }

        private static bool TryParseIds(string brain, string thought, out Guid brainId, out Guid thoughtId)
        {
            // Assigned first because && skips the second parse when the brain id fails, and an out
            // parameter must be set on every path.
            thoughtId = Guid.Empty;
            return Guid.TryParse(brain, out brainId) && Guid.TryParse(thought, out thoughtId);
        }

        /// <summary>
        /// Removes an option and its values from the arguments; null when it is not there.
        /// </summary>
        private static string[] TakeOption(List<string> args, string name, int valueCount)
        {
            // Only the first occurrence is taken. For example, ["a.opml", "--as", "OPML"] with one
            // value returns ["OPML"] and leaves ["a.opml"].
            var index = args.IndexOf(name);
            if (index < 0)
                return null;
            // The last value would sit at index + valueCount, which must exist. Too few values
            // throw, and Run reports the exception.
            if (index + valueCount >= args.Count)
                throw new ArgumentException($"{name} needs {valueCount} value(s).");
            var values = args.GetRange(index + 1, valueCount).ToArray();
            args.RemoveRange(index, valueCount + 1);
            return values;
        }

        /// <summary>
        /// Errors are written to the same writer as results. The default exit code 1 marks a
        /// failure, and callers pass 2 for usage.
        /// </summary>
        private int Fail(string message, int exitCode = 1)
        {
            output.WriteLine(message);
            return exitCode;
        }
    }
}
