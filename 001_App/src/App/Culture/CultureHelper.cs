using System.Drawing;
using System.Globalization;
using System.Threading;

namespace App.Culture
{
	/// <summary>
	/// The machine's culture, and applying a culture to the running thread.
	/// </summary>
	internal static class CultureHelper
	{
		public static CultureSettings SystemCulture
		{
			get
			{
				FontDefinition font = new FontDefinition { Font = SystemFonts.DefaultFont };
				return new CultureSettings { Culture = CultureInfo.InstalledUICulture, UiFont = font, POSFont = font, ReportFont = font };
			}
		}

		public static void ApplyCulture(CultureSettings culture)
		{
			if (culture != null && culture.Culture != null)
			{
				Thread.CurrentThread.CurrentCulture = culture.Culture;
				Thread.CurrentThread.CurrentUICulture = culture.Culture;
			}
		}
	}
}
