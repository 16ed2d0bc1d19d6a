/*
 * Holds a mutable feature ID and its FeatureLevel status; the backing fields are hidden from
 * debugger variable views.
 */
using System.Diagnostics;
using FeatureStatusModels;

namespace CultureLookup
{
	public sealed class FeatureState
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int featureId;

		/// <summary>
		/// A new record reports Enabled until a status is assigned.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private FeatureLevel featureStatus = FeatureLevel.Enabled;

		public int FeatureID
		{
			get => featureId;
			set => featureId = value;
		}

		public FeatureLevel FeatureStatus
		{
			get => featureStatus;
			set => featureStatus = value;
		}
	}
}
