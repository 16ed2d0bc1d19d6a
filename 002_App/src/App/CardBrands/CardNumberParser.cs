namespace App.CardBrands
{
	/// <summary>
	/// The card brand from the leading digits of a card number.
	/// </summary>
	internal static class CardNumberParser
	{
		public static CardBrand GetCardBrand(string cardNumber)
		{
			string number = (cardNumber ?? "").Trim();
			int two = Prefix(number, 2);
			int three = Prefix(number, 3);
			int four = Prefix(number, 4);
			if (number.StartsWith("4"))
			{
				return CardBrand.Visa;
			}
			if ((two >= 51 && two <= 55) || (four >= 2221 && four <= 2720))
			{
				return CardBrand.MasterCard;
			}
			if (two == 34 || two == 37)
			{
				return CardBrand.AmericanExpress;
			}
			if (four == 2014 || four == 2149)
			{
				return CardBrand.EnRoute;
			}
			if (three == 389)
			{
				return CardBrand.CarteBlanche;
			}
			if ((three >= 300 && three <= 305) || two == 36 || two == 38)
			{
				return CardBrand.DinersClub;
			}
			if (four == 6011 || two == 65)
			{
				return CardBrand.Discover;
			}
			if (two == 35 || four == 2131 || four == 1800)
			{
				return CardBrand.Jcb;
			}
			return CardBrand.Other;
		}

		private static int Prefix(string number, int length)
		{
			int value;
			return (number.Length >= length && int.TryParse(number.Substring(0, length), out value)) ? value : 0;
		}
	}
}
