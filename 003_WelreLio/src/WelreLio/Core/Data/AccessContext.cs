using System;

namespace WelreLio.Core.Data
{
    /// <summary>
    /// Which database a connection is for: a brain's, or a user's own meta brain.
    /// </summary>
    public class AccessContext
    {
        public Guid BrainId { get; }

        public Guid UserId { get; }

        public bool IsUserMetaBrain { get; }

        public AccessContext(Guid brainId, Guid userId, bool isUserMetaBrain = false)
        {
            BrainId = brainId;
            UserId = userId;
            IsUserMetaBrain = isUserMetaBrain;
        }
    }

    public enum BrainDatabaseState
    {
        NotFound,
        Empty,
        Exists,
        Damaged
    }

    public enum EnvironmentType
    {
        Client,
        Server
    }
}
