using CYBETIA.EndPoint.Service;
using App.Helpers;
using System;
using System.ServiceProcess;

namespace App.Lookup
{
    internal static class DataFolderSetup
    {
        public static string ResolveDataFolderPath()
        {
            var legacyFolder = "";
            var folder = AppHelpers.EnsureTrailingBackslash(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            var legacyIndex = folder.IndexOf("Welnoren, LP");
            if (legacyIndex > 0)
            {
                folder = AppHelpers.EnsureTrailingBackslash(AppHelpers.TakeLeft2(folder, legacyIndex));
                legacyFolder = folder + "Welnoren, LP";
                folder += "Welnoren";
                if (!AppHelpers.FolderExists(folder))
                {
                    try
                    {
                        AppHelpers.TryCreateFolder(folder);
                    }
                    catch
                    {
                    }
                }
                folder += "\\Welnoren DRM";
                if (!AppHelpers.FolderExists(folder))
                {
                    try
                    {
                        AppHelpers.TryCreateFolder(folder);
                    }
                    catch
                    {
                    }
                }
                AppHelpers.TryDeleteFolder(legacyFolder);
                return AppHelpers.EnsureTrailingBackslash(folder);
            }
            folder += "Welnoren";
            if (!AppHelpers.FolderExists(folder))
            {
                try
                {
                    AppHelpers.TryCreateFolder(folder);
                }
                catch
                {
                }
            }
            folder += "\\Welnoren DRM";
            if (!AppHelpers.FolderExists(folder))
            {
                try
                {
                    AppHelpers.TryCreateFolder(folder);
                }
                catch
                {
                }
            }
            return AppHelpers.EnsureTrailingBackslash(folder);
        }

        private static void Main()
        {
            AppHelpers.CommonAppDataFolder = DataFolderSetup.ResolveDataFolderPath();
            var services = new ServiceBase[]
            {
                new EndPointWinService()
            };
            ServiceBase.Run(services);
        }
    }
}
