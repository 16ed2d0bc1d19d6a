/*
 * Turns culture names such as "en-US" into a Country value and then into English display text.
 * ParseRegion splits the name on hyphens, keeps only the last part and matches it exactly against
 * a switch of region codes. GetRegionName maps that Country to a name through a second switch, and
 * GetRegionNameFromCulture runs the two in that order. The string constants are culture names
 * whose last parts are all keys of the first switch. GetAllRegions walks the members of Country
 * and converts each through a helper, apart from both switches. Nothing is stored between calls,
 * so the methods can be called in any order.
 */
using App.Security;
using App.Helpers;
using System;
using System.Collections.Generic;
namespace CultureLookup
{
    /// <summary>
    /// The class is static and holds no fields, so no call depends on an earlier one. Being
    /// internal, its constants and methods are reachable only from code in the same assembly.
    /// </summary>
    internal static class CultureTable
    {
		/// <summary>
		/// Split on hyphens, this empty name yields a single empty part. ParseRegion then leaves
		/// the region empty and returns Neutral, and GetRegionName turns that into "Neutral".
		/// </summary>
		public const string Invariant = "";

		/// <summary>
		/// Each constant from here on is a culture name whose last hyphen-separated part is a key
		/// in ParseRegion's switch, so none of them resolves to Unknown. They are laid out largely
		/// so that names sharing a region sit together: the six "-ZA" names all give SouthAfrica
		/// whatever their language part.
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

		/// <summary>
		/// Its region part "SY" gives Syria, the same result as ArSy above. The language part plays
		/// no role in the lookup.
		/// </summary>
		public const string SyrSy = "syr-SY";

		public const string ArTn = "ar-TN";

		public const string ArYe = "ar-YE";

		/// <summary>
		/// Three-part names keep an extra subtag in the middle. ParseRegion reads only the last
		/// part, so this and AzLatnAz both give Azerbaijan.
		/// </summary>
		public const string AzCyrlAz = "az-Cyrl-AZ";

		public const string AzLatnAz = "az-Latn-AZ";

		public const string BeBy = "be-BY";

		public const string BgBg = "bg-BG";

		/// <summary>
		/// The four names ending in "-BA" differ in language and middle subtag, yet all give
		/// Bosnia. The region result alone can't tell them apart.
		/// </summary>
		public const string BsLatnBa = "bs-Latn-BA";

		public const string HrBa = "hr-BA";

		public const string SrCyrlBa = "sr-Cyrl-BA";

		public const string SrLatnBa = "sr-Latn-BA";

		public const string CaEs = "ca-ES";

		/// <summary>
		/// The four "-ES" names give Spain for each of their language parts. Likewise the "-CH"
		/// trio gives Switzerland, and the "-LU", "-BE" and "-CA" pairs each give one country.
		/// </summary>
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
		/// Its region part is the three-digit "029", not two letters. The switch has a matching
		/// string key that gives Caribbean, so the numeric form needs no special handling.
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

		/// <summary>
		/// Like every constant here, its region letters are upper case, which is what the exact,
		/// case-sensitive switch keys need. A caller that builds names itself must keep that casing
		/// to get the same result.
		/// </summary>
		public const string EnUs = "en-US";

		public const string EnZw = "en-ZW";

		public const string EsAr = "es-AR";

		public const string EsBo = "es-BO";

		/// <summary>
		/// A three-letter language part changes nothing, because only the text after the last
		/// hyphen is read. This gives Bolivia, just as EsBo does.
		/// </summary>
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

		/// <summary>
		/// Same language as SvSe but a different region. This gives Finland while SvSe gives
		/// Sweden, because the region decides the result and the language is ignored.
		/// </summary>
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

		/// <summary>
		/// The five "-NO" names, including the Sami ones further down, all give Norway.
		/// </summary>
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
		/// This and SrLatnCs end in "CS", which ParseRegion maps to Serbia. Both therefore give the
		/// name "Serbia".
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
		/// Ends in "CHS" rather than a two-letter code. ParseRegion maps that tail to China
		/// alongside "CN", so this and ZhCn give the same name.
		/// </summary>
		public const string ZhChs = "zh-CHS";

		public const string ZhHk = "zh-HK";

		public const string ZhMo = "zh-MO";

		public const string ZhSg = "zh-SG";

		public const string ZhTw = "zh-TW";

		/// <summary>
		/// Ends in "CHT", which ParseRegion maps to Taiwan together with "TW".
		/// </summary>
		public const string ZhCht = "zh-CHT";

        /// <summary>
        /// Returns a Country chosen by the text after the last hyphen of cultureName. A null name
        /// throws NullReferenceException at the Split call, before any matching; any other string
        /// returns without throwing. For example, "de-AT" gives Austria, "az-Latn-AZ" gives
        /// Azerbaijan and "xx-QQ" gives Unknown.
        /// </summary>
        public static Country ParseRegion(string cultureName)
        {
            // Splitting on the single hyphen character keeps empty parts. So "en--US" gives ["en",
            // "", "US"] and still ends in "US", while "-" alone gives two empty parts and so
            // Neutral.
            string[] parts = cultureName.Split("-".ToCharArray());
            string regionCode = "";
            // A name with no hyphen, such as "fr", counts as having no region. The language code
            // is never read as a country, and the result is Neutral.
            if (parts.Length > 1)
            {
                // The last part is taken so that script subtags are skipped: "sr-Latn-BA" gives
                // "BA". A trailing hyphen, as in "en-", leaves an empty last part and so gives
                // Neutral.
                regionCode = parts[parts.Length - 1];
            }
            // Matching is exact and case-sensitive. "en-us" gives "us", matches no case and falls
            // to Unknown.
            switch (regionCode)
            {
                // No region at all gives Neutral ("Neutral"). This is kept apart from an
                // unrecognised region, which gives Unknown.
                case "":
                    return Country.Neutral;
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
                // The switch compares whole strings, so "029" is just another key. It must match
                // exactly, and "29" would give Unknown.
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
                // "CS" is matched as the region here, so "sr-Latn-CS" and "sr-Cyrl-CS" both
                // resolve to Serbia.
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
                // An empty case label falls through to the next one, so the country code "CN" and
                // the tail "CHS" of "zh-CHS" share this return.
                case "CN":
                case "CHS":
                    return Country.China;
                case "HK":
                    return Country.HongKong;
                case "MO":
                    return Country.Macao;
                case "SG":
                    return Country.Singapore;
                // As with China, two keys share this return: "TW" and the "CHT" tail of ZhCht.
                case "TW":
                case "CHT":
                    return Country.Taiwan;
                // Any region not listed above gives Unknown. GetRegionName turns Unknown into an
                // empty string, so new codes must be added here and there to get a name.
                default:
                    return Country.Unknown;
            }
        }

        /// <summary>
        /// Turns a Country into English display text through a switch with one case for each value
        /// ParseRegion can return besides Unknown. So every ParseRegion result except Unknown has a
        /// non-empty name. Most names are the member name with spaces added, as in "Costa Rica" or
        /// "Trinidad and Tobago".
        /// </summary>
        public static string GetRegionName(Country country)
        {
            switch (country)
            {
                // Neutral is the no-region result from ParseRegion. It has a real display name,
                // unlike Unknown.
                case Country.Neutral:
                    return "Neutral";
                case Country.SouthAfrica:
                    return "South Africa";
                // Abbreviated, unlike the spelled-out names around it. Text built from this result
                // differs in form from entries such as "Saudi Arabia" or "United Kingdom".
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
                // A region rather than a single country, reached from ParseRegion only through the
                // "029" code.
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
                // Reached from ParseRegion only through the "CS" tail.
                case Country.Serbia:
                    return "Serbia";
                case Country.Kenya:
                    return "Kenya";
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
                // ParseRegion gives China for both "CN" and "CHS", so both forms end at this one
                // name.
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
                // Unknown and any value without a case give an empty string, never null. Callers
                // can tell "unknown" by the empty result.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Combines the two lookups, with the same null and case rules as ParseRegion. "en-US"
        /// gives UnitedStates, then "United States". A bare "en" gives "Neutral", and "xx-QQ" gives "".
        /// </summary>
        public static string GetRegionNameFromCulture(string cultureName)
        {
            // Traced through: "sr-Cyrl-BA" splits into three parts, the last, "BA", gives Bosnia,
            // and the name is "Bosnia". "en-GB" gives UnitedKingdom and then "United Kingdom".
            return GetRegionName(ParseRegion(cultureName));
        }

        /// <summary>
        /// Builds a fresh list on each call, so a caller may change it without touching other
        /// callers. Every declared member is offered, including Unknown and Neutral.
        /// </summary>
        public static List<Country> GetAllRegions()
        {
            // Filled in the order Enum.GetValues returns, which is by the members' numeric values.
            // That order is unrelated to the order of the cases in the two switches above.
            List<Country> list = new List<Country>();
            // The foreach casts each enum value to int, so the helper receives the number rather
            // than the enum and turns it back into a Country.
            foreach (int num in Enum.GetValues(typeof(Country)))
            {
                // If a conversion throws, the empty catch drops that member and the loop goes on.
                // The list then leaves that value out, but GetAllRegions itself does not fail
                // because of it.
                try
                {
                    // Unknown is the fallback passed to the conversion helper for this value.
                    list.Add(AppHelpers.ToEnumValue<Country>(num, Country.Unknown));
                }
                catch
                {
                }
            }
            // Returned even when no member was added. Callers always get a list object, never
            // null.
            return list;
        }
    }
}
