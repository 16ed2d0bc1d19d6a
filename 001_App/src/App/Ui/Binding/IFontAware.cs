using App.Tooltips;

namespace App.Ui.Binding
{
	/// <summary>
	/// A control that takes its text and font from a resource through ControlFontBinder.
	/// </summary>
	internal interface IFontAware
	{
		FontType ADFontType { get; set; }

		void ApplyResource(ResourceToolTip resource);

		void RefreshResource();

		void ResetResource();
	}
}
