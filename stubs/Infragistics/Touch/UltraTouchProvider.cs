// Stand-in for the Infragistics WinForms library, written for this project.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>Does nothing: touch-sized metrics are not emulated. It only keeps the designer code working.</summary>
	public class UltraTouchProvider : Component, ISupportInitialize
	{
		public UltraTouchProvider(IContainer container)
		{
			container?.Add(this);
		}

		public ContainerControl ContainingControl { get; set; }

		public void BeginInit() { }

		public void EndInit() { }
	}
}
