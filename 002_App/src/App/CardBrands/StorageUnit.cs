/*
 * Holds a mutable integer ID and a data string; the backing fields are hidden from debugger
 * variable views.
 */
using System.Diagnostics;

namespace App.CardBrands
{
	internal sealed class StorageUnit
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int storageUnitId;

		/// <summary>
		/// Starts empty rather than null, so an unset record reads as "".
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string storageUnitData = "";

		public int StorageUnitID
		{
			get => storageUnitId;
			set => storageUnitId = value;
		}

		public string StorageUnitData
		{
			get => storageUnitData;
			set => storageUnitData = value;
		}
	}
}
