using System.Drawing;

namespace App.Culture
{
	internal sealed class FontDefinition
	{
		public Font Font { get; set; }
	}
}
