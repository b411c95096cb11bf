/*
 * Maps the server database's tables by name for the SQLite mapper. Each class inherits a GUID
 * primary key and id-based equality from EntityBase, and several declare no columns of their own.
 */
using System;
using SQLite;

namespace WelreLio.Core.Model.Server
{
    // The tables of the server database. The client program only creates and reads them.

    [Table("ShortUrlEntries")]
    public class ShortUrlEntry : EntityBase
    {
        public int AssignedKey { get; set; }

        public string VanityKey { get; set; }

        /// <summary>
        /// Unlike SyncEntityBase.BrainId, this BrainId carries no index attribute.
        /// </summary>
        public Guid BrainId { get; set; }

        public Guid? TargetId { get; set; }
    }

    [Table("Invitations")]
    public class Invitation : EntityBase
    {
        public Guid BrainId { get; set; }

        public string EmailAddress { get; set; }
    }

    /// <summary>
    /// VerificationCode, AuthenticationLogEntry and SyncRestriction declare no properties, so their
    /// tables hold only Id.
    /// </summary>
    [Table("VerificationCodes")]
    public class VerificationCode : EntityBase
    {
    }

    [Table("AuthenticationLogEntries")]
    public class AuthenticationLogEntry : EntityBase
    {
    }

    [Table("Organizations")]
    public class Organization : EntityBase
    {
        public string Name { get; set; }
    }

    public enum OAuth2ProviderType
    {
        Google = 0
    }

    [Table("OAuth2Authorizations")]
    public class OAuth2Authorization : EntityBase
    {
        public Guid UserId { get; set; }

        public string ExternalUserId { get; set; }

        /// <summary>
        /// The provider is stored as an integer, and OAuth2ProviderType names only 0, Google.
        /// Unlike the client entities, no typed property reads this column.
        /// </summary>
        [Column("ProviderType")]
        public int ProviderTypeInt { get; set; }
    }

    [Table("SyncRestrictions")]
    public class SyncRestriction : EntityBase
    {
    }

    [Table("AuthenticationTokens")]
    public class AuthenticationToken : EntityBase
    {
        public Guid UserId { get; set; }
    }
}
