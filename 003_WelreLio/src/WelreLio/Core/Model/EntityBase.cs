using System;
using System.Reflection;
using SQLite;

namespace WelreLio.Core.Model
{
    /// <summary>
    /// A stored row with a GUID key. Two entities of the same type with the same id are equal.
    /// </summary>
    public abstract class EntityBase
    {
        [PrimaryKey]
        public Guid Id { get; set; }

        public static string GetTableName<T>()
        {
            var table = typeof(T).GetCustomAttribute<TableAttribute>();
            return table != null ? table.Name : typeof(T).Name;
        }

        public override bool Equals(object obj)
        {
            return obj is EntityBase other && other.GetType() == GetType() && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }

    /// <summary>
    /// An entity of a brain that is exchanged by sync and import.
    /// </summary>
    public abstract class SyncEntityBase : EntityBase
    {
        [Indexed]
        public Guid BrainId { get; set; }

        public DateTime CreationDateTime { get; set; }

        public DateTime ModificationDateTime { get; set; }

        public DateTime? SyncUpdateDateTime { get; set; }

        public Guid? SyncReceivedId { get; set; }

        public Guid? SyncSentId { get; set; }

        protected void SetNew(Guid id)
        {
            Id = id;
            CreationDateTime = ModificationDateTime = DateTime.UtcNow;
        }
    }
}
