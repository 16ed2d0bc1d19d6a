/*
 * Carries a feature's numeric ID and its FeatureState as a plain settable pair, starting at 0 and
 * None.
 */
using App.ErrorCodes;
using System.Diagnostics;

namespace App.Resources.Strings
{
	public sealed class FeatureInfo
	{
		/// <summary>
		/// Fields are hidden from the debugger, so inspection shows only the properties.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int featureId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private FeatureState featureStatus;

		public int FeatureID
		{
			get => this.featureId;
			set => this.featureId = value;
		}

		public FeatureState FeatureStatus
		{
			get => this.featureStatus;
			set => this.featureStatus = value;
		}

		public FeatureInfo()
		{
			this.FeatureID = 0;
			this.FeatureStatus = FeatureState.None;
		}
	}
}
