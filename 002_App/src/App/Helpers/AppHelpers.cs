/*
 * Static helpers shared across a Windows Forms application. They cover forgiving converters that
 * turn bad input into 0, "", 0.0 or DateTime.MaxValue, string and path slicing, card-number checks
 * and LRC framing for host messages, text and event logging, registry access, form placement and
 * animation through user32 and gdi32, screen capture and JPEG encoding, and encryption wrappers.
 * Most converters run through IsNumeric, ToInt, ToDecimal and ToDateTime, and the date formatters
 * treat DateTime.MaxValue as "no date", so that sentinel runs through the whole class.
 * Process-wide state lives in static fields: UI colors, decimal-place settings, two data-folder
 * overrides whose blank value means the executable's folder, a last-error string, a flag and one
 * RSA provider. InitializeRsaProvider must run before EncryptWithRsa or DecryptWithRsa, which
 * otherwise return "" and set RSALastError, and ReleaseRsaProvider clears it again; nothing here
 * takes a lock around these fields.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ComponentModel;
using System.Numerics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Management;
using System.Threading;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Microsoft.Win32;
using App.Animation;
using App.CardBrands;
using App.Lookup;
using App.Payments;
using App.Security;
using Hosting;

namespace App.Helpers
{
    /// <summary>
    /// Every member is static. The methods whose first parameter carries this are extension methods
    /// on String, Object, Int32, Decimal, DateTime and Nullable, so they show up on those types
    /// wherever App.Helpers is imported.
    /// </summary>
    internal static class AppHelpers
    {
        #region Constant
            public const Char BackspaceChar = (char)8;    
            public const Char CarriageReturnChar = (char)13;
            public const Char EscapeChar = '\u001B';
            /// <summary>
            /// This Windows line ending is used by every line-joining helper here. ReadTextFile
            /// also strips exactly one of these from the end of what it reads, which shapes how
            /// appended logs look.
            /// </summary>
            public const String LineBreak = "\r\n";
        #endregion

        #region Parameters
            /// <summary>
            /// Appearance values kept for other code. Nothing in this class reads them except
            /// through the matching properties, and the colors start as Color.Empty until set.
            /// </summary>
            private static Boolean _isBasicButton = false;
            private static System.Drawing.Color _basicButtonBackColor;
            private static System.Drawing.Color _basicButtonForeColor;
            private static System.Drawing.Color _basicButtonQtyColor;
            private static System.Drawing.Color _applicationBackgroundColor;
            /// <summary>
            /// Decimal-place settings with their defaults. Only CurrencyDecimals is read inside
            /// this class, by ScaleToCurrencyUnit; the others are merely stored for callers.
            /// </summary>
            private static Int32 _currencyDecimals = 2;
            private static Int32 _quantityDecimals = 4;
            private static Int32 _numericDecimals = 2;
            private static Int32 _exchangeRateDecimals = 3;
            private static Int32 _taxRateDecimals = 3;
            /// <summary>
            /// An empty or whitespace override means "use the executable's folder"; see
            /// CommonAppDataFolder and AlternateAppDataFolder.
            /// </summary>
            private static String _commonAppDataFolder = "";
            private static String _alternateAppDataFolder = "";
            /// <summary>
            /// A plain on/off value with no meaning inside this class; SetFlagState and
            /// GetFlagState are its only writer and reader.
            /// </summary>
            private static Boolean _flagState = false;
            /// <summary>
            /// The single slot for the latest error text, overwritten rather than appended;
            /// DecryptText resets it on every call.
            /// </summary>
            private static String _lastError = "";
        #endregion

        #region Properties
            public static Boolean IsBasicButton { get { return _isBasicButton; } set { _isBasicButton = value; } }
            public static System.Drawing.Color BasicButtonBackColor { get { return _basicButtonBackColor; } set { _basicButtonBackColor = value; } }
            public static System.Drawing.Color BasicButtonForeColor { get { return _basicButtonForeColor; } set { _basicButtonForeColor = value; } }
            public static System.Drawing.Color BasicButtonQtyColor { get { return _basicButtonQtyColor; } set { _basicButtonQtyColor = value; } }
            public static System.Drawing.Color ApplicationBackgroundColor { get { return _applicationBackgroundColor; } set { _applicationBackgroundColor = value; } }
        #endregion

        #region System Variables
            /// <summary>
            /// One process-wide value, also written by DecryptText.
            /// </summary>
            public static String GetLastError() { return _lastError; }
            /// <summary>
            /// Replaces the stored text outright. Any earlier message is lost, and a later
            /// DecryptText call overwrites this value as well.
            /// </summary>
            public static void SetLastError(String error) { _lastError = error; }
        #endregion

        #region Folders
            /// <summary>
            /// A non-blank override comes back with a backslash added if needed: "D:\Shop" becomes
            /// "D:\Shop\", and ApplicationLogFolder then gives "D:\Shop\Log". A blank override
            /// falls back to GetExecutableFolder(true). EnsureTrailingBackslash returns "" for a
            /// one-character value, so an override of "D" yields "" and the named folders become
            /// bare relative names like "Log".
            /// </summary>
            public static String CommonAppDataFolder
            {
                get
                {
                    if (_commonAppDataFolder.Trim().Length > 0) { return EnsureTrailingBackslash(_commonAppDataFolder); }
                    return GetExecutableFolder(true);
                }
                // Stored as given, with no check. A null value makes the getter throw when it
                // calls Trim.
                set { _commonAppDataFolder = value; }
            }

            /// <summary>
            /// Same rules as CommonAppDataFolder, with its own override. Both fall back to the same
            /// executable folder, so with no overrides the Alternate folders equal the primary
            /// ones.
            /// </summary>
            public static String AlternateAppDataFolder
            {
                get
                {
                    if (_alternateAppDataFolder.Trim().Length > 0) { return EnsureTrailingBackslash(_alternateAppDataFolder); }
                    return GetExecutableFolder(true);
                }
                set { _alternateAppDataFolder = value; }
            }

            /// <summary>
            /// Each name is appended with no trailing separator, so these are folder paths like
            /// "...\Data". Code that builds file names inside them must add the backslash itself,
            /// as AppendEventLog does with EnsureTrailingBackslash.
            /// </summary>
            public static String ApplicationDataFolder { get { return CommonAppDataFolder + "Data"; } }
            public static String ApplicationBackupFolder { get { return CommonAppDataFolder + "Backup"; } }
            public static String ApplicationExportFolder { get { return CommonAppDataFolder + "Export"; } }
            public static String ApplicationImportFolder { get { return CommonAppDataFolder + "Import"; } }
            public static String ApplicationLogFolder { get { return CommonAppDataFolder + "Log"; } }
            public static String ApplicationSupportFolder { get { return CommonAppDataFolder + "Support"; } }
            public static String ApplicationConfigurationFolder { get { return CommonAppDataFolder + "Configuration"; } }
            public static String ApplicationThemeFolder { get { return CommonAppDataFolder + "Theme"; } }
            public static String ApplicationPicturesFolder { get { return CommonAppDataFolder + "Pictures"; } }
            public static String ApplicationTransformFolder { get { return CommonAppDataFolder + "Transform"; } }
            public static String ApplicationLicenseFolder { get { return CommonAppDataFolder + "License"; } }
            public static String ApplicationConnectionFolder { get { return CommonAppDataFolder + "Connection"; } }

            /// <summary>
            /// Mirrors the list above, rooted at AlternateAppDataFolder, with the same twelve
            /// folder names.
            /// </summary>
            public static String AlternateApplicationDataFolder { get { return AlternateAppDataFolder + "Data"; } }
            public static String AlternateApplicationBackupFolder { get { return AlternateAppDataFolder + "Backup"; } }
            public static String AlternateApplicationExportFolder { get { return AlternateAppDataFolder + "Export"; } }
            public static String AlternateApplicationImportFolder { get { return AlternateAppDataFolder + "Import"; } }
            public static String AlternateApplicationLogFolder { get { return AlternateAppDataFolder + "Log"; } }
            public static String AlternateApplicationSupportFolder { get { return AlternateAppDataFolder + "Support"; } }
            public static String AlternateApplicationConfigurationFolder { get { return AlternateAppDataFolder + "Configuration"; } }
            public static String AlternateApplicationThemeFolder { get { return AlternateAppDataFolder + "Theme"; } }
            public static String AlternatePicturesFolder { get { return AlternateAppDataFolder + "Pictures"; } }
            public static String AlternateApplicationTransformFolder { get { return AlternateAppDataFolder + "Transform"; } }
            public static String AlternateApplicationLicenseFolder { get { return AlternateAppDataFolder + "License"; } }
            public static String AlternateApplicationConnectionFolder { get { return AlternateAppDataFolder + "Connection"; } }
        #endregion

        #region Resource Allocation with API
            /// <summary>
            /// Window-message call used only by DragFormWindow, which ignores its return value.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "SendMessage")]
            private extern static Int32 SendMessage(IntPtr windowHandle, Int32 message, Int32 wParam, Int32 lParam);
            /// <summary>
            /// Releases the mouse capture that the clicked control took on mouse-down, so the
            /// caption message sent next is handled as a fresh press.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
            private extern static Boolean ReleaseCapture();
            /// <summary>
            /// Returns a GDI region handle for a rounded rectangle; ApplyRoundedRegion and
            /// ApplyRoundedFormRegion wrap it with Region.FromHrgn.
            /// </summary>
            [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
            private static extern IntPtr CreateRoundRectRgn(Int32 left, Int32 top, Int32 right, Int32 bottom, Int32 ellipseWidth, Int32 ellipseHeight);
        #endregion

        #region Window Dragging
            /// <summary>
            /// DragFormWindow sends these two as a pair. A non-client left-button press reported at
            /// the caption makes Windows run its own move loop, so the form follows the mouse.
            /// </summary>
            private const Int32 NonClientLeftButtonDown = 0x00a1;
            private const Int32 CaptionHitTest = 2;
        #endregion

        #region Animation
            /// <summary>
            /// Flags for AnimateWindow, combined with bitwise OR in AnimateFormWindow. The
            /// horizontal and vertical pairs each give one direction, and AW_SLIDE, AW_CENTER and
            /// AW_BLEND choose the effect.
            /// </summary>
            public const Int32 AW_HOR_POSITIVE = 0x00000001;
            public const Int32 AW_HOR_NEGATIVE = 0x00000002;
            public const Int32 AW_VER_POSITIVE = 0x00000004;
            public const Int32 AW_VER_NEGATIVE = 0x00000008;
            public const Int32 AW_CENTER = 0x00000010;
            public const Int32 AW_HIDE = 0x00010000;
            public const Int32 AW_ACTIVATE = 0x00020000;
            public const Int32 AW_SLIDE = 0x00040000;
            public const Int32 AW_BLEND = 0x00080000;
            /// <summary>
            /// Public so callers can pass their own mix of flags. It returns zero when the call
            /// fails, and AnimateFormWindow discards that result.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "AnimateWindow", CharSet = CharSet.Auto)]
            public static extern int AnimateWindow(IntPtr windowHandle, int duration, int flags);
        #endregion

        #region Card Number Validate
           /// <summary>
           /// Maps each CardBrand member to display text. Any value without a case gives "Unknown",
           /// including an integer cast to CardBrand that names no member.
           /// </summary>
           public static String CardBrandName(CardBrand brand)
            {
                switch (brand)
                { 
                         case CardBrand.MasterCard:
                            return "Mastercard";
                         
                         case CardBrand.Visa:
                            return "Visa";

                         case CardBrand.AmericanExpress:
                            return "American Express";

                         case CardBrand.Discover:
                            return "Discover";

                         case CardBrand.CarteBlanche:
                            return "Carte Blanche";

                         case CardBrand.DinersClub:
                            return "Diners Club";

                         case CardBrand.EnRoute:
                            return "Enroute";

                         case CardBrand.Jcb:
                            return "JCB";

                         case CardBrand.Other:
                            return "Other";

                         default:
                            return "Unknown";

                }
            }
            /// <summary>
            /// Asks CardNumberParser for the brand and converts its integer value to CardType
            /// through ToEnumValue. The result therefore depends on the two enums sharing numbers:
            /// a brand value with no CardType member of the same number becomes CardType.Unknown.
            /// The Boolean parameter is not read.
            /// </summary>
            public static CardType ParseCardType(String cardNumber, Boolean unused)
            {
                CardBrand brand = CardNumberParser.GetCardBrand(cardNumber);

                return ((int)brand).ToEnumValue(CardType.Unknown);

            }
            /// <summary>
            /// Sets cardType first. Only the two card types tested below go on to the prefix
            /// tables; any other type returns false with isPrimaryRange false. The tables run in
            /// order: a six-digit table that reports isPrimaryRange true, then a nine-digit table
            /// and a second six-digit table that both report false. The first range that holds the
            /// prefix decides the result, and a number that matches none returns false with
            /// isPrimaryRange false.
            /// </summary>
            public static Boolean TryResolveCardType(String cardNumber, ref CardType cardType, ref Boolean isPrimaryRange)
            {
                cardType = ParseCardType(cardNumber, false);

                if ((cardType != CardType.MasterCard) && (cardType != CardType.Visa))
                {
                    isPrimaryRange = false;
                    return false;
                }
                
                int prefix = 0;

                // The leading six characters, as a number. "5405001234567890" gives 540500, which
                // lies in the first range, so the method returns true with isPrimaryRange true. A
                // shorter number is used whole: "5405" becomes 5405 and matches nothing here.
                // Non-digit text becomes 0 through ToInt.
                prefix = ToInt(TakeLeft2(cardNumber, 6));
                // Set before the tests so that any return from this first table carries true. A
                // prefix in these ranges is reported as primary even if a later table would also
                // hold it.
                isPrimaryRange = true;

                if (prefix >= 540500 && prefix <= 540599) { return true; }
                if (prefix >= 555000 && prefix <= 556999) { return true; }
                if (prefix >= 405501 && prefix <= 405504) { return true; }
                if (prefix >= 405550 && prefix <= 405554) { return true; }
                if (prefix >= 415928 && prefix <= 415928) { return true; }
                if (prefix >= 405501 && prefix <= 405504) { return true; }
                if (prefix >= 424604 && prefix <= 424605) { return true; }
                if (prefix >= 427533 && prefix <= 427533) { return true; }
                if (prefix >= 428800 && prefix <= 428899) { return true; }
                if (prefix >= 443085 && prefix <= 443085) { return true; }
                if (prefix >= 448400 && prefix <= 448699) { return true; }
                if (prefix >= 461500 && prefix <= 461599) { return true; }
                if (prefix >= 471500 && prefix <= 471699) { return true; }
                if (prefix >= 480400 && prefix <= 480499) { return true; }
                if (prefix >= 485900 && prefix <= 485999) { return true; }
                if (prefix >= 486500 && prefix <= 486699) { return true; }
                if (prefix >= 448460 && prefix <= 448611) { return true; }
                if (prefix >= 448613 && prefix <= 448699) { return true; }
                if (prefix >= 461400 && prefix <= 461499) { return true; }
                if (prefix >= 480700 && prefix <= 480899) { return true; }
                if (prefix >= 556000 && prefix <= 556999) { return true; }
                
                // Nine digits allow finer ranges. "5353171151234567" gives 535317115, which is
                // inside 535317110–535317119, so the result is true with isPrimaryRange false.
                prefix = ToInt(TakeLeft2(cardNumber, 9));
                isPrimaryRange = false;

                if (prefix >= 516315000 && prefix <= 516315999) { return true; }
                if (prefix >= 516325000 && prefix <= 516325999) { return true; }
                if (prefix >= 516349000 && prefix <= 516349999) { return true; }
                if (prefix >= 516369000 && prefix <= 516369999) { return true; }
                if (prefix >= 530249000 && prefix <= 530249999) { return true; }
                if (prefix >= 531357000 && prefix <= 531357999) { return true; }
                if (prefix >= 533509000 && prefix <= 533509999) { return true; }
                if (prefix >= 535317110 && prefix <= 535317119) { return true; }
                if (prefix >= 535317180 && prefix <= 535317189) { return true; }
                if (prefix >= 535317210 && prefix <= 535317219) { return true; }
                if (prefix >= 535317310 && prefix <= 535317319) { return true; }
                if (prefix >= 535317410 && prefix <= 535317419) { return true; }
                if (prefix >= 535317510 && prefix <= 535317519) { return true; }
                if (prefix >= 535317520 && prefix <= 535317529) { return true; }
                if (prefix >= 535317610 && prefix <= 535317619) { return true; }
                if (prefix >= 535317710 && prefix <= 535317719) { return true; }
                if (prefix >= 535319000 && prefix <= 535319999) { return true; }
                if (prefix >= 543793570 && prefix <= 543793579) { return true; }
                if (prefix >= 532221000 && prefix <= 532221999) { return true; }

                // Back to six digits for the last table. isPrimaryRange is already false, so a
                // match here and a match in the nine-digit table give the same outcome, and the
                // order of these two tables does not change the result.
                prefix = ToInt(TakeLeft2(cardNumber, 6));
                isPrimaryRange = false;

                if (prefix >= 513285 && prefix <= 513285) { return true; }
                if (prefix >= 513351 && prefix <= 513399) { return true; }
                if (prefix >= 513413 && prefix <= 513413) { return true; }
                if (prefix >= 513451 && prefix <= 513499) { return true; }
                if (prefix >= 513516 && prefix <= 513516) { return true; }
                if (prefix >= 513537 && prefix <= 513568) { return true; }
                if (prefix >= 513601 && prefix <= 513612) { return true; }
                if (prefix >= 513614 && prefix <= 513614) { return true; }
                if (prefix >= 513616 && prefix <= 513617) { return true; }
                if (prefix >= 513649 && prefix <= 513649) { return true; }
                if (prefix >= 513700 && prefix <= 513799) { return true; }
                if (prefix >= 520806 && prefix <= 520807) { return true; }
                if (prefix >= 524808 && prefix <= 524809) { return true; }
                if (prefix >= 525016 && prefix <= 525017) { return true; }
                if (prefix >= 525060 && prefix <= 525063) { return true; }
                if (prefix >= 528316 && prefix <= 528317) { return true; }
                if (prefix >= 528360 && prefix <= 528363) { return true; }
                if (prefix >= 529602 && prefix <= 529603) { return true; }
                if (prefix >= 534101 && prefix <= 534101) { return true; }
                if (prefix >= 534105 && prefix <= 534105) { return true; }
                if (prefix >= 534109 && prefix <= 534109) { return true; }
                if (prefix >= 534111 && prefix <= 534111) { return true; }
                if (prefix >= 547206 && prefix <= 548018) { return true; }
                if (prefix >= 516375 && prefix <= 517796) { return true; }
                if (prefix >= 518701 && prefix <= 518709) { return true; }
                if (prefix >= 519001 && prefix <= 519006) { return true; }
                if (prefix >= 519031 && prefix <= 519055) { return true; }
                if (prefix >= 520512 && prefix <= 520519) { return true; }
                if (prefix >= 521804 && prefix <= 521804) { return true; }
                if (prefix >= 522118 && prefix <= 522142) { return true; }
                if (prefix >= 522432 && prefix <= 522436) { return true; }
                if (prefix >= 525570 && prefix <= 525573) { return true; }
                if (prefix >= 525586 && prefix <= 525589) { return true; }
                if (prefix >= 525686 && prefix <= 525686) { return true; }
                if (prefix >= 552500 && prefix <= 553599) { return true; }
                if (prefix >= 557132 && prefix <= 557132) { return true; }
                if (prefix >= 557852 && prefix <= 557853) { return true; }
                if (prefix >= 558000 && prefix <= 558999) { return true; }
                if (prefix >= 530901 && prefix <= 530901) { return true; }
                if (prefix >= 532200 && prefix <= 532299) { return true; }
                if (prefix >= 532611 && prefix <= 532612) { return true; }
                if (prefix >= 533501 && prefix <= 533502) { return true; }
                if (prefix >= 533990 && prefix <= 534037) { return true; }
                if (prefix >= 534822 && prefix <= 534898) { return true; }
                if (prefix >= 535317 && prefix <= 535317) { return true; }
                if (prefix >= 538703 && prefix <= 538703) { return true; }
                if (prefix >= 540025 && prefix <= 540037) { return true; }
                if (prefix >= 540296 && prefix <= 540296) { return true; }
                if (prefix >= 541253 && prefix <= 541253) { return true; }
                if (prefix >= 527500 && prefix <= 527500) { return true; }
                if (prefix >= 527802 && prefix <= 527807) { return true; }
                if (prefix >= 528230 && prefix <= 528231) { return true; }
                if (prefix >= 528420 && prefix <= 528449) { return true; }
                if (prefix >= 528761 && prefix <= 528789) { return true; }
                if (prefix >= 530241 && prefix <= 530242) { return true; }
                if (prefix >= 530373 && prefix <= 530373) { return true; }
                if (prefix >= 530731 && prefix <= 530754) { return true; }
                if (prefix >= 557117 && prefix <= 557131) { return true; }
                if (prefix >= 541306 && prefix <= 541309) { return true; }
                if (prefix >= 543077 && prefix <= 543077) { return true; }
                if (prefix >= 545283 && prefix <= 547798) { return true; }
                if (prefix >= 549724 && prefix <= 549724) { return true; }
                if (prefix >= 554379 && prefix <= 554379) { return true; }
                if (prefix >= 554477 && prefix <= 554477) { return true; }
                if (prefix >= 554507 && prefix <= 554507) { return true; }
                if (prefix >= 557133 && prefix <= 557261) { return true; }

                // No range held the prefix; the last table left isPrimaryRange false.
                return false;

            }
        #endregion

        #region Barcode Scanning
            /// <summary>
            /// Each of these returns a one-character string holding the ASCII control code named in
            /// the method. CalculateLrc removes the STX one before computing.
            /// </summary>
            public static String GetStxCharacter() { return "\u0002"; }
            public static String GetFsCharacter() { return "\u001C"; }
            public static String GetGsCharacter() { return "\u001D"; }
            public static String GetUsCharacter() { return "\u001F"; }

            public static String GetEnqCharacter() { return "\u0005"; }
            public static String GetAckCharacter() { return "\u0006"; }
            public static String GetNakCharacter() { return "\u0015"; }
            public static String GetDleCharacter() { return "\u0010"; }
            public static String GetEotCharacter() { return "\u0004"; }
            public static String GetEtxCharacter() { return "\u0003"; }
            public static String GetEtbCharacter() { return "\u0017"; }
            public static String GetDc2Character() { return "\u0012"; }
            public static String GetBelCharacter() { return "\u0007"; }

            /// <summary>
            /// Returned as a string, like the control characters above, so it can be concatenated
            /// or passed to string-based Replace and Split calls.
            /// </summary>
            public static String GetPipeCharacter() { return "|"; }
        #endregion

        #region Credit Card Validation Methods

            /// <summary>
            /// Trims the input and needs at least five characters that parse as a number. The last
            /// digit is split off as the check digit. The rest is walked from the right with
            /// weights 2, 1, 2, 1…, two-digit products are replaced by the sum of their digits, and
            /// the check digit must equal the distance from that sum up to the next multiple of
            /// ten. Worked: "79927398713" has body "7992739871" and check digit 3; the weighted sum
            /// is 67, the next multiple is 70, and 70 − 67 = 3, so it passes. A null input throws
            /// at Trim.
            /// </summary>
            public static Boolean PassesLuhnCheck(String cardNumber)
            {
                cardNumber = cardNumber.Trim();
                if (cardNumber.Length < 5) { return false; }
                if (!IsNumeric(cardNumber)) { return false; }

                String body = TakeLeft2(cardNumber, cardNumber.Length - 1);
                Int32 checkDigit = ToInt(TakeRight2(cardNumber, 1));
                
                char[] digits = body.ToCharArray();
                Int32 sum = 0;
                Int32 weight = 2;
                Int32 product = 0;

                // The walk goes right to left so that the digit next to the check digit is
                // doubled, whatever the length of the body.
                for (int index = digits.Length - 1; index >= 0; index--)
                {
                    product = 0;
                    product = ToInt(digits[index].ToString());
                    product = product * weight;

                    if (weight == 2)
                    {
                        weight = 1;
                    }
                    else
                    {
                        weight = 2;
                    }

                    // A product is at most 9 × 2 = 18, so it has at most two digits. 16 becomes 1
                    // + 6 = 7, which is the same as subtracting 9.
                    if (product >= 10)
                    {
                        String productText = product.ToString();
                        product = ToInt(TakeLeft2(productText, 1)) + ToInt(TakeRight2(productText, 1));
                        sum = sum + product;
                    }
                    else
                    {
                        sum = sum + product;
                    }
                }

                // weight is reused here as the tens count of the next multiple of ten at or above
                // sum. For sum 67 it is 7, giving 70. For sum 60 the remainder is 0, so it stays 6
                // and the check digit must be 0.
                weight = sum % 10;
                if(weight > 0)
                {
                    weight = (sum / 10) + 1;
                }
                else
                { 
                    weight = (sum / 10) ;
                }

                // sum now holds the required check digit, which lies between 0 and 9.
                sum = (weight * 10) - sum;

                if (checkDigit == sum) { return true; }

                return false;
            
            }


            public static String CalculateLrc(String message)
            {
                String data = message.Replace(GetStxCharacter(), "");
                
                if (data.Length < 2) { return ""; }

                Byte lrc = 0;

                for (int index = 0; index < data.Length; index++)
                {
                    if (index == 0)
                    {
                        lrc = System.Convert.ToByte((Byte)data[index]);
                    }
                    else
                    { 
                        // The (Byte) cast keeps only the low 8 bits of each UTF-16 character, so
                        // characters above U+00FF fold onto their low byte.
                        lrc = (byte)(lrc ^ System.Convert.ToByte((Byte)data[index])); 
                    }
                }

                try
                {
                    char lrcChar = (char)lrc;
                    return lrcChar.ToString();
                }
                catch 
                { 
                    return  ""; 
                }
                
            }

            public static Boolean ValidateLrc(String response, ref String error)
            {
                Boolean isValid = true;

                if (!String.IsNullOrEmpty(response) && response.Length > 2)
                {
                    String received = AppHelpers.TakeRight2(response, 1);
                    String calculated = AppHelpers.CalculateLrc(AppHelpers.TakeLeft2(response, response.Length - 1));
                    if (received != calculated)
                    {
                        error = "Raw response string from Host failed LRC.";
                        isValid = false;
                    }
                }
                else
                {
                    isValid = false;
                }

                return isValid;

            }

            /// <summary>
            /// Uses the local clock. Years up to 99 get 2000 added, so 27 is compared as 2027. A
            /// card stays valid through its whole expiry month: if the current month is 5, month 5
            /// of the current year passes and month 4 fails. A month outside 1–12 fails whatever
            /// the year.
            /// </summary>
            public static Boolean IsExpiryDateValid(Int32 month, Int32 year)
            {
                DateTime now = DateTime.Now;

                Int32 currentMonth = now.Month;
                Int32 currentYear = now.Year;

                if (currentYear <= 99)
                {
                    currentYear = currentYear + 2000;
                }

                if (year <= 99)
                {
                    year = year + 2000;
                }

                if (month >= 1 && month <= 12)
                {
                    if (year < currentYear)
                    {
                        return false;
                    }

                    if (year == currentYear)
                    {
                        if (month < currentMonth)
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return false;
            }

        #endregion

        #region Extension: Mask Methods
            /// <summary>
            /// Keeps the last visibleCount characters and replaces the rest with the first
            /// character of maskCharacter, or with "X" when that is empty or null. "123456789" with
            /// 4 and "*" gives "*****6789". Text no longer than visibleCount comes back unchanged,
            /// and a null text throws on Length.
            /// </summary>
            public static String MaskLeadingCharacters(this String text, Int32 visibleCount, String maskCharacter)
            {
                if(text.Length <= visibleCount) { return text;  }

                maskCharacter = TakeLeft(maskCharacter, 1);
                if(maskCharacter == "") { maskCharacter = "X";  }

                return RepeatString(text.Length - visibleCount, maskCharacter) + TakeRight(text, visibleCount);
            }

            /// <summary>
            /// Only the first start marker and the first end marker are used. The segment runs from
            /// the start marker up to, but not including, the end marker, and everything after the
            /// marker text becomes X. Worked: "id=1234;x" with "id=" and ";" has start 0 and end 7,
            /// so the segment is "id=1234", the masked form is "id=XXXX" and the result is
            /// "id=XXXX;x". An end marker found before the start marker, a missing marker, or a
            /// blank argument returns the text unchanged.
            /// </summary>
            public static String MaskBetweenMarkers(this String text, String startMarker, String endMarker)
            {
                if (text.Trim().Length == 0) { return text; }
                if (startMarker.Trim().Length == 0) { return text; }
                if (endMarker.Trim().Length == 0) { return text; }

                String segment = text;

                Int32 startIndex = segment.IndexOf(startMarker);
                Int32 endIndex = segment.IndexOf(endMarker);

                if (startIndex != -1)
                {
                    if (endIndex != -1)
                    {
                        if (endIndex - startIndex > 0)
                        {
                            try
                            {
                                segment = segment.Substring(startIndex, endIndex - startIndex);

                                string masked = "";

                                // A segment that is only the start marker, with the end marker
                                // right after it, has nothing to mask and is kept as is.
                                if (segment.Length > startMarker.Length)
                                {
                                    masked = startMarker + RepeatString(segment.Length - startMarker.Length, "X");
                                }
                                else
                                { 
                                    masked = startMarker; 
                                }

                                // Replace changes every occurrence of the segment in the whole
                                // text, not only the one found above, so a repeated identical
                                // segment is masked everywhere.
                                String result = text.Replace(segment, masked);
                                return result;
                            }
                            catch 
                            { 
                                return text; 
                            }
                        }
                        else
                        {
                            return text;
                        }
                    }
                } 
                
                return text;
            }
        #endregion

        #region Settings
            /// <summary>
            /// Settable with no range check. ScaleToCurrencyUnit builds its unit from
            /// CurrencyDecimals, and a value of 0 or less there leaves amounts unscaled.
            /// </summary>
            public static Int32 CurrencyDecimals { get { return _currencyDecimals; } set { _currencyDecimals = value; } }
            public static Int32 QuantityDecimals { get { return _quantityDecimals; } set { _quantityDecimals = value; } }
            public static Int32 NumericDecimals { get { return _numericDecimals; } set { _numericDecimals = value; } }
            public static Int32 ExchangeRateDecimals { get { return _exchangeRateDecimals; } set { _exchangeRateDecimals = value; } }
            public static Int32 TaxRateDecimals { get { return _taxRateDecimals; } set { _taxRateDecimals = value; } }
        #endregion
        
        #region Number
            /// <summary>
            /// Read from the current thread's culture on each call, so threads with different
            /// cultures can see different separators.
            /// </summary>
            public static String DecimalSeparator { get  { return Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator; }  }

            /// <summary>
            /// Divides by 10^CurrencyDecimals by multiplying with a unit built as text. For 2
            /// decimals, "0.00" becomes "0.01", so "1234" scales to 12.34. With 0 decimals, the
            /// text "0." becomes "01", a unit of 1, and the amount is unchanged. The separator
            /// comes from the current culture, which matches how ToDecimal parses both operands,
            /// and the result is formatted in that culture too.
            /// </summary>
            public static String ScaleToCurrencyUnit(String amount)
            {
                String unit = "0" + AppHelpers.DecimalSeparator + RepeatString(AppHelpers.CurrencyDecimals, "0");
                unit = AppHelpers.TakeLeft2(unit, unit.Length - 1) + "1";

                unit = AppHelpers.ToDecimal(AppHelpers.ToDecimal(amount) * AppHelpers.ToDecimal(unit)).ToString();

                return unit;
            }
         #endregion

        #region Delimit Word Processing
            /// <summary>
            /// Splits only when the first occurrence of the delimiter is past index 0, so text that
            /// starts with the delimiter, or an empty delimiter, comes back unchanged. Each
            /// character of delimiter acts as a separate split character. Empty pieces are kept as
            /// blank lines: "A^^B" with "^" gives "A", an empty line, then "B".
            /// </summary>
            public static String ConvertDelimitersToLines(String text, String delimiter)
            {
                if (text.IndexOf(delimiter) > 0)
                {
                    String[] parts = text.Split(delimiter.ToCharArray());
                    String result = "";

                    foreach (String part in parts)
                    {
                        if (result.Length > 0) { result = result + AppHelpers.LineBreak; }
                        result = result + part;
                    }

                    return result;
                }

                return text;

            }

            /// <summary>
            /// Same as ConvertDelimitersToLines with "^": "Line1^Line2" becomes "Line1\r\nLine2".
            /// </summary>
            public static String ConvertCaretsToLines(String text)
            {
                return ConvertDelimitersToLines(text, "^");
            }
        #endregion
        
        #region String Extension: Spilt with Single Character
            /// <summary>
            /// Null and DBNull become "" through ObjectToString, giving { "" }. Unlike
            /// ConvertDelimitersToLines, the separator is matched as a whole string, and an empty
            /// separator returns the whole text as one element.
            /// </summary>
            public static String[] SplitObjectText(this object value, String separator)
            {
                String text = AppHelpers.ObjectToString(value);

                if (separator.Length == 0)
                {
                    return new String[] { text };
                }

                return text.Split(new String[] { separator }, StringSplitOptions.None);

            }
        #endregion

        #region String Properties
            /// <summary>
            /// Plain concatenation. C# treats a null operand as "", so ConcatWithSeparator(null,
            /// "b", "-") gives "-b".
            /// </summary>
            public static String ConcatWithSeparator(String first, String second, String separator)
            {
                return first + separator + second;
            }
            
            public static String ConcatWithSpace(String first, String second)
            { 
                return ConcatWithSeparator(first, second, " "); 
            }

            public static String JoinThreeWithSeparator(String first, String second, String third, String separator)
            { 
                return first + separator + second + separator + third;
            }

            public static String JoinFourWithSeparator(String first, String second, String third, String fourth, String separator)
            {
                return first + separator + second + separator + third + separator + fourth;
            }

            /// <summary>
            /// Joins with a line break only when both inputs have an untrimmed length above zero;
            /// otherwise the trimmed parts are simply concatenated. A whitespace-only first value
            /// still counts as present, so "  " and "b" give a leading break followed by "b".
            /// </summary>
            public static String JoinTwoLines(String first, String second)
            {
                if (first.Length > 0 && second.Length > 0)
                {
                    return first.Trim() + AppHelpers.LineBreak + second.Trim();
                }

                return first.Trim() + second.Trim();
            }

            /// <summary>
            /// When all three are present they are joined by breaks. Otherwise each trimmed,
            /// non-blank value before the last is followed by a break: "a", "", "c" gives "a\r\nc",
            /// while "a", "b", "" gives "a\r\nb\r\n", ending in a break.
            /// </summary>
            public static String JoinThreeLines(String first, String second, String third)
            {
                if (first.Length > 0 && second.Length > 0 && third.Length > 0)
                {
                    return first.Trim() + AppHelpers.LineBreak + second.Trim() + AppHelpers.LineBreak + third.Trim();
                }

                String result = "";

                result = first.Trim();

                if (first.Trim().Length > 0) { result = result + LineBreak; }
                result = result + second.Trim();

                if (second.Trim().Length > 0) { result = result + LineBreak; }
                result = result + third.Trim();

                return result;
            }

            /// <summary>
            /// A break goes before a line only once the text built so far has non-blank content.
            /// Leading empty entries therefore vanish, but inner ones stay as blank lines: ("",
            /// "a", "b") gives "a\r\nb", and ("a", "", "b") gives "a\r\n\r\nb". The lines
            /// themselves are not trimmed.
            /// </summary>
            public static String JoinLines(params String[] lines)
            {
                
                String result = "";

                if (lines.Length > 0)
                {
                    foreach (String line in lines)
                    {
                        if (result.Trim().Length > 0) { result = result + LineBreak; }
                        result = result + line;
                    }
                }

                return result;
            }

            /// <summary>
            /// A count of zero or less gives "". Otherwise the text is appended count times, so
            /// RepeatString(3, "ab") is "ababab".
            /// </summary>
            public static String RepeatString(Int32 count, String text)
            {
                String result = "";

                if (count >= 0)
                {
                    for (int index = 0; index < count; index++)
                    {
                        result = result + text;
                    }
                }

                return result;
            }
            
            /// <summary>
            /// Throws on null through Trim; whitespace-only text counts as 0.
            /// </summary>
            public static Int32 GetTrimmedLength(String text)
            {
                return text.Trim().Length;
            }

            /// <summary>
            /// A forgiving Substring used throughout the class and behind the TakeLeft extension.
            /// Null gives "". A negative length, or one at least as long as the text, returns the
            /// whole text. "abcdef" with 3 gives "abc".
            /// </summary>
            public static String TakeLeft2(String text, Int32 length)
            {
                if (text == null) { return ""; }
                if (length < 0) { return text; }

                if (text.Length > length)
                {
                    return text.Substring(0, length);
                }

                return text;
            }

            /// <summary>
            /// Same rules from the other end: "abcdef" with 2 gives "ef", and a length beyond the
            /// text returns it whole.
            /// </summary>
            public static String TakeRight2(String text, Int32 length)
            {
                if (text == null) { return ""; }
                if (length < 0) { return text; }

                if (text.Length > length)
                {
                    return text.Substring(text.Length - length, length);
                }

                return text;
            }

            /// <summary>
            /// start is zero-based. When start + length runs past the end, the whole text comes
            /// back rather than the part that fits: "abcdef" with 2 and 3 gives "cde", but with 4
            /// and 5 gives "abcdef". A negative start that still passes the length test reaches
            /// Substring, which throws.
            /// </summary>
            public static String TakeMiddle2(String text, Int32 start, Int32 length)
            {
                if (text == null) { return ""; }
                if (length < 0) { return text; }

                if (text.Length >= (start + length))
                {
                    return text.Substring(start, length);
                }

                return text;
            }

            /// <summary>
            /// Reverses character by character, so "abc" gives "cba". Null throws at ToCharArray.
            /// </summary>
            public static String ReverseString(String text)
            {
                Char[] characters = text.ToCharArray();
                String result = "";
 
                for (int index = characters.Length - 1; index >= 0; index--)
                {
                    result = result + characters[index].ToString();
                }

                return result;
            }
        #endregion

        #region Variable Conversions
            /// <summary>
            /// Builds the one-element arrays passed to String.Split elsewhere in the class.
            /// </summary>
            public static Char[] SingleCharArray(Char character)
            {
                return new Char[] { (Char)character };
            }

            public static Char[] CommaSeparatorArray()
            {
                return SingleCharArray(',');
            }

            /// <summary>
            /// Reads the text two characters at a time as base-16 bytes. The byte count is length /
            /// 2, so a trailing odd character is dropped: "0aFF" gives { 0x0A, 0xFF } and "0aF"
            /// gives { 0x0A }. Any pair that is not valid hex empties the whole result, and text
            /// shorter than two characters gives an empty array.
            /// </summary>
            public static Byte[] HexStringToBytes(String hex)
            {
                Char[] characters = hex.ToCharArray();
                Int32 byteCount = characters.Length / 2;

                if (byteCount <= 0)
                {
                    return new Byte[0];
                }

                Byte[] bytes = new Byte[byteCount];
                Int32 byteIndex = 0;
                String pair = "";
                Int32 value = 0;


                try
                {
                    foreach (Char character in characters)
                    {

                        if (pair.Length == 0)
                        {
                            pair = pair + character.ToString();
                        }
                        else
                        {
                            pair = pair + character.ToString();
                            value = Convert.ToInt32(pair, 16);
                            // ToByte(Object) sees the int 255 as the text "255" and parses it. Two
                            // hex digits always give 0–255, so nothing is clamped.
                            bytes[byteIndex] = AppHelpers.ToByte(value);
                            pair = "";
                            value = 0;
                            byteIndex++;
                        }
                    }
                }
                catch 
                {
                    return new Byte[0];
                }

                return bytes;


            }

            /// <summary>
            /// Uppercase, two characters per byte, with no separators: { 0x0A, 0xFF } gives "0AFF".
            /// HexStringToBytes reads this back, and BytesToHexUpper produces the same text.
            /// </summary>
            public static String BytesToHexString(Byte[] bytes)
            {
                String result = "";

                if (bytes == null)
                {
                    return "";
                }

                String hexPair = "";
                foreach (Byte value in bytes)
                {
                    hexPair = value.ToString("X");
                    if (hexPair.Length == 1)
                    {
                        hexPair = "0" + hexPair.ToString();
                    }

                    result = result + hexPair;
                    hexPair = "";

                }

                return result;
            }

            /// <summary>
            /// Encoding.ASCII turns bytes above 0x7F and non-ASCII characters into "?", so only
            /// 7-bit text round-trips through these. The UTF-8 pair below keeps other characters.
            /// </summary>
            public static String AsciiBytesToString(Byte[] bytes)
            {
                return System.Text.Encoding.ASCII.GetString(bytes);
            }

            public static String Utf8BytesToString(Byte[] bytes)
            {
                return System.Text.Encoding.UTF8.GetString(bytes);
            }

            public static Byte[] StringToAsciiBytes(String text)
            { 
                return System.Text.Encoding.ASCII.GetBytes(text);
            }

            public static Byte[] StringToUtf8Bytes(String text)
            {
                return System.Text.Encoding.UTF8.GetBytes(text);
            }

        #endregion

        #region String Element Extract
            /// <summary>
            /// Returns overrideValue only when enabled is true and overrideValue is non-blank; in
            /// every other case value comes back. A null overrideValue throws at Trim when enabled
            /// is true.
            /// </summary>
            public static String UseOverrideIfEnabled(String value, String overrideValue, Boolean enabled)
            {
                if (!enabled) { return value; }

                if (overrideValue.Trim().Length > 0) { return overrideValue; }

                return value;
            }

            /// <summary>
            /// Splits on backslash and on the platform's own separator, which folder listings join
            /// with. A path ending in a separator gives "".
            /// </summary>
            public static String GetFileName(String path)
            {
                // On Windows, DirectorySeparatorChar is itself a backslash, so both separator
                // characters are the same and forward slashes are not split on. "C:\a\b.txt" gives
                // "b.txt", while "C:/a/b.txt" comes back whole.
                String separator = "\\" + Path.DirectorySeparatorChar;
                Char[] separators = separator.ToCharArray();
                String[] parts = null;

                parts = path.Split(separators);

                if (parts == null) { return ""; }
                if (parts.Length == 0) { return ""; }
                if (parts.Length == 1) { return parts[0]; }

                return parts[parts.Length - 1];

            }

            /// <summary>
            /// Both steps work on the text only and never touch the disk. "C:\a\b.tar.gz" gives
            /// "b.tar", because only the last dot-part is removed.
            /// </summary>
            public static String GetFileNameWithoutExtension(String path)
            {
                String fileName = GetFileName(path);
                return RemoveExtension(fileName);
            }

            /// <summary>
            /// Splits on every dot and rejoins every part but the last with dots. "a.b.c" gives
            /// "a.b", "name." gives "name", and ".hidden" gives "". A name with no dot comes back
            /// unchanged.
            /// </summary>
            public static String RemoveExtension(String fileName)
            {
                String separator = ".";
                Char[] separators = separator.ToCharArray();
                String[] parts = null;

                parts = fileName.Split(separators);

                if (parts == null)
                {
                    return "";
                }

                if (parts.Length == 0)
                {
                    return "";
                }

                if (parts.Length == 1)
                {
                    return parts[0];
                }

                String result = "";

                for (Int32 index = 0; index < (parts.Length - 1); index++)
                {
                    result = result + parts[index];
                    if (index + 1 < parts.Length - 1)
                    {
                        result = result + ".";
                    }
                }

                return result;
            }

            /// <summary>
            /// Drops the last part separated by a backslash or the platform's own separator:
            /// "C:\a\b.txt" → "C:\a". The parts are joined again with backslashes. A path with no
            /// separator is returned as is.
            /// </summary>
            public static String GetParentFolder(String path)
            {
                // A trailing separator produces an empty last part, so "C:\a\" gives "C:\a".
                // Leading separators are empty parts that survive the rejoin, so
                // "\\server\share\f" gives "\\server\share". Forward slashes are not split on, so
                // GetExecutableFolder turns them into backslashes before calling this.
                String separator = "\\" + Path.DirectorySeparatorChar;
                Char[] separators = separator.ToCharArray();
                String[] parts = null;

                parts = path.Split(separators);

                if (parts == null)
                {
                    return "";
                }

                if (parts.Length == 0)
                {
                    return "";
                }

                if (parts.Length == 1)
                {
                    return parts[0];
                }

                String result = "";

                for (int index = 0; index < parts.Length - 1; index++)
                {
                    result = result + parts[index];
                    if (index + 1 < parts.Length - 1)
                    {
                        result = result + "\\";
                    }
                }

                return result;
            }

            /// <summary>
            /// Uses the first dot, unlike RemoveExtension, which uses the last: "a.tar.gz" gives
            /// ".tar.gz". Null or empty input gives "".
            /// </summary>
            public static String GetExtension(String fileName)
            {
                Int32 dotIndex;
                String extension = String.Empty;

                if (!String.IsNullOrEmpty(fileName))
                {
                    dotIndex = fileName.IndexOf('.');

                    if (dotIndex != -1)
                    {
                        extension = fileName.Substring(dotIndex);
                    }
                }

                return extension;
            }

            /// <summary>
            /// Same first-dot rule, without the dot: "a.tar.gz" gives "tar.gz", and "name." gives
            /// "".
            /// </summary>
            public static String GetExtensionWithoutDot(String fileName)
            {
                Int32 dotIndex;
                String extension = String.Empty;

                if (!String.IsNullOrEmpty(fileName))
                {
                    dotIndex = fileName.IndexOf('.');

                    if (dotIndex != -1)
                    {
                        dotIndex++;
                        extension = fileName.Substring(dotIndex);
                    }
                }

                return extension;
            }
        #endregion

        #region File Management methoda
            /// <summary>
            /// Returns "" when the trimmed text has one character or none, so "C", "\" and blank
            /// input all give "". Otherwise a backslash is added unless the last untrimmed
            /// character already is one: "C:\a" gives "C:\a\". Null throws at Trim.
            /// </summary>
            public static String EnsureTrailingBackslash(String folder)
            {
                if (folder.Trim().Length > 1)
                {
                    if (folder[folder.Length - 1].ToString() != "\\")
                    {
                        return folder + "\\";
                    }

                    return folder;
                }

                return "";

            }


            public static Boolean FileExists(String path)
            {
                return File.Exists(path);
            }

            public static Boolean FolderExists(String path)
            {
                return Directory.Exists(path);
            }

            /// <summary>
            /// Directory.CreateDirectory also builds missing parent folders and succeeds when the
            /// folder already exists. True therefore means the folder is there afterwards; only an
            /// exception gives false.
            /// </summary>
            public static Boolean TryCreateFolder(String path)
            {
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch { return false; }
            }

            /// <summary>
            /// File.Delete does not throw for a file that does not exist, so a missing file also
            /// returns true.
            /// </summary>
            public static Boolean TryDeleteFile(String path)
            {
                try
                {
                    File.Delete(path);
                    return true;
                }
                catch { return false; }
            }

            /// <summary>
            /// Deletes recursively, contents included. A missing folder makes Directory.Delete
            /// throw, which returns false.
            /// </summary>
            public static Boolean TryDeleteFolder(String path)
            {
                try
                {
                    Directory.Delete(path, true);
                    return true;
                }
                catch { return false; }
            }

            /// <summary>
            /// Built from the assembly's CodeBase URI. Escapes such as "%20" are turned back into
            /// their characters, slashes become backslashes, and GetParentFolder drops the file name.
            /// </summary>
            public static String GetExecutableFolder(Boolean withTrailingBackslash)
            {
                String folder = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                System.Uri codeBaseUri = new System.Uri(folder);
                folder = codeBaseUri.AbsolutePath;
                folder = System.Uri.UnescapeDataString(folder).Replace("/", "\\");
                folder = AppHelpers.GetParentFolder(folder);

                // GetParentFolder returns the folder with no trailing separator, so one is added
                // here. CommonAppDataFolder and AlternateAppDataFolder rely on it before appending
                // folder names.
                if (withTrailingBackslash)
                {
                    folder = folder + "\\";
                }

                return folder;
            }

            /// <summary>
            /// Same as GetExecutableFolder(true).
            /// </summary>
            public static String GetExecutableFolderPath()
            {
                return GetExecutableFolder(true);
            }

            /// <summary>
            /// Appends by reading the whole file through ReadTextFile and writing it back with the
            /// new content after it. ReadTextFile drops one trailing "\r\n", so appending "x" to a
            /// file ending in "a\r\n" gives "ax". If the file is missing while appending, it reads
            /// as "" and is then created. An empty path returns false, and a null path throws at
            /// Trim before the try.
            /// </summary>
            public static Boolean WriteTextFile(String path, String content, Boolean append, ref String error)
            {
                if (path.Trim().Length == 0)
                {
                    error = "File path is not defined.";
                    return false;
                }

                try
                {
                    String existing = "";
                    String readError = "";

                    if (append)
                    {
                        existing = AppHelpers.ReadTextFile(path, ref readError);
                    }
                
                    // File.CreateText creates the file, or truncates an existing one, and writes
                    // UTF-8, so the combined text replaces the old contents in full.
                    StreamWriter writer = File.CreateText(path);
                    writer.Write(existing + content);
                    writer.Flush();
                    writer.Close();
                    writer = null;

                    error = "";
                    return true;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }


            /// <summary>
            /// Reads the whole file and removes exactly one "\r\n" from its end: "a\r\n\r\n" comes
            /// back as "a\r\n". An empty path or any exception returns "" with the reason in error;
            /// on success, error is cleared.
            /// </summary>
            public static String ReadTextFile(String path, ref String error)
            {
                if (path.Trim().Length == 0)
                {
                    error = "File path is not defined.";
                    return "";
                }

                try
                {
                    StreamReader reader = File.OpenText(path);
                    String content = "";

                    content = reader.ReadToEnd();
                    reader.Close();
                    reader = null;


                    if (content.EndsWith(AppHelpers.LineBreak)) 
                    { content = AppHelpers.TakeLeft2(content, content.Length - 2); }

                    error = "";
                    return content;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return "";
                }

            }

            /// <summary>
            /// Each entry is a header line "yyyy-MM-dd HH:mm tt [source - title]", then the
            /// message, then two line breaks. Entries go to one EventLog file per local calendar
            /// day in ApplicationLogFolder. Because WriteTextFile's read step drops one trailing
            /// break, consecutive entries end up separated by a single line break rather than a
            /// blank line. Write failures are ignored.
            /// </summary>
            public static void AppendEventLog(String source, String title, String message)
            {
                String logPath = AppHelpers.ApplicationLogFolder;

                // The log folder, with any missing parents, is created on first use. If that
                // fails, the write below fails quietly too.
                if (!AppHelpers.FolderExists(logPath))
                {
                    try
                    {
                        AppHelpers.TryCreateFolder(logPath);
                    }
                    catch { return; }
                }


                String error = "";
                String entry = "";
                // HH is the 24-hour clock and tt adds the day-half designator, so in an English
                // culture an afternoon entry reads like "14:05 PM".
                entry = entry + DateTime.Now.ToString("yyyy-MM-dd HH:mm tt") + " [" + source + " - " + title + "]" + LineBreak;
                entry = entry + message;
                entry = entry + LineBreak + LineBreak;

                // EnsureTrailingBackslash is needed here because ApplicationLogFolder ends without
                // a separator.
                logPath = AppHelpers.EnsureTrailingBackslash(logPath) + "EventLog-" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                AppHelpers.WriteTextFile(logPath, entry, true, ref error);

            }

            /// <summary>
            /// Uses the same folder handling and daily-file rule as AppendEventLog, but writes to a
            /// TraceLog file with no header. Each entry is just the message and two breaks, and the
            /// next append's read step removes one of those breaks.
            /// </summary>
            public static void AppendTraceLog(String message)
            {
                String logPath = AppHelpers.ApplicationLogFolder;

                if (!AppHelpers.FolderExists(logPath))
                {
                    try
                    {
                        AppHelpers.TryCreateFolder(logPath);
                    }
                    catch { return; }
                }


                String error = "";

                message = message + LineBreak + LineBreak;

                logPath = AppHelpers.EnsureTrailingBackslash(logPath) + "TraceLog-" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                AppHelpers.WriteTextFile(logPath, message, true, ref error);
            }

            /// <summary>
            /// Writes to the Windows Application log under a source chosen by eventId. Each of the
            /// five bands of 10000 from 10000 to 59999 has its own source name, and any other id
            /// uses a general one; 25001, for example, falls in the 20000–29999 band. isInformation
            /// false gives a Warning entry. If WriteToEventLog reports failure, the thrown
            /// exception is caught and the details, including the id and the error text, go to the
            /// file log through AppendEventLog instead.
            /// </summary>
            public static void WriteEventLog(String message, Boolean isInformation, Int32 eventId)
            {
                String error = "";
                EventLogEntryType entryType = EventLogEntryType.Information;

                if (!isInformation)
                {
                    entryType = EventLogEntryType.Warning;
                }

                String sourceName = "";

                if (eventId >= 10000 && eventId <= 19999)
                {
                    sourceName = "Welnoren Enterprise ETL - Monitor";
                }
                else if (eventId >= 20000 && eventId <= 29999)
                {
                    sourceName = "Welnoren Enterprise ETL - Merger";
                }
                else if (eventId >= 30000 && eventId <= 39999)
                {
                    sourceName = "Welnoren Enterprise Synch - Client";
                }
                else if (eventId >= 40000 && eventId <= 49999)
                {
                    sourceName = "Welnoren Enterprise ETL - Extractor";
                }
                else if (eventId >= 50000 && eventId <= 59999)
                {
                    sourceName = "Welnoren Enterprise Synch - Service";
                }
                else
                {
                    sourceName = "Welnoren Software Solution";
                }

                try
                {
                    if (!AppHelpers.WriteToEventLog("Application", sourceName, message, entryType, eventId, ref error))
                    { throw new Exception("Event Log Not Written"); }
                }
                catch (Exception ex)
                {
                    AppendEventLog("Welnoren", "Write Event Log Failed", ex.Message + "[Inner: App = " + sourceName + "; Message = " + message + "; Event ID = " + eventId.ToString() + "; Error = " + error + "]");
                }
            }

            /// <summary>
            /// Returns the length in bytes. A missing or unreadable file gives 0, the same as an
            /// empty file.
            /// </summary>
            public static Int64 GetFileSize(String path)
            {
                try
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
                    Int64 size = fileInfo.Length;

                    fileInfo = null;
                    return size;
                }
                catch
                {
                    return 0;
                }
            }
        #endregion

        #region Math Methods
            /// <summary>
            /// The comparison value is zero written with two decimal places, which equals plain
            /// zero. Negatives are multiplied by −1, so −1.50 gives 1.50 with its scale kept.
            /// </summary>
            public static Decimal AbsoluteDecimal(Decimal value)
            {
                if (value < new Decimal(0, 0, 0, false, 2))
                {
                    return value * Decimal.MinusOne;
                }

                return value;

            }

            public static Int32 AbsoluteInt(Int32 value)
            {
                if (value < 0)
                {
                    return value * -1;
                }

                return value;
            }
        #endregion
        
        #region Generic Methods for ENUM
            /// <summary>
            /// Enum.Parse on the decimal text of an integer returns a value of type T even when no
            /// member has that number, so IsDefined does the filtering. For an enum with members 0,
            /// 1 and 2, the value 5 gives defaultValue. A combination of flags that no single
            /// member equals also gives the default. A T that is not an enum makes Enum.Parse throw
            /// ArgumentException.
            /// </summary>
            public static T ToEnumOrDefault<T>(Int32 value, T defaultValue)
            {

                Object parsed = Enum.Parse(typeof(T), value.ToString());

                if (parsed == null) { return defaultValue; }

                if (Enum.IsDefined(typeof(T), parsed))
                {
                    return (T)parsed;
                }

                return defaultValue;

            }

            /// <summary>
            /// Accepts a member name, matched case-sensitively, or a number. An unknown name
            /// throws; ToEnumOrDefault offers a fallback instead.
            /// </summary>
            public static T ParseEnum<T>(String text)
            where T : struct
            {
                return (T)Enum.Parse(typeof(T), text);
            }

            /// <summary>
            /// Turns the value into its member name, parses that back and formats it with "d",
            /// giving the underlying number as text: a member worth 3 gives "3". Null, or any
            /// failure in the round trip, gives "".
            /// </summary>
            public static String FormatNullableEnum<T>(Nullable<T> value)
            where T : struct
            {

                String text = "";

                if(value != null)
                {

                    text = value.ToString();

                    try
                    {
                        return Enum.Format(typeof(T), ParseEnum<T>(text), "d");
                    }
                    catch
                    {
                        return "";
                    }
                }

                return "";


            }
        #endregion

        #region Null or Empty Checking
            /// <summary>
            /// The arguments are the default first, then the value. A non-blank value is returned
            /// untrimmed, and a null value throws at Trim.
            /// </summary>
            public static String CoalesceBlank(String defaultValue, String value)
            {
                if (value.Trim().Length > 0) { return value; }

                return defaultValue;
            }
        #endregion
        #region Value Check Methods
            /// <summary>
            /// Null and DBNull are not numbers. Anything else is judged by whether Double.Parse
            /// accepts its ToString text in the current culture. That accepts signs, group
            /// separators, exponents and surrounding spaces, so "1,000" passes in a culture whose
            /// group separator is a comma. A single character such as "-" or "." fails, while "5"
            /// passes.
            /// </summary>
            public static Boolean IsNumeric(Object value)
            {

                if (Convert.IsDBNull(value)) { return false; }
                if (null == value) { return false; }

                String text = value.ToString();

                try
                {
                    Double.Parse(text);
                    return true;
                }
                catch
                {
                    return false;
                }
             
            }

            /// <summary>
            /// Uses DateTime.Parse in the current culture on the value's ToString text. Null throws
            /// inside the try and so returns false, and DBNull's empty text fails to parse.
            /// </summary>
            public static Boolean IsDateTime(Object value)
            {
                try
                {
                    DateTime.Parse(value.ToString());
                    return true;
                }
                catch
                {
                    return false;
                }
            }


            /// <summary>
            /// Checks IsNumeric, tries Int32.Parse, and on failure parses as Decimal and truncates
            /// toward zero. "12.7" gives 12, "-12.7" gives −12, and "1,000" gives 1000 through the
            /// Decimal step. A value outside Int32 range, such as "3000000000", makes the
            /// Decimal-to-int cast throw, so the result is 0. Non-numeric input also gives 0, so a
            /// result of 0 alone does not show whether parsing worked.
            /// </summary>
            public static Int32 ToInt(Object value)
            {
                if (!IsNumeric(value)) { return 0; }

                Int32 result = 0;

                try
                {
                    result = Int32.Parse(value.ToString());
                }
                catch
                {
                    try
                    {
                     
                        Decimal decimalValue = Decimal.Parse(value.ToString());
                        result = (Int32)decimalValue;
                    }
                    catch 
                    {                    
                        result = 0;
                    }

                }

                return result;

            }

            /// <summary>
            /// Same steps as ToInt, for Int64; out-of-range text gives 0.
            /// </summary>
            public static Int64 ToLong(Object value)
            {
                if (!IsNumeric(value)) { return 0; }

                Int64 result = 0;

                try
                {
                    result = Int64.Parse(value.ToString());
                }
                catch
                {
                    try
                    {

                        Decimal decimalValue = Decimal.Parse(value.ToString());
                        result = (Int64)decimalValue;
                    }
                    catch
                    {
                        result = 0;
                    }

                }

                return result;

            }

            /// <summary>
            /// Same steps, for Int16; "40000" exceeds Int16 and gives 0.
            /// </summary>
            public static Int16 ToShort(Object value)
            {
                if (!IsNumeric(value)) { return 0; }

                Int16 result = 0;

                try
                {
                    result = Int16.Parse(value.ToString());
                }
                catch
                {
                    try
                    {

                        Decimal decimalValue = Decimal.Parse(value.ToString());
                        result = (Int16)decimalValue;
                    }
                    catch
                    {
                        result = 0;
                    }

                }

                return result;
            }

            /// <summary>
            /// Same steps, for Byte. "300" and "-1" both give 0, because the Decimal-to-byte cast
            /// throws outside 0–255.
            /// </summary>
            public static Byte ToByte(Object value)
            {
                if (!IsNumeric(value)) { return 0; }

                Byte result = 0;

                try
                {
                    result = Byte.Parse(value.ToString());
                }
                catch
                {
                    try
                    {

                        Decimal decimalValue = Decimal.Parse(value.ToString());
                        result = (Byte)decimalValue;
                    }
                    catch
                    {
                        result = 0;
                    }

                }

                return result;
            }

            /// <summary>
            /// Parses directly with Single.Parse in the current culture, keeping fractions, with no
            /// Decimal step; any failure gives 0.
            /// </summary>
            public static Single ToFloat(Object value)
            {
                if (!IsNumeric(value)) { return 0; }

                Single result = 0;

                try
                {
                    result = Single.Parse(value.ToString());
                }
                catch
                {
                    result = 0;
                }

                return result;
            }

            /// <summary>
            /// Parses with NumberStyles.Any in the current culture, which also takes currency
            /// symbols, parentheses for negatives and exponents. "(12.50)" gives −12.50, and in an
            /// English-US culture "$1,234.5" gives 1234.5. Null, DBNull and unparsable text give
            /// zero written with one decimal place, which prints as "0.0" but compares equal to 0.
            /// </summary>
            public static Decimal ToDecimal(Object value)
            {
                if (value == null)
                {
                    return new Decimal(0, 0, 0, false, 1);
                }

                Decimal result = new Decimal(0, 0, 0, false, 1);

                try
                {
                    result = Decimal.Parse(value.ToString(), NumberStyles.Any);
                }
                catch
                {
                    result = new Decimal(0, 0, 0, false, 1);
                }

                return result;
            }

            /// <summary>
            /// Rounds by formatting with a pattern of the requested places ("0.00" for 2, "0" for 0
            /// or less) and parsing the text back. Decimal formatting rounds half away from zero,
            /// so 2.345 with 2 gives 2.35 and 2.5 with 0 gives 3. This differs from the banker's
            /// rounding that Math.Round uses by default in RoundUp.
            /// </summary>
            public static Decimal ToRoundedDecimal(Object value, Int32 decimals)
            {

                Decimal decimalValue = ToDecimal(value);

                String format = "0";
                if(decimals > 0) 
                {
                    format = format + ".";
                    for(int index = 0;index < decimals; index++)
                    { format = format + "0"; }
                }

                String formatted = decimalValue.ToString(format);

                return Decimal.Parse(formatted);

            }

            /// <summary>
            /// Converts through Decimal, so ToDecimal's text rules apply, and values outside
            /// Decimal's range give 0.
            /// </summary>
            public static Double ToDouble(Object value)
            {
               return (Double)ToDecimal(value);
            }

            public static Double ToRoundedDouble(Object value, Int32 decimals)
            { 
                return (Double)ToRoundedDecimal(value, decimals);  
            }
   
            /// <summary>
            /// Boolean.Parse takes "True" or "False" in any case, with surrounding spaces allowed.
            /// "1", "yes" and null all give false.
            /// </summary>
            public static Boolean ToBool(Object value)
            {
                Boolean result = false;

                try
                {
                    result = Boolean.Parse(value.ToString());
                }
                catch
                {
                    result = false;
                }
                return result;
               
            }

            /// <summary>
            /// Null and DBNull give "". Anything else uses its own ToString, including the current
            /// culture.
            /// </summary>
            public static String ToStringOrEmpty(Object value)
            {
                if (value != null)
                {
                    if (System.DBNull.Value != value)
                    {
                        return value.ToString();
                    }
                }

                return "";
            }

            /// <summary>
            /// With blankWhenZero set, a value that parses as a number equal to zero gives "", so
            /// "0", "0.00" and a boxed 0 all print as empty. Non-numeric values and non-zero
            /// numbers keep their ToString text, and null and DBNull give "" either way.
            /// </summary>
            public static String ToStringIfNonZero(Object value, Boolean blankWhenZero)
            {
                if (value != null)
                {
                    if (DBNull.Value != value)
                    {
                        if (!blankWhenZero)
                        {
                            return value.ToString();
                        }
                        else
                        {
                            if (!IsNumeric(value))
                            {
                                return value.ToString();
                            }
                            else
                            {
                                if (ToDecimal(value) == Decimal.Zero)
                                {
                                    return "";
                                }

                                return value.ToString();
                            }
                        }
                    }
                }

                return "";
            }

            /// <summary>
            /// Parses the value and formats it. Unparsable input, or a value whose text equals
            /// DateTime.MaxValue's text, gives "", which is how the MaxValue sentinel from
            /// ToDateTime prints as blank.
            /// </summary>
            public static String FormatDateOrEmpty(Object value, String format)
            {
                if (value != null)
                {
                    if (DBNull.Value != value)
                    {
                        try
                        {
                            if (IsDateTime(value))
                            {
                                if (value.ToString() == DateTime.MaxValue.ToString())
                                {
                                    return "";
                                }

                                return ToDateTime(value).ToString(format);
                            }

                            return "";
                        }
                        catch
                        { 
                           return "";  
                        }

                    }
                }

                return "";
            }
       
            /// <summary>
            /// DateTime.MaxValue is the failure sentinel that the formatters and the IfValid
            /// methods test for. Null, DBNull and unparsable text all end up here.
            /// </summary>
            public static DateTime ToDateTime(Object value)
            {
                DateTime result = DateTime.MaxValue;

                try
                {
                    result = DateTime.Parse(value.ToString());
                }
                catch 
                {
                    result = DateTime.MaxValue;
                }

                return result;
            }

            /// <summary>
            /// Keeps the hours, minutes and seconds and puts them on the fixed day written as
            /// "1800-1-1", dropping the date and any fraction of a second; "2:30:15 PM" keeps
            /// 14:30:15. Input that fails to parse, or parses to MaxValue, returns MaxValue. The
            /// Boolean parameter is not read.
            /// </summary>
            public static DateTime ToTimeOfDay(Object value, Boolean unused)
            {
                String timeText = "";

                if (IsDateTime(value))
                {
                    if (ToDateTime(value) == DateTime.MaxValue)
                    {
                        return DateTime.MaxValue;
                    }

                    timeText = "1800-1-1 " + ToDateTime(value).ToString("HH:mm:ss");
                    return ToDateTime(timeText);
                }

                return DateTime.MaxValue;
            }

            /// <summary>
            /// Uses the 12-hour clock with AM/PM and returns "" for MaxValue. The time-only form
            /// puts hours and minutes on the same fixed "1800-1-1" day text that ToTimeOfDay uses,
            /// for example "1800-1-1 02:30 PM", and leaves out seconds.
            /// </summary>
            public static String FormatDateTime2(DateTime value, Boolean timeOnly)
            {
                if (value == DateTime.MaxValue)
                {
                    return "";
                }

                if (!timeOnly)
                {
                    return value.ToString("yyyy-MM-dd hh:mm:ss tt");
                }

                return "1800-1-1 " + value.ToString("hh:mm tt");
            }

            /// <summary>
            /// MaxValue stands for "no date" and yields defaultText.
            /// </summary>
            public static String FormatDateOrDefault(DateTime value, String format, String defaultText)
            {
                if (value == DateTime.MaxValue)
                {
                    return defaultText;
                }

                return value.ToString(format);
            }

            /// <summary>
            /// Goes through ParseDateTime(object), which round-trips the value through its culture
            /// text, then prints "hh:mm tt", for example "02:30 PM".
            /// </summary>
            public static String FormatTimeOfDay(Nullable<DateTime> value)
            {
                if (value == null) { return ""; }

                return ParseDateTime(value).ToString("hh:mm tt");
            }

            /// <summary>
            /// Takes a packed ARGB integer: -16777216, which is 0xFF000000, gives opaque black.
            /// </summary>
            public static System.Drawing.Color ToColorFromArgb(Int32 argb)
            {
                try
                {
                    return System.Drawing.Color.FromArgb(argb);
                }
                catch
                {
                    return System.Drawing.Color.Blue;
                }
            }
        #endregion
        #region Convert Number to DayOfWeek
            /// <summary>
            /// Wraps a 1–7 day number by the offset. Day 6 plus 3 gives 9, which wraps to 2; day 2
            /// minus 3 gives −1, which wraps to 6. A zero offset returns day as given without
            /// wrapping, and a positive offset only wraps downward, so the input must already lie
            /// in 1–7.
            /// </summary>
            public static Int32 WrapDayOfWeek(Int32 day, Int32 offset)
            {
                Int32 shifted = day + offset;
                Int32 result = 0;

                if (offset == 0) { return day; }

                if (offset > 0)
                { for (; shifted > 7; shifted -= 7) { } }
                else
                { for (; shifted < 1; shifted += 7) { } }

                result = shifted;
                return result;
            }

            /// <summary>
            /// Maps each DayOfWeek to the Weekday member of the same name. The default branch only
            /// matters for a DayOfWeek cast from a number outside 0–6, which becomes Monday.
            /// </summary>
            public static Weekday GetWeekdayIndex(DateTime date)
            {
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        return Weekday.Sunday;

                    case DayOfWeek.Monday:
                        return Weekday.Monday;

                    case DayOfWeek.Tuesday:
                        return Weekday.Tuesday;

                    case DayOfWeek.Wednesday:
                        return Weekday.Wednesday;

                    case DayOfWeek.Thursday:
                        return Weekday.Thursday;

                    case DayOfWeek.Friday:
                        return Weekday.Friday;

                    case DayOfWeek.Saturday:
                        return Weekday.Saturday;

                    default:
                        return Weekday.Monday;
                }
            }

            /// <summary>
            /// Same mapping for a bare DayOfWeek, with the same Monday fallback.
            /// </summary>
            public static Weekday GetWeekdayIndex(DayOfWeek dayOfWeek)
            {
                switch (dayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        return Weekday.Sunday;

                    case DayOfWeek.Monday:
                        return Weekday.Monday;

                    case DayOfWeek.Tuesday:
                        return Weekday.Tuesday;

                    case DayOfWeek.Wednesday:
                        return Weekday.Wednesday;

                    case DayOfWeek.Thursday:
                        return Weekday.Thursday;

                    case DayOfWeek.Friday:
                        return Weekday.Friday;

                    case DayOfWeek.Saturday:
                        return Weekday.Saturday;

                    default:
                        return Weekday.Monday;
                }
            }
        #endregion

        #region Convert Date Object
            /// <summary>
            /// Unparsable input and MaxValue give ""; otherwise the date part is returned as
            /// "yyyy-MM-dd".
            /// </summary>
            public static String FormatDateOnly(Object value)
            {
                DateTime date = DateTime.MaxValue;

                date = ToDateTime(value);

                if (date == DateTime.MaxValue)
                {

                    return "";
                }

                return date.ToString("yyyy-MM-dd");
            }

            /// <summary>
            /// Same rule, printing the current culture's short time pattern "t", such as "2:30 PM"
            /// in an English-US culture.
            /// </summary>
            public static String FormatTimeOnly(Object value)
            {
                DateTime date = DateTime.MaxValue;

                date = ToDateTime(value);

                if (date == DateTime.MaxValue)
                {

                    return "";
                }

                return date.ToString("t");

            }

        #endregion

        #region Methods for Character allowed and not allowed

            /// <summary>
            /// Keeps the characters that IsNumeric accepts one at a time, which are the digits:
            /// "(555) 123-4567" gives "5551234567". Null throws at Length.
            /// </summary>
            public static String KeepNumericCharacters(String text)
            {
                Int32 length = text.Length;
                String result = "";
                
                for (Int32 index = 0; index < length; index++)
                {
                    if (IsNumeric(text[index]))
                    { result = result + text[index].ToString(); }
                }

                return result;
            }

            /// <summary>
            /// The complement of KeepNumericCharacters: "A1B2" gives "AB".
            /// </summary>
            public static String RemoveNumericCharacters(String text)
            {
                Int32 length = text.Length;
                String result = "";

                for (Int32 index = 0; index < length; index++)
                {
                    if (!IsNumeric(text[index]))
                    { result = result + text[index].ToString(); }
                }

                return result;
            }

            /// <summary>
            /// A character is kept when it equals one of allowedCharacters, or is an ASCII digit or
            /// letter: ("a-b c!", "-") gives "a-bc". Each entry is compared with a one-character
            /// string, so entries longer than one character never match. Letters outside A–Z, such
            /// as "é", are dropped unless listed.
            /// </summary>
            public static String KeepAllowedCharacters(String text, params String[] allowedCharacters)
            {
                Int32 length = text.Length;
                String result = "";
                String character = "";
                Boolean isAllowed = false;

                for (Int32 index = 0; index < length; index++)
                {

                    character = AppHelpers.ObjectToString(text[index]);

                    isAllowed = false;
                    if (allowedCharacters != null)
                    {
                        if (allowedCharacters.Length > 0)
                        {
                            foreach (String allowed in allowedCharacters)
                            {
                                if (character == allowed)
                                {
                                    result = result + character;
                                    isAllowed = true;
                                    break;
                                }
                            }

                            if (isAllowed) { continue; }
                        }
                    }

                    if (IsNumeric(character)) { result = result + character; continue; }
                    if (ContainsLetter(character)) { result = result + character; continue; }

                }

                return result;
            }

            /// <summary>
            /// True when any ASCII letter appears anywhere in the text. A new Regex is built on
            /// every call.
            /// </summary>
            public static Boolean ContainsLetter(String text)
            {
                Regex letterPattern = new Regex("[A-Za-z]");
                return letterPattern.Match(text).Success;
            }

        #endregion

        #region General Methods to Convert Data Type to String, DateTime or Decimal etc.
            public static String FormatDateIso(DateTime value)
            {
                return value.ToString("yyyy-MM-dd");
            }

            /// <summary>
            /// Puts the 24-hour hours and minutes on the fixed "1800-1-1" day text used by
            /// ToTimeOfDay: a value at 14:05 gives "1800-1-1 14:05".
            /// </summary>
            public static String FormatTimeOfDayString(DateTime value)
            {
                return "1800-1-1 " + value.ToString("HH:mm");

            }

        #endregion

        #region Decimal Computation
            /// <summary>
            /// Rounds toward positive infinity at the given places. Math.Round first applies
            /// banker's rounding, and if that landed below the value, one unit of the last place is
            /// added. 2.341 and 2.345 both give 2.35 (2.345 first rounds to 2.34), and 2.346 gives
            /// 2.35 directly. Negatives move toward zero: −2.341 gives −2.34.
            /// </summary>
            public static Decimal RoundUp(Decimal value, Int32 decimals)
            {
                Decimal rounded = System.Math.Round(value, decimals);

                            
                if (value - rounded > new Decimal(0, 0, 0, false, 2))
                {
                    if (decimals > 0)
                    {
                    
                        // Builds the unit of the last place as text: for 2 places, "00" becomes
                        // "01", which is parsed as 0.01 with the invariant culture so that the dot
                        // is always the separator.
                        String increment = RepeatString(decimals, "0");
                        increment = AppHelpers.TakeLeft2(increment, increment.Length - 1) + "1";

                        rounded = rounded + Decimal.Parse("0." + increment, CultureInfo.InvariantCulture);
                    
                    }
                    else
                    {
                        // With no places the unit is 1: 2.3 rounds to 2 and then becomes 3.
                        rounded = (Decimal)(((Int32)rounded) + 1);
                    }

                    return rounded;
                }
                else
                {
                    return rounded;
                }
            }

            /// <summary>
            /// Drops everything past the second decimal, toward zero. Worked: 12.345 has a fraction
            /// of 0.345, which is 34.5 cents. ToIntValue keeps 34, the leftover 0.5 cent is removed
            /// as 0.005, and the result is 12.340. For −12.345 the same steps give −12.340.
            /// </summary>
            public static Decimal TruncateToCents(Decimal value)
            { 
                Decimal fractionInCents = (value - (Decimal)ToIntValue(value)) * 100;

                return value - (fractionInCents - ParseDecimalFromObject(ToIntValue(fractionInCents))) * .01m;

            }
        #endregion

        #region Decimal Conversion
            /// <summary>
            /// Counts places only when there is exactly one dot and the part after it reads as
            /// zero: "1.000" gives 3 and "1." gives 0. Any other text, including "1.50", "12" or
            /// "1.2.3", gives 2.
            /// </summary>
            public static Int32 GetDecimalPlaces(String text)
            { 
                  String[] parts = text.Split(AppHelpers.SingleCharArray('.'));
                  if (parts == null) { return 2; }

                  if (parts.Length == 2)
                  {
                      if (ToInt(parts[1]) == 0)
                      { return parts[1].Length; }
                 }
                 
                 return 2;

                 
            }
         #endregion

        #region HTML 
            /// <summary>
            /// Every character other than an ASCII letter, a digit or "$" becomes "_": "a b-c$"
            /// gives "a_b_c$".
            /// </summary>
            public static String SanitizeToAlphanumeric(String text)
            {
                Regex pattern = new Regex("[^A-Za-z0-9$]");
                return pattern.Replace(text, "_");
            }

            /// <summary>
            /// Level 1 and above doubles single quotes, and with escapeLikeWildcards also wraps
            /// LIKE wildcard characters in brackets. Level 2 and above also replaces the space
            /// after each listed keyword with "&amp;nbsp;". textValue must be a string or null and
            /// levelValue a boxed Int32, or the casts throw InvalidCastException. A null text
            /// returns "".
            /// </summary>
            public static String SanitizeSqlInput(Object textValue, Object levelValue, Boolean escapeLikeWildcards)
            {
                String text = (String)textValue;
                Int32 level = (Int32)levelValue;

                if (text != null)
                {
                    if (level > 0)
                    {

                        // Doubles quotes: "it's" becomes "it''s".
                        text = text.Replace("'", "''");

                        if (escapeLikeWildcards)
                        {
                            // The opening bracket is handled first; done later, it would also
                            // catch the brackets added for %, *, \ and _. Worked: "50%_x" becomes
                            // "50[%][_]x".
                            text = text.Replace("[", "[[]");
                            text = text.Replace("%", "[%]");
                            text = text.Replace("*", "[*]");
                            text = text.Replace("\\", "[\\]");
                            text = text.Replace("_", "[_]");
                        }
                    }

                    if (level > 1)
                    {

                        // Each keyword carries its trailing space, so only a keyword followed by a
                        // plain space is touched; "select\tx" is left alone.
                        String[] keywords = new String[] { "xp_ ", "update ", "insert ", "select ", "drop ", "alter ", "create ", "rename ", "delete ", "replace " };
                        Int32 keywordIndex = 0;
                        Int32 shift = 0;
                        Int32 position = 0;

                        for (keywordIndex = 0; keywordIndex < keywords.Length; keywordIndex++)
                        {
                            String keyword = keywords[keywordIndex];

                            // Matching ignores case and only the space is replaced, so the keyword
                            // keeps its own case: "SELECT a" becomes "SELECT&nbsp;a".
                            Regex keywordPattern = new Regex(keyword, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            MatchCollection matches = keywordPattern.Matches(text);
                            shift = 0;

                            foreach (Match match in matches)
                            {
                                GroupCollection groups = match.Groups;

                                // Matches were collected before any edit, and each "&nbsp;"
                                // insertion for this keyword makes the text 5 characters longer
                                // (six characters replace one space). shift adds that growth to
                                // the index of each later match.
                                position = groups[0].Index + keywords[keywordIndex].Length + shift;
                                // position - 1 is the keyword's trailing space, which is replaced
                                // by "&nbsp;": "select a" gives position 7 and becomes
                                // "select&nbsp;a". The second Substring is simply the text from
                                // position onward.
                                text = text.Substring(0, position - 1) + "&nbsp;" +
                                           text.Substring(text.Length - (text.Length - position), (text.Length - position));

                                shift += 5;
                            }

                        }
                    }

                    return text;
                }

                return ObjectToString(text);
            }

            /// <summary>
            /// Level 1 only: quotes are doubled and, when asked, wildcards are bracketed; keywords
            /// are left alone.
            /// </summary>
            public static String SanitizeSqlLikeText(String text, Boolean escapeLikeWildcards)
            {
                return SanitizeSqlInput(text, 1, escapeLikeWildcards);
            }


            /// <summary>
            /// Level 1 without wildcard escaping, so only quotes are doubled.
            /// </summary>
            public static String SanitizeSqlValue(String text)
            {
                return SanitizeSqlInput(text, 1, false);
            }
        #endregion

        #region DB Identify
            /// <summary>
            /// Null, DBNull and strings that are empty or whitespace become DBNull.Value. Any other
            /// value, including a string with surrounding spaces, is returned as the same object.
            /// </summary>
            public static Object NormalizeDbValue(Object value)
            {
                if ((value != null) && (!Convert.IsDBNull(value)))
                {
                    if (value is String)
                    {
                        if (value.ToString().Trim().Length > 0)
                        { return value; }
                        else
                        { return DBNull.Value; }
                    }
                    
                    return value;
                }
                else
                {
                    return DBNull.Value;
                }
            }

            /// <summary>
            /// Returns the normalized object itself, not a Decimal, so a string "12.5" stays a
            /// string. Anything non-numeric gives DBNull, and with nullWhenZero so do numbers equal
            /// to zero such as "0.00".
            /// </summary>
            public static Object ToDbDecimalOrNull(Object value, Boolean nullWhenZero)
            {
                Object normalized = NormalizeDbValue(value);
                if (Convert.IsDBNull(normalized)) { return normalized; }

                if (IsNumeric(normalized))
                {
                    if (!nullWhenZero) { return normalized; }
                    if (ToDecimal(normalized) == Decimal.Zero) { return DBNull.Value; }
                    return normalized;
             
                }

                return DBNull.Value;
            }

            public static Object ToDbDecimal(Object value)
            {
                return ToDbDecimalOrNull(value, false);
            }

            /// <summary>
            /// Returns a boxed Int16. "12.9" gives 12 through the Decimal fallback, while "40000"
            /// or other text outside Int16 range gives DBNull.
            /// </summary>
            public static Object ToDbShort(Object value)
            {
                Object normalized = NormalizeDbValue(value);
                if (Convert.IsDBNull(normalized)) { return normalized; }

                if (IsNumeric(normalized))
                {
                    try
                    {
                        return Int16.Parse(normalized.ToString());
                    }
                    catch
                    {
                        try
                        {
                            decimal decimalValue = Decimal.Parse(normalized.ToString());
                            Int16 shortValue = (Int16)decimalValue;
                            return shortValue;
                        }
                        catch
                        { return DBNull.Value; }
                    }
                }

                return DBNull.Value;
            }

            /// <summary>
            /// Same as ToDbShort, for Int32.
            /// </summary>
            public static Object ToDbInt(Object value)
            {
                Object normalized = NormalizeDbValue(value);
                if (Convert.IsDBNull(normalized)) { return normalized; }

                if (IsNumeric(normalized))
                {
                    try
                    {
                        return Int32.Parse(normalized.ToString());
                    }
                    catch
                    {
                        try
                        {
                            decimal decimalValue = Decimal.Parse(normalized.ToString());
                            Int32 intValue = (Int32)decimalValue;
                            return intValue;
                        }
                        catch
                        { return DBNull.Value; }
                    }
                }

                return DBNull.Value;
            }

            /// <summary>
            /// Returns a boxed Decimal parsed with the default number style, which refuses the
            /// exponents and currency symbols that IsNumeric or ToDecimal accept; "1e3" gives
            /// DBNull here.
            /// </summary>
            public static Object ToDbDecimalStrict(Object value)
            {
                Object normalized = NormalizeDbValue(value);
                if (Convert.IsDBNull(normalized)) { return normalized; }

                if (IsNumeric(normalized))
                {
                    try
                    {
                        return Decimal.Parse(normalized.ToString());
                    }
                    catch
                    {
                        return DBNull.Value;
                    }
                }

                return DBNull.Value;
            }

            /// <summary>
            /// Returns the normalized object itself when it parses as a date. With
            /// nullWhenMaxValue, only the dates are compared, after a round trip through the short
            /// date text, so any time on DateTime.MaxValue's day also becomes DBNull.
            /// </summary>
            public static Object ToDbDate(Object value, Boolean nullWhenMaxValue)
            {
                Object normalized = NormalizeDbValue(value);
                if (Convert.IsDBNull(normalized)) { return normalized; }

                if (IsDateTime(normalized))
                {
                    if (!nullWhenMaxValue) { return normalized; }

                    if (ToDateTime(ToDateTime(normalized).ToString("d")) == ToDateTime(DateTime.MaxValue.ToString("d")))
                    { return DBNull.Value; }
                    
                    return normalized;
                }

                return DBNull.Value;
            }
        #endregion

        #region Form Preparation 
            /// <summary>
            /// Blocks the calling thread; on the UI thread, the form stops repainting and
            /// responding for that time.
            /// </summary>
            public static void Pause(Int32 milliseconds)
            { 
                System.Threading.Thread.Sleep(milliseconds);
            }
            
            /// <summary>
            /// Fills the primary screen, or with usePrimaryScreen false, the second entry of
            /// Screen.AllScreens. With fewer than two screens that index throws and the primary
            /// screen is used.
            /// </summary>
            public static void PositionFormOnScreen(System.Windows.Forms.Form form, Boolean usePrimaryScreen)
            {
                System.Drawing.Point location = new System.Drawing.Point(0,0);
                System.Drawing.Size size = new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);

                if (!usePrimaryScreen)
                {
                    try
                    {
                        location = new System.Drawing.Point(System.Windows.Forms.Screen.AllScreens[1].Bounds.Left, System.Windows.Forms.Screen.AllScreens[1].Bounds.Top);
                        size = new System.Drawing.Size(System.Windows.Forms.Screen.AllScreens[1].Bounds.Width, System.Windows.Forms.Screen.AllScreens[1].Bounds.Height);
                    }
                    catch
                    {
                        location = new System.Drawing.Point(0,0);
                        size = new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
                    }
                }
                 
                form.Location = location;
                form.Size = size;

            }

            /// <summary>
            /// Shortcut for the primary-screen case.
            /// </summary>
            public static void PositionFormOnPrimary(System.Windows.Forms.Form form)
            {
                PositionFormOnScreen(form, true);
            }

            /// <summary>
            /// Call this from a MouseDown handler. The capture is released first, then the caption
            /// message makes Windows move the form with the mouse until the button is released.
            /// </summary>
            public static void DragFormWindow(System.Windows.Forms.Form form)
            {
                ReleaseCapture();
                SendMessage(form.Handle, NonClientLeftButtonDown, CaptionHitTest, 0);
            }

            /// <summary>
            /// Uses the container's Left and Top, which are in its parent's coordinates, so the
            /// control is centred only when both share a parent. Worked: a 400×300 container at
            /// (100, 50) and a 100×60 control give (100 + 150, 50 + 120) = (250, 170). A null
            /// argument does nothing.
            /// </summary>
            public static void CenterControlOn(System.Windows.Forms.Control container, System.Windows.Forms.Control control)
            {
                if (container == null) { return; }
                if (control == null) { return; }

                control.Location = new System.Drawing.Point(container.Left + ((container.Width - control.Width) / 2),
                                                              container.Top + ((container.Height - control.Height) / 2));

            }
        #endregion
        
        #region Image Manipulation
            /// <summary>
            /// Returns null for a missing file or one GDI+ cannot read. A Bitmap built from a path
            /// keeps that file open for as long as the Bitmap lives.
            /// </summary>
            public static System.Drawing.Bitmap LoadBitmapFromFile(String path)
            {
                System.Drawing.Bitmap bitmap = null;
                
                try
                {
                    if (System.IO.File.Exists(path))
                    { bitmap = new System.Drawing.Bitmap(path); }
                }
                catch 
                {
                
                }

                return bitmap;
                
            }

            /// <summary>
            /// Copies the image into a new Bitmap owned by the caller; any failure, including a
            /// null image, gives null.
            /// </summary>
            public static System.Drawing.Bitmap ConvertToBitmap(System.Drawing.Image image)
            {
                System.Drawing.Bitmap bitmap = null;

                try
                {
                    bitmap = new System.Drawing.Bitmap(image);
                }
                catch
                {

                }

                return bitmap;

            }

        #endregion

        #region Shape Images

            public static void SetFlagState(Boolean state)
            {
                _flagState = state;
            }

            public static Boolean GetFlagState()
            {
                return _flagState;
            }

            /// <summary>
            /// The region is cut to the control's size at call time, so it must be applied again
            /// after a resize. ellipseWidth and ellipseHeight set the corner curve in pixels.
            /// </summary>
            public static void ApplyRoundedRegion(System.Windows.Forms.Control control, Int32 ellipseWidth, Int32 ellipseHeight)
            { 
                control.Region = System.Drawing.Region.FromHrgn(AppHelpers.CreateRoundRectRgn(0, 0, control.Width, control.Height, ellipseWidth, ellipseHeight));
            }

            /// <summary>
            /// Uses 6 × 6 pixel corners.
            /// </summary>
            public static void ApplyDefaultRoundedRegion(System.Windows.Forms.Control control)
            {

                AppHelpers.ApplyRoundedRegion(control, 6, 6);
                
            }

            /// <summary>
            /// Same as ApplyRoundedRegion, sized to the form's whole window.
            /// </summary>
            public static void ApplyRoundedFormRegion(System.Windows.Forms.Form form, Int32 ellipseWidth, Int32 ellipseHeight)
            { 
                form.Region = System.Drawing.Region.FromHrgn(AppHelpers.CreateRoundRectRgn(0, 0, form.Width, form.Height, ellipseWidth, ellipseHeight));
            }

            public static void ApplyDefaultRoundedFormRegion(System.Windows.Forms.Form form)
            {
                ApplyRoundedFormRegion(form, 6, 6);
            }

        #endregion

        #region Animation
            /// <summary>
            /// Does nothing for a non-positive duration, for None, or for an animation with no case
            /// below. Every case sets AW_ACTIVATE. Roll cases add one direction bit (AW_HOR_POSITIVE–3),
            /// Slide cases also add AW_SLIDE, Center adds AW_CENTER and Blend adds AW_BLEND. The
            /// AnimateWindow result is ignored.
            /// </summary>
            public static void AnimateFormWindow(System.Windows.Forms.Form form, Int32 duration, WindowAnimation animation)
            {
                if (duration <= 0) { return ; }
                if (animation == WindowAnimation.None) { return ;}
                            
                Int32 flags = 0;

                switch (animation)
                {

                    case WindowAnimation.RollLeftToRight:    flags = AppHelpers.AW_ACTIVATE | AppHelpers.AW_HOR_POSITIVE;
                                                             break;
                   
                    case WindowAnimation.SlideLeftToRight:   flags = AppHelpers.AW_SLIDE | AppHelpers.AW_ACTIVATE | AppHelpers.AW_HOR_POSITIVE;
                                                             break;
                   
                    case WindowAnimation.RollRightToLeft:    flags = AppHelpers.AW_ACTIVATE | AppHelpers.AW_HOR_NEGATIVE;
                                                             break;
                   
                    case WindowAnimation.SlideRightToLeft:   flags = AppHelpers.AW_SLIDE | AppHelpers.AW_ACTIVATE | AppHelpers.AW_HOR_NEGATIVE;
                                                             break;
                   
                    case WindowAnimation.RollTopToBottom:    flags = AppHelpers.AW_ACTIVATE | AppHelpers.AW_VER_POSITIVE;
                                                             break;
                   
                    case WindowAnimation.SlideTopToBottom:   flags = AppHelpers.AW_SLIDE | AppHelpers.AW_ACTIVATE | AppHelpers.AW_VER_POSITIVE;
                                                             break;

                    case WindowAnimation.RollBottomToTop:    flags = AppHelpers.AW_ACTIVATE | AppHelpers.AW_VER_NEGATIVE;
                                                             break;

                    case WindowAnimation.SlideBottomToTop:   flags = AppHelpers.AW_SLIDE | AppHelpers.AW_ACTIVATE | AppHelpers.AW_VER_NEGATIVE;
                                                             break;
                   
                    case WindowAnimation.Center:             flags = AppHelpers.AW_ACTIVATE | AppHelpers.AW_CENTER;
                                                             break;
                   
                    case WindowAnimation.Blend:              flags = AppHelpers.AW_BLEND | AppHelpers.AW_ACTIVATE;
                                                             break;

                    default:                                 return ;
                
                }

                if (flags == 0) { return ; }

                try
                {
                    // Reading form.Handle creates the window handle if it does not exist yet, so
                    // the animation can run before the form is first shown.
                    AnimateWindow(form.Handle, duration, flags);
                }
                catch { }

                
            }
        #endregion

        #region Generate Image (for Signature)
            /// <summary>
            /// Looks up an installed GDI+ encoder by exact, case-sensitive MIME type, and returns
            /// null when none matches.
            /// </summary>
            private static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(String mimeType)
            {
            
                System.Drawing.Imaging.ImageCodecInfo[] encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
           
                for (Int32 index = 0; index < encoders.Length; index++)
                {
                    if (encoders[index].MimeType == mimeType)
                    { return encoders[index]; }
                }

                return null;
            }

            /// <summary>
            /// Copies pixels from the screen where the control's client area sits, so the control
            /// must be visible, and anything covering it is captured too. The caller owns the
            /// returned bitmap; a null control gives null.
            /// </summary>
            public static Bitmap CaptureControlImage(System.Windows.Forms.Control control)
            {
                if (control != null)
                {
                    System.Drawing.Rectangle bounds = control.RectangleToScreen(control.ClientRectangle);
                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(bounds.Width, bounds.Height);
                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);

                    graphics.CopyFromScreen( bounds.Left, bounds.Top, 0, 0, new System.Drawing.Size(bounds.Width, bounds.Height));
                    graphics.Dispose();

                    return bitmap;

                }

                return null;
            }

            /// <summary>
            /// The primary screen's bounds start at (0, 0), so the source corner (0, 0) and the
            /// destination corner taken from bounds coincide.
            /// </summary>
            public static Bitmap CapturePrimaryScreen()
            {

                System.Drawing.Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(bounds.Width, bounds.Height);
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);

                graphics.CopyFromScreen(0, 0, bounds.Left, bounds.Top, new System.Drawing.Size(bounds.Width, bounds.Height));
                graphics.Dispose();
                return bitmap;

            }

            /// <summary>
            /// quality goes to the JPEG encoder as given, on its 0–100 scale. A quality of 0 or
            /// less, a blank path or a null bitmap returns false without writing. False also comes
            /// back when no JPEG encoder is installed or Save throws.
            /// </summary>
            public static Boolean SaveBitmapAsJpeg(String path, Bitmap bitmap, Int32 quality)
            {
                if (path.Trim().Length == 0) 
                { return false; }

                if (bitmap == null) 
                { return false; } 

                if (quality <= 0) 
                { return false; }

                System.Drawing.Imaging.EncoderParameter qualityParameter = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                System.Drawing.Imaging.ImageCodecInfo jpegCodec = AppHelpers.GetEncoderInfo("image/jpeg");

                if (jpegCodec != null)
                { 
                    System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                    encoderParameters.Param[0] = qualityParameter;
               
                    try
                    {
                        bitmap.Save(path, jpegCodec, encoderParameters);
                        return true;
                    }
                    catch  
                    { return false; }

                   
                }

                return false;

                
            }

            /// <summary>
            /// Same checks as SaveBitmapAsJpeg, but encodes into memory and returns the bytes, or
            /// null on any failure.
            /// </summary>
            public static Byte[] BitmapToJpegBytes(Bitmap bitmap, Int32 quality)
            {
                if (bitmap == null) 
                { return null; } 

                if (quality <= 0) 
                {return null; }

                System.Drawing.Imaging.EncoderParameter qualityParameter = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                System.Drawing.Imaging.ImageCodecInfo jpegCodec = AppHelpers.GetEncoderInfo("image/jpeg");
               
                if (jpegCodec != null)
                { 
                    System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                    encoderParameters.Param[0] = qualityParameter;

                    try
                    {

                        System.IO.MemoryStream stream = new System.IO.MemoryStream();
                        bitmap.Save(stream, jpegCodec, encoderParameters);
                        Byte[] bytes = stream.ToArray();
                        stream.Close();

                        return bytes;
                    }
                    catch
                    { return null; }

                }

                return null;

            }

            /// <summary>
            /// ImageConverter reads any image format GDI+ understands, not only JPEG, and the image
            /// is copied into a new Bitmap before returning. Null, empty or unreadable bytes give
            /// null.
            /// </summary>
            public static Bitmap JpegBytesToBitmap(Byte[] bytes)
            {
                if (bytes != null)
                {
                    if (bytes.Length != 0)
                    {

                        try
                        {
                            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
                            System.Drawing.Image image = (System.Drawing.Image)converter.ConvertFrom(bytes);

                            Bitmap bitmap = new Bitmap(image);
                            return bitmap;
                        }
                        catch
                        {
                            return null;
                        }
                    }
                }

                return null;
            }

            #endregion

        #region Encrypt 
            /// <summary>
            /// A blank value gives "" without encrypting, and a null value throws at Trim. The
            /// LookupClient is built from key + name and key, and cleared once the result is read;
            /// DecryptText's first attempt builds its client the same way.
            /// </summary>
            public static String EncryptText(String name, String key, String value)
            {
                if (value.Trim().Length == 0) { return ""; }

                LookupClient lookupClient = new LookupClient((key + name), key, true);

                String result = "";
                result = lookupClient.Encrypt(value);

                lookupClient.Clear();
                return result;

            }

            /// <summary>
            /// First tries a client built the same way as EncryptText. A result of "?" marks
            /// failure and triggers a second client built from name alone, whose result is used
            /// only if it is not "?" as well. _lastError gets the first client's LastError when
            /// both attempts fail, and is cleared otherwise.
            /// </summary>
            public static String DecryptText(String name, String key, String value)
            {
                if (value.Trim().Length == 0) { return ""; }

                LookupClient lookupClient = new LookupClient((key + name), key, true);

                String result = "";
                result = lookupClient.Decrypt(value);

                if (result == "?")
                {
                    String fallbackResult = "";
                    LookupClient fallbackClient = new LookupClient(name, key, true);
                    fallbackResult = fallbackClient.Decrypt(value);

                    if (fallbackResult != "?") { result = fallbackResult; }

                    fallbackClient.Clear();

                }

                _lastError = "";

                if (result == "?") { _lastError = lookupClient.LastError; }
                else
                { _lastError = ""; }

                lookupClient.Clear();
                return result;

            }
        #endregion

        #region Encrypt with RSA

            /// <summary>
            /// Passes both arguments unchanged to PayloadDecoder.ComputeDigest.
            /// </summary>
            public static String DecodeWithKey(String text, String key)
            {
                return PayloadDecoder.ComputeDigest(text, key);
            }

            public static String DecodeWithDefaultKey(String text)
            {
                return DecodeWithKey(text, "");
            }

            /// <summary>
            /// Hashes the UTF-8 bytes with SHA-512, which gives 64 bytes and so 128 uppercase hex
            /// characters. The length check and the catch hand the text to DecodeWithDefaultKey
            /// instead. Null gives "".
            /// </summary>
            public static String ComputeSha512Hash(String text)
            {
                if (text == null) { return ""; }

                try
                {
                    System.Text.UTF8Encoding encoding = new UTF8Encoding();
            
                    SHA512CryptoServiceProvider sha512 = new SHA512CryptoServiceProvider();
                    byte[] hash = sha512.ComputeHash(encoding.GetBytes(text));

                    String hashText = BytesToHexUpper(hash);

                    if (hashText.Length < 32)
                    {
                        return DecodeWithDefaultKey(text);
                    }

                    return hashText;
                }
                catch
                {
                    return DecodeWithDefaultKey(text);
                }

            }

            /// <summary>
            /// Same output as BytesToHexString, built with a StringBuilder; null gives "".
            /// </summary>
            internal static String BytesToHexUpper(byte[] bytes)
            {
                if (bytes == null) { return ""; }

                StringBuilder builder = new StringBuilder("");

                for (int index = 0; index < bytes.Length; index++)
                {
                    builder.Append(bytes[index].ToString("X2"));
                }

                return builder.ToString();
            }


            /// <summary>
            /// The 2048-bit key made by the constructor is replaced by whatever key FromXmlString
            /// loads, whether public-only or a full pair. The caller owns the provider and releases
            /// it with ClearRsaProvider. Bad XML gives null with the exception message in error.
            /// </summary>
            internal static RSACryptoServiceProvider CreateRsaFromXml(String keyXml, ref String error)
            {
                error = "";

                try
                {
                    RSACryptoServiceProvider provider = new RSACryptoServiceProvider(2048);
                    provider.FromXmlString(keyXml);

                    return provider;

                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return null;
                }
            }

            /// <summary>
            /// PersistKeyInCsp is turned off before Clear so the key is not left in the Windows key
            /// container.
            /// </summary>
            internal static void ClearRsaProvider(RSACryptoServiceProvider provider)
            {
                if (provider != null)
                {

                    provider.PersistKeyInCsp = false;
                    provider.Clear();
                }
            }

            /// <summary>
            /// The public-key path encrypts with PKCS#1 v1.5 padding (the false argument), the
            /// private-key path goes to RsaCipher, and either result is uppercase hex. Blank text
            /// or a null provider returns "" with error cleared, and any exception returns "" with
            /// its message.
            /// </summary>
            internal static String RsaEncryptText(RSACryptoServiceProvider provider, Boolean usePrivateKey, String text, ref String error)
            {
                error = "";

                if (provider == null) { return ""; }
                if (text.Trim().Length == 0) { return ""; }

                try
                {
                    //// Text not to exceed 250 Characters for RSA Processing
                    text = TakeLeft(text, 250);

                    Byte[] plainBytes = System.Text.Encoding.UTF8.GetBytes(text);

                    String result = "";

                    if (!usePrivateKey)
                    {
                        Byte[] cipherBytes = provider.Encrypt(plainBytes, false);
                        result = BytesToHexString(cipherBytes);
                
                    }
                    else
                    {
                        Byte[] cipherBytes = RsaCipher.EncryptWithPrivateKey(provider, plainBytes);
                        result = BytesToHexString(cipherBytes);
                    }

                    return result;
                }
                catch(Exception ex)
                {
                    error = ex.Message;
                    return "";
                }
            }

            /// <summary>
            /// Reverses RsaEncryptText: the hex text becomes bytes again. usePrivateKey true
            /// decrypts with the provider's private key, false goes through RsaCipher's public-key
            /// path, and the bytes are read as UTF-8. Any exception returns "" with its message in
            /// error.
            /// </summary>
            internal static String RsaDecryptText(RSACryptoServiceProvider provider, Boolean usePrivateKey, String cipherText, ref String error)
            {
                error = "";

                if (provider == null) { return ""; }
                if (cipherText.Trim().Length == 0) { return ""; }

                try
                {
                    Byte[] cipherBytes = HexStringToBytes(cipherText);
                    String result = "";

                    if (usePrivateKey)
                    {
                        Byte[] plainBytes = provider.Decrypt(cipherBytes, false);
                        result = Utf8BytesToString(plainBytes);
                    }
                    else
                    {
                        Byte[] plainBytes = RsaCipher.DecryptWithPublicKey(provider, cipherBytes);
                        result = Utf8BytesToString(plainBytes);
                    }

                    return result;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return "";
                }
            }

            #region RSA Detail
                /// <summary>
                /// Shared by every RSA call below. Each call clears it first, so it only describes
                /// the latest call.
                /// </summary>
                private static String _rsaLastError = "";
                /// <summary>
                /// The one provider that EncryptWithRsa and DecryptWithRsa use. It is null until
                /// InitializeRsaProvider succeeds, and null again after ReleaseRsaProvider or a
                /// failed initialize.
                /// </summary>
                private static RSACryptoServiceProvider _rsaProvider = null;
                
                public static String RSALastError { get { return _rsaLastError; } }
                public static System.Security.Cryptography.RSACryptoServiceProvider RSA { get { return _rsaProvider; } }

                /// <summary>
                /// Makes a new 2048-bit pair and returns it as XML. The private text also contains
                /// the public parts, so either text can be passed to InitializeRsaProvider. The
                /// provider is cleared and not kept in the key store, and a failure empties both
                /// outputs and returns false.
                /// </summary>
                public static Boolean GenerateRsaKeyPair(ref String privateKeyXml, ref String publicKeyXml, ref String error)
                {
                    error = "";
                
                    try
                    {
                        RSACryptoServiceProvider provider;
                        provider = new RSACryptoServiceProvider(2048);
                        
                        privateKeyXml = provider.ToXmlString(true);
                        publicKeyXml = provider.ToXmlString(false);

                        provider.PersistKeyInCsp = false;
                        provider.Clear();
                        provider.Dispose();

                        return true;

                    }
                    catch (Exception ex)
                    {
                        privateKeyXml = "";
                        publicKeyXml = "";
                        error = ex.Message;

                        return false;
                    
                    }


                }

                /// <summary>
                /// Clears any existing provider before loading, so a failed load leaves no provider
                /// at all rather than the old one; the reason is in RSALastError.
                /// </summary>
                public static Boolean InitializeRsaProvider(String keyXml)
                {
                    _rsaLastError = "";

                    if (_rsaProvider != null)
                    {
                        AppHelpers.ClearRsaProvider(_rsaProvider);
                        _rsaProvider = null;

                    }

                     // Passing ref _rsaLastError lets CreateRsaFromXml write its failure message
                     // straight into the shared field.
                     _rsaProvider = AppHelpers.CreateRsaFromXml(keyXml, ref _rsaLastError);
                    if (_rsaProvider == null) { return false; }

                    return true;
                }

                public static void ReleaseRsaProvider()
                {
                    _rsaLastError = "";

                    if (_rsaProvider != null)
                    {
                        AppHelpers.ClearRsaProvider(_rsaProvider);
                        _rsaProvider = null;

                    }
                }

                /// <summary>
                /// The default usePrivateKey false encrypts with the public key, matching
                /// DecryptWithRsa's default of decrypting with the private key. Without
                /// InitializeRsaProvider it returns "" and sets RSALastError.
                /// </summary>
                public static String EncryptWithRsa(this String text, Boolean usePrivateKey = false)
                {
                    _rsaLastError = "";

                    if (_rsaProvider == null)
                    {
                        _rsaLastError = "RSA Service Provider Not Initiated";
                        return "";
                    }

                    return AppHelpers.RsaEncryptText(_rsaProvider, usePrivateKey, text, ref _rsaLastError);

                }

                /// <summary>
                /// Counterpart of EncryptWithRsa, with the same provider and error rules; its
                /// default of true pairs with EncryptWithRsa's public-key default.
                /// </summary>
                public static String DecryptWithRsa(this String cipherText, Boolean usePrivateKey = true)
                {
                    _rsaLastError = "";

                    if (_rsaProvider == null)
                    {
                        _rsaLastError = "RSA Service Provider Not Initiated";
                        return "";
                    }

                    return AppHelpers.RsaDecryptText(_rsaProvider, usePrivateKey, cipherText, ref _rsaLastError);
                }

            #endregion
        
        #endregion

        #region Windows Services Tools

            /// <summary>
            /// Creates the event source first if it is missing; creating sources usually needs
            /// administrator rights, and a failure there is ignored. Writes through an EventLog
            /// bound to logName, or through the static WriteEntry by source if that object could
            /// not be set up. Returns true once an entry is written, and sets error only when
            /// writing fails.
            /// </summary>
            public static Boolean WriteToEventLog(String logName, String sourceName, String message, EventLogEntryType entryType, Int32 eventId, ref String error)
            {

                try
                {
                    if (!EventLog.SourceExists(sourceName))
                    { EventLog.CreateEventSource(sourceName, logName); }
 
                }
                catch { }
                
                Boolean isWritten = false;
                EventLog eventLog = null;
                
                try
                {
                    eventLog = new EventLog(logName);
                    eventLog.Source = sourceName;
                }
                catch { }

                try
                {
                    if (eventLog != null)
                    {
                        eventLog.WriteEntry(message, entryType, eventId);
                    }
                    else
                    {
                        EventLog.WriteEntry(sourceName, message, entryType, eventId);
                    }

                    isWritten = true;
                
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    isWritten = false;

                }

                if (eventLog != null) { eventLog.Dispose(); }
                return isWritten;
            }
        #endregion

        #region Registry Setting
            /// <summary>
            /// Opens Software\company\application\section for writing under HKLM or HKCU, and
            /// returns null when the key is missing or the open fails.
            /// </summary>
            private static RegistryKey OpenSoftwareKey(Boolean localMachine, String company, String application, String section)
            {
                RegistryKey registryKey = null;

                try
                {
                    if (localMachine)
                    {
                        registryKey = Registry.LocalMachine.OpenSubKey(("Software\\" + company + "\\" + application + "\\" + section), true);
                    }
                    else
                    {
                        registryKey = Registry.CurrentUser.OpenSubKey(("Software\\" + company + "\\" + application + "\\" + section), true);
                    }
                }
                catch { }

                return registryKey;

            }

            /// <summary>
            /// Opens read-only. A missing key returns defaultValue with error "Sub Key is Null". A
            /// missing value also returns defaultValue, but with error cleared. Non-string values
            /// become text through ToString, so a DWORD reads as its number and binary data as
            /// "System.Byte[]".
            /// </summary>
            public static String ReadRegistryValue(Boolean localMachine, String company, String application, String section, String valueName, String defaultValue, ref String error)
            {
                try
                {
                    RegistryKey registryKey;

                    if (localMachine)
                    {
                        registryKey = Registry.LocalMachine.OpenSubKey(("Software\\" + company + "\\" + application + "\\" + section));
                    }
                    else
                    {
                        registryKey = Registry.CurrentUser.OpenSubKey(("Software\\" + company + "\\" + application + "\\" + section));
                    }

                    if (registryKey != null)
                    {
                        error = "";
                        String value = registryKey.GetValue(valueName, defaultValue).ToString();
                        registryKey.Close();
                        return value;
                    }
                    
                    error = "Sub Key is Null";
                    return defaultValue;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return defaultValue;
                }
            }

            /// <summary>
            /// Fixes the company segment to a constant. The error text is dropped, so only the
            /// returned value shows the outcome.
            /// </summary>
            public static String ReadWelnorenRegistryValue(Boolean localMachine, String application, String section, String valueName, String defaultValue)
            {
                String error = "";
                return AppHelpers.ReadRegistryValue(localMachine, "Welnoren Systems", application, section, valueName, defaultValue, ref error);
            }

            /// <summary>
            /// Opens the key for writing, or creates it along with any missing parent keys, then
            /// stores value as a string. Writing under HKLM generally needs administrator rights,
            /// and any exception returns false with its message.
            /// </summary>
            public static Boolean WriteRegistryValue(Boolean localMachine, String company, String application, String section, String valueName, String value, ref String error)
            {
                try
                {

                    RegistryKey registryKey = OpenSoftwareKey(localMachine, company, application, section);
                    
                    if (registryKey == null) 
                    {
                        if (localMachine)
                        {
                            registryKey = Registry.LocalMachine.CreateSubKey("Software\\" + company + "\\" + application + "\\" + section);
                        }
                        else
                        {
                            registryKey = Registry.CurrentUser.CreateSubKey("Software\\" + company + "\\" + application + "\\" + section);
                        }
                    }

                    error = "";
                    registryKey.SetValue(valueName, value);
                    registryKey.Close();
                    return true;

                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }

            /// <summary>
            /// Same fixed company segment as the read wrapper above; errors are dropped.
            /// </summary>
            public static Boolean WriteWelnorenRegistryValue(Boolean localMachine, String application, String section, String valueName, String value)
            {
                String error = "";
                return AppHelpers.WriteRegistryValue(localMachine, "Welnoren Systems", application, section, valueName, value, ref error);
            }

            /// <summary>
            /// Deleting a value that is not there succeeds quietly. A missing key makes the open
            /// return null, and the exception that follows returns false with its message.
            /// </summary>
            public static Boolean DeleteRegistryValue(Boolean localMachine, String company, String application, String section, String valueName, ref String error)
            {
                try
                {

                    RegistryKey registryKey = OpenSoftwareKey(localMachine, company, application, section);
                    error = "";
                    registryKey.DeleteValue(valueName, false);
                    registryKey.Close();
                    return true;

                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }

            public static Boolean DeleteWelnorenRegistryValue(Boolean localMachine, String application, String section, String valueName)
            {
                String error = "";
                return AppHelpers.DeleteRegistryValue(localMachine, "Welnoren Systems", application, section, valueName, ref error);
            }

            /// <summary>
            /// Removes the section key under Software\company\application. A section that does not
            /// exist is not an error, but one with subkeys of its own makes DeleteSubKey throw,
            /// which returns false.
            /// </summary>
            public static Boolean DeleteRegistryKey(Boolean localMachine, String company, String application, String section, ref String error)
            {
                try
                {
                    RegistryKey registryKey = (localMachine ? Registry.LocalMachine : Registry.CurrentUser).OpenSubKey(("Software\\" + company + "\\" + application), true);
                    error = "";

                    registryKey.DeleteSubKey(section, false);
                    registryKey.Close();
                    return true;

                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }

            public static Boolean DeleteWelnorenRegistryKey(Boolean localMachine, String application, String section)
            {
                String error = "";
                return AppHelpers.DeleteRegistryKey(localMachine, "Welnoren Systems", application, section, ref error);
            }

            /// <summary>
            /// Like ReadRegistryValue, but under any keyPath\subKey. A missing key leads to
            /// GetValue on null, and the catch returns defaultValue with that exception's message.
            /// </summary>
            public static String ReadRegistryValueAt(Boolean localMachine, String keyPath, String subKey, String valueName, String defaultValue, ref String error)
            {
                try
                {
                    RegistryKey registryKey;

                    if (localMachine)
                    {
                        registryKey = Registry.LocalMachine.OpenSubKey((keyPath + "\\" + subKey));
                    }
                    else
                    {
                        registryKey = Registry.CurrentUser.OpenSubKey((keyPath + "\\" + subKey));
                    }

                    error = "";
                    String value = registryKey.GetValue(valueName, defaultValue).ToString();
                    registryKey.Close();
                    return value;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return defaultValue;
                }
            }

            /// <summary>
            /// Like WriteRegistryValue for any keyPath\subKey, creating the key when it cannot be
            /// opened.
            /// </summary>
            public static Boolean WriteRegistryValueAt(Boolean localMachine, String keyPath, String subKey, String valueName, String value, ref String error)
            {
                try
                {
                    RegistryKey registryKey;

                    if (localMachine)
                    {
                        registryKey = Registry.LocalMachine.OpenSubKey((keyPath + "\\" + subKey), true);
                    }
                    else
                    {
                        registryKey = Registry.CurrentUser.OpenSubKey((keyPath + "\\" + subKey), true);
                    }

                    if (registryKey == null)
                    {
                        if (localMachine)
                        {
                            registryKey = Registry.LocalMachine.CreateSubKey((keyPath + "\\" + subKey));
                        }
                        else
                        {
                            registryKey = Registry.CurrentUser.CreateSubKey((keyPath + "\\" + subKey));
                        }
                    }

                    error = "";
                    registryKey.SetValue(valueName, value);
                    registryKey.Close();
                    return true;

                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }

            /// <summary>
            /// Deletes one value under keyPath\subKey. A missing value succeeds, while a missing
            /// key returns false through the catch.
            /// </summary>
            public static Boolean DeleteRegistryValueAt(Boolean localMachine, String keyPath, String subKey, String valueName, ref String error)
            {
                try
                {
                    RegistryKey registryKey;

                    if (localMachine)
                    {
                        registryKey = Registry.LocalMachine.OpenSubKey((keyPath + "\\" + subKey), true);
                    }
                    else
                    {
                        registryKey = Registry.CurrentUser.OpenSubKey((keyPath + "\\" + subKey), true);
                    }

                    error = "";
                    registryKey.DeleteValue(valueName, false);
                    registryKey.Close();
                    return true;

                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }

            /// <summary>
            /// Deletes subKey directly under keyPath, with the same rules as DeleteRegistryKey.
            /// </summary>
            public static Boolean DeleteRegistryKeyAt(Boolean localMachine, String keyPath, String subKey, ref String error)
            {
                try
                {
                    RegistryKey registryKey;

                    if (localMachine)
                    {
                        registryKey = Registry.LocalMachine.OpenSubKey(keyPath, true);
                    }
                    else
                    {
                        registryKey = Registry.CurrentUser.OpenSubKey(keyPath, true);
                    }
                    
                    error = "";

                    registryKey.DeleteSubKey(subKey, false);
                    registryKey.Close();
                    return true;

                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }

        #endregion

        #region Dynamic Input Boxes
            /// <summary>
            /// Shows the dialog modally and returns its InputResponse after it closes, without
            /// checking how it was closed. isPassword masks typed characters with "*".
            /// </summary>
            public static String PromptForInput(String prompt, String caption, String defaultValue, Boolean isPassword)
            {
                Hosting.InputBoxDialog dialog = new Hosting.InputBoxDialog();

                dialog.FormPrompt = prompt;
                dialog.FormCaption = caption;
                dialog.DefaultValue = defaultValue;

                if (isPassword)
                { dialog.SetPasswordChar('*'); }

                dialog.ShowDialog();

                String response = dialog.InputResponse;
                dialog.Close();

                return response;
            }

            public static String PromptForText(String prompt, String caption, String defaultValue)
            {
                return PromptForInput(prompt, caption, defaultValue, false);
            }
        #endregion

        #region Load assembly at Run-time
            /// <summary>
            /// A late-bound call: the ProgID must be registered, because an unknown one yields a
            /// null type and Activator.CreateInstance then throws.
            /// </summary>
            public static object InvokeComObjectMethod(string progId, string methodName, object[] arguments)
            {
                Type comType = Type.GetTypeFromProgID(progId);

                object instance = Activator.CreateInstance(comType);
                return comType.InvokeMember(methodName, System.Reflection.BindingFlags.InvokeMethod, null, instance, arguments);

            }
        #endregion

        #region User Access Control

            /// <summary>
            /// Under UAC, a non-elevated process of an administrator account runs with a filtered
            /// token, so this returns false until the process runs elevated.
            /// </summary>
            public static Boolean IsRunningAsAdministrator()
            {
                System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(identity);

                if (principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
                { return true; }

                return false;
                 
            }   

            /// <summary>
            /// Major version 6 and above also covers every later Windows release.
            /// </summary>
            public static Boolean IsWindowsVistaOrLater()
            {
                if (System.Environment.OSVersion.Version.Major >= 6) { return true;  }
                
                return false;          
            }

            /// <summary>
            /// The "runas" verb with shell execute asks Windows for elevation. A declined prompt or
            /// a missing file throws, which returns false. True means the process was started, not
            /// that it finished.
            /// </summary>
            public static Boolean RunAsAdministrator(String workingDirectory, String fileName)
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = true;
                startInfo.WorkingDirectory = workingDirectory;
                startInfo.FileName = fileName;
                startInfo.Verb = "runas";
               
                try
                {
                    System.Diagnostics.Process.Start(startInfo);
                }
                catch
                {
                    return false;
                }

                return true;


            }
        
        #endregion

        #region Error Handling
            /// <summary>
            /// Looks case-insensitively for the fixed content-type error text, and only when it
            /// starts after the first character. If the text after it holds a title element, the
            /// result is the text before the marker plus " [Extended Detail: TITLE]", with the
            /// title uppercased. Worked: "Request failed. " followed by the marker and
            /// "&lt;html&gt;&lt;head&gt;&lt;title&gt;Service Unavailable&lt;/title&gt;" gives
            /// "Request failed.  [Extended Detail: SERVICE UNAVAILABLE]". Anything else returns the
            /// message unchanged.
            /// </summary>
            public static String ExtractHtmlErrorDetail(String message)
            {
                String marker = "CLIENT FOUND RESPONSE CONTENT TYPE OF 'TEXT/HTML; CHARSET=UTF-8', BUT EXPECTED 'TEXT/XML'.";

                Int32 markerIndex = message.ToUpper().IndexOf(marker);
                if(markerIndex > 0)
                {
                    try
                    {
                        String prefix = TakeLeft2(message, markerIndex);
                        String html = TakeRight2(message, message.Length - ( markerIndex + ( marker.Length)));

                        Int32 titleStart = html.ToUpper().IndexOf("<TITLE>");
                        Int32 titleEnd = html.ToUpper().IndexOf("</TITLE>");

                        if(titleStart > 0)
                        {
                            if(titleEnd > 0)
                            {
                                // Takes the text from "<TITLE>" up to the closing tag, then
                                // removes the opening tag. Uppercasing first lets the removal
                                // match a tag written in any case.
                                String title = TakeMiddle2(html, titleStart, titleEnd - titleStart);
                                title = title.ToUpper().Replace("<TITLE>", "");

                                String result = prefix + " [Extended Detail: " + title + "]";
                                return result;
                            }
                        }

                        return message;

                    }
                    catch 
                    { return message; }
                    
                    
                }

                return message;
                

            }
        #endregion

        #region GUID
            /// <summary>
            /// The "B" format puts braces around the hyphenated form, and the result is uppercased:
            /// "{XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}".
            /// </summary>
            public static String NewGuidString()
            {
                return System.Guid.NewGuid().ToString("B").ToUpper();
            }
        #endregion

        #region Extension Methods: Obsolete (Use GetXYZ instead)
            /// <summary>
            /// Thin wrapper over ToInt, with the same fallback to 0.
            /// </summary>
            [Obsolete("Use GetXYZ Method Instead")]
            public static Int32 ParseInt(this String text)
            {
                return ToInt(text);
            }

            [Obsolete("Use GetXYZ Method Instead")]
            public static Decimal ParseDecimalFromString(this String text)
            {
                return ToDecimal(text);
            }
         #endregion

        #region Extension Methods for Time
            /// <summary>
            /// Splits whole minutes into hours and the rest. The decimal form writes the rest as
            /// hundredths of an hour, cut to two digits: 90 gives "01.50", and 125 gives "02.08"
            /// because 5 minutes is 8.33 hundredths. The clock form gives "02:05" for 125. The dot
            /// is a literal, not the culture's separator.
            /// </summary>
            public static String FormatMinutes(this Int32 totalMinutes, Boolean asDecimalHours  = true)
            {
                Int32 hours = totalMinutes / 60;
                Int32 minutes = totalMinutes - (hours * 60);

                if (!asDecimalHours) { return (hours).ToString("00") + ":" + (minutes).ToString("00"); }
                
                return (hours).ToString("00") + "." + ((((Decimal)minutes / 60) * 100).ToString("00")).TakeLeft(2);
            
            }

            /// <summary>
            /// TotalMinutes is a double, and ToIntValue drops the fraction toward zero, so 90.75
            /// minutes gives 90.
            /// </summary>
            public static Int32 MinutesBetween(DateTime start, DateTime end)
            {
                return ToIntValue((end - start).TotalMinutes);
            }

            /// <summary>
            /// Reads "h:mm" or "h.hh" text, checking for the colon first. With a colon, both sides
            /// are whole numbers: "1:30" gives 90. With a dot, the digits after it are hundredths
            /// of an hour: "1.50" gives 60 + 30 = 90, but "1.5" gives 60 + 3 = 63. Text with
            /// neither separator, such as "90", and text with more than one separator of the same
            /// kind both give 0.
            /// </summary>
            public static Int32 ParseDurationMinutes(this String text)
            {
                if (text.Trim().Length == 0) { return 0; }

                if (text.IndexOf(":") >= 0)
                {
                    String[] parts = text.Split((":").ToCharArray());

                    if (parts.Length == 2)
                    {
                        Int32 hours = ParseWholeNumber(parts[0]);
                        Int32 minutes = ParseWholeNumber(parts[1]);

                        return ((hours * 60) + minutes);
                    }

                    return 0;
                }
                else if (text.IndexOf(".") >= 0)
                {
                    String[] parts = text.Split(".".ToCharArray());

                    if (parts.Length == 2)
                    {
                        Int32 hours = ParseWholeNumber(parts[0]);
                        Decimal fraction = ParseDecimal(parts[1]) * (Decimal)0.01;
  
                        return ((hours * 60) + ToIntValue((Decimal)60 * fraction));

                    }

                    return 0;

                }
 
                return 0;
            }

            public static Int32 ParseWholeNumber(this String text)
            {
                return ToInt(text);
            }

        #endregion

        #region Extension Methods
            /// <summary>
            /// Enums are unboxed straight to int, which works only when the enum's underlying type
            /// is Int32. Otherwise the catch passes the value to ToInt, which parses its ToString
            /// text, normally the member name, and so gives 0. Non-enum values, null included, go
            /// to ToInt, where null gives 0.
            /// </summary>
            public static Int32 ToIntValue(this object value)
            {
                
                if (value is System.Enum)
                {
                    Int32 result;

                    try
                    {
                        if (value == null)
                        {
                            result = 0;
                        }
                        else
                        { result = (int)value; }
                    }
                    catch
                    {
                        result = ToInt(value);
                    }

                    return result ;

                }

                return ToInt(value);
            }

            /// <summary>
            /// This and the following wrappers each pass their argument to the matching conversion
            /// above, so the same fallback values apply.
            /// </summary>
            public static Boolean ParseBool(this String text)
            {
                return ToBool(text);
            }

            public static Boolean ParseBoolFromObject(this object value)
            {
                return ToBool(value);
            }

            public static Decimal ParseDecimal(this String text)
            {
                return ToDecimal(text);
            }

            public static Decimal ParseDecimalFromObject(this object value)
            {
                return ToDecimal(value);
            } 

            public static Decimal RoundDecimalString(this String text, int decimals)
            { 
                return AppHelpers.ToRoundedDecimal(text, decimals); 
            }

            public static Decimal RoundDecimalObject(this object value, int decimals)
            { 
                return AppHelpers.ToRoundedDecimal(value, decimals); 
            }

            public static Single ParseFloat(this object value)
            {
                return AppHelpers.ToFloat(value);
            }

            public static Single ParseFloat(this String text)
            {
                return AppHelpers.ToFloat(text);
            }

            public static DateTime ParseDateTime(this String text)
            {
                return AppHelpers.ToDateTime(text);
            }

            public static DateTime ParseDateTime(this object value)
            {
                return AppHelpers.ToDateTime(value);
            }

            public static DateTime ParseTimeOrDate(this String text, Boolean timeOnly)
            {
                return AppHelpers.ToTimeOfDay(text, timeOnly);
            }

            public static DateTime ParseTimeOrDate(this object value, Boolean timeOnly)
            {
                return AppHelpers.ToTimeOfDay(value, timeOnly);
            }
            
            /// <summary>
            /// Drops the time by printing "yyyy-MM-dd" and parsing that back, giving midnight of
            /// the same day; unparsable input gives MaxValue.
            /// </summary>
            public static DateTime ParseDateOnly(this object value)
            {
                if (AppHelpers.IsDateTime(value) == false) { return DateTime.MaxValue; }
                
                return AppHelpers.ToDateTime(AppHelpers.ParseDateTime(value).ToString("yyyy-MM-dd"));
            }

            /// <summary>
            /// Blank, unparsable and MaxValue text give null in place of the MaxValue sentinel; a
            /// null string throws at Trim.
            /// </summary>
            public static Nullable<DateTime> ParseNullableDateTime(this String text)
            {
                if (text.Trim().Length == 0) { return null; }

               if (!AppHelpers.IsDateTime(text)) { return null; }
               if (AppHelpers.ToDateTime(text) == DateTime.MaxValue) { return null; }

               return AppHelpers.ToDateTime(text);
            }

            /// <summary>
            /// Same as the String overload, with a null check in place of the blank check.
            /// </summary>
            public static Nullable<DateTime> ParseNullableDateTime(this object value)
            {
               if(value == null ) { return null; }

               if (!AppHelpers.IsDateTime(value)) { return null; }
               if (AppHelpers.ToDateTime(value) == DateTime.MaxValue) { return null; }

               return AppHelpers.ToDateTime(value);
            }

            /// <summary>
            /// Returns ToTimeOfDay's result: a time of day on the fixed "1800-1-1" day, or MaxValue
            /// when the text parses to MaxValue. The Boolean is passed on, but ToTimeOfDay does not
            /// read it.
            /// </summary>
            public static Nullable<DateTime> ParseNullableTimeOrDate(this String text, Boolean timeOnly)
            {
                if (text.Trim().Length == 0) { return null; }
                if (!AppHelpers.IsDateTime(text)) { return null; }

                return AppHelpers.ToTimeOfDay(text, timeOnly);
            }

            /// <summary>
            /// Object version of the overload above, with a null check in place of the blank check.
            /// </summary>
            public static Nullable<DateTime> ParseNullableTimeOrDate(this object value, Boolean timeOnly)
            {
                if (value == null) { return null; }
                if (!AppHelpers.IsDateTime(value)) { return null; }

                return AppHelpers.ToTimeOfDay(value, timeOnly);
            }


            
            /// <summary>
            /// Parses in the current culture but prints with en-US, so the AM/PM designator is
            /// always English, on a 12-hour clock.
            /// </summary>
            public static String FormatDateTimeIso(this object value)
            {
               if(value == null ) { return ""; }

               if (!AppHelpers.IsDateTime(value)) { return ""; }

               return AppHelpers.ParseDateTime(value).ToString("yyyy-MM-dd hh:mm:ss tt", new System.Globalization.CultureInfo("en-US"));
            }

            public static String ObjectToString(this object value)
            {
                return AppHelpers.ToStringOrEmpty(value);
            }
            
            /// <summary>
            /// Goes through ToDecimal, so it accepts currency symbols and parentheses that
            /// ParseFloat's Single.Parse refuses; the value passes through Decimal before it is
            /// narrowed to Single.
            /// </summary>
            public static Single ParseSingle(this String text)
            {
                return (Single)AppHelpers.ToDouble(text);
            }


            public static Single ParseSingle(this object value)
            {
                return (Single)AppHelpers.ToDouble(value);
            }

            public static Double ParseDouble(this String text)
            {
                return AppHelpers.ToDouble(text);
            }

            public static Double ParseDouble(this object value)
            {
                return AppHelpers.ToDouble(value);
            }


            /// <summary>
            /// Passes the value straight to ToEnumOrDefault.
            /// </summary>
            public static T ToEnumValue<T>(this Int32 value, T defaultValue)
            {
                return AppHelpers.ToEnumOrDefault<T>(value, defaultValue);
            }

            /// <summary>
            /// The text goes through ToInt first, so "2.9" selects member 2. Non-numeric text
            /// becomes 0 and selects member 0 when the enum has one; only without a 0 member does
            /// such text give defaultValue.
            /// </summary>
            public static T ToEnumValue<T>(this String text, T defaultValue)
            {
                return AppHelpers.ToEnumOrDefault<T>(AppHelpers.ParseWholeNumber(text), defaultValue);
            }

            /// <summary>
            /// Uses ToIntValue, so a value of another enum type is converted by its number.
            /// </summary>
            public static T ToEnumValue<T>(this object value, T defaultValue)
            {
                return AppHelpers.ToEnumOrDefault<T>(AppHelpers.ToIntValue(value), defaultValue);
            }

            /// <summary>
            /// Blank text gives null. Any other text gives a value, because ToEnumValue substitutes
            /// defaultValue for unknown numbers.
            /// </summary>
            public static Nullable<T> ToNullableEnumValue<T>(this String text, T defaultValue)
            where T : struct
            {
                if (text.Trim().Length == 0) 
                {  return null; }

                return AppHelpers.ToEnumValue<T>(text, defaultValue);
                
            }

            /// <summary>
            /// Zero and negatives give null, so this overload can never return a member whose value
            /// is 0.
            /// </summary>
            public static Nullable<T> ToNullableEnumValue<T>(this Int32 value, T defaultValue)
            where T : struct
            {
                if (value <= 0) { return null; }
                return AppHelpers.ToEnumValue<T>(value, defaultValue);

            }


            /// <summary>
            /// Null gives ""; otherwise the result is the underlying number as text, through
            /// FormatNullableEnum.
            /// </summary>
            public static String FormatEnumValue<T>(this Nullable<T> value)
            where T : struct
            {
                if(value == null) { return ""; }
                return AppHelpers.FormatNullableEnum<T>(value);
            }

            /// <summary>
            /// Same as FormatDateTime2, including "" for MaxValue.
            /// </summary>
            public static String FormatDateTime(this DateTime value, Boolean timeOnly)
            {
                return AppHelpers.FormatDateTime2(value, timeOnly);
            }

            /// <summary>
            /// Same rules as EnsureTrailingBackslash, including "" for one-character input.
            /// </summary>
            public static String EnsureFolderPath(this String folder)
            {
                return AppHelpers.EnsureTrailingBackslash(folder);
            }

            /// <summary>
            /// Directory.Exists accepts the trailing backslash. Blank or one-character input
            /// becomes "" and returns false.
            /// </summary>
            public static Boolean IsExistingFolder(this String folder)
            {
                return AppHelpers.FolderExists(AppHelpers.EnsureFolderPath(folder));
            }

            public static Boolean IsExistingFile(this String path)
            {
                return AppHelpers.FileExists(path);
            }

            /// <summary>
            /// WebUtility.HtmlEncode escapes &lt;, &gt;, &amp;, " and the apostrophe, the last as
            /// "&amp;#39;".
            /// </summary>
            internal static String HtmlEncodeText(this String text)
            {
                return WebUtility.HtmlEncode(text);
            }

            public static String HtmlEncode(this String text)
            {
                return AppHelpers.HtmlEncodeText(text);
            }

            /// <summary>
            /// Standard decoding runs first. The two Replace lines then decode six entities once or
            /// twice more, so text encoded twice comes out plain. "&amp;amp;lt;" decodes to
            /// "&amp;lt;" and then to "&lt;", and "&amp;amp;amp;lt;" reaches "&lt;" through the
            /// first line. "&amp;amp;" itself is in neither list, so "&amp;amp;amp;" stays
            /// "&amp;amp;".
            /// </summary>
            internal static String HtmlDecodeText(this String text)
            {
                string decoded = WebUtility.HtmlDecode(text);

                decoded = decoded.Replace("&amp;#39;", "'").Replace("&amp;lt;", "<").Replace("&amp;gt;", ">").Replace("&amp;quot;", "\"").Replace("&amp;apos;", "'").Replace("&amp;#169;", "©");
                decoded = decoded.Replace("&#39;", "'").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&#169;", "©");


                return decoded;

            }

            public static String HtmlDecode(this String text)
            {
                return AppHelpers.HtmlDecodeText(text);
            }

            /// <summary>
            /// These extension wrappers over TakeLeft2, TakeRight2 and TakeMiddle2 can be called on
            /// a null string, which gives "".
            /// </summary>
            public static String TakeLeft(this String text, Int32 length)
            {
                return AppHelpers.TakeLeft2(text, length);
            }

            public static String TakeRight(this String text, Int32 length)
            {
                return AppHelpers.TakeRight2(text, length);
            }

            public static String TakeMiddle(this String text, Int32 start, Int32 length)
            {
                return AppHelpers.TakeMiddle2(text, start, length);
            }

            /// <summary>
            /// Extension form of ReverseString; null throws as it does there.
            /// </summary>
            public static String ReverseText(this String text)
            {
                return AppHelpers.ReverseString(text);
            }

            /// <summary>
            /// Truncates toward zero at the given places by scaling with 10^decimals, built as
            /// text. 12.3456 with 2 scales to 1234.56, truncates to 1234 and gives 12.34, with a
            /// remainder of 0.0056. For −1.239 the result is −1.23 and the remainder −0.009. A
            /// decimals value of 0 or less keeps only the integer part.
            /// </summary>
            public static Decimal TruncateDecimal(this Decimal value, Int32 decimals, ref Decimal remainder)
            {

                Decimal factor = Decimal.One;

                if (decimals > 0)
                {
                    factor = ParseDecimal("1" + RepeatString(decimals, "0"));
                }


                Decimal truncated = System.Math.Truncate(value * factor) / factor;
                remainder = value - truncated;


                return truncated;

            }

            /// <summary>
            /// Discards the remainder, and uses 2 places by default.
            /// </summary>
            public static Decimal TruncateDecimal(this Decimal value, Int32 decimals = 2)
            {

                Decimal remainder = 0;
                return AppHelpers.TruncateDecimal(value, decimals, ref remainder);

            }

            /// <summary>
            /// Parses the value and adds the ticks. An unparsable value, which becomes MaxValue, or
            /// any time on MaxValue's last day comes back unchanged. Adding past the DateTime range
            /// throws ArgumentOutOfRangeException. The sibling methods below follow the same rule.
            /// </summary>
            public static DateTime AddTicksIfValid(this object value, long ticks)
            {
                DateTime date = AppHelpers.ParseDateTime(value);

                if (date.Date == DateTime.MaxValue.Date) { return date; }

                return date.AddTicks(ticks);

            }

            public static DateTime AddMillisecondsIfValid(this object value, Double milliseconds)
            {
                DateTime date = AppHelpers.ParseDateTime(value);

                if (date.Date == DateTime.MaxValue.Date) { return date; }

                return date.AddMilliseconds(milliseconds);

            }

            public static DateTime AddSecondsIfValid(this object value, Double seconds)
            {
                DateTime date = AppHelpers.ParseDateTime(value);

                if (date.Date == DateTime.MaxValue.Date) { return date; }

                return date.AddSeconds(seconds);

            }

            public static DateTime AddMinutesIfValid(this object value, Double minutes)
            {
                DateTime date = AppHelpers.ParseDateTime(value);

                if (date.Date == DateTime.MaxValue.Date) { return date; }

                return date.AddMinutes(minutes);

            }

            public static DateTime AddHoursIfValid(this object value, Double hours)
            {
                DateTime date = AppHelpers.ParseDateTime(value);

                if (date.Date == DateTime.MaxValue.Date) { return date; }

                return date.AddHours(hours);

            }

            public static DateTime AddDaysIfValid(this object value, Double days)
            {
                DateTime date = AppHelpers.ParseDateTime(value);

                if (date.Date == DateTime.MaxValue.Date) { return date; }

                return date.AddDays(days);

            }

            /// <summary>
            /// AddMonths keeps the day of the month when it can and otherwise uses the target
            /// month's last day, so the 31st plus one month can land on the 30th.
            /// </summary>
            public static DateTime AddMonthsIfValid(this object value, int months)
            {
                DateTime date = AppHelpers.ParseDateTime(value);

                if (date.Date == DateTime.MaxValue.Date) { return date; }

                return date.AddMonths(months);

            }

            public static DateTime AddYearsIfValid(this object value, int years)
            {
                DateTime date = AppHelpers.ParseDateTime(value);

                if (date.Date == DateTime.MaxValue.Date) { return date; }

                return date.AddYears(years);

            }

        #endregion

        #region IP and Port
            /// <summary>
            /// Returns the first IPv4 address that DNS gives for this machine's host name, or "".
            /// </summary>
            public static String GetLocalIpAddress()
            {
                return AppHelpers.GetHostIpAddress(false);
            }

            /// <summary>
            /// Returns the first IPv4 address in the order DNS lists them, skipping IPv6 entries. A
            /// failed lookup, or no IPv4 address, gives "". With useLocalhost, the name "localhost"
            /// is resolved instead of the machine name.
            /// </summary>
            public static String GetHostIpAddress(Boolean useLocalhost)
            {
                String hostName = "";
                try
                {
                    if (!useLocalhost) { hostName = Dns.GetHostName(); }
                    else
                    { hostName = "localhost"; }
                }
                catch
                { }

               IPHostEntry hostEntry = null;
               
               try
               { hostEntry = Dns.GetHostEntry(hostName); }
               catch 
               { return ""; }

                try
                {
                    Dns.GetHostEntry(hostName).AddressList[0].ToString();
                }
                catch { }

                if (hostEntry.AddressList != null)
                {
                    foreach (IPAddress address in hostEntry.AddressList)
                    {
                        if (address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return address.ToString();
                        }
                    }
                }

                return "";

            }
        
            /// <summary>
            /// Like GetHostIpAddress, but returns the IPAddress itself. The first two lookups are
            /// outside any try, so a DNS failure throws to the caller instead of setting error.
            /// error is set only when no IPv4 address is found.
            /// </summary>
            public static IPAddress FindLocalIpv4Address(ref String error)
            {
                string hostName = Dns.GetHostName();
                IPHostEntry hostInfo = Dns.GetHostEntry(hostName);

                try
                {
                    Dns.GetHostEntry(hostName).AddressList[0].ToString();
                }
                catch { }

                if (hostInfo.AddressList != null)
                {
                    foreach (IPAddress address in hostInfo.AddressList)
                    {
                        if (address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return address;
                        }
                    }
                }

                error = "Get Local IP Address Failed: Cannot find IP Address specified";

                return null;
            }

            /// <summary>
            /// Fills description for the listed numbers and returns true; anything else leaves ""
            /// and returns false. Explicit cases win over the range checks in default: 3389 has its
            /// own text, while 3000 falls in the 1000–4000 range. 8080 gives the HTTP proxy text,
            /// and 7000 gives false.
            /// </summary>
            public static Boolean DescribeWellKnownPort(int port, ref String description)
            {
                description = "";

                switch (port)
                {
                    case 0:
                    case 8:
                    case 128:
                    case 129:
                        description = "Normally Reserved for ECHO";
                        break;
                    case 2:
                    case 3:
                        description = "Destination Unreachable";
                        break;
                    case 11:
                        description = "Normally Reserved for TRACERT";
                        break;
                    case 25:
                        description = "Normally Reserved for SMTP";
                        break;
                    case 20:
                    case 21:
                        description = "Normally Reserved for FTP";
                        break;
                    case 67:
                    case 68:
                        description = "Normally Reseved for DHCP";
                        break;
                    case 53:
                        description = "Normally Reserved for DNS";
                        break;
                    case 80:
                    case 81:
                    case 82:
                    case 83:
                    case 11523:
                        description = "Normally Reserved for HTTP";
                        break;
                    case 113:
                        description = "Normally Reserved for Ident";
                        break;
                    case 110:
                        description = "Normally Reserved for POP";
                        break;
                    case 384:
                    case 445:
                    case 1024:
                        description = "Normally Reserved for RPC";
                        break;
                    case 143:
                        description = "Normally Reserved for ICMPV6 Multicast Listen Discovery or IMAP";
                        break;
                    case 119:
                        description = "Normally Reserved for NNTP";
                        break;
                    case 123:
                        description = "Normally Reserved for NTP - Time Synchronization Protocol";
                        break;
                    case 133:
                        description = "Normally Reserved for ICMPV6 Neighbor Solicitation";
                        break;
                    case 135:
                        description = "Normally Reserved for ICMPV6 Neighbor Solicitation or RPC";
                        break;
                    case 134:
                    case 136:
                        description = "Normally Reserved for ICMPV6 Neighbor Advertisement";
                        break;
                    case 137:
                    case 138:
                    case 139:
                        description = "Normally Reserved for SMB";
                        break;
                    case 443:
                        description = "Normally Reserved for HTTPS";
                        break;
                    case 389:
                        description = "Normally Reserved for LDAP";
                        break;
                    case 427:
                    case 524:
                        description = "Normally Reserved for NetWare";
                        break;
                    case 500:
                    case 1701:
                    case 4500:
                        description = "Normally Reserved for L2TP";
                        break;
                    case 465:
                        description = "Normally Reserved for SMTPS";
                        break;
                    case 636:
                        description = "Normally Reserved for LDAP SSL";
                        break;
                    case 990:
                    case 999:
                    case 5678:
                    case 5679:
                    case 5721:
                    case 26675:
                        description = "Normally Reserved for ActiveSync";
                        break;
                    case 993:
                        description = "Normally Reserved for IMAPS";
                        break;
                    case 995:
                        description = "Normally Reserved for POPS";
                        break;
                    case 1503:
                        description = "Normally Reserved for MSN App Sharing";
                        break;
                    case 1080:
                        description = "Normally Reserved for SOCKS PROXY";
                        break;
                    case 1900:
                    case 2869:
                    case 5000:
                        description = "Normally Reserved for SSDP & UPnP";
                        break;
                    case 1863:
                        description = "Normally Reserved for MSN Connect";
                        break;
                    case 1723:
                        description = "Normally Reserved for PPTP";
                        break;
                    case 3389:
                        description = "Normally Reserved for Remote Desktop Connection";
                        break;
                    case 4899:
                        description = "Normally Reserved for Remote Admin";
                        break;
                    case 3128:
                    case 8008:
                    case 8080:
                    case 8088:
                        description = "Normally Reserved for HTTP Proxy";
                        break;
                    case 5355:
                        description = "Normally Reserved for LLMNR";
                        break;
                    case 6901:
                        description = "Normally Reserved for MSN Voice";
                        break;
                    default:
                        if (port >= 1000 && port <= 4000)
                        {
                            description = "Normally Reserved for ICS";
                        }
                        else if (port >= 6891 && port <= 6900)
                        {
                            description = "Normally Reserved for MSN File Transfer";
                        }
                        break;
                }

                if (description.Trim().Length > 0) { return true; }

                return false;
                
            }

            public static String GetActiveNetworkMask()
            {

                String mask = "";

                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                if (interfaces != null)
                {
                    if (interfaces.Length > 0)
                    {

                        foreach (NetworkInterface networkInterface in interfaces)
                        {

                            switch (networkInterface.NetworkInterfaceType)
                            {
                                case NetworkInterfaceType.Ethernet:
                                case NetworkInterfaceType.Ethernet3Megabit:
                                case NetworkInterfaceType.FastEthernetT:
                                case NetworkInterfaceType.FastEthernetFx:
                                case NetworkInterfaceType.Wireless80211:
                                case NetworkInterfaceType.GigabitEthernet:

                                    if (networkInterface.OperationalStatus == OperationalStatus.Up)
                                    {
                                        UnicastIPAddressInformationCollection unicastAddresses = networkInterface.GetIPProperties().UnicastAddresses;

                                        if (unicastAddresses != null)
                                        {
                                            if (unicastAddresses.Count > 0)
                                            {

                                                foreach (UnicastIPAddressInformation address in unicastAddresses)
                                                {

                                                    if (address.IPv4Mask.ToString() != "0.0.0.0")
                                                    {

                                                        mask = address.IPv4Mask.ToString();
                                                        break;

                                                    }

                                                }
                                            }
                                        }

                                    }


                                    break;
                                default:
                                    break;
                            }


                        }

                    }

                }

                return mask;

            }

            public static String ComputeNetworkAddress(String address, String mask)
            {
                String result = "255.255.255.255";

                String[] addressParts = address.Split(SingleCharArray('.'));
                String[] maskParts = mask.Split(SingleCharArray('.'));

                if (addressParts.Length != 4) { return result; }
                if (maskParts.Length != 4) { return result; }

                for (Int32 index = 0; index < 4; index++)
                {
                    if (ParseWholeNumber(addressParts[index]) < 0 || ParseWholeNumber(addressParts[index]) > 255) { return result; }
                    if (ParseWholeNumber(maskParts[index]) < 0 || ParseWholeNumber(maskParts[index]) > 255) { return result; }
                }

                Int32[] octets = new int[4];

                for (Int32 index = 0; index < 4; index++)
                {
                    // For a mask octet of 255, AND would give the same value; this branch simply
                    // skips the operation.
                    if (ParseWholeNumber(maskParts[index]) == 255)
                    {
                        octets[index] = ParseWholeNumber(addressParts[index]);
                    }
                    else
                    {
                        octets[index] = ParseWholeNumber(addressParts[index]) & ParseWholeNumber(maskParts[index]);
                    }
                }

                result = octets[0].ToString() + "." + octets[1].ToString() + "." + octets[2].ToString() + "." + octets[3].ToString();

                return result;

            }

        #endregion

        #region Division Processing
            /// <summary>
            /// Rounds the quotient up: 10 and 3 give 4, and 9 and 3 give 3. Any divisor at least as
            /// large as total gives 1, as with 2 and 5. A zero total or divisor gives 0 rather than
            /// dividing.
            /// </summary>
            public static Int32 CeilingDivide(Int32 total, Int32 divisor)
            {
                if (total != 0 && divisor != 0)
                {
                    if (divisor >= total)
                    {
                        return 1;
                    }
                    else if ((total % divisor) == 0)
                    {
                        return (total / divisor);
                    }
                    return (total / divisor) + 1;
                }

                return 0;

            }
        #endregion

        #region General Mehtods

            /// <summary>
            /// Convert.ChangeType uses the current culture, and throws FormatException or
            /// InvalidCastException when the text does not fit T.
            /// </summary>
            public static T ConvertStringTo<T>(String text)
            where T : IConvertible
            {
                return (T)Convert.ChangeType(text, typeof(T));
            }

            /// <summary>
            /// Joins the two formatted dates with " - ". If either is MaxValue, the whole range
            /// gives defaultText.
            /// </summary>
            public static String FormatDateRange(DateTime start, DateTime end, String format, String defaultText)
            {
                if (start != DateTime.MaxValue && end != DateTime.MaxValue)
                {
                    return start.ToString(format) + " - " + end.ToString(format);
                }
                return defaultText;
            }

            /// <summary>
            /// Returns English day names regardless of culture; a DayOfWeek cast from a number
            /// outside 0–6 gives "".
            /// </summary>
            public static String GetDayName(DayOfWeek dayOfWeek)
            {
                switch (dayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        return "Sunday";

                    case DayOfWeek.Monday:
                        return "Monday";

                    case DayOfWeek.Tuesday:
                        return "Tuesday";

                    case DayOfWeek.Wednesday:
                        return "Wednesday";

                    case DayOfWeek.Thursday:
                        return "Thursday";

                    case DayOfWeek.Friday:
                        return "Friday";

                    case DayOfWeek.Saturday:
                        return "Saturday";

                    default:
                        return "";

                }
            }


        #endregion


    }

}
