/*
 * Immutable outcome of an exchange-format import. Instances come only from the two factories
 * below. A failure always carries an empty brain id, zero thoughts and its own empty issue list.
 */
using System;
using System.Collections.Generic;

using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class ExchangeConversionResult
    {
        public bool Succeeded { get; }
        public string Message { get; }
        public Guid BrainId { get; }
        public int ThoughtCount { get; }
        public List<ImportIssue> Issues { get; }

        private ExchangeConversionResult(bool succeeded, string message, Guid brainId, int thoughtCount,
                List<ImportIssue> issues)
        {
            Succeeded = succeeded;
            Message = message;
            BrainId = brainId;
            ThoughtCount = thoughtCount;
            Issues = issues;
        }

        /// <summary>
        /// Callers can iterate Issues on a failure without a null check, because a new empty list
        /// is supplied here.
        /// </summary>
        public static ExchangeConversionResult Failure(string message)
            => new ExchangeConversionResult(false, message, Guid.Empty, 0, new List<ImportIssue>());

        public static ExchangeConversionResult Success(string message, Guid brainId,
            int thoughtCount, List<ImportIssue> issues)
            => new ExchangeConversionResult(true, message, brainId, thoughtCount, issues);
    }
}
