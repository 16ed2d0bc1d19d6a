// Stand-in for the Infragistics WinForms library, written for this project.
namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	public enum HAlign { Default, Left, Center, Right }

	public enum VAlign { Default, Top, Middle, Bottom }

	public enum UIElementButtonStyle { Default, Button3D, Flat }

	/// <summary>Kept for the designer code only; no ink button is shown.</summary>
	public enum ShowInkButton { Default, Always, Never }
}
