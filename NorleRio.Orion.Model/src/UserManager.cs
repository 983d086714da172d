/*
 * Keeps one shared list of users, plus the security mode and lockout rule, in an XML settings
 * file. The file has one "General" section and one section per user. Load rebuilds all of it from
 * that file. Each change made through CreateUser, UpdateUser, DeleteUser, EnableSecurityMode or
 * SetMaxRetriesAndLockoutTime rewrites the whole file through Save. The counts of failed logins
 * and the lockout times stay in memory only and are never written by Save. An Admin user is put in
 * place both when the instance is created and after each Load, so GetUser("Admin") always finds
 * one.
 */
using System;
using System.Collections.Generic;
using System.IO;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// The users of this installation, kept in the user definition file of the print station
    /// storage with the security mode and the lockout rule. An "Admin" equipment administrator
    /// always exists.
    /// </summary>
    public class UserManager
    {
        /// <summary>
        /// Login ids are compared ignoring case everywhere here, so "admin" also names this user
        /// and cannot be deleted or created again.
        /// </summary>
        public const string ADMIN_LOGINID = "Admin";
        /// <summary>
        /// The section id is matched ignoring case; every other section is read as a user.
        /// </summary>
        private const string SECTION_GENERAL = "General";

        private static UserManager _thisInstance = null;
        /// <summary>
        /// This is static so that SecurityModeEnabled can be read without the instance; Load and
        /// EnableSecurityMode are the only writers.
        /// </summary>
        private static bool _securityModeEnabled = false;

        private List<UserModel> _users = new List<UserModel>();
        private string _fileName = null;
        /// <summary>
        /// Keyed by login id ignoring case, to match GetUser.
        /// </summary>
        private Dictionary<string, int> _failedLogins = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, DateTime> _lockedUntil = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

        public event EventHandler<DataEventArgs> SecurityModeChangedEventHandler;

        private UserManager()
        {
            // Runs before any Load, so a caller that never loads still finds Admin.
            EnsureAdminUser();
        }

        public static UserManager GetInstance()
        {
            if (_thisInstance == null) _thisInstance = new UserManager();
            return _thisInstance;
        }

        /// <summary>
        /// While on, every window asks who is logged in and what that user may do.
        /// </summary>
        public static bool SecurityModeEnabled
        {
            get { return _securityModeEnabled; }
        }

        /// <summary>
        /// Failed logins before a user is locked out; 0 turns lockout off.
        /// </summary>
        public int MaxRetriesBeforeLockout { get; private set; }

        /// <summary>
        /// Stays 0 until Load or SetMaxRetriesAndLockoutTime sets it.
        /// </summary>
        public int LockoutTimeInMinutes { get; private set; }

        #region Storage
        public void Load(string fileName)
        {
            // All settings go back to their defaults before reading. A missing file therefore
            // leaves security off, lockout off, 5 minutes and only Admin.
            _fileName = fileName;
            _users.Clear();
            _securityModeEnabled = false;
            MaxRetriesBeforeLockout = 0;
            LockoutTimeInMinutes = 5;

            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                XmlSetting setting = new XmlSetting();
                setting.Load(fileName, true);
                foreach (PropertyList section in setting.Sections)
                {
                    // If the file holds several General sections, the last one read wins.
                    if (SECTION_GENERAL.Equals(section.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        _securityModeEnabled = section.GetBoolProperty("SecurityMode", false);
                        MaxRetriesBeforeLockout = section.GetIntProperty("MaxRetries", 0);
                        LockoutTimeInMinutes = section.GetIntProperty("LockoutMinutes", 5);
                    }
                    else
                    {
                        UserModel user = new UserModel();
                        user.LoadData(section);
                        _users.Add(user);
                    }
                }
            }
            // Needed after the reload because the list was cleared and the file may have no Admin
            // section.
            EnsureAdminUser();
        }

        public void Save()
        {
            // Until Load is given a file name, changes stay in memory only.
            if (string.IsNullOrEmpty(_fileName)) return;

            XmlSetting setting = new XmlSetting();
            PropertyList general = new PropertyList();
            general.Id = SECTION_GENERAL;
            general.SetProperty("SecurityMode", _securityModeEnabled);
            general.SetProperty("MaxRetries", MaxRetriesBeforeLockout);
            general.SetProperty("LockoutMinutes", LockoutTimeInMinutes);
            setting.AddItem(general);
            foreach (UserModel user in _users)
            {
                setting.AddItem(user.SaveData());
            }
            setting.Id = "Users";

            FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(_fileName));
            FileIOUtility.MakeFileAttributeWritable(_fileName);
            setting.Save(_fileName);
        }

        private void EnsureAdminUser()
        {
            if (GetUser(ADMIN_LOGINID) == null)
            {
                UserModel admin = new UserModel();
                admin.LoginId = ADMIN_LOGINID;
                admin.Name = ADMIN_LOGINID;
                admin.UserRole = UserRoleEnum.EquipmentAdministrator;
                // Inserted at index 0, so Admin comes first in GetUserList.
                _users.Insert(0, admin);
            }
        }
        #endregion

        #region Users
        public UserModel GetUser(string loginId)
        {
            if (string.IsNullOrEmpty(loginId)) return null;
            return _users.Find(u => u.LoginId.Equals(loginId, StringComparison.OrdinalIgnoreCase));
        }

        public IList<UserModel> GetUserList()
        {
            // Callers cannot add or remove entries, but the UserModel objects in the list are the
            // stored ones themselves.
            return _users.AsReadOnly();
        }

        /// <summary>
        /// Refreshes the user's features from the stored record of the same login id.
        /// </summary>
        public void LoadUserFeatures(UserModel user)
        {
            UserModel stored = GetUser(user.LoginId);
            if (stored != null && stored != user)
            {
                // Cloned so that the two users do not share one array.
                user.UserFeatures = (UserFeatureEnum[])stored.UserFeatures.Clone();
            }
        }

        /// <summary>
        /// Adds a user and saves; a login id that exists already throws.
        /// </summary>
        public UserModel CreateUser(UserRoleEnum role, string loginId, string name, string password, UserFeatureEnum[] features)
        {
            if (string.IsNullOrEmpty(loginId)) throw new ArgumentNullException("loginId");
            if (GetUser(loginId) != null)
                throw new Exception(string.Format("User '{0}' exists already.", loginId));

            UserModel user = new UserModel();
            user.LoginId = loginId;
            user.Name = name;
            user.UserRole = role;
            // A null feature list is stored as an empty array.
            user.UserFeatures = features ?? new UserFeatureEnum[0];
            user.SetPassword(password);
            _users.Add(user);
            Save();
            return user;
        }

        /// <summary>
        /// Stores the user's data (role, features, password) under its login id and saves.
        /// </summary>
        public void UpdateUser(UserModel user)
        {
            // If no user has this login id, a blank user is added and then filled from the given
            // one.
            UserModel stored = GetUser(user.LoginId);
            if (stored == null)
            {
                stored = new UserModel();
                _users.Add(stored);
            }
            // When the caller passes the stored object itself, for example one taken from
            // GetUserList, there is nothing to copy and only the save runs.
            if (stored != user) stored.CopyDataFrom(user);
            Save();
        }

        /// <summary>
        /// The Admin user cannot be deleted.
        /// </summary>
        public bool DeleteUser(string loginId)
        {
            UserModel user = GetUser(loginId);
            // Returns false for an unknown id or for Admin, and no save happens.
            if (user == null || user.LoginId.Equals(ADMIN_LOGINID, StringComparison.OrdinalIgnoreCase)) return false;
            _users.Remove(user);
            Save();
            return true;
        }
        #endregion

        #region Security mode and login
        /// <summary>
        /// Saves the new mode; unless silent, SecurityModeChangedEventHandler gets it.
        /// </summary>
        public void EnableSecurityMode(bool enabled, bool silent)
        {
            _securityModeEnabled = enabled;
            // The mode is saved even when silent; silent only suppresses the event.
            Save();
            if (!silent && SecurityModeChangedEventHandler != null)
            {
                SecurityModeChangedEventHandler(this, new DataEventArgs(enabled));
            }
        }

        public void SetMaxRetriesAndLockoutTime(int maxRetries, int lockoutTimeInSeconds)
        {
            // A negative count becomes 0, which turns lockout off.
            MaxRetriesBeforeLockout = Math.Max(0, maxRetries);
            // Seconds are truncated to whole minutes. For example, 90 gives 1 and 59 gives 0. With
            // 0, the lock's end time is the moment of the failure, so the lock is already over at
            // the next check.
            LockoutTimeInMinutes = Math.Max(0, lockoutTimeInSeconds / 60);
            Save();
        }

        public bool IsLockedOut(UserModel user)
        {
            DateTime until;
            // A lock ends by time alone; the expired entry stays until the next successful login
            // removes it.
            return _lockedUntil.TryGetValue(user.LoginId, out until) && DateTime.Now < until;
        }

        /// <summary>
        /// Checks the password of a login. With lockout on, the user is locked for the lockout time
        /// after that many failures in a row, and a locked user is refused whatever the password.
        /// </summary>
        public bool VerifyLogin(UserModel user, string password)
        {
            // A refused attempt during a lock is not counted, so it neither extends the lock nor
            // adds to the next count.
            if (user == null || IsLockedOut(user)) return false;

            if (user.VerifyPassword(password))
            {
                // A success clears both the failure count and any expired lock.
                _failedLogins.Remove(user.LoginId);
                _lockedUntil.Remove(user.LoginId);
                return true;
            }

            int failures;
            // When there is no entry, failures is left at 0.
            _failedLogins.TryGetValue(user.LoginId, out failures);
            failures++;
            _failedLogins[user.LoginId] = failures;
            // With MaxRetries 3, the first two failures only count. The third sets the lock to now
            // plus LockoutTimeInMinutes and clears the count, so after the lock the user gets
            // three fresh tries.
            if (MaxRetriesBeforeLockout > 0 && failures >= MaxRetriesBeforeLockout)
            {
                _lockedUntil[user.LoginId] = DateTime.Now.AddMinutes(LockoutTimeInMinutes);
                _failedLogins.Remove(user.LoginId);
            }
            return false;
        }
        #endregion
    }
}
