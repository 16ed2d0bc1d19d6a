using System.Globalization;

namespace App.Culture
{
	/// <summary>
	/// A culture with the fonts used for screens, point-of-sale controls and reports.
	/// </summary>
	internal sealed class CultureSettings
	{
		public CultureInfo Culture { get; set; }

		public FontDefinition UiFont { get; set; }

		public FontDefinition POSFont { get; set; }

		public FontDefinition ReportFont { get; set; }
	}
}
