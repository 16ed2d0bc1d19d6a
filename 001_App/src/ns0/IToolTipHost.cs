using System.Windows.Forms;

namespace ns0
{
	/// <summary>
	/// Shows a tooltip with a title and text on a control (imethod_0).
	/// </summary>
	internal interface IToolTipHost
	{
		void imethod_0(Control control, string title, string text);
	}
}
