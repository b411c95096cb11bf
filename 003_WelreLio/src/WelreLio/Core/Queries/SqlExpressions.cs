/*
 * SqlExpressions builds the filter lambdas that the store gives the SQLite mapper for thoughts,
 * links, attachments and calendar events, and each public filter is limited to one brain. Enum
 * arguments become int locals first, so the expressions compare the stored Int columns and not the
 * ignored enum properties. Where an argument decides the condition, the method returns one of
 * several lambdas. Forgotten and And build the thought date filters by merging two lambdas over
 * one parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using WelreLio.Core.Model;

namespace WelreLio.Core.Queries
{
    /// <summary>
    /// The conditions of the store's queries, in the forms that the SQLite mapper turns into SQL:
    /// where a condition depends on an argument, the branch is taken here, not in the query.
    /// </summary>
    public static class SqlExpressions
    {
        public static Expression<Func<T, bool>> GetEntitiesForSync<T>(EntityQuery query) where T : SyncEntityBase
        {
            // With no ModifiedAfter the whole brain is taken. BrainId goes into a local so the
            // lambda captures a Guid and not the query object.
            if (query.ModifiedAfter == null)
            {
                var brainId = query.BrainId;
                return e => e.BrainId == brainId;
            }
            return GetEntitiesModifiedOrSyncUpdatedAfterDateTime<T>(query.BrainId, query.ModifiedAfter.Value);
        }

        public static Expression<Func<T, bool>> GetEntitiesModifiedOrSyncUpdatedAfterDateTime<T>(Guid brainId,
            DateTime dateTime) where T : SyncEntityBase
        {
            // Either time after the bound selects the entity, and both tests are strict, so a
            // change made exactly at dateTime is left out. A null SyncUpdateDateTime never
            // matches, so only ModificationDateTime counts for it.
            return e => e.BrainId == brainId && (e.ModificationDateTime > dateTime || e.SyncUpdateDateTime > dateTime);
        }

        public static Expression<Func<T, bool>> GetEntitiesModifiedSinceSyncStart<T>(EntityQuery query) where T : SyncEntityBase
        {
            var brainId = query.BrainId;
            var start = query.SyncStartDateTime;
            // This test is inclusive and checks ModificationDateTime only, so an entity changed at
            // the very moment the sync started is taken.
            return e => e.BrainId == brainId && e.ModificationDateTime >= start;
        }

        public static Expression<Func<Link, bool>> GetLinks(Guid brainId, Guid thoughtId)
        {
            // A link matches at either end, so a link from a thought to itself still matches as
            // one row.
            return l => l.BrainId == brainId && (l.ThoughtIdA == thoughtId || l.ThoughtIdB == thoughtId);
        }

        public static Expression<Func<Link, bool>> GetLinksByParentsAndDirection(Guid brainId, HashSet<Guid> parents,
            LinkRelation direction)
        {
            var relation = (int)direction;
            // Only the A end is checked against parents, with the relation compared as its stored
            // integer.
            return l => l.BrainId == brainId && l.RelationInt == relation && parents.Contains(l.ThoughtIdA);
        }

        public static Expression<Func<Link, bool>> GetLinksByRelation(Guid brainId, LinkRelation relation)
        {
            var relationInt = (int)relation;
            return l => l.BrainId == brainId && l.RelationInt == relationInt;
        }

        public static Expression<Func<Link, bool>> GetLinksByMeaning(Guid brainId, HashSet<LinkMeaning> meanings)
        {
            // The meanings become a list of ints so Contains compares against MeaningInt. An empty
            // set matches no link.
            var meaningInts = meanings.Select(m => (int)m).ToList();
            return l => l.BrainId == brainId && meaningInts.Contains(l.MeaningInt);
        }

        /// <summary>
        /// Every attachment of an entity, its note and icon among them.
        /// </summary>
        public static Expression<Func<Attachment, bool>> GetAllAttachments(Guid brainId, Guid sourceId)
        {
            return a => a.BrainId == brainId && a.SourceId == sourceId;
        }

        /// <summary>
        /// The attachments of an entity that are shown as such: not its note nor its icon.
        /// </summary>
        public static Expression<Func<Attachment, bool>> GetAttachments(Guid brainId, Guid sourceId)
        {
            var note = (int)AttachmentType.Note;
            var icon = (int)AttachmentType.Icon;
            // Note and icon rows are left out by type, and so is any row flagged IsIcon, whatever
            // its type.
            return a => a.BrainId == brainId && a.SourceId == sourceId && a.TypeInt != note && a.TypeInt != icon && !a.IsIcon;
        }

        public static Expression<Func<Attachment, bool>> GetAttachments(Guid brainId, Guid sourceId, string name)
        {
            return a => a.BrainId == brainId && a.SourceId == sourceId && a.Name == name;
        }

        public static Expression<Func<Attachment, bool>> GetAttachments(Guid brainId, AttachmentType type, string location)
        {
            var typeInt = (int)type;
            // This filter is not limited to one entity: every attachment of the brain with that
            // type and location matches.
            return a => a.BrainId == brainId && a.TypeInt == typeInt && a.Location == location;
        }

        public static Expression<Func<Thought, bool>> GetThoughts(Guid brainId, HashSet<Guid> thoughtIds, bool includeForgotten)
        {
            // The forgotten choice is made here, so the query itself holds no test on
            // includeForgotten.
            if (includeForgotten)
                return t => t.BrainId == brainId && thoughtIds.Contains(t.Id);
            return t => t.BrainId == brainId && thoughtIds.Contains(t.Id) && t.ForgottenDateTime == null;
        }

        public static Expression<Func<Thought, bool>> GetThoughtsExclude(Guid brainId, HashSet<Guid> excludeThoughtIds)
        {
            // An empty exclude set returns every thought of the brain, forgotten ones included.
            return t => t.BrainId == brainId && !excludeThoughtIds.Contains(t.Id);
        }

        public static Expression<Func<Thought, bool>> GetUntypedThoughts(Guid brainId)
        {
            var normal = (int)ThoughtKind.Normal;
            // Untyped means a Normal kind with no TypeId. Thoughts of other kinds never match,
            // even without a type.
            return t => t.BrainId == brainId && t.KindInt == normal && t.TypeId == null;
        }

        public static Expression<Func<Thought, bool>> GetThoughtsByModification(Guid brainId, DateTime start, DateTime end,
            bool includeNotForgotten, bool includeForgotten)
        {
            var inRange = Forgotten(brainId, includeNotForgotten, includeForgotten);
            // The forgotten filter comes first and the date range is joined to it. Both bounds are
            // inclusive, so a thought modified exactly at end is taken.
            return And(inRange, t => t.ModificationDateTime >= start && t.ModificationDateTime <= end);
        }

        public static Expression<Func<Thought, bool>> GetThoughtsByCreation(Guid brainId, DateTime start, DateTime end,
            bool includeNotForgotten, bool includeForgotten)
        {
            var inRange = Forgotten(brainId, includeNotForgotten, includeForgotten);
            return And(inRange, t => t.CreationDateTime >= start && t.CreationDateTime <= end);
        }

        public static Expression<Func<Thought, bool>> GetForgottenThoughts(Guid brainId)
        {
            return t => t.BrainId == brainId && t.ForgottenDateTime != null;
        }

        public static Expression<Func<Thought, bool>> GetTypes(Guid brainId)
        {
            var type = (int)ThoughtKind.Type;
            // Type shares value 1 with AbstractIdea, so either name selects the same rows.
            return t => t.BrainId == brainId && t.KindInt == type;
        }

        public static Expression<Func<Thought, bool>> GetTags(Guid brainId)
        {
            var tag = (int)ThoughtKind.Tag;
            // Tag and SearchNormal are both 3, so this also returns what Brain 8 calls
            // search-normal thoughts.
            return t => t.BrainId == brainId && t.KindInt == tag;
        }

        public static Expression<Func<CalendarEvent, bool>> GetCalendarEventsByExternalId(Guid brainId,
            IEnumerable<string> externalIds)
        {
            // The ids are copied into a list once, so a lazy sequence is enumerated here and not
            // when the query runs.
            var ids = externalIds.ToList();
            return e => e.BrainId == brainId && ids.Contains(e.ExternalId);
        }

        public static Expression<Func<CalendarEvent, bool>> GetCalendarEventsInRange(Guid brainId, DateTime start, DateTime end)
        {
            // This is an overlap test. An event from 9:00 to 10:00 falls in a range from 9:30 to
            // 12:00, since it starts before the end and ends after the start. Events that only
            // touch a bound count too.
            return e => e.BrainId == brainId && e.StartDateTime <= end && e.EndDateTime >= start;
        }

        /// <summary>
        /// The events of an entity; with onlyOriginal, not the changed occurrences of recurring ones.
        /// </summary>
        public static Expression<Func<CalendarEvent, bool>> GetCalendarEventsFor(Guid brainId, Guid sourceId, bool onlyOriginal)
        {
            // SourceId is nullable, so the id is widened to Guid? first and both sides of the
            // comparison have one type.
            Guid? source = sourceId;
            if (onlyOriginal)
                return e => e.BrainId == brainId && e.SourceId == source && e.OriginalEventId == null;
            return e => e.BrainId == brainId && e.SourceId == source;
        }

        /// <summary>
        /// The events of the given entities that have not ended, or that recur.
        /// </summary>
        public static Expression<Func<CalendarEvent, bool>> GetActiveCalendarEvents(Guid brainId, HashSet<Guid> entityIds)
        {
            var ids = entityIds.Select(i => (Guid?)i).ToList();
            var now = DateTime.UtcNow;
            // The ids become Guid? to match SourceId. The current time is read once, when the
            // filter is built, so a filter run later uses that earlier time. Any event with
            // recurrence data is taken whatever its end.
            return e => e.BrainId == brainId && ids.Contains(e.SourceId) && (e.EndDateTime >= now || e.RecurrenceData != null);
        }

        public static Expression<Func<CalendarEvent, bool>> GetRecurringCalendarEvents(Guid brainId)
        {
            // An event counts as recurring whenever RecurrenceData is not null.
            return e => e.BrainId == brainId && e.RecurrenceData != null;
        }

        public static Expression<Func<CalendarEvent, bool>> GetRecurringInstancesForCalendarEvent(Guid brainId, Guid eventId)
        {
            Guid? original = eventId;
            // Returns the changed occurrences stored for one recurring event.
            return e => e.BrainId == brainId && e.OriginalEventId == original;
        }

        private static Expression<Func<Thought, bool>> Forgotten(Guid brainId, bool includeNotForgotten, bool includeForgotten)
        {
            // Both flags true takes every thought of the brain. includeForgotten alone takes only
            // forgotten ones. Any other case, both false included, takes only thoughts not
            // forgotten.
            if (includeNotForgotten && includeForgotten)
                return t => t.BrainId == brainId;
            if (includeForgotten)
                return t => t.BrainId == brainId && t.ForgottenDateTime != null;
            return t => t.BrainId == brainId && t.ForgottenDateTime == null;
        }

        private static Expression<Func<Thought, bool>> And(Expression<Func<Thought, bool>> left,
            Expression<Func<Thought, bool>> right)
        {
            // The result keeps the left lambda's parameter. The right body is rewritten to use it,
            // because a body still naming the right lambda's own parameter would not be bound in
            // the new lambda.
            var parameter = left.Parameters[0];
            var body = new ParameterReplacer(right.Parameters[0], parameter).Visit(right.Body);
            // AndAlso puts the left condition first and the right one after it.
            return Expression.Lambda<Func<Thought, bool>>(Expression.AndAlso(left.Body, body), parameter);
        }

        /// <summary>
        /// Replaces one parameter expression throughout a tree and leaves every other node to the
        /// base visitor.
        /// </summary>
        private sealed class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // The match is by reference, so only that exact parameter object is swapped.
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
