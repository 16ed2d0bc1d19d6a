using System.Windows.Forms;

namespace App.Tooltips
{
	/// <summary>
	/// Shows a tooltip with a title and text on a control.
	/// </summary>
	internal interface IToolTipHost
	{
		void SetToolTip(Control control, string title, string text);
	}
}
