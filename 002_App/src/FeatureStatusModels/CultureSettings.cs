using System.Globalization;

namespace FeatureStatusModels
{
	/// <summary>
	/// A culture with the fonts used for screens, point-of-sale controls and reports.
	/// </summary>
	internal sealed class CultureSettings
	{
		public CultureInfo Culture { get; set; }

		public FontSet UiFont { get; set; }

		public FontSet POSFont { get; set; }

		public FontSet ReportFont { get; set; }
	}
}
