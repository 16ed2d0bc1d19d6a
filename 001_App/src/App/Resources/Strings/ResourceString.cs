/*
 * Looks up a string resource once at construction, either plain or with <@n> tokens filled from
 * the given values, and keeps the key. ToString returns the key, not the text, so
 * ControlFontBinder.KeyOf passes the key on.
 */
namespace App.Resources.Strings
{
	internal sealed class ResourceString
	{
		private string key;

		private string resourceValue;

		private object[] tokenValues;

		public string Key
		{
			get
			{
				return key;
			}
		}

		public string Value
		{
			get
			{
				return resourceValue;
			}
		}

		public ResourceString(string resourceKey)
		{
			key = resourceKey;
			resourceValue = App.Culture.CultureManager.GetString(key);
			tokenValues = null;
		}

		public ResourceString(string resourceKey, params object[] arTokenValues)
		{
			key = resourceKey;
			resourceValue = App.Culture.CultureManager.GetFormattedString(key, arTokenValues);
			tokenValues = arTokenValues;
		}

		public override string ToString()
		{
			return Key;
		}
	}
}
