/*
 * Holds one countdown entry as Newtonsoft serializes it to JSON, along with derived and ignored
 * members used for display. Image and BgnColorHex are stored as plain strings. ImagePath and
 * BgnColor are worked out from them on every read, and the JsonIgnore members are left out of the
 * stored JSON.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Sharpnado.Shades;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CountDown.Models
{
    public class Item 
    {
        public string Id { get; set; } = "";
        public string Title { get; set; } = "" ;
        public string Description { get;  set; } = "";
        public DateTime ExpirationDate { get;  set; } = DateTime.Now;

        /// <summary>
        /// Format "s" gives sortable yyyy-MM-ddTHH:mm:ss text with no offset; although get-only, it
        /// is still written to JSON.
        /// </summary>
        public string ExpirationDateString => ExpirationDate.ToString("s", CultureInfo.InvariantCulture);
        public string Image { get; set; } = "";


        [JsonIgnore]
        public string ImagePath
        {
            get
            {
                // A null or empty Image yields ""; otherwise the file name is resolved under the
                // app data directory.
                if (Image != "" && Image != null)
                {
                    return Path.Combine(FileSystem.AppDataDirectory, Image);
                }
                return "";
            }
        }
        public string Emoji { get;  set; } = "";
        public string BgnColorHex { get;  set; } = "#AF52DE";

        [JsonIgnore]
        public Color BgnColor
        {
            // Parses the stored hex on every read, and the setter writes back to it, so only the
            // hex string persists.
            get { return Color.FromHex(BgnColorHex); }
            set { BgnColorHex = value.ToHex(); }
        }

        [JsonIgnore]
        public IEnumerable<Shade> Shades { get;  set; } = new ObservableCollection<Shade> { };

        public bool IsDeleted { get;  set; }
        public DateTime CreatedAt { get;  set; }
        public DateTime UpdatedAt { get;  set; }

        [JsonIgnore]
        public byte[] ImgByte { get;  set; } = new byte[1];

        public string ImgName
        {
            get
            {
                // Returns Image unchanged, except that null becomes "".
                if (Image != "" && Image != null)
                {
                    return Image;
                }
                return "";
            }
        }

        [JsonIgnore]
        public int AndroidWidgetId { get;  set; }
    }
}
