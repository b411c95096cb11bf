using System;

using SQLite;

namespace WelreLio.Core.Data.Sqlite.Migration
{
	/// <summary>
	/// Maps to the existing "SyncPoints" table so older databases can still be read and migrated;
	/// renaming the table or columns would break that mapping.
	/// </summary>
	[Table("SyncPoints")]
	public class DeprecatedSyncPoint
	{
		#region Properties

		/// <summary>
		/// The unique identifier of the sync point.
		/// </summary>
		[Column("Id")]
		[PrimaryKey]
		public Guid Id { get; set; }

		/// <summary>
		/// The unique identifier of welrelio the sync point belongs to.
		/// </summary>
		[Column("BrainId")]
		public Guid BrainId { get; set; }

		/// <summary>
		/// The date and time of the sync.
		/// </summary>
		[Column("SyncDateTime")]
		public DateTime SyncDateTime { get; set; }

		#endregion
	}
}
