using System;
using System.ComponentModel;
using System.Globalization;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Names, categories and descriptions shown for the properties of the message model in a
    /// property grid (the text after each use in MessageModel.PrintheadDataMethods.cs).
    /// </summary>
    internal static class AttMgr
    {
        public const string NAME_General = "General";
        public const string NAME_Jets = "Jets";
        public const string DESC_Jets = "Jet count of this printhead";
        public const string NAME_VerticalSpace = "Vertical Space";
        public const string DESC_VerticalSpace = "Blank jets between messages";
    }

    /// <summary>
    /// Place of a property in a property grid listing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; private set; }
    }

    /// <summary>
    /// Shows a number as text in the culture's digits and reads it back.
    /// </summary>
    public class NumberStringTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s != null) return int.Parse(s.Trim(), NumberStyles.Integer, culture ?? CultureInfo.CurrentCulture);
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is int)
                return ((int)value).ToString(culture ?? CultureInfo.CurrentCulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
