/*
 * Fetches a resource object for a key once, through CultureManager.GetObject, so Value does not
 * follow later culture changes; ToString yields the key.
 */
namespace App.Resources.Objects
{
	internal sealed class ResourceObject
	{
		private string key;

		private object resourceValue;

		public string Key
		{
			get
			{
				return key;
			}
		}

		public object Value
		{
			get
			{
				return resourceValue;
			}
		}

		public ResourceObject(string resourceKey)
		{
			key = resourceKey;
			resourceValue = App.Culture.CultureManager.GetObject(key);
		}

		public override string ToString()
		{
			return Key;
		}
	}
}
