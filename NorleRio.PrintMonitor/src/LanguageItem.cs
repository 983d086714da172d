/*
 * Holds one selectable language entry (id, display name, optional image), shows its name when
 * bound to a list, releases its image on disposal, and maps a language id to the uppercase code
 * sent to a printer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NorleRio.PrintMonitor
{
    public class LanguageItem : IDisposable
    {
        public LanguageItem(string id, Image image, string text)
        {
            this.Id = id;
            this.Name = text;
            this.Image = image;
        }
        public string Id { get; private set; }
        public string Name { get; private set; }
        public Image Image { get; private set; }

        /// <summary>
        /// A second call finds Image already null, so the image is disposed only once.
        /// </summary>
        public void Dispose()
        {
            Id = null;
            Name = null;
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public static string OrionValueToPrinterValue(string orionValue)
        {
            // Example: "zh-Hans" becomes "CN"; any other id passes through uppercased, so "en"
            // becomes "EN". A null id throws from TryGetValue.
            var map = new Dictionary<string, string>();
            map.Add("zh-Hans", "CN");

            string printerValue = null;
            if (!map.TryGetValue(orionValue, out printerValue))
            {
                printerValue = orionValue;
            }

            return printerValue.ToUpperInvariant();
        }
    }
}
