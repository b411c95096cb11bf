/*
 * Plain data holders for records read during a data exchange. Integer Id fields identify records,
 * and fields such as ThoughtAId, ThoughtBId, AttributeTypeId and OwnerId refer to records by those
 * integers. JavaAttribute carries only the type and owner references; its three subclasses add a
 * typed Value. Guid identifiers default to Guid.Empty and modification dates to null, so an unset
 * value can be told apart from a real one.
 */
using System;
using WelreLio;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters
{
    public class JavaAttributeType
    {
        public int Id { get; set; }
        public int BrainId { get; set; }
        public AttributeType.ValueKind ValueKind { get; set; }
        public Guid UniqueId { get; set; } = Guid.Empty;
        public Guid OwnerId { get; set; } = Guid.Empty;
    }
    public class JavaThought
    {
        /// <summary>
        /// UniqueId is a public field here, while JavaAttributeType and JavaAttributeEntry expose
        /// it as a property; reflection-based code treats the two differently.
        /// </summary>
        public Guid UniqueId = Guid.Empty;
        public int Id { get; set; }
        public Thought Thought { get; set; }
        public DateTime? ModificationDate { get; set; } = null;
        public bool IsDeleted { get; set; } = false;
    }
    public class JavaLink
    {
        public Guid UniqueId = Guid.Empty;
        public int Id { get; set; } = 0;
        /// <summary>
        /// ThoughtAId and ThoughtBId hold integer ids of the two linked thoughts, not their Guids.
        /// </summary>
        public int ThoughtAId { get; set; }
        public int ThoughtBId { get; set; }
        public LinkRelation Relation { get; set; }
        public DateTime? ModificationDate { get; set; } = null;
        public int LinkTypeId { get; set; }
        public int Strength { get; set; } = 0;
        public int Direction { get; set; }
    }
    public class JavaAttributeLink
    {
        public int AttributeId { get; set; }
        public int OwnerId { get; set; }
    }
    public class JavaAttributeEntry
    {
        public int Id { get; set; } = 0;
        public Guid UniqueId { get; set; } = Guid.Empty;
        public AttributeType Type { get; set; }
        public DateTime? ModificationDate { get; set; } = null;
        public string Value { get; set; }
    }
    public class JavaAttribute
    {
        public int AttributeTypeId { get; set; } = 0;
        public int OwnerId { get; set; } = 0;
    }
    public class JavaNumberAttribute : JavaAttribute
    {
        /// <summary>
        /// Stays 0.0 until assigned, so an unset number reads the same as a stored zero.
        /// </summary>
        public double Value { get; set; } = 0.0;
    }
    public class JavaDateAttribute : JavaAttribute
    {
        public DateTime? Value { get; set; } = null;
    }
    public class JavaTextAttribute : JavaAttribute
    {
        public string Value { get; set; }
    }
}
