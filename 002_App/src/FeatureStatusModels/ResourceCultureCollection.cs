/*
 * Acts as the static hub for culture state and resource lookups. It keeps the current and previous
 * culture plus store, station and user slots, and whenever a slot is null the getters fall back
 * from user to station to store to the system culture. UseStoreCulture, UseStationCulture,
 * UseUserCulture and SwapCulture move the current culture, apply it through CultureHost and then
 * call ApplyCultureChange on each registered FontApplier. The CurrentCulture setter applies the
 * culture without refreshing appliers. Every resource getter forwards to ResourceStore.Current, so
 * InitializeResources has to run before the first lookup.
 */
namespace FeatureStatusModels
{
	using ActivationServices;
	using App.Helpers;
	using App.Lookup;
	using App.Security;
	using Hosting;
	using System;
	using System.Collections;
	using System.Drawing;

	internal sealed class ResourceCultureCollection
	{
		private static CultureSettings currentCulture;
		private static CultureSettings previousCulture;
		private static CultureSettings storeCulture;
		private static CultureSettings stationCulture;
		private static CultureSettings userCulture;
		private static ArrayList appliers;

		/// <summary>
		/// All slots start at the system culture, so the null fallbacks in the getters only come
		/// into play after a slot is set to null.
		/// </summary>
		static ResourceCultureCollection()
		{
			currentCulture = CultureHost.SystemCulture;
			previousCulture = CultureHost.SystemCulture;
			storeCulture = CultureHost.SystemCulture;
			stationCulture = CultureHost.SystemCulture;
			userCulture = CultureHost.SystemCulture;
			appliers = new ArrayList();
		}

		public static CultureSettings SystemCulture
		{
			get
			{	return CultureHost.SystemCulture;}
		}

		public static CultureSettings CurrentCulture
		{
			get
			{
				if(currentCulture != null)
				{return currentCulture;}

				return SystemCulture;
			}
			set
			{
				// Keeping the old value lets SwapCulture return to it.
				previousCulture = currentCulture;
				currentCulture = value;
				CultureHost.ApplyCulture(currentCulture);
			}
		}

		public static CultureSettings PreviousCulture
		{
			get
			{
				if(previousCulture != null)
				{return previousCulture;}

				return SystemCulture;
			}
		}

		public static CultureSettings StoreCulture
		{
			get
			{
				if(storeCulture != null)
				{return storeCulture;}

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
				if(stationCulture != null)
				{return stationCulture;}

				// For example, with user and station null and store set, UserCulture returns the
				// store culture.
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
				if(userCulture != null)
				{return userCulture;}

				return StationCulture;
			}
			set
			{
				userCulture = value;
			}
		}
		//Managerial Methods
		private static Boolean EnsureStore()
		{
			// Either throws or returns true, so callers reach the store only when one exists.
			if(ResourceStore.Current == null)
			{
				throw new System.NullReferenceException(
					"ResourceStore.Current is null. Need to call ResourceCultureCollection.InitializeResources().");
			}
			return true;
		}

		private static void RefreshAppliers()
		{
			if(appliers == null)
			{return;}

			if(appliers.Count == 0)
			{return;}

			// Appliers are refreshed in registration order. An exception from one is discarded so
			// the others still run.
			foreach(object o in appliers)
			{
				if(o is FontApplier)
				{
					try
					{
						((FontApplier)o).ApplyCultureChange();
					}
					catch{}
				}
			}
		}

		public static void InitializeResources(string resourceBaseName, System.Type resourceInitializerType)
		{
			// Constructing the store is enough, because its constructor sets
			// ResourceStore.Current; a later call replaces the earlier store.
			ResourceStore res = new ResourceStore(resourceBaseName, resourceInitializerType);
		}

		public static void InitializeResources(System.Type resourceInitializerType)
		{
			ResourceStore res = new ResourceStore(resourceInitializerType);
		}
		
		public static void RegisterApplier(FontApplier applier)
		{
			if(appliers == null)
			{appliers = new ArrayList();}

			if(!appliers.Contains(applier))
			{appliers.Add(applier);}
		}

		public static void UnregisterApplier(FontApplier applier)
		{
			if(appliers != null)
			{appliers.Remove(applier);}
		}

		public static void UseStoreCulture()
		{
			previousCulture = currentCulture;
			// Uses the raw field, not the StoreCulture getter, so a store slot set to null makes
			// the current field null. The CurrentCulture getter then reports the system culture.
			currentCulture = storeCulture;
			CultureHost.ApplyCulture(currentCulture);

			RefreshAppliers();
		}
		public static void UseStationCulture()
		{
			previousCulture = currentCulture;
			currentCulture = stationCulture;
			CultureHost.ApplyCulture(currentCulture);

			RefreshAppliers();
		}
		public static void UseUserCulture()
		{
			previousCulture = currentCulture;
			currentCulture = userCulture;
			CultureHost.ApplyCulture(currentCulture);

			RefreshAppliers();
		}
		/// <summary>
		/// Exchanges current and previous, so two calls in a row end where they started.
		/// </summary>
		public static void SwapCulture()
		{
			CultureSettings lastCulture = currentCulture;
			currentCulture = previousCulture;
			previousCulture = lastCulture;
			CultureHost.ApplyCulture(currentCulture);

			RefreshAppliers();
		}

		public static string GetString(string resKey)
		{
			if(EnsureStore())
			{	return ResourceStore.Current.GetString(resKey);}
				
			return "";
		}
		public static string GetFormattedString(string resKey, params object[] tokenValues)
		{
			if(EnsureStore())
			{	return ResourceStore.Current.GetFormattedString(resKey,tokenValues);}

			return "";
		}

		public static object GetObject(string resKey)
		{
			if(EnsureStore())
			{   return ResourceStore.Current.GetObject(resKey);}

			return null;
		}
		public static Bitmap GetBitmap(string resKey)
		{
			if(EnsureStore())
			{	return ResourceStore.Current.GetBitmap(resKey);}

			return null;
		}
		public static Icon GetIcon(string resKey)
		{
			if(EnsureStore())
			{	return ResourceStore.Current.GetIcon(resKey);}

			return null;
		}

		public static FontSet GetFont(FontType fontType)
		{
			FontSet font = null;

			// ddl_drop_down_list maps to POSFont and ddl_report_control to ReportFont;
			// ddl_pos_control and any other value get UiFont.
			switch(fontType)
			{
				case FontType.ddl_pos_control:
					font = CurrentCulture.UiFont;
					break;

				case FontType.ddl_drop_down_list:
					font = CurrentCulture.POSFont;
					break;

				case FontType.ddl_report_control:
					font = CurrentCulture.ReportFont;
					break;

				default:
					font = CurrentCulture.UiFont;
					break;
			}

			return font;
		}

	}// EOF
}
