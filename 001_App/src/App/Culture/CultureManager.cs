/*
 * Keeps the process-wide culture state in static fields and fronts the resource lookups. The
 * store, station and user getters form a fallback chain: user falls back to station, station to
 * store, and store to the system culture. The Use* methods and SwapCulture change the current
 * culture, keep the one it replaced as the previous culture, pass the new one to
 * CultureHelper.ApplyCulture and then refresh each registered ControlFontBinder. The Get* lookups
 * read ResourceProvider.Instance, so InitializeResources has to run before any of them.
 */
using System;
using System.Collections;
using System.Drawing;
using App.Resources;
using App.Ui.Binding;

namespace App.Culture
{
	internal sealed class CultureManager
	{
		private static CultureSettings currentCulture;

		private static CultureSettings previousCulture;

		private static CultureSettings storeCulture;

		private static CultureSettings stationCulture;

		private static CultureSettings userCulture;

		private static ArrayList binders;

		/// <summary>
		/// Every slot starts as the system culture, so a fallback getter only falls through after
		/// its slot has been set to null.
		/// </summary>
		static CultureManager()
		{
			currentCulture = CultureHelper.SystemCulture;
			previousCulture = CultureHelper.SystemCulture;
			storeCulture = CultureHelper.SystemCulture;
			stationCulture = CultureHelper.SystemCulture;
			userCulture = CultureHelper.SystemCulture;
			binders = new ArrayList();
		}

		public static CultureSettings SystemCulture
		{
			get
			{
				return CultureHelper.SystemCulture;
			}
		}

		public static CultureSettings CurrentCulture
		{
			get
			{
				if (currentCulture != null)
				{
					return currentCulture;
				}
				return SystemCulture;
			}
			// Records the replaced culture as previous and applies the new one. Unlike
			// UseStoreCulture and its siblings, it does not refresh the registered binders.
			set
			{
				previousCulture = currentCulture;
				currentCulture = value;
				CultureHelper.ApplyCulture(currentCulture);
			}
		}

		public static CultureSettings PreviousCulture
		{
			get
			{
				if (previousCulture != null)
				{
					return previousCulture;
				}
				return SystemCulture;
			}
		}

		public static CultureSettings StoreCulture
		{
			get
			{
				if (storeCulture != null)
				{
					return storeCulture;
				}
				return SystemCulture;
			}
			set
			{
				storeCulture = value;
			}
		}

		public static CultureSettings StationCulture
		{
			get
			{
				if (stationCulture != null)
				{
					return stationCulture;
				}
				return StoreCulture;
			}
			set
			{
				stationCulture = value;
			}
		}

		public static CultureSettings UserCulture
		{
			get
			{
				if (userCulture != null)
				{
					return userCulture;
				}
				return StationCulture;
			}
			set
			{
				userCulture = value;
			}
		}

		/// <summary>
		/// Throws instead of returning false, so each Get* method below raises
		/// NullReferenceException until InitializeResources has set ResourceProvider.Instance.
		/// </summary>
		private static bool EnsureInitialized()
		{
			if (ResourceProvider.Instance == null)
			{
				throw new NullReferenceException("ResourceProvider.Instance is null. Need to call CultureManager.InitializeResources().");
			}
			return true;
		}

		/// <summary>
		/// Calls RefreshAll on each registered ControlFontBinder and skips any other object type.
		/// An exception from one binder is swallowed, so the remaining binders are still refreshed.
		/// </summary>
		private static void RefreshBinders()
		{
			if (binders == null)
			{
				return;
			}
			if (binders.Count == 0)
			{
				return;
			}
			foreach (object item in binders)
			{
				if (item is ControlFontBinder)
				{
					try
					{
						((ControlFontBinder)item).RefreshAll();
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// The ResourceProvider constructor stores itself in ResourceProvider.Instance, and that is
		/// the only reference kept. Calling this again replaces the provider that every lookup
		/// uses.
		/// </summary>
		public static void InitializeResources(string resourceBaseName, Type resourceInitializerType)
		{
			new ResourceProvider(resourceBaseName, resourceInitializerType);
		}

		public static void InitializeResources(Type resourceInitializerType)
		{
			new ResourceProvider(resourceInitializerType);
		}

		/// <summary>
		/// A binder already in the list is not added again, so it is refreshed only once per
		/// culture change.
		/// </summary>
		public static void RegisterBinder(ControlFontBinder binder)
		{
			if (binders == null)
			{
				binders = new ArrayList();
			}
			if (!binders.Contains(binder))
			{
				binders.Add(binder);
			}
		}

		public static void UnregisterBinder(ControlFontBinder binder)
		{
			if (binders != null)
			{
				binders.Remove(binder);
			}
		}

		/// <summary>
		/// Reads the storeCulture field rather than the StoreCulture property, and the station and
		/// user methods below do the same with their own fields. The slot is therefore taken as
		/// set, without the fallback chain. A null slot becomes the current culture, and
		/// CurrentCulture's getter then reports the system culture.
		/// </summary>
		public static void UseStoreCulture()
		{
			previousCulture = currentCulture;
			currentCulture = storeCulture;
			CultureHelper.ApplyCulture(currentCulture);
			RefreshBinders();
		}

		public static void UseStationCulture()
		{
			previousCulture = currentCulture;
			currentCulture = stationCulture;
			CultureHelper.ApplyCulture(currentCulture);
			RefreshBinders();
		}

		public static void UseUserCulture()
		{
			previousCulture = currentCulture;
			currentCulture = userCulture;
			CultureHelper.ApplyCulture(currentCulture);
			RefreshBinders();
		}

		/// <summary>
		/// Exchanges current and previous, so two calls in a row return to the starting pair.
		/// </summary>
		public static void SwapCulture()
		{
			CultureSettings culture = currentCulture;
			currentCulture = previousCulture;
			previousCulture = culture;
			CultureHelper.ApplyCulture(currentCulture);
			RefreshBinders();
		}

		public static string GetString(string resourceKey)
		{
			if (EnsureInitialized())
			{
				return ResourceProvider.Instance.GetString(resourceKey);
			}
			return "";
		}

		public static string GetFormattedString(string resourceKey, params object[] arTokenValues)
		{
			if (EnsureInitialized())
			{
				return ResourceProvider.Instance.GetFormattedString(resourceKey, arTokenValues);
			}
			return "";
		}

		public static object GetObject(string resourceKey)
		{
			if (EnsureInitialized())
			{
				return ResourceProvider.Instance.GetObject(resourceKey);
			}
			return null;
		}

		public static Bitmap GetBitmap(string resourceKey)
		{
			if (EnsureInitialized())
			{
				return ResourceProvider.Instance.GetBitmap(resourceKey);
			}
			return null;
		}

		public static Icon GetIcon(string resourceKey)
		{
			if (EnsureInitialized())
			{
				return ResourceProvider.Instance.GetIcon(resourceKey);
			}
			return null;
		}

		/// <summary>
		/// Picks a font from the current culture by type: ddl_pos_control and any unlisted type
		/// give UiFont, ddl_drop_down_list gives POSFont, and ddl_report_control gives ReportFont.
		/// </summary>
		public static FontDefinition GetFont(FontType fontType)
		{
			FontDefinition result = null;
			switch (fontType)
			{
			case FontType.ddl_pos_control:
				result = CurrentCulture.UiFont;
				break;
			case FontType.ddl_drop_down_list:
				result = CurrentCulture.POSFont;
				break;
			case FontType.ddl_report_control:
				result = CurrentCulture.ReportFont;
				break;
			default:
				result = CurrentCulture.UiFont;
				break;
			}
			return result;
		}
	}
}
