using App.Security;
using App.Helpers;
using System;
using System.Collections.Generic;
namespace CultureLookup
{
    /// <summary>
    /// Maps culture names such as "en-US" to a Country by their region part, and each Country to a
    /// fixed English display name. All members are static and keep no state, so calls do not depend
    /// on one another.
    /// </summary>
    internal static class CultureTable
    {
		// 字段

		public const string Invariant = "";

		/// <summary>
		/// The culture names are grouped by the region that ParseRegion reads from them. Only the
		/// text after the last hyphen matters, so every name in this group resolves to the same
		/// country as "ZA".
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
		/// Three-part names carry a script in the middle. ParseRegion skips it and uses the last
		/// part, so both Azerbaijani forms give the "AZ" country.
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
		/// The region here is the number "029", not a two-letter code. ParseRegion matches it as
		/// its own literal case.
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
		/// The region part is "CS", which ParseRegion maps to the country named "Serbia".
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
		/// This name ends in "CHS" rather than a country code. ParseRegion treats "CHS" exactly
		/// like "CN".
		/// </summary>
		public const string ZhChs = "zh-CHS";

		public const string ZhHk = "zh-HK";

		public const string ZhMo = "zh-MO";

		public const string ZhSg = "zh-SG";

		public const string ZhTw = "zh-TW";

		/// <summary>
		/// This name ends in "CHT". ParseRegion treats "CHT" exactly like "TW".
		/// </summary>
		public const string ZhCht = "zh-CHT";

		// 方法

        public static Country ParseRegion(string cultureName)
        {
            // A null cultureName throws NullReferenceException here. An empty name yields one
            // empty part, which ends as the neutral result below.
            string[] array = cultureName.Split("-".ToCharArray());
            string text = "";
            // A name with no hyphen, such as "fr", counts as having no region. The language code
            // is never read as a country, and the result is const_1.
            if (array.Length > 1)
            {
                // The last part is taken so that script subtags are skipped: "sr-Latn-BA" gives
                // "BA". A trailing hyphen, as in "en-", leaves an empty last part and so gives
                // const_1.
                text = array[array.Length - 1];
            }
            string text2 = text;
            // Matching is exact and case-sensitive. "en-us" gives "us", matches no case and falls
            // to const_0.
            switch (text2)
            {
                // No region at all gives const_1 ("Neutral"). This is kept apart from an
                // unrecognised region, which gives const_0.
                case "":
                    return Country.const_1;
                case "ZA":
                    return Country.const_2;
                case "AE":
                    return Country.const_3;
                case "BH":
                    return Country.const_4;
                case "DZ":
                    return Country.const_5;
                case "EG":
                    return Country.const_6;
                case "IQ":
                    return Country.const_7;
                case "JO":
                    return Country.const_8;
                case "KW":
                    return Country.const_9;
                case "LB":
                    return Country.const_10;
                case "LY":
                    return Country.const_11;
                case "MA":
                    return Country.const_12;
                case "OM":
                    return Country.const_13;
                case "QA":
                    return Country.const_14;
                case "SA":
                    return Country.const_15;
                case "SY":
                    return Country.const_16;
                case "TN":
                    return Country.const_17;
                case "YE":
                    return Country.const_18;
                case "AZ":
                    return Country.const_19;
                case "BY":
                    return Country.const_20;
                case "BG":
                    return Country.const_21;
                case "BA":
                    return Country.const_22;
                case "ES":
                    return Country.const_23;
                case "CZ":
                    return Country.const_24;
                case "GB":
                    return Country.const_25;
                case "DK":
                    return Country.const_26;
                case "AT":
                    return Country.const_27;
                case "DE":
                    return Country.const_28;
                case "CH":
                    return Country.const_29;
                case "LI":
                    return Country.const_30;
                case "LU":
                    return Country.const_31;
                case "MV":
                    return Country.const_32;
                case "GR":
                    return Country.const_33;
                // Numeric region code. It must stay a quoted string, since the parts are compared
                // as text.
                case "029":
                    return Country.const_34;
                case "AU":
                    return Country.const_35;
                case "BZ":
                    return Country.const_36;
                case "CA":
                    return Country.const_37;
                case "IE":
                    return Country.const_38;
                case "JM":
                    return Country.const_39;
                case "NZ":
                    return Country.const_40;
                case "PH":
                    return Country.const_41;
                case "TT":
                    return Country.const_42;
                case "US":
                    return Country.const_43;
                case "ZW":
                    return Country.const_44;
                case "AR":
                    return Country.const_45;
                case "BO":
                    return Country.const_46;
                case "CL":
                    return Country.const_47;
                case "CO":
                    return Country.const_48;
                case "CR":
                    return Country.const_49;
                case "DO":
                    return Country.const_50;
                case "EC":
                    return Country.const_51;
                case "GT":
                    return Country.const_52;
                case "HN":
                    return Country.const_53;
                case "MX":
                    return Country.const_54;
                case "NI":
                    return Country.const_55;
                case "PA":
                    return Country.const_56;
                case "PE":
                    return Country.const_57;
                case "PR":
                    return Country.const_58;
                case "PY":
                    return Country.const_59;
                case "SV":
                    return Country.const_60;
                case "UY":
                    return Country.const_61;
                case "VE":
                    return Country.const_62;
                case "EE":
                    return Country.const_63;
                case "IR":
                    return Country.const_64;
                case "FI":
                    return Country.const_65;
                case "SE":
                    return Country.const_66;
                case "FO":
                    return Country.const_67;
                case "BE":
                    return Country.const_68;
                case "FR":
                    return Country.const_69;
                case "MC":
                    return Country.const_70;
                case "IN":
                    return Country.const_71;
                case "IL":
                    return Country.const_72;
                case "HR":
                    return Country.const_73;
                case "HU":
                    return Country.const_74;
                case "AM":
                    return Country.const_75;
                case "ID":
                    return Country.const_76;
                case "IS":
                    return Country.const_77;
                case "IT":
                    return Country.const_78;
                case "JP":
                    return Country.const_79;
                case "GE":
                    return Country.const_80;
                case "KZ":
                    return Country.const_81;
                case "KR":
                    return Country.const_82;
                case "KG":
                    return Country.const_83;
                case "LT":
                    return Country.const_84;
                case "LV":
                    return Country.const_85;
                case "MK":
                    return Country.const_86;
                case "MN":
                    return Country.const_87;
                case "BN":
                    return Country.const_88;
                case "MY":
                    return Country.const_89;
                case "MT":
                    return Country.const_90;
                case "NO":
                    return Country.const_91;
                case "NL":
                    return Country.const_92;
                case "PL":
                    return Country.const_93;
                case "BR":
                    return Country.const_94;
                case "PT":
                    return Country.const_95;
                case "RO":
                    return Country.const_96;
                case "RU":
                    return Country.const_97;
                case "SK":
                    return Country.const_98;
                case "SI":
                    return Country.const_99;
                case "AL":
                    return Country.const_100;
                // "CS" is matched as the region here, so "sr-Latn-CS" and "sr-Cyrl-CS" both
                // resolve to const_101.
                case "CS":
                    return Country.const_101;
                case "KE":
                    return Country.const_102;
                case "TH":
                    return Country.const_103;
                case "TR":
                    return Country.const_104;
                case "UA":
                    return Country.const_105;
                case "PK":
                    return Country.const_106;
                case "UZ":
                    return Country.const_107;
                case "VN":
                    return Country.const_108;
                // "CN" and "CHS" fall through to one country, so "zh-CN" and "zh-CHS" give the
                // same result.
                case "CN":
                case "CHS":
                    return Country.const_109;
                case "HK":
                    return Country.const_110;
                case "MO":
                    return Country.const_111;
                case "SG":
                    return Country.const_112;
                // "TW" and "CHT" fall through to one country, so "zh-TW" and "zh-CHT" give the
                // same result.
                case "TW":
                case "CHT":
                    return Country.const_113;
                // Any region not listed above gives const_0. GetRegionName turns const_0 into an
                // empty string, so new codes must be added here and there to get a name.
                default:
                    return Country.const_0;
            }
        }

        public static string GetRegionName(Country country)
        {
            // The reverse of ParseRegion's mapping. The names are fixed English text and do not
            // follow the current UI culture.
            switch (country)
            {
                // const_1 is the no-region result from ParseRegion. It has a real display name,
                // unlike const_0.
                case Country.const_1:
                    return "Neutral";
                case Country.const_2:
                    return "South Africa";
                case Country.const_3:
                    return "UAE";
                case Country.const_4:
                    return "Bahrain";
                case Country.const_5:
                    return "Algeria";
                case Country.const_6:
                    return "Egypt";
                case Country.const_7:
                    return "Iraq";
                case Country.const_8:
                    return "Jordan";
                case Country.const_9:
                    return "Kuwait";
                case Country.const_10:
                    return "Lebanon";
                case Country.const_11:
                    return "Libya";
                case Country.const_12:
                    return "Morocco";
                case Country.const_13:
                    return "Oman";
                case Country.const_14:
                    return "Qatar";
                case Country.const_15:
                    return "Saudi Arabia";
                case Country.const_16:
                    return "Syria";
                case Country.const_17:
                    return "Tunisia";
                case Country.const_18:
                    return "Yemen";
                case Country.const_19:
                    return "Azerbaijan";
                case Country.const_20:
                    return "Belarus";
                case Country.const_21:
                    return "Bulgaria";
                case Country.const_22:
                    return "Bosnia";
                case Country.const_23:
                    return "Spain";
                case Country.const_24:
                    return "Czech Republic";
                case Country.const_25:
                    return "United Kingdom";
                case Country.const_26:
                    return "Denmark";
                case Country.const_27:
                    return "Austria";
                case Country.const_28:
                    return "Germany";
                case Country.const_29:
                    return "Switzerland";
                case Country.const_30:
                    return "Liechtenstein";
                case Country.const_31:
                    return "Luxembourg";
                case Country.const_32:
                    return "Maldives";
                case Country.const_33:
                    return "Greece";
                case Country.const_34:
                    return "Caribbean";
                case Country.const_35:
                    return "Australia";
                case Country.const_36:
                    return "Belize";
                case Country.const_37:
                    return "Canada";
                case Country.const_38:
                    return "Ireland";
                case Country.const_39:
                    return "Jamaica";
                case Country.const_40:
                    return "New Zealand";
                case Country.const_41:
                    return "Philippines";
                case Country.const_42:
                    return "Trinidad and Tobago";
                case Country.const_43:
                    return "United States";
                case Country.const_44:
                    return "Zimbabwe";
                case Country.const_45:
                    return "Argentina";
                case Country.const_46:
                    return "Bolivia";
                case Country.const_47:
                    return "Chile";
                case Country.const_48:
                    return "Colombia";
                case Country.const_49:
                    return "Costa Rica";
                case Country.const_50:
                    return "Dominican Republic";
                case Country.const_51:
                    return "Ecuador";
                case Country.const_52:
                    return "Guatemala";
                case Country.const_53:
                    return "Honduras";
                case Country.const_54:
                    return "Mexico";
                case Country.const_55:
                    return "Nicaragua";
                case Country.const_56:
                    return "Panama";
                case Country.const_57:
                    return "Peru";
                case Country.const_58:
                    return "Puerto Rico";
                case Country.const_59:
                    return "Paraguay";
                case Country.const_60:
                    return "El Salvador";
                case Country.const_61:
                    return "Uruguay";
                case Country.const_62:
                    return "Venezuela";
                case Country.const_63:
                    return "Estonia";
                case Country.const_64:
                    return "Iran";
                case Country.const_65:
                    return "Finland";
                case Country.const_66:
                    return "Sweden";
                case Country.const_67:
                    return "Faroe Islands";
                case Country.const_68:
                    return "Belgium";
                case Country.const_69:
                    return "France";
                case Country.const_70:
                    return "Monaco";
                case Country.const_71:
                    return "India";
                case Country.const_72:
                    return "Israel";
                case Country.const_73:
                    return "Croatia";
                case Country.const_74:
                    return "Hungary";
                case Country.const_75:
                    return "Armenia";
                case Country.const_76:
                    return "Indonesia";
                case Country.const_77:
                    return "Iceland";
                case Country.const_78:
                    return "Italy";
                case Country.const_79:
                    return "Japan";
                case Country.const_80:
                    return "Georgia";
                case Country.const_81:
                    return "Kazakhstan";
                case Country.const_82:
                    return "Korea";
                case Country.const_83:
                    return "Kyrgyzstan";
                case Country.const_84:
                    return "Lithuania";
                case Country.const_85:
                    return "Latvia";
                case Country.const_86:
                    return "Macedonia";
                case Country.const_87:
                    return "Mongolia";
                case Country.const_88:
                    return "Brunei";
                case Country.const_89:
                    return "Malaysia";
                case Country.const_90:
                    return "Malta";
                case Country.const_91:
                    return "Norway";
                case Country.const_92:
                    return "Netherlands";
                case Country.const_93:
                    return "Poland";
                case Country.const_94:
                    return "Brazil";
                case Country.const_95:
                    return "Portugal";
                case Country.const_96:
                    return "Romania";
                case Country.const_97:
                    return "Russia";
                case Country.const_98:
                    return "Slovakia";
                case Country.const_99:
                    return "Slovenia";
                case Country.const_100:
                    return "Albania";
                case Country.const_101:
                    return "Serbia";
                case Country.const_102:
                    return "Kenya";
                case Country.const_103:
                    return "Thailand";
                case Country.const_104:
                    return "Turkey";
                case Country.const_105:
                    return "Ukraine";
                case Country.const_106:
                    return "Pakistan";
                case Country.const_107:
                    return "Uzbekistan";
                case Country.const_108:
                    return "Vietnam";
                case Country.const_109:
                    return "China";
                case Country.const_110:
                    return "Hong Kong";
                case Country.const_111:
                    return "Macao";
                case Country.const_112:
                    return "Singapore";
                case Country.const_113:
                    return "Taiwan";
                // const_0 and any value without a case give an empty string, never null. Callers
                // can tell "unknown" by the empty result.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Combines the two lookups, with the same null and case rules as ParseRegion. "en-US"
        /// gives const_43, then "United States". A bare "en" gives "Neutral", and "xx-QQ" gives "".
        /// </summary>
        public static string GetRegionNameFromCulture(string cultureName)
        {
            return GetRegionName(ParseRegion(cultureName));
        }

        /// <summary>
        /// Builds a fresh list on each call, so a caller may change it without touching other
        /// callers. Every declared member is offered, including const_0 and const_1.
        /// </summary>
        public static List<Country> GetAllRegions()
        {
            List<Country> list = new List<Country>();
            // Enum.GetValues returns the members sorted by their numeric value, and the list keeps
            // that order. Each value is read through an int loop variable.
            foreach (int num in Enum.GetValues(typeof(Country)))
            {
                // A value whose conversion throws is left out silently. The list can then be
                // shorter than the enum, and no error reaches the caller.
                try
                {
                    // const_0 is the fallback passed to the conversion helper for this value.
                    list.Add(AppHelpers.ToEnumValue<Country>(num, Country.const_0));
                }
                catch
                {
                }
            }
            // Empty only if every conversion threw. It is never null.
            return list;
        }
    }
}
