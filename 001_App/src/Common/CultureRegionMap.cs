/*
 * Holds a table of culture-name strings and converts between culture names, Country values and
 * English display names. GetRegion takes the last hyphen-separated part of a culture name and
 * picks a Country with an ordinal string switch. GetRegionName turns a Country into a display
 * string, and GetRegionNameByCulture chains the two. GetAllRegions builds a list from every value
 * the Country enum declares. The class is static and keeps no state, so calls need no order and
 * need no setup.
 */
using App.Helpers;
using System;
using System.Collections.Generic;

namespace Common
{
	/// <summary>
	/// Each culture constant below has a final hyphen-separated part that matches a case in
	/// GetRegion, so none of them map to Country.Unknown; Empty maps to Country.Neutral.
	/// </summary>
	internal static class CultureRegionMap
	{
		/// <summary>
		/// Passing Empty to GetRegion splits into a single element, leaves the region code empty
		/// and returns Country.Neutral, whose display name is "Neutral".
		/// </summary>
		public const string Empty = "";

		/// <summary>
		/// The constants are grouped by the region part of the name, so several languages for one
		/// country sit together and all resolve to the same Country, e.g. the six "-ZA" names all
		/// give Country.SouthAfrica.
		/// </summary>
		public const string AfZa = "af-ZA";

		public const string EnZa = "en-ZA";

		public const string NsZa = "ns-ZA";

		public const string TnZa = "tn-ZA";

		public const string XhZa = "xh-ZA";

		public const string ZuZa = "zu-ZA";

		public const string ArAe = "ar-AE";

		public const string ArBh = "ar-BH";

		public const string ArDz = "ar-DZ";

		public const string ArEg = "ar-EG";

		public const string ArIq = "ar-IQ";

		public const string ArJo = "ar-JO";

		public const string ArKw = "ar-KW";

		public const string ArLb = "ar-LB";

		public const string ArLy = "ar-LY";

		public const string ArMa = "ar-MA";

		public const string ArOm = "ar-OM";

		public const string ArQa = "ar-QA";

		public const string ArSa = "ar-SA";

		public const string ArSy = "ar-SY";

		public const string SyrSy = "syr-SY";

		public const string ArTn = "ar-TN";

		public const string ArYe = "ar-YE";

		/// <summary>
		/// A three-part name with a script subtag still resolves by its last part only:
		/// "az-Cyrl-AZ" splits into ["az", "Cyrl", "AZ"], and "AZ" gives Country.Azerbaijan, the
		/// same as "az-Latn-AZ".
		/// </summary>
		public const string AzCyrlAz = "az-Cyrl-AZ";

		public const string AzLatnAz = "az-Latn-AZ";

		public const string BeBy = "be-BY";

		public const string BgBg = "bg-BG";

		public const string BsLatnBa = "bs-Latn-BA";

		public const string HrBa = "hr-BA";

		public const string SrCyrlBa = "sr-Cyrl-BA";

		public const string SrLatnBa = "sr-Latn-BA";

		public const string CaEs = "ca-ES";

		public const string EsEs = "es-ES";

		public const string EuEs = "eu-ES";

		public const string GlEs = "gl-ES";

		public const string CsCz = "cs-CZ";

		public const string CyGb = "cy-GB";

		public const string EnGb = "en-GB";

		public const string DaDk = "da-DK";

		public const string DeAt = "de-AT";

		public const string DeDe = "de-DE";

		public const string DeCh = "de-CH";

		public const string FrCh = "fr-CH";

		public const string ItCh = "it-CH";

		public const string DeLi = "de-LI";

		public const string DeLu = "de-LU";

		public const string FrLu = "fr-LU";

		public const string DvMv = "dv-MV";

		public const string ElGr = "el-GR";

		/// <summary>
		/// The region part here is numeric rather than two letters; GetRegion has a case for "029"
		/// that returns Country.Caribbean.
		/// </summary>
		public const string En029 = "en-029";

		public const string EnAu = "en-AU";

		public const string EnBz = "en-BZ";

		public const string EnCa = "en-CA";

		public const string FrCa = "fr-CA";

		public const string EnIe = "en-IE";

		public const string EnJm = "en-JM";

		public const string EnNz = "en-NZ";

		public const string MiNz = "mi-NZ";

		public const string EnPh = "en-PH";

		public const string EnTt = "en-TT";

		public const string EnUs = "en-US";

		public const string EnZw = "en-ZW";

		public const string EsAr = "es-AR";

		public const string EsBo = "es-BO";

		public const string QuzBo = "quz-BO";

		public const string EsCl = "es-CL";

		public const string EsCo = "es-CO";

		public const string EsCr = "es-CR";

		public const string EsDo = "es-DO";

		public const string EsEc = "es-EC";

		public const string QuzEc = "quz-EC";

		public const string EsGt = "es-GT";

		public const string EsHn = "es-HN";

		public const string EsMx = "es-MX";

		public const string EsNi = "es-NI";

		public const string EsPa = "es-PA";

		public const string EsPe = "es-PE";

		public const string QuzPe = "quz-PE";

		public const string EsPr = "es-PR";

		public const string EsPy = "es-PY";

		public const string EsSv = "es-SV";

		public const string EsUy = "es-UY";

		public const string EsVe = "es-VE";

		public const string EtEe = "et-EE";

		public const string FaIr = "fa-IR";

		public const string FiFi = "fi-FI";

		public const string SeFi = "se-FI";

		public const string SmnFi = "smn-FI";

		public const string SmsFi = "sms-FI";

		public const string SvFi = "sv-FI";

		public const string SeSe = "se-SE";

		public const string SmaSe = "sma-SE";

		public const string SmjSe = "smj-SE";

		public const string SvSe = "sv-SE";

		public const string FoFo = "fo-FO";

		public const string FrBe = "fr-BE";

		public const string NlBe = "nl-BE";

		public const string FrFr = "fr-FR";

		public const string FrMc = "fr-MC";

		public const string GuIn = "gu-IN";

		public const string HiIn = "hi-IN";

		public const string KnIn = "kn-IN";

		public const string KokIn = "kok-IN";

		public const string MrIn = "mr-IN";

		public const string PaIn = "pa-IN";

		public const string SaIn = "sa-IN";

		public const string TaIn = "ta-IN";

		public const string TeIn = "te-IN";

		public const string HeIl = "he-IL";

		public const string HrHr = "hr-HR";

		public const string HuHu = "hu-HU";

		public const string HyAm = "hy-AM";

		public const string IdId = "id-ID";

		public const string IsIs = "is-IS";

		public const string ItIt = "it-IT";

		public const string JaJp = "ja-JP";

		public const string KaGe = "ka-GE";

		public const string KkKz = "kk-KZ";

		public const string KoKr = "ko-KR";

		public const string KyKg = "ky-KG";

		public const string LtLt = "lt-LT";

		public const string LvLv = "lv-LV";

		public const string MkMk = "mk-MK";

		public const string MnMn = "mn-MN";

		public const string MsBn = "ms-BN";

		public const string MsMy = "ms-MY";

		public const string MtMt = "mt-MT";

		public const string NbNo = "nb-NO";

		public const string NnNo = "nn-NO";

		public const string SeNo = "se-NO";

		public const string SmaNo = "sma-NO";

		public const string SmjNo = "smj-NO";

		public const string NlNl = "nl-NL";

		public const string PlPl = "pl-PL";

		public const string PtBr = "pt-BR";

		public const string PtPt = "pt-PT";

		public const string RoRo = "ro-RO";

		public const string RuRu = "ru-RU";

		public const string TtRu = "tt-RU";

		public const string SkSk = "sk-SK";

		public const string SlSi = "sl-SI";

		public const string SqAl = "sq-AL";

		/// <summary>
		/// Both Serbian names end in "CS", which GetRegion maps to Country.Serbia, while the "-BA"
		/// Serbian names earlier map to Country.Bosnia.
		/// </summary>
		public const string SrCyrlCs = "sr-Cyrl-CS";

		public const string SrLatnCs = "sr-Latn-CS";

		public const string SwKe = "sw-KE";

		public const string ThTh = "th-TH";

		public const string TrTr = "tr-TR";

		public const string UkUa = "uk-UA";

		public const string UrPk = "ur-PK";

		public const string UzCyrlUz = "uz-Cyrl-UZ";

		public const string UzLatnUz = "uz-Latn-UZ";

		public const string ViVn = "vi-VN";

		public const string ZhCn = "zh-CN";

		/// <summary>
		/// "zh-CHS" and "zh-CHT" end in "CHS" and "CHT", which GetRegion maps to Country.China and
		/// Country.Taiwan, the same results as "zh-CN" and "zh-TW".
		/// </summary>
		public const string ZhChs = "zh-CHS";

		public const string ZhHk = "zh-HK";

		public const string ZhMo = "zh-MO";

		public const string ZhSg = "zh-SG";

		public const string ZhTw = "zh-TW";

		public const string ZhCht = "zh-CHT";

		/// <summary>
		/// Returns Country.Neutral when the name has no region part, Country.Unknown when the last
		/// part is not listed, and otherwise the Country for that part. The input is not checked,
		/// so a null cultureName throws NullReferenceException at the Split call.
		/// </summary>
		public static Country GetRegion(string cultureName)
		{
			// Splitting only on '-' means underscores or other separators are not recognised:
			// "en_US" stays one element and yields Country.Neutral.
			string[] parts = cultureName.Split("-".ToCharArray());
			string regionCode = "";
			// A code with no hyphen, including the empty string, splits into one element. It keeps
			// regionCode empty and falls to the Neutral case.
			if (parts.Length > 1)
			{
				// Only the last element is used, whatever the count, so "sr-Latn-CS" gives "CS"
				// and the language and script parts never affect the result.
				regionCode = parts[parts.Length - 1];
			}
			// A C# switch on a string compares ordinally and is case-sensitive, so "en-us" gives
			// "us", matches no case and returns Country.Unknown.
			switch (regionCode)
			{
			// Besides names with no hyphen, a trailing hyphen also lands here: "en-" splits into
			// ["en", ""], and the empty last element gives Country.Neutral.
			case "":
				return Country.Neutral;
			// Only the region text is matched, so any language paired with it gives the same
			// result; "xx-ZA" returns Country.SouthAfrica just like "af-ZA".
			case "ZA":
				return Country.SouthAfrica;
			case "AE":
				return Country.UnitedArabEmirates;
			case "BH":
				return Country.Bahrain;
			case "DZ":
				return Country.Algeria;
			case "EG":
				return Country.Egypt;
			case "IQ":
				return Country.Iraq;
			case "JO":
				return Country.Jordan;
			case "KW":
				return Country.Kuwait;
			case "LB":
				return Country.Lebanon;
			case "LY":
				return Country.Libya;
			case "MA":
				return Country.Morocco;
			case "OM":
				return Country.Oman;
			case "QA":
				return Country.Qatar;
			case "SA":
				return Country.SaudiArabia;
			case "SY":
				return Country.Syria;
			case "TN":
				return Country.Tunisia;
			case "YE":
				return Country.Yemen;
			case "AZ":
				return Country.Azerbaijan;
			case "BY":
				return Country.Belarus;
			case "BG":
				return Country.Bulgaria;
			case "BA":
				return Country.Bosnia;
			case "ES":
				return Country.Spain;
			case "CZ":
				return Country.CzechRepublic;
			case "GB":
				return Country.UnitedKingdom;
			case "DK":
				return Country.Denmark;
			case "AT":
				return Country.Austria;
			case "DE":
				return Country.Germany;
			case "CH":
				return Country.Switzerland;
			case "LI":
				return Country.Liechtenstein;
			case "LU":
				return Country.Luxembourg;
			case "MV":
				return Country.Maldives;
			case "GR":
				return Country.Greece;
			case "029":
				return Country.Caribbean;
			case "AU":
				return Country.Australia;
			case "BZ":
				return Country.Belize;
			case "CA":
				return Country.Canada;
			case "IE":
				return Country.Ireland;
			case "JM":
				return Country.Jamaica;
			case "NZ":
				return Country.NewZealand;
			case "PH":
				return Country.Philippines;
			case "TT":
				return Country.TrinidadAndTobago;
			case "US":
				return Country.UnitedStates;
			case "ZW":
				return Country.Zimbabwe;
			case "AR":
				return Country.Argentina;
			case "BO":
				return Country.Bolivia;
			case "CL":
				return Country.Chile;
			case "CO":
				return Country.Colombia;
			case "CR":
				return Country.CostaRica;
			case "DO":
				return Country.DominicanRepublic;
			case "EC":
				return Country.Ecuador;
			case "GT":
				return Country.Guatemala;
			case "HN":
				return Country.Honduras;
			case "MX":
				return Country.Mexico;
			case "NI":
				return Country.Nicaragua;
			case "PA":
				return Country.Panama;
			case "PE":
				return Country.Peru;
			case "PR":
				return Country.PuertoRico;
			case "PY":
				return Country.Paraguay;
			case "SV":
				return Country.ElSalvador;
			case "UY":
				return Country.Uruguay;
			case "VE":
				return Country.Venezuela;
			case "EE":
				return Country.Estonia;
			case "IR":
				return Country.Iran;
			case "FI":
				return Country.Finland;
			case "SE":
				return Country.Sweden;
			case "FO":
				return Country.FaroeIslands;
			case "BE":
				return Country.Belgium;
			case "FR":
				return Country.France;
			case "MC":
				return Country.Monaco;
			case "IN":
				return Country.India;
			case "IL":
				return Country.Israel;
			case "HR":
				return Country.Croatia;
			case "HU":
				return Country.Hungary;
			case "AM":
				return Country.Armenia;
			case "ID":
				return Country.Indonesia;
			case "IS":
				return Country.Iceland;
			case "IT":
				return Country.Italy;
			case "JP":
				return Country.Japan;
			case "GE":
				return Country.Georgia;
			case "KZ":
				return Country.Kazakhstan;
			case "KR":
				return Country.Korea;
			case "KG":
				return Country.Kyrgyzstan;
			case "LT":
				return Country.Lithuania;
			case "LV":
				return Country.Latvia;
			case "MK":
				return Country.Macedonia;
			case "MN":
				return Country.Mongolia;
			case "BN":
				return Country.Brunei;
			case "MY":
				return Country.Malaysia;
			case "MT":
				return Country.Malta;
			case "NO":
				return Country.Norway;
			case "NL":
				return Country.Netherlands;
			case "PL":
				return Country.Poland;
			case "BR":
				return Country.Brazil;
			case "PT":
				return Country.Portugal;
			case "RO":
				return Country.Romania;
			case "RU":
				return Country.Russia;
			case "SK":
				return Country.Slovakia;
			case "SI":
				return Country.Slovenia;
			case "AL":
				return Country.Albania;
			// "CS" is the region part of both Serbian culture constants, so it returns
			// Country.Serbia.
			case "CS":
				return Country.Serbia;
			case "KE":
				return Country.Kenya;
			case "TH":
				return Country.Thailand;
			case "TR":
				return Country.Turkey;
			case "UA":
				return Country.Ukraine;
			case "PK":
				return Country.Pakistan;
			case "UZ":
				return Country.Uzbekistan;
			case "VN":
				return Country.Vietnam;
			case "CN":
			// "CN" and "CHS" share one return, so "zh-CN" and "zh-CHS" both give Country.China.
			case "CHS":
				return Country.China;
			case "HK":
				return Country.HongKong;
			case "MO":
				return Country.Macao;
			case "SG":
				return Country.Singapore;
			case "TW":
			// "TW" and "CHT" share one return, so "zh-TW" and "zh-CHT" both give Country.Taiwan.
			case "CHT":
				return Country.Taiwan;
			// Any region part not listed above, including a non-empty unlisted one such as "XX",
			// ends here.
			default:
				return Country.Unknown;
			}
		}

		/// <summary>
		/// Gives a fixed English name for each Country that GetRegion can return, and an empty
		/// string for anything else, including Country.Unknown. The names do not depend on the
		/// current culture.
		/// </summary>
		public static string GetRegionName(Country country)
		{
			// Every Country returned by GetRegion except Unknown has its own case here, so a
			// display name built from a culture constant is never empty.
			switch (country)
			{
			case Country.Neutral:
				return "Neutral";
			case Country.SouthAfrica:
				return "South Africa";
			case Country.UnitedArabEmirates:
				return "UAE";
			case Country.Bahrain:
				return "Bahrain";
			case Country.Algeria:
				return "Algeria";
			case Country.Egypt:
				return "Egypt";
			case Country.Iraq:
				return "Iraq";
			case Country.Jordan:
				return "Jordan";
			case Country.Kuwait:
				return "Kuwait";
			case Country.Lebanon:
				return "Lebanon";
			case Country.Libya:
				return "Libya";
			case Country.Morocco:
				return "Morocco";
			case Country.Oman:
				return "Oman";
			case Country.Qatar:
				return "Qatar";
			case Country.SaudiArabia:
				return "Saudi Arabia";
			case Country.Syria:
				return "Syria";
			case Country.Tunisia:
				return "Tunisia";
			case Country.Yemen:
				return "Yemen";
			case Country.Azerbaijan:
				return "Azerbaijan";
			case Country.Belarus:
				return "Belarus";
			case Country.Bulgaria:
				return "Bulgaria";
			case Country.Bosnia:
				return "Bosnia";
			case Country.Spain:
				return "Spain";
			case Country.CzechRepublic:
				return "Czech Republic";
			case Country.UnitedKingdom:
				return "United Kingdom";
			case Country.Denmark:
				return "Denmark";
			case Country.Austria:
				return "Austria";
			case Country.Germany:
				return "Germany";
			case Country.Switzerland:
				return "Switzerland";
			case Country.Liechtenstein:
				return "Liechtenstein";
			case Country.Luxembourg:
				return "Luxembourg";
			case Country.Maldives:
				return "Maldives";
			case Country.Greece:
				return "Greece";
			case Country.Caribbean:
				return "Caribbean";
			case Country.Australia:
				return "Australia";
			case Country.Belize:
				return "Belize";
			case Country.Canada:
				return "Canada";
			case Country.Ireland:
				return "Ireland";
			case Country.Jamaica:
				return "Jamaica";
			case Country.NewZealand:
				return "New Zealand";
			case Country.Philippines:
				return "Philippines";
			case Country.TrinidadAndTobago:
				return "Trinidad and Tobago";
			case Country.UnitedStates:
				return "United States";
			case Country.Zimbabwe:
				return "Zimbabwe";
			case Country.Argentina:
				return "Argentina";
			case Country.Bolivia:
				return "Bolivia";
			case Country.Chile:
				return "Chile";
			case Country.Colombia:
				return "Colombia";
			case Country.CostaRica:
				return "Costa Rica";
			case Country.DominicanRepublic:
				return "Dominican Republic";
			case Country.Ecuador:
				return "Ecuador";
			case Country.Guatemala:
				return "Guatemala";
			case Country.Honduras:
				return "Honduras";
			case Country.Mexico:
				return "Mexico";
			case Country.Nicaragua:
				return "Nicaragua";
			case Country.Panama:
				return "Panama";
			case Country.Peru:
				return "Peru";
			case Country.PuertoRico:
				return "Puerto Rico";
			case Country.Paraguay:
				return "Paraguay";
			case Country.ElSalvador:
				return "El Salvador";
			case Country.Uruguay:
				return "Uruguay";
			case Country.Venezuela:
				return "Venezuela";
			case Country.Estonia:
				return "Estonia";
			case Country.Iran:
				return "Iran";
			case Country.Finland:
				return "Finland";
			case Country.Sweden:
				return "Sweden";
			case Country.FaroeIslands:
				return "Faroe Islands";
			case Country.Belgium:
				return "Belgium";
			case Country.France:
				return "France";
			case Country.Monaco:
				return "Monaco";
			case Country.India:
				return "India";
			case Country.Israel:
				return "Israel";
			case Country.Croatia:
				return "Croatia";
			case Country.Hungary:
				return "Hungary";
			case Country.Armenia:
				return "Armenia";
			case Country.Indonesia:
				return "Indonesia";
			case Country.Iceland:
				return "Iceland";
			case Country.Italy:
				return "Italy";
			case Country.Japan:
				return "Japan";
			case Country.Georgia:
				return "Georgia";
			case Country.Kazakhstan:
				return "Kazakhstan";
			case Country.Korea:
				return "Korea";
			case Country.Kyrgyzstan:
				return "Kyrgyzstan";
			case Country.Lithuania:
				return "Lithuania";
			case Country.Latvia:
				return "Latvia";
			case Country.Macedonia:
				return "Macedonia";
			case Country.Mongolia:
				return "Mongolia";
			case Country.Brunei:
				return "Brunei";
			case Country.Malaysia:
				return "Malaysia";
			case Country.Malta:
				return "Malta";
			case Country.Norway:
				return "Norway";
			case Country.Netherlands:
				return "Netherlands";
			case Country.Poland:
				return "Poland";
			case Country.Brazil:
				return "Brazil";
			case Country.Portugal:
				return "Portugal";
			case Country.Romania:
				return "Romania";
			case Country.Russia:
				return "Russia";
			case Country.Slovakia:
				return "Slovakia";
			case Country.Slovenia:
				return "Slovenia";
			case Country.Albania:
				return "Albania";
			case Country.Serbia:
				return "Serbia";
			case Country.Kenya:
				return "Kenya";
			// In C# the position of the default label inside a switch does not matter: it runs
			// only when no case matches. The cases after it, from Thailand to Taiwan, still return
			// their own names, and Country.Unknown or any undeclared numeric value returns "".
			default:
				return "";
			case Country.Thailand:
				return "Thailand";
			case Country.Turkey:
				return "Turkey";
			case Country.Ukraine:
				return "Ukraine";
			case Country.Pakistan:
				return "Pakistan";
			case Country.Uzbekistan:
				return "Uzbekistan";
			case Country.Vietnam:
				return "Vietnam";
			case Country.China:
				return "China";
			case Country.HongKong:
				return "Hong Kong";
			case Country.Macao:
				return "Macao";
			case Country.Singapore:
				return "Singapore";
			case Country.Taiwan:
				return "Taiwan";
			}
		}

		/// <summary>
		/// A name that gives Country.Unknown, such as "en-us", becomes the empty string, while a
		/// name with no region part becomes "Neutral". Callers can therefore tell the two apart by
		/// the result. A null cultureName throws from GetRegion.
		/// </summary>
		public static string GetRegionNameByCulture(string cultureName)
		{
			return GetRegionName(GetRegion(cultureName));
		}

		/// <summary>
		/// The list follows the order of Enum.GetValues, which sorts by the underlying numeric
		/// value rather than by declaration order.
		/// </summary>
		public static List<Country> GetAllRegions()
		{
			List<Country> list = new List<Country>();
			// The foreach casts each boxed enum value to int, and each int is then turned back
			// into a Country by AppHelpers.ToEnumValue.
			foreach (int value in Enum.GetValues(typeof(Country)))
			{
				// Each value is converted inside its own try block, so a failure on one value does
				// not stop the loop.
				try
				{
					// Country.Unknown is passed as the second argument to the helper, and whatever
					// the helper returns for this value is added to the list.
					list.Add(AppHelpers.ToEnumValue<Country>(value, Country.Unknown));
				}
				catch
				{
				}
			}
			// Values whose conversion threw are missing from the returned list, so it can be
			// shorter than the number of declared Country values. It is never null.
			return list;
		}
	}
}
