using System.Windows.Forms;

namespace App.Lookup
{
	internal interface IToolTipProvider
	{
		void SetToolTip(Control control, string errorProviderString, string toolTipString);
	}
}
