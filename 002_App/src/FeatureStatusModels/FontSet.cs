using System.Drawing;

namespace FeatureStatusModels
{
	internal sealed class FontSet
	{
		public Font Font { get; set; }
	}
}
