using App.Helpers;
using App.Lookup;
using System;
using System.Windows.Forms;

namespace CYBETIA.Client
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			AppHelpers.CommonAppDataFolder = DataFolderSetup.ResolveDataFolderPath();
			Application.EnableVisualStyles();
			Application.Run(new FMain());
		}
	}
}
