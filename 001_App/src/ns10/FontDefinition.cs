using System.Drawing;

namespace ns10
{
	internal sealed class FontDefinition
	{
		public Font Font { get; set; }
	}
}
