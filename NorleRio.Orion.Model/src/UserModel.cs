/*
 * Holds one user's account data, along with static tables and helpers for roles and features.
 * Feature checks go through IsFeatureEnabled, and the administrator role passes every check. The
 * password is stored as a single string: the base64 salt and the base64 PBKDF2 hash joined by a
 * colon. SetPassword writes that string, and VerifyPassword rehashes the offered password with the
 * stored salt and compares. SaveData and LoadData carry the account through a PropertyList,
 * writing features as comma-separated numbers that ParseUserFeatureString reads back, while role
 * and feature descriptions come from resource strings keyed by the enum name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// One Orion user: login id, name, role, enabled features and a password kept as a salted
    /// hash. The equipment administrator has every feature whatever its list says.
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// These keys are shared by SaveData and LoadData, so changing one makes data saved earlier
        /// unreadable under the new key.
        /// </summary>
        private const string PROP_LOGINID = "LoginId";
        private const string PROP_NAME = "Name";
        private const string PROP_ROLE = "Role";
        private const string PROP_FEATURES = "Features";
        private const string PROP_PASSWORD = "Password";

        /// <summary>
        /// Either empty (no password) or "salt:hash", both parts base64. The plain password is
        /// never kept.
        /// </summary>
        private string _passwordHash = string.Empty;

        #region Feature lists
        /// <summary>
        /// Features offered for every user in the user editor.
        /// </summary>
        public static readonly UserFeatureEnum[] CommonFeatureList = new UserFeatureEnum[] {
            UserFeatureEnum.Administration,
            UserFeatureEnum.ArtworkEditor,
            UserFeatureEnum.SystemSettingEditor,
            UserFeatureEnum.UserLoginEditor,
            UserFeatureEnum.ExitApplication,
            UserFeatureEnum.CancelCloseApplication,
            UserFeatureEnum.OpModeMessageOperation,
            UserFeatureEnum.OpModeNewMessage,
            UserFeatureEnum.OpModeEditMessage,
            UserFeatureEnum.OpModeDeleteMessage,
            UserFeatureEnum.OpModeInputUserData,
            UserFeatureEnum.OpModeCounterInfo,
            UserFeatureEnum.OpModeStartStopPrint
        };

        /// <summary>
        /// Operator mode settings pages of CoPilot printers.
        /// </summary>
        public static readonly UserFeatureEnum[] CoPilotSettingFeatureList = new UserFeatureEnum[] {
            UserFeatureEnum.OpMode_ENCODER, UserFeatureEnum.OpMode_DELAY, UserFeatureEnum.OpMode_DIRECTION,
            UserFeatureEnum.OpMode_REPEATTRIGGER, UserFeatureEnum.OpMode_COUNTERS, UserFeatureEnum.OpMode_SPIT,
            UserFeatureEnum.OpMode_PEAKENCODERSPEED, UserFeatureEnum.OpMode_RESETINKLEVEL, UserFeatureEnum.OpMode_RESETPRODCOUNTER,
            UserFeatureEnum.OpMode_RESETCALIBRATION, UserFeatureEnum.OpMode_PASSIVEINK, UserFeatureEnum.OpMode_HEADSPACING,
            UserFeatureEnum.OpMode_DATETIME, UserFeatureEnum.OpMode_DBSERVER, UserFeatureEnum.OpMode_NETIFTYPE,
            UserFeatureEnum.OpMode_NETSTATICIP, UserFeatureEnum.OpMode_AUTODATA, UserFeatureEnum.OpMode_LANGUAGE,
            UserFeatureEnum.OpMode_UPGRADE, UserFeatureEnum.OpMode_DOTSIZE, UserFeatureEnum.OpMode_CHARWIDTH,
            UserFeatureEnum.OpMode_PURGE
        };

        /// <summary>
        /// Operator mode settings pages of SoloPilot printers.
        /// </summary>
        public static readonly UserFeatureEnum[] SoloPilotSettingFeatureList = new UserFeatureEnum[] {
            UserFeatureEnum.OpMode_ENCODER, UserFeatureEnum.OpMode_DELAY, UserFeatureEnum.OpMode_DIRECTION,
            UserFeatureEnum.OpMode_REPEATTRIGGER, UserFeatureEnum.OpMode_COUNTERS, UserFeatureEnum.OpMode_RESETINKLEVEL,
            UserFeatureEnum.OpMode_RESETPRODCOUNTER, UserFeatureEnum.OpMode_DATETIME, UserFeatureEnum.OpMode_NETIFTYPE,
            UserFeatureEnum.OpMode_NETSTATICIP, UserFeatureEnum.OpMode_LANGUAGE, UserFeatureEnum.OpMode_UPGRADE
        };

        /// <summary>
        /// Operator mode settings pages of CIJ printers.
        /// </summary>
        public static readonly UserFeatureEnum[] CIJSettingFeatureList = new UserFeatureEnum[] {
            UserFeatureEnum.OpMode_CIJTRIGGER, UserFeatureEnum.OpMode_CIJDIRECTION, UserFeatureEnum.OpMode_CIJCHARWIDTH,
            UserFeatureEnum.OpMode_CIJENCODER, UserFeatureEnum.OpMode_CIJSYSTEM, UserFeatureEnum.OpMode_CIJALARM,
            UserFeatureEnum.OpMode_CIJINKOP, UserFeatureEnum.OpMode_CIJINKMAN, UserFeatureEnum.OpMode_CIJDIAG,
            UserFeatureEnum.OpMode_CIJALARMLOG, UserFeatureEnum.OpModeClearAlarmLog,
            UserFeatureEnum.OpMode_COUNTERS, UserFeatureEnum.OpMode_DATETIME, UserFeatureEnum.OpMode_LANGUAGE
        };

        /// <summary>
        /// Operator mode settings pages of Jetline printers.
        /// </summary>
        public static readonly UserFeatureEnum[] JetlineSettingFeatureList = new UserFeatureEnum[] {
            UserFeatureEnum.OpMode_ENCODER, UserFeatureEnum.OpMode_DELAY, UserFeatureEnum.OpMode_DIRECTION,
            UserFeatureEnum.OpMode_COUNTERS, UserFeatureEnum.OpMode_RESETINKLEVEL, UserFeatureEnum.OpMode_RESETPRODCOUNTER,
            UserFeatureEnum.OpMode_DATETIME, UserFeatureEnum.OpMode_UPGRADE
        };

        /// <summary>
        /// Features the operator mode setup can turn off when security is not on.
        /// </summary>
        public static readonly UserFeatureEnum[] OperatorModeAdvancedFeatureList = new UserFeatureEnum[] {
            UserFeatureEnum.OpModeMessageOperation,
            UserFeatureEnum.OpModeNewMessage,
            UserFeatureEnum.OpModeEditMessage,
            UserFeatureEnum.OpModeDeleteMessage,
            UserFeatureEnum.OpModeInputUserData,
            UserFeatureEnum.OpModeCounterInfo,
            UserFeatureEnum.OpModeClearAlarmLog,
            UserFeatureEnum.OpModeStartStopPrint,
            UserFeatureEnum.ExitOrionFromOpMode,
            UserFeatureEnum.ACCESS_PREVIOUS_PRINT_MODE,
            UserFeatureEnum.ACCESS_PRINTHEAD_WAVEFORM,
            UserFeatureEnum.ACCESS_PRINTHEAD_TEMPERATURE,
            UserFeatureEnum.ACCESS_PRINTHEAD_VOLTAGE
        };
        #endregion

        public UserModel()
        {
            LoginId = string.Empty;
            Name = string.Empty;
            UserRole = UserRoleEnum.User;
            // An empty array rather than null, so IsFeatureEnabled and GenerateUserFeatureString
            // can walk it straight away.
            UserFeatures = new UserFeatureEnum[0];
        }

        public string LoginId { get; set; }

        public string Name { get; set; }

        public UserRoleEnum UserRole { get; set; }

        public UserFeatureEnum[] UserFeatures { get; set; }

        public bool IsAdmin
        {
            get { return UserRole == UserRoleEnum.EquipmentAdministrator; }
        }

        public bool IsFeatureEnabled(UserFeatureEnum feature)
        {
            // Administrators pass before the list is looked at; everyone else needs the feature to
            // appear in UserFeatures.
            return IsAdmin || Array.IndexOf(UserFeatures, feature) >= 0;
        }

        public void CopyDataFrom(UserModel user)
        {
            LoginId = user.LoginId;
            Name = user.Name;
            UserRole = user.UserRole;
            // The feature array is cloned, so later edits to either user's array do not show in
            // the other.
            UserFeatures = (UserFeatureEnum[])user.UserFeatures.Clone();
            // The stored hash is copied as it is, so the copy accepts the same password without
            // the password being known.
            _passwordHash = user._passwordHash;
        }

        #region Password
        public bool IsEmptyPassword()
        {
            // Both an empty and a null hash count as no password.
            return string.IsNullOrEmpty(_passwordHash);
        }

        /// <summary>
        /// An empty password clears it; otherwise a new salt is drawn.
        /// </summary>
        public void SetPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                _passwordHash = string.Empty;
                return;
            }
            // A fresh 16-byte random salt on each call means the same password gives a different
            // stored string every time it is set.
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            // Base64 output never contains ':', so the colon splits the string into exactly salt
            // and hash. 16 salt bytes give 24 characters and the 32 hash bytes give 44.
            _passwordHash = Convert.ToBase64String(salt) + ":" + HashPassword(salt, password);
        }

        /// <summary>
        /// A user without a password accepts only an empty one.
        /// </summary>
        public bool VerifyPassword(string password)
        {
            // With no stored password, only a null or empty input passes. Any non-empty input
            // fails.
            if (IsEmptyPassword()) return string.IsNullOrEmpty(password);
            // A null password against a stored hash fails before anything is hashed.
            if (password == null) return false;

            string[] parts = _passwordHash.Split(':');
            // A stored value that is not exactly two colon-separated parts matches no password.
            if (parts.Length != 2) return false;
            // The salt is decoded from the stored string and the password is hashed the same way
            // SetPassword hashed it, so equal base64 strings mean the same password.
            return HashPassword(Convert.FromBase64String(parts[0]), password) == parts[1];
        }

        private static string HashPassword(byte[] salt, string password)
        {
            // PBKDF2 with 10000 iterations; this constructor uses HMAC-SHA1, and 32 bytes are
            // taken as the hash.
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(password, salt, 10000))
            {
                return Convert.ToBase64String(kdf.GetBytes(32));
            }
        }

        /// <summary>
        /// No service password is part of this installation, so none is accepted.
        /// </summary>
        public static bool IsBackdoorPassword(string password)
        {
            return false;
        }
        #endregion

        #region Descriptions and feature strings
        /// <summary>
        /// The first declared name of the value, so that the names added for callers do not change
        /// the text.
        /// </summary>
        private static string GetDeclaredName<T>(T value)
        {
            // The public static fields of an enum type are its members; the name of the first
            // field whose value equals the given value is returned.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.GetValue(null).Equals(value)) return field.Name;
            }
            // When no member matches, for example an undefined number, the plain ToString text is
            // used.
            return value.ToString();
        }

        public static string GetUserRoleDescription(UserRoleEnum role)
        {
            string name = GetDeclaredName(role);
            // The resource key is the prefix plus the upper-case member name; when no text is
            // found, the member name itself is shown.
            string text = ThisUtils.GetResourceString("USERROLE_" + name.ToUpperInvariant());
            return string.IsNullOrEmpty(text) ? name : text;
        }

        public static string GetUserFeatureDescription(UserFeatureEnum feature)
        {
            string name = GetDeclaredName(feature);
            string text = ThisUtils.GetResourceString("USERFEATURE_" + name.ToUpperInvariant());
            // Without a resource text, underscores become spaces, so OpMode_ENCODER shows as
            // "OpMode ENCODER".
            return string.IsNullOrEmpty(text) ? name.Replace('_', ' ') : text;
        }

        public static string GetAllUserFeatureDescription(UserFeatureEnum[] features, string separator)
        {
            List<string> list = new List<string>();
            // A null array gives an empty string rather than an error.
            if (features != null)
            {
                foreach (UserFeatureEnum feature in features)
                {
                    list.Add(GetUserFeatureDescription(feature));
                }
            }
            return string.Join(separator, list.ToArray());
        }

        /// <summary>
        /// Features as their numbers separated by commas, the form the settings store.
        /// </summary>
        public static string GenerateUserFeatureString(UserFeatureEnum[] features)
        {
            StringBuilder sb = new StringBuilder();
            // Values are written as numbers, so {Administration, ArtworkEditor} is stored as their
            // two integer values joined by a comma, and names can change without breaking stored
            // data.
            foreach (UserFeatureEnum feature in features)
            {
                if (sb.Length > 0) sb.Append(',');
                sb.Append((int)feature);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads numbers or names; entries that name no feature are left out.
        /// </summary>
        public static IList<UserFeatureEnum> ParseUserFeatureString(string features)
        {
            List<UserFeatureEnum> list = new List<UserFeatureEnum>();
            if (string.IsNullOrEmpty(features)) return list;

            // Both ',' and ';' separate entries, and empty entries from doubled separators are
            // dropped.
            foreach (string item in features.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                UserFeatureEnum feature;
                // TryParse accepts names in any case or plain numbers, and it also accepts numbers
                // that match no member; IsDefined removes those. The IndexOf check drops repeats,
                // so "3, 3; x" keeps one 3 and drops "x".
                if (Enum.TryParse(item.Trim(), true, out feature) && Enum.IsDefined(typeof(UserFeatureEnum), feature)
                    && list.IndexOf(feature) < 0)
                {
                    list.Add(feature);
                }
            }
            return list;
        }
        #endregion

        #region Storage
        public PropertyList SaveData()
        {
            PropertyList data = new PropertyList("section", "id", "prop");
            // The record is identified by the login id.
            data.Id = LoginId;
            data.SetProperty(PROP_LOGINID, LoginId);
            data.SetProperty(PROP_NAME, Name);
            // The role is stored by name, which LoadData parses back.
            data.SetProperty(PROP_ROLE, UserRole.ToString());
            data.SetProperty(PROP_FEATURES, GenerateUserFeatureString(UserFeatures));
            // Only the salted hash is saved, in the same "salt:hash" form VerifyPassword reads.
            data.SetProperty(PROP_PASSWORD, _passwordHash);
            return data;
        }

        public void LoadData(PropertyList data)
        {
            // A record without a LoginId property falls back to the record id, and a missing name
            // falls back to the login id.
            LoginId = data.GetProperty(PROP_LOGINID, data.Id);
            Name = data.GetProperty(PROP_NAME, LoginId);
            UserRoleEnum role;
            // Role parsing is case-sensitive here; text that does not parse gives the plain User
            // role.
            UserRole = Enum.TryParse(data.GetProperty(PROP_ROLE, string.Empty), out role) ? role : UserRoleEnum.User;
            // Stored features go through the same parser, so unknown or repeated entries are
            // dropped on load.
            UserFeatures = new List<UserFeatureEnum>(ParseUserFeatureString(data.GetProperty(PROP_FEATURES, string.Empty))).ToArray();
            // A missing password property leaves the user with no password, which VerifyPassword
            // treats as accepting only an empty input.
            _passwordHash = data.GetProperty(PROP_PASSWORD, string.Empty);
        }
        #endregion

        public override string ToString()
        {
            return LoginId;
        }
    }
}
