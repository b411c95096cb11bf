/*
 * Plain data holder that pairs an integer entry id with an object id, that object's entity type,
 * and two Guids; it contains no logic.
 */
using System;

namespace WelreLio.Core.DataExchange.Converters
{
    public class JavaEntryToObject
    {
        public int EntryId
        {
            get;
            set;
        }

        public int ObjectId
        {
            get;
            set;
        }

        /// <summary>
        /// The type is the EntityType nested in the Attachment model class.
        /// </summary>
        public WelreLio.Core.Model.Attachment.EntityType ObjectType
        {
            get;
            set;
        }

        public Guid Guid
        {
            get;
            set;
        }

        public Guid OriginalGuid
        {
            get;
            set;
        }
    }
}
