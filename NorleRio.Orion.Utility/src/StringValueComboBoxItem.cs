using System;

namespace NorleRio.Orion.Utility
{
    /// <summary>
    /// A combo box item that shows Desc and carries a Value of any type, e.g. an enum member.
    /// </summary>
    public class StringValueComboBoxItem
    {
        public StringValueComboBoxItem()
        {
        }

        public StringValueComboBoxItem(string desc, object value)
        {
            Desc = desc;
            Value = value;
        }

        public string Desc { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Desc ?? String.Empty;
        }
    }
}
