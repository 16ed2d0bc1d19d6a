/*
 * Wraps one ResourceManager over a named resource set in an assembly. The most recently
 * constructed instance is published through the static Instance field, which CultureManager reads
 * for every lookup. Bitmap and icon lookups fetch the raw object and then convert or filter it by
 * type.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using App.Tooltips;

namespace App.Resources
{
	internal sealed class ResourceProvider
	{
		public static ResourceProvider Instance;

		private ResourceManager resourceManager;

		private Assembly resourceAssembly;

		public ResourceProvider(string resourceBaseName, Assembly assembly)
		{
			resourceAssembly = assembly;
			// The resource set name is the assembly's simple name, a dot and the base name.
			// IgnoreCase makes key lookups case-insensitive.
			resourceManager = new ResourceManager(resourceAssembly.GetName().Name + "." + resourceBaseName, resourceAssembly);
			resourceManager.IgnoreCase = true;
			Instance = this;
		}

		public ResourceProvider(string resourceBaseName, Type resourceInitializerType)
		{
			resourceAssembly = Assembly.GetAssembly(resourceInitializerType);
			resourceManager = new ResourceManager(resourceAssembly.GetName().Name + "." + resourceBaseName, resourceAssembly);
			resourceManager.IgnoreCase = true;
			Instance = this;
		}

		/// <summary>
		/// Uses the fixed base name Res, so an assembly named App reads the App.Res resources.
		/// </summary>
		public ResourceProvider(Type resourceInitializerType)
		{
			resourceAssembly = Assembly.GetAssembly(resourceInitializerType);
			resourceManager = new ResourceManager(resourceAssembly.GetName().Name + ".Res", resourceAssembly);
			resourceManager.IgnoreCase = true;
			Instance = this;
		}

		public string GetString(string resourceKey)
		{
			return resourceManager.GetString(resourceKey);
		}

		public string GetFormattedString(string resourceKey, params object[] arTokenValues)
		{
			ResourceToolTip resItem = new ResourceToolTip(resourceKey);
			foreach (object value in arTokenValues)
			{
				resItem.AddToken(value);
			}
			return resItem.GetText();
		}

		public object GetObject(string resourceKey)
		{
			return resourceManager.GetObject(resourceKey);
		}

		/// <summary>
		/// An Icon resource is converted with ToBitmap, a Bitmap is returned as stored, and any
		/// other type gives null. GetIcon below accepts only Icon, so a key holding a Bitmap yields
		/// null there.
		/// </summary>
		public Bitmap GetBitmap(string resourceKey)
		{
			object imgObj = resourceManager.GetObject(resourceKey);
			if (imgObj == null)
			{
				return null;
			}
			if (imgObj is Icon)
			{
				return ((Icon)imgObj).ToBitmap();
			}
			if (imgObj is Bitmap)
			{
				return (Bitmap)imgObj;
			}
			return null;
		}

		public Icon GetIcon(string resourceKey)
		{
			object imgObj = resourceManager.GetObject(resourceKey);
			if (imgObj == null)
			{
				return null;
			}
			if (imgObj is Icon)
			{
				return (Icon)imgObj;
			}
			return null;
		}
	}
}
