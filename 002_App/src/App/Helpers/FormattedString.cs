/*
 * Pairs a resource key with its text, looked up once at construction, with any "<@n>" tokens
 * filled from the given values in order. ToString returns the key, which FontApplier.GetKey relies
 * on.
 */
namespace App.Helpers
{
	using FeatureStatusModels;

	internal sealed class FormattedString
	{
		private string key;
		private string value;
		private object[] tokenValues;
		public FormattedString(string resourceKey)
		{ 
			key		= resourceKey;
			value	= ResourceCultureCollection.GetString(key);
			tokenValues	= null;
		}
		public FormattedString(string resourceKey, params object[] arTokenValues)
		{
			key		= resourceKey;
			value	= ResourceCultureCollection.GetFormattedString(key, arTokenValues);
			tokenValues	= arTokenValues;
		}

		public string Key
		{
			get{return key;}
		}
		public string Value
		{
			get{return value;}			
		}

		public override string ToString()
		{	return this.Key;}
	}// EOF
}
