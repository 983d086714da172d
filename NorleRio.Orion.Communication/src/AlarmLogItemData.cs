/*
 * Holds one alarm log entry, made of an Id and a text parameter, and builds a display name and
 * description for it. The four-argument constructor runs the two-argument one first and then
 * LoadAlarmNameDescription. That method starts from Id-based text and swaps in resource strings
 * looked up through ThisUtils.GetResourceString.
 */
using System;

namespace NorleRio.Orion.Communication
{
    public class AlarmLogItemData
    {
        public string Id { get; protected set; }
        public string Parameter { get; protected set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool   NeedConfirmOnFix { get; set; }

        public AlarmLogItemData(string id, string parameter)
        {
            Id                = id;
            Parameter         = parameter;
            NeedConfirmOnFix  = false;
        }

        public AlarmLogItemData(string id, string parameter,
                                string resourcePrefixForDescription, string resourcePrefixForName) : this(id, parameter)
        {
            LoadAlarmNameDescription(resourcePrefixForDescription, resourcePrefixForName);
        }

        public int GetIntParameter(int defaultValue)
        {
            int n;
            // A null or non-numeric Parameter yields defaultValue: "12" gives 12, while "x" gives
            // the default.
            if (!int.TryParse(this.Parameter, out n))
                n = defaultValue;
            return n;
        }

        private string GetAlarmLogResourceString(string resourcePrefix)
        {
            string r = string.Empty;
            if (resourcePrefix != null)
            {
                // Id must be non-null here, or ToUpperInvariant throws.
                string key = resourcePrefix + Id.ToUpperInvariant();
                int n = GetIntParameter(int.MinValue);
                // With prefix "Desc_", Id "fan" and Parameter "3", this tries "Desc_FAN3" and
                // falls back to "Desc_FAN" if that is empty.
                r = ThisUtils.GetResourceString(key + n.ToString());
                if (!string.IsNullOrEmpty(r)) { }
                else r = ThisUtils.GetResourceString(key);
            }
            // A null prefix returns an empty string, so the caller keeps its fallback.
            return r;
        }

        public void LoadAlarmNameDescription(string resourcePrefixForDescription, string resourcePrefixForName)
        {
            // Fallbacks are used when no resource text is found.
            Name        = Id;
            Description = Id + "=" + Parameter;

            int n = GetIntParameter(int.MinValue);
            // A parameter of zero keeps the Id-based fallback. Any other value, including a
            // non-numeric one (int.MinValue), replaces it with the looked-up text where one is found.
            if (n != 0)
            {
                string description = GetAlarmLogResourceString(resourcePrefixForDescription);
                string name        = GetAlarmLogResourceString(resourcePrefixForName);
                if (!string.IsNullOrEmpty(description)) Description = description;
                if (!string.IsNullOrEmpty(name)) Name = name;
                else if (!string.IsNullOrEmpty(description)) Name = description;
            }
        }
    }
}
