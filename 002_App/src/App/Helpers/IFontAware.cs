namespace App.Helpers
{
	/// <summary>
	/// A control that takes its text and font from a resource through FontApplier.
	/// </summary>
	internal interface IFontAware
	{
		FontType ADFontType { get; set; }

		void ApplyResource(ResourceTooltip resource);

		void RefreshResource();

		void ResetResource();
	}
}
