// Stand-in for the Infragistics WinForms library, written for this project.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>A Button whose Appearance is applied to its font, colours, text alignment and image.</summary>
	public class UltraButton : Button
	{
		readonly AppearanceHolder appearance;
		UIElementButtonStyle buttonStyle;
		DefaultableBoolean useFlatMode;

		public UltraButton()
		{
			appearance = new AppearanceHolder(this);
		}

		public Appearance Appearance { get => appearance.Value; set => appearance.Value = value; }

		public UIElementButtonStyle ButtonStyle { get => buttonStyle; set { buttonStyle = value; UpdateFlatStyle(); } }

		public DefaultableBoolean UseFlatMode { get => useFlatMode; set { useFlatMode = value; UpdateFlatStyle(); } }

		void UpdateFlatStyle() =>
			FlatStyle = buttonStyle == UIElementButtonStyle.Flat || useFlatMode == DefaultableBoolean.True ? FlatStyle.Flat : FlatStyle.Standard;
	}
}
