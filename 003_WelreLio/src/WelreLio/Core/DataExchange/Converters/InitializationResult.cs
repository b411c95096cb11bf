/*
 * Immutable outcome of a converter's Initialize step, giving the brain id and name to use and the
 * access entries returned by ConversionManager in create mode. It is built only through three
 * factories; errors carry Guid.Empty, an empty name and an empty access list.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class InitializationResult
    {
        public Guid BrainId { get; }

        public string BrainName { get; }

        /// <summary>
        ///     Not null if DidSucceed == false
        /// </summary>
        public string Message { get; }

        public bool DidSucceed { get; }

        public List<BrainAccessEntry> BrainAccessEntries { get; }

        private InitializationResult(Guid brainId, string brainName, string message, bool didSucceed,
            List<BrainAccessEntry> brainAccessEntries)
        {
            BrainId = brainId;
            BrainName = brainName;
            Message = message;
            DidSucceed = didSucceed;
            BrainAccessEntries = brainAccessEntries;
        }

        public static InitializationResult CreateError(string message)
        {
            return new InitializationResult(Guid.Empty, "", message, false, new List<BrainAccessEntry>());
        }

        /// <summary>
        /// The access list holds exactly one entry, which makes userId the Owner of brainId.
        /// </summary>
        public static InitializationResult CreateSuccessWithNewUser(Guid brainId, string brainName, Guid userId)
        {
            return new InitializationResult(brainId, brainName, "", true, new List<BrainAccessEntry>
            {
                new BrainAccessEntry(brainId, userId, Core.Model.AccessType.Owner)
            });
        }

        /// <summary>
        /// The caller's list is stored as given, and no owner entry is added.
        /// </summary>
        public static InitializationResult CreateSuccessWithExistingUsers(Guid brainId, string brainName,
            List<BrainAccessEntry> brainAccessEntries)
        {
            return new InitializationResult(brainId, brainName, "", true, brainAccessEntries);
        }
    }
}
