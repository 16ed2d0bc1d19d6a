/*
 * Pairs a storage unit's numeric ID with its string data in a settable holder, starting at 0 and
 * an empty string.
 */
using System.Diagnostics;

namespace Common
{
	internal sealed class StorageRecord
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int storageUnitId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string storageUnitData;

		public int StorageUnitID
		{
			get => this.storageUnitId;
			set => this.storageUnitId = value;
		}

		public string StorageUnitData
		{
			get => this.storageUnitData;
			set => this.storageUnitData = value;
		}

		public StorageRecord()
		{
			this.StorageUnitID = 0;
			// Starts empty, not null, until a caller assigns data.
			this.StorageUnitData = "";
		}
	}
}
