/*
 * Fills a stage from a brain context in one pass. It places the active thought, then reads that
 * thought's links and the thoughts at their far ends through the context's connection. Each linked
 * thought is sorted into the stage's children, parents or jumps. Next it sets the wallpaper from
 * the brain's attachments, then the brain's colours, each falling back to the stage's current
 * value when unset. NeedsAddToStage starts true and turns false only once all of this has
 * finished.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio.Client;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Graphics;
using WelreLio.Graphics.Imaging;

namespace WelreLio.App
{
    /// <summary>
    /// Puts a brain's active thought and its linked thoughts on a stage, with the brain's
    /// wallpaper and colours.
    /// </summary>
    public sealed class ThoughtStageController : IStageController
    {
        private readonly BrainContext context;
        private readonly IBrainDataStore store;
        private readonly IBrainFilePathResolverFactory resolverFactory;

        public Stage Stage { get; }

        public Action NeedsRedraw_Raw { get; set; }

        public bool NeedsAddToStage { get; private set; } = true;

        public ThoughtStageController(Stage stage, BrainContext context, IBrainDataStore store,
            IBrainFilePathResolverFactory resolverFactory)
        {
            Stage = stage;
            this.context = context;
            this.store = store;
            this.resolverFactory = resolverFactory;
        }

        public void AddToStage()
        {
            var conn = context.Connection;
            var thought = context.ActiveThought;
            var brainId = context.Brain.Id;
            Stage.ActiveThought = ToStage(thought);
            var links = store.GetLinks(thought.Id, conn);
            // The far end of each link is whichever side is not the active thought, collected into
            // a set so a thought linked twice is fetched once; the result is keyed by id for the
            // lookups below.
            var others = store.GetThoughts(links.Select(l => l.ThoughtIdA == thought.Id ? l.ThoughtIdB : l.ThoughtIdA).ToHashSet(), false, conn)
                .ToDictionary(t => t.Id);
            foreach (var link in links)
            {
                var isFromActive = link.ThoughtIdA == thought.Id;
                // Skips a link whose far thought did not come back from the store, so no entry is
                // added for it.
                if (!others.TryGetValue(isFromActive ? link.ThoughtIdB : link.ThoughtIdA, out var other))
                    continue;
                // Only the side of the link decides between children and parents, whether the
                // relation is Child or Parent. For example, a link with ThoughtIdA equal to the
                // active thought and relation Parent still lands in Children. Every other relation
                // becomes a jump.
                var isHierarchy = link.Relation == LinkRelation.Child || link.Relation == LinkRelation.Parent;
                (isHierarchy ? (isFromActive ? Stage.Children : Stage.Parents) : Stage.Jumps).Add(ToStage(other));
            }

            // A resolver rooted at this brain's own directory, needed to turn an attachment record
            // into a file path.
            var resolver = resolverFactory.CreateWithBaseDirectory(resolverFactory.ResolveBrainDirectory(new AccessContext(brainId, context.Brain.UserId)));
            // Takes the first attachment named exactly "wallpaper.png"; any other name leaves the
            // wallpaper as the stage already had it.
            var wallpaper = store.GetAllAttachments(brainId, conn).FirstOrDefault(a => a.Name == "wallpaper.png");
            // The wallpaper is set only when the resolved file really exists, so a record whose
            // file is gone leaves the stage unchanged.
            if (wallpaper != null && File.Exists(resolver.ResolveFullAttachmentLocation(wallpaper)))
                Stage.Wallpaper = new ImageKey(resolver.ResolveFullAttachmentLocation(wallpaper));

            // Each colour left unset in the brain's settings is null here, and the ?? below then
            // keeps the stage's existing colour.
            var colors = BrainSettings.Build(store.GetBrainSettings(conn), brainId).Colors;
            Stage.BackgroundCenterColor = colors.PlexBackgroundCenter ?? Stage.BackgroundCenterColor;
            Stage.BackgroundEdgeColor = colors.PlexBackgroundTopBottom ?? Stage.BackgroundEdgeColor;
            Stage.LinkColor = colors.LinkNormal ?? Stage.LinkColor;
            Stage.ThoughtColor = colors.ThoughtBackground ?? Stage.ThoughtColor;
            // Set only after every step above has succeeded; if any of them throws, the flag stays
            // true.
            NeedsAddToStage = false;
        }

        /// <summary>
        /// Copies only the name and the background colour into the stage entry.
        /// </summary>
        private static StageThought ToStage(Thought thought)
        {
            return new StageThought { Name = thought.Name, Color = thought.BackgroundColor };
        }
    }
}
