using System;
using SQLite;
using WelreLio.Sys;

namespace WelreLio.Core.Model
{
    /// <summary>
    /// One stored brain setting. Its id is derived from the brain id and the key, so the key is
    /// not stored.
    /// </summary>
    [Table("BrainSettings")]
    public class BrainSetting : SyncEntityBase
    {
        public string Value { get; set; }

        public static Guid GetId(Guid brainId, BrainSettingKey key)
        {
            return GuidUtility.Create(brainId, "BrainSetting." + key);
        }
    }
}
