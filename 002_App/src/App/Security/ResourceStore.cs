/*
 * Wraps a ResourceManager over one assembly's embedded resources and publishes the most recently
 * constructed instance as Current, which ResourceCultureCollection uses for every lookup. Keys are
 * matched ignoring case. Lookups use the thread's current UI culture, because no culture is passed
 * to the ResourceManager. Formatted strings go through a ResourceTooltip that adds each token
 * value as the next "<@n>" replacement.
 */
namespace App.Security
{
	using App.Helpers;
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Resources;
	using System.Windows.Forms;

	internal sealed class ResourceStore
	{
		private ResourceManager resourceManager;
		private Assembly resourceAssembly;

		/// <summary>
		/// Each constructor overwrites this, so the store created last serves all lookups.
		/// </summary>
		public static ResourceStore Current;

		public ResourceStore(string resourceBaseName, Assembly assembly)
		{
			resourceAssembly = assembly;

			// The base name is the assembly's simple name, a dot and resourceBaseName. For an
			// assembly named MyApp and base name Strings this is "MyApp.Strings"; the one-argument
			// constructor uses "Res".
			resourceManager
				= new ResourceManager(resourceAssembly.GetName().Name + "." + resourceBaseName, resourceAssembly);

			resourceManager.IgnoreCase = true;

			Current = this;
		}
		public ResourceStore(string resourceBaseName, Type resourceInitializerType)
		{
			resourceAssembly = Assembly.GetAssembly(resourceInitializerType);

			resourceManager
				= new ResourceManager(resourceAssembly.GetName().Name + "." + resourceBaseName, resourceAssembly);

			resourceManager.IgnoreCase = true;

			Current = this;
		}
		public ResourceStore(Type resourceInitializerType)
		{
			resourceAssembly = Assembly.GetAssembly(resourceInitializerType);

			resourceManager
				= new ResourceManager(resourceAssembly.GetName().Name + ".Res", resourceAssembly);
			
			resourceManager.IgnoreCase = true;

			Current = this;
		}

		public string GetString(string resKey)
		{	return resourceManager.GetString(resKey);}

		public string GetFormattedString(string resKey, params object[] tokenValues)
		{
			ResourceTooltip resItem = new ResourceTooltip(resKey);

			foreach(object obj in tokenValues)
			{
				resItem.AddReplacement(obj);
			}

			return resItem.GetResourceText();
		}

		public object GetObject(string resKey)
		{	return resourceManager.GetObject(resKey);}
		
		public Bitmap GetBitmap(string resKey)
		{
			object imgObj = resourceManager.GetObject(resKey);

			if(imgObj == null)
			{	return null;}

			if(imgObj is Icon)
			{	return ((Icon)imgObj).ToBitmap();}

			if(imgObj is Bitmap)
			{	return (Bitmap)imgObj;}

			return null;
		}
		public Icon GetIcon(string resKey)
		{
			object imgObj = resourceManager.GetObject(resKey);

			if(imgObj == null)
			{	return null;}

			if(imgObj is Icon)
			{	return (Icon)imgObj;}

			return null;
		}

	}// EOF
}
