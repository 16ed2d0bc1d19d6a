// Stand-in for the Infragistics WinForms library, written for this project.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>A Label whose Appearance is applied to its font, colours, text alignment and image.</summary>
	public class UltraLabel : Label
	{
		readonly AppearanceHolder appearance;

		public UltraLabel()
		{
			appearance = new AppearanceHolder(this);
		}

		public Appearance Appearance { get => appearance.Value; set => appearance.Value = value; }
	}
}
