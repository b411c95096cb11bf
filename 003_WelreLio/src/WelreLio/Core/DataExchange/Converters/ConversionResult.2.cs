/*
 * Immutable outcome a converter returns, which ConversionManager reads for success, home thought,
 * orphan count and error text. Failures always carry Guid.Empty and zero.
 */
using System;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class ConversionResult
    {
        public bool DidSucceed { get; }

        /// <summary>
        ///     Guid.Empty if DidSucceed == false
        /// </summary>
        public Guid HomeThoughtId { get; }

        public int OrphanedAttachmentCount { get; }

        public string ErrorMessage { get; }

        private ConversionResult(bool didSucceed, Guid homeThoughtId, int orphanedAttachmentCount, string errorMessage)
        {
            DidSucceed = didSucceed;
            HomeThoughtId = homeThoughtId;
            OrphanedAttachmentCount = orphanedAttachmentCount;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Guid.Empty as homeThoughtId makes ConversionManager link orphans to the target or to a
        /// home thought.
        /// </summary>
        public static ConversionResult CreateSuccess(Guid homeThoughtId, int orphanedAttachmentCount = 0)
        {
            return new ConversionResult(true, homeThoughtId, orphanedAttachmentCount, "");
        }

        public static ConversionResult CreateError()
        {
            // The empty message makes ConversionManager fall back to its generic logged-error
            // text.
            return new ConversionResult(false, Guid.Empty, 0, "");
        }

        public static ConversionResult CreateError(string errorMessage)
        {
            return new ConversionResult(false, Guid.Empty, 0, errorMessage);
        }
    }
}
