/*
 * Immutable outcome of ConversionManager.Convert, built only through its two factories. Errors
 * carry an empty brain id, zero orphaned attachments and an empty access list.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class ConversionManagerResult
    {
        public bool DidSucceed { get; }

        /// <summary>
        ///     Not null if DidSucceed == false
        /// </summary>
        public string Message { get; }

        public Guid BrainId { get; }

        public int OrphanedAttachmentCount { get; }

        public List<BrainAccessEntry> BrainAccessEntries { get; }

        /// <summary>
        /// The private constructor keeps the factories as the only way to build a result.
        /// </summary>
        private ConversionManagerResult(bool didSucceed, string message, Guid brainId, int orphanedAttachmentCount,
            List<BrainAccessEntry> brainAccessEntries)
        {
            DidSucceed = didSucceed;
            Message = message;
            BrainId = brainId;
            OrphanedAttachmentCount = orphanedAttachmentCount;
            BrainAccessEntries = brainAccessEntries;
        }

        public static ConversionManagerResult CreateError(string message)
        {
            // The access list is a new empty list rather than null, so callers can enumerate it
            // without a check.
            return new ConversionManagerResult(false, message, Guid.Empty, 0, new List<BrainAccessEntry>());
        }

        public static ConversionManagerResult CreateSuccess(string message, Guid brainId, int orphanedAttachmentCount,
            List<BrainAccessEntry> brainAccessEntries)
        {
            return new ConversionManagerResult(true, message, brainId, orphanedAttachmentCount, brainAccessEntries);
        }
    }
}
