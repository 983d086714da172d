using System;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// Setting names and date styles the converters apply to the elements they create.
    /// </summary>
    public static class OrionConfigHelper
    {
        /// <summary>
        /// The application settings section that holds the settings of the whole installation.
        /// </summary>
        public const string SectionKeyName_GlobalSetting = AppSettings.SECTIONNAME_GENERAL;

        /// <summary>
        /// The normal date styles in printer code, in the order the date element offers them.
        /// </summary>
        public static readonly string[] SpecialNormalDateStringStyles =
            Array.ConvertAll(DatetimeElementModel.WindowsFormatDateStringList, DatetimeElementModel.WindowsFormatToPrinterCode);
    }
}
