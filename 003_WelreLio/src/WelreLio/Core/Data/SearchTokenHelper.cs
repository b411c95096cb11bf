/*
 * Builds an entity's search tokens: its texts are split into lower-case word terms, and each
 * distinct term is stored against the entity's id, after the old tokens are deleted when asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Core.Model;

namespace WelreLio.Core.Data
{
    /// <summary>
    /// Keeps the search tokens of an entity: each word of its texts, in lower case, once.
    /// </summary>
    public static class SearchTokenHelper
    {
        /// <summary>
        /// A word is a run of letters or digits, so "Re-use 2x!" yields the matches Re, use and 2x.
        /// </summary>
        private static readonly Regex wordRegex = new Regex(@"[\p{L}\p{N}]+", RegexOptions.Compiled);

        public static void UpdateSearchTokens(EntityBase entity, IBrainDataStore dataStore, IDataStoreConnection conn,
            bool updateExisting)
        {
            // Deleting first keeps an updated entity from keeping stale terms or doubling its
            // earlier ones.
            if (updateExisting)
                dataStore.DeleteSearchTokens(entity.Id, conn);
            var tokens = GetTerms(GetTexts(entity))
                .Select(term => new SearchToken { Term = term, SourceId = entity.Id })
                .ToList();
            dataStore.InsertSearchTokens(tokens, conn);
        }

        public static IEnumerable<string> GetTerms(IEnumerable<string> texts)
        {
            // Null and empty texts are dropped. Distinct works across all texts, so a word in both
            // name and label gives one term.
            return texts.Where(t => !string.IsNullOrEmpty(t))
                .SelectMany(t => wordRegex.Matches(t).Select(m => m.Value.ToLowerInvariant()))
                .Distinct();
        }

        private static IEnumerable<string> GetTexts(EntityBase entity)
        {
            switch (entity)
            {
                case Thought thought:
                    return new[] { thought.Name, thought.Label };
                case Link link:
                    return new[] { link.Name };
                case CalendarEvent calendarEvent:
                    return new[] { calendarEvent.Summary, calendarEvent.Location };
                // Entities of any other type yield no texts and so get no tokens.
                default:
                    return Array.Empty<string>();
            }
        }
    }
}
