/*
 * Parses magnetic-stripe reader output for gift cards: track 1 starts with '%', track 2 starts
 * with ';', and each ends with '?'. Input arrives either whole through the constructor or in
 * chunks through AppendTrackData, which adds each chunk to msrBuffer and reparses the whole
 * buffer. A successful parse fills the track, card number and expiry fields, empties the buffer
 * and sets TrackRead. The getters then expose those fields and return lastError in place of a null
 * field. The brand is always reported as a gift card.
 */
using System;
using App.Helpers;

namespace App.CardBrands
{
    internal sealed class GiftCardSwipe
    {
        public GiftCardSwipe()
        {
            this.trackRead = false;
        }

        /// <summary>
        /// trackData must not be null, because its Length is read first. Input shorter than
        /// MinTrackLength is not parsed and leaves TrackRead false.
        /// </summary>
        public GiftCardSwipe(string trackData)
        {
            if (trackData.Length >= GiftCardSwipe.MinTrackLength)
            {
                this.trackRead = this.ParseTrackData(trackData);
            }
            else
            {
                this.trackRead = false;
            }
        }

        public static int MinTrackLength
        {
            get
            {
                return 4;
            }
        }

        public bool TrackRead
        {
            get
            {
                return this.trackRead;
            }
        }

        public string MSRBuffer
        {
            get
            {
                return this.msrBuffer;
            }
        }

        public string TrackData
        {
            get
            {
                return this.trackData;
            }
        }

        public string Track1
        {
            get
            {
                if (this.track1 != null)
                {
                    return this.track1;
                }
                return this.lastError;
            }
        }

        public string Track2
        {
            get
            {
                if (this.track1 != null)
                {
                    return this.track2;
                }
                return this.lastError;
            }
        }

        /// <summary>
        /// Removes every space, including any left inside the number where ParseTrackData replaced
        /// a sentinel with a space.
        /// </summary>
        public string GiftCardNumber
        {
            get
            {
                if (this.cardNumber != null)
                {
                    return this.cardNumber.Trim().Replace(" ", "");
                }
                return this.lastError;
            }
        }

        public CardBrand GiftCardType
        {
            get
            {
                return CardBrand.GiftCard;
            }
        }

        /// <summary>
        /// Drops the '%' start and '?' end sentinels: "%B123^X?" becomes "B123^X".
        /// </summary>
        public string Track1Stripped
        {
            get
            {
                string text = this.Track1;
                text = text.Replace('%', ' ');
                text = text.Replace('?', ' ');
                return text.Trim();
            }
        }

        public string Track2Stripped
        {
            get
            {
                string text = this.Track2;
                text = text.Replace(';', ' ');
                text = text.Replace('?', ' ');
                return text.Trim();
            }
        }

        public string ExpireDate
        {
            get
            {
                if (this.expireDate != null)
                {
                    return this.expireDate.Trim();
                }
                return this.lastError;
            }
        }

        /// <summary>
        /// Reads characters 2 and 3 of the expiry, which is laid out year then month. An expiry
        /// shorter than four characters makes Substring throw, and the result is then "".
        /// </summary>
        public string ExpireMonth
        {
            get
            {
                string text = this.ExpireDate;
                string result;
                try
                {
                    string month = text.Substring(2, 2);
                    if (month.Length < 2)
                    {
                        month = month.PadLeft(2, '0');
                    }
                    result = month;
                }
                catch
                {
                    result = "";
                }
                return result;
            }
        }

        /// <summary>
        /// Reads the first two characters of the expiry, or returns "" when there are fewer than
        /// two.
        /// </summary>
        public string ExpireYear
        {
            get
            {
                string text = this.ExpireDate;
                string result;
                try
                {
                    string year = text.Substring(0, 2);
                    if (year.Length < 2)
                    {
                        year = year.PadLeft(2, '0');
                    }
                    result = year;
                }
                catch
                {
                    result = "";
                }
                return result;
            }
        }

        public string LastError
        {
            get
            {
                return this.lastError;
            }
        }

        /// <summary>
        /// Only an exception inside ParseTrackData sets lastError; format rejections don't change
        /// it.
        /// </summary>
        public bool HasError
        {
            get
            {
                return this.lastError.Length > 0;
            }
        }

        /// <summary>
        /// Checks the sentinels before touching any state. Data starting with ';' must end with
        /// '?'. Any other data must start with '%', end with '?' and contain a ';' after the first
        /// character. A rejection here returns false and leaves every field, msrBuffer included, as
        /// it was.
        /// </summary>
        public bool ParseTrackData(string data)
        {
            if (AppHelpers.TakeLeft2(data, 1) == ";")
            {
                if (AppHelpers.TakeRight2(data, 1) != "?")
                {
                    return false;
                }
            }
            else
            {
                if (AppHelpers.TakeLeft2(data, 1) != "%")
                {
                    return false;
                }
                if (AppHelpers.TakeRight2(data, 1) != "?")
                {
                    return false;
                }
                if (data.IndexOf(";") <= 0)
                {
                    return false;
                }
            }

            // Splitting on '?' gives three or more parts when both tracks are present:
            // "%B1^X?;1=2512?" gives ["%B1^X", ";1=2512", ""]. A lone track 2 gives two parts:
            // ";1234=2512?" gives [";1234=2512", ""].
            string[] tracks = data.Split("?".ToCharArray());
            bool result;
            try
            {
                if (tracks.Length >= 2)
                {
                    if (tracks.Length >= 3)
                    {
                        this.track1 = tracks[0] + "?";
                        this.track2 = tracks[1] + "?";
                    }
                    else
                    {
                        // Only one track is present, so it is treated as track 2 and its first
                        // character is forced to ';'.
                        this.track1 = "";
                        this.track2 = tracks[0] + "?";
                        if (AppHelpers.TakeLeft2(this.track2, 1) != ";")
                        {
                            this.track2 = ";" + AppHelpers.TakeRight2(this.track2, this.track2.Length - 1);
                        }
                    }
                    this.expireDate = "";
                    // With no '=' after the first character, the whole of track 2 minus its
                    // sentinels is the card number: ";6001234?" gives "6001234".
                    if (this.track2.IndexOf("=") <= 0)
                    {
                        this.cardNumber = this.track2.Replace(";", " ").Trim();
                        this.cardNumber = this.cardNumber.Replace("?", " ").Trim();
                        this.cardNumber = this.cardNumber.Replace("%", " ").Trim();
                    }
                    else
                    {
                        // With '=', the text before it minus the leading ';' is the card number.
                        // The expiry is read from the text after it only when exactly one '=' is
                        // present. For ";6001234=2512?" the number is "6001234", and TakeLeft is
                        // given "2512?" and 4.
                        string[] fields = this.track2.Split("=".ToCharArray());
                        this.cardNumber = fields[0].Remove(0, 1);
                        this.cardNumber = this.cardNumber.Replace(";", " ").Trim();
                        this.cardNumber = this.cardNumber.Replace("?", " ").Trim();
                        this.cardNumber = this.cardNumber.Replace("%", " ").Trim();
                        if (fields.Length == 2)
                        {
                            this.expireDate = AppHelpers.TakeLeft(fields[1], 4);
                        }
                    }
                    // Success clears msrBuffer, so the next AppendTrackData starts a new swipe.
                    this.lastError = "";
                    this.msrBuffer = "";
                    this.trackData = data;
                    this.trackRead = true;
                    result = true;
                }
                else
                {
                    // This branch leaves msrBuffer alone, so buffered chunks remain for the next
                    // append.
                    this.trackData = "";
                    this.lastError = "";
                    this.trackRead = false;
                    result = false;
                }
            }
            catch (Exception ex)
            {
                this.trackData = "";
                this.lastError = ex.Message;
                this.msrBuffer = "";
                this.trackRead = false;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Chunks keep accumulating until the combined buffer parses. A rejected buffer is kept, so
        /// ClearBuffer is how a bad partial read is discarded.
        /// </summary>
        public bool AppendTrackData(string data)
        {
            this.msrBuffer += data;
            return this.ParseTrackData(this.msrBuffer);
        }

        public void ClearBuffer()
        {
            this.msrBuffer = "";
        }

        private bool trackRead;
        private string lastError = "";
        private string track1 = "";
        private string track2 = "";
        private string cardNumber = "";
        private string expireDate = "";
        private string msrBuffer = "";
        private string trackData = "";
    }
}
