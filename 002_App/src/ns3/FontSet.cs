using System.Drawing;

namespace ns3
{
	internal sealed class FontSet
	{
		public Font Font { get; set; }
	}
}
