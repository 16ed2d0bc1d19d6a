using App.Tooltips;

namespace ns9
{
	/// <summary>
	/// A control that takes its text and font from a resource through ControlFontBinder:
	/// imethod_0 applies the resource, imethod_1 refreshes it, imethod_2 resets it.
	/// </summary>
	internal interface IFontAware
	{
		FontType ADFontType { get; set; }

		void imethod_0(ResourceToolTip resource);

		void imethod_1();

		void imethod_2();
	}
}
