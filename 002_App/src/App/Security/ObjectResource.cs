/*
 * Pairs a resource key with the object fetched for it once at construction from
 * ResourceStore.Current. ToString returns the key.
 */
namespace App.Security
{
	using FeatureStatusModels;

	internal sealed class ObjectResource
	{
		private string key;
		private object value;
		public ObjectResource(string resourceKey)
		{ 
			key		= resourceKey;
			value	= ResourceCultureCollection.GetObject(key);
		}

		public string Key
		{
			get{return key;}
		}
		public object Value
		{
			get{return value;}			
		}

		public override string ToString()
		{	return this.Key;}
	}// EOF
}
