using System;
using WelreLio.Sys;

namespace WelreLio.Core.Data
{
    /// <summary>
    /// Maps the ids of one brain to those of a brain with a new id: each id is derived from the
    /// new brain id and the old id, so references between entities stay whole. The old brain's
    /// own id maps to the new brain id; an empty or missing id stays as it is.
    /// </summary>
    public class GuidTransformer
    {
        private readonly Guid oldBrainId;
        private readonly Guid newBrainId;

        public GuidTransformer(Guid oldBrainId, Guid newBrainId)
        {
            this.oldBrainId = oldBrainId;
            this.newBrainId = newBrainId;
        }

        public Guid? GetGuid(Guid? id)
        {
            if (!id.HasValue || id.Value == Guid.Empty)
                return id;
            if (id.Value == oldBrainId)
                return newBrainId;
            return GuidUtility.Create(newBrainId, id.Value.ToString());
        }
    }

    /// <summary>
    /// One column of a raw query's rows, read as "data".
    /// </summary>
    public class Wrapper<T>
    {
        public T data { get; set; }
    }
}
