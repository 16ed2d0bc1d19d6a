/*
 * Parses magnetic-stripe reader output for credit cards, taking the card number, cardholder name
 * and expiry from track 1 alone; track 2 is only split out and stored. Data comes through the
 * constructor or in chunks through AppendTrackData, which adds each chunk to msrBuffer and
 * reparses the whole buffer. A successful parse clears the buffer and sets TrackRead. The brand is
 * not stored; CardNumberParser works it out from the number on each read of CreditCardType.
 */
using Hosting;
using App.CardBrands;
using App.Helpers;
using System;
using System.Collections.Generic;

namespace App.Diagnostics
{
    internal sealed class CreditCardSwipe
	{
        public CreditCardSwipe()
        {
            this.trackRead = false;
        }

        /// <summary>
        /// trackData must not be null, because its Length is read first. Anything shorter than
        /// MinTrackLength is not parsed and leaves TrackRead false.
        /// </summary>
        public CreditCardSwipe(string trackData)
        {
            if (trackData.Length >= CreditCardSwipe.MinTrackLength)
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
                return 56;
            }
        }

        public bool DinersAsMastercard
        {
            get
            {
                return this.dinersAsMastercard;
            }
            set
            {
                this.dinersAsMastercard = value;
            }
        }

        private CardBrand DetectCardBrand()
        {
            return CardNumberParser.GetCardBrand(this.CreditCardNumber);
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

        public string CreditCardNumber
        {
            get
            {
                if (this.cardNumber != null)
                {
                    return this.cardNumber.Trim();
                }
                return this.lastError;
            }
        }

        public CardBrand CreditCardType
        {
            get
            {
                return this.DetectCardBrand();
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
        /// Characters 2 and 3 of the expiry, which runs year then month. An expiry under four
        /// characters yields "".
        /// </summary>
        public string ExpireMonth
        {
            get
            {
                string text = this.ExpireDate;
                try
                {
                    string month = text.Substring(2, 2);
                    if (month.Length < 2)
                    {
                        month = month.PadLeft(2, '0');
                    }
                    return month;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// First two characters of the expiry, or "" if there are fewer than two.
        /// </summary>
        public string ExpireYear
        {
            get
            {
                string text = this.ExpireDate;
                try
                {
                    string year = text.Substring(0, 2);
                    if (year.Length < 2)
                    {
                        year = year.PadLeft(2, '0');
                    }
                    return year;
                }
                catch
                {
                    return "";
                }
            }
        }

        public string CardholderName
        {
            get
            {
                if (this.cardholderName != null)
                {
                    return this.cardholderName.Trim();
                }
                return this.lastError;
            }
        }

        /// <summary>
        /// The name holds the surname before '/', so "LAST/FIRST" gives "FIRST". A name without '/'
        /// has no second part and yields "".
        /// </summary>
        public string CardholderFirstName
        {
            get
            {
                string name = this.CardholderName;
                string[] parts = name.Split(new char[] { '/' });
                try
                {
                    return parts[1];
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns the text before the first '/', or the whole name when there is none.
        /// </summary>
        public string CardholderLastName
        {
            get
            {
                string name = this.CardholderName;
                string[] parts = name.Split(new char[] { '/' });
                try
                {
                    return parts[0];
                }
                catch
                {
                    return "";
                }
            }
        }

        public string LastError
        {
            get
            {
                return this.lastError;
            }
        }

        public bool HasError
        {
            get
            {
                return this.lastError.Length > 0;
            }
        }

        /// <summary>
        /// Needs at least two '?' so the split gives three parts, with track 1 and track 2 each
        /// getting its '?' back. Track 1 is then split on '^'. For
        /// "%B1234567890123456^LAST/FIRST^2512101?", dropping two leading characters gives the
        /// number "1234567890123456", the name is "LAST/FIRST" and the expiry is "2512". Fewer than
        /// three '^' fields, or a third field under four characters, throws, and the catch turns
        /// that into lastError.
        /// </summary>
        public bool ParseTrackData(string data)
        {
            string[] tracks = data.Split(new char[] { '?' });
            try
            {
                if (tracks.Length >= 3)
                {
                    this.track1 = tracks[0] + "?";
                    this.track2 = tracks[1] + "?";
                    string[] fields = this.track1.Split(new char[] { '^' });
                    this.cardNumber = fields[0].Remove(0, 2);
                    this.expireDate = fields[2].Substring(0, 4);
                    this.cardholderName = fields[1];
                    // This "%B" check ignores case and runs after the fields are assigned. On this
                    // failure the rejected data's number, name and expiry stay set, while
                    // TrackRead is false and trackData keeps its earlier value.
                    if (AppHelpers.TakeLeft2(fields[0], 2).ToUpper() != "%B")
                    {
                        this.lastError = "Invalid Swipe, Track1 Data Not Complete";
                        this.msrBuffer = "";
                        this.trackRead = false;
                        return false;
                    }
                    this.lastError = "";
                    this.msrBuffer = "";
                    this.trackData = data;
                    this.trackRead = true;
                    return true;
                }
                // Fewer than two '?' counts as an incomplete read, not an error, and msrBuffer is
                // kept so more chunks can be appended.
                this.trackData = "";
                this.lastError = "";
                this.trackRead = false;
                return false;
            }
            catch (Exception ex)
            {
                this.trackData = "";
                this.lastError = ex.Message;
                this.msrBuffer = "";
                this.trackRead = false;
                return false;
            }
        }

        /// <summary>
        /// Each chunk is appended and the whole buffer reparsed. A completed parse, a thrown error
        /// or a failed "%B" check empties the buffer. The buffer is kept only while fewer than two
        /// '?' have arrived.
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
        private string cardholderName = "";
        private string msrBuffer = "";
        private string trackData = "";
        private bool dinersAsMastercard = true;
    }
}
