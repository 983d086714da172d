/*
 * Holds the update state of one product item: its ids, description, progress state, percentage and
 * byte counts, plus two version records, an older one and a current one. Version, MD5,
 * ReleaseDateTime, BaseURL, Filename and LocalFilename read through to the current record, and the
 * Old properties read through to the older one. Each returns an empty string or DateTime.MinValue
 * while its record is null. DownloadFileJob is a separate plain record of one remote-to-local file
 * transfer and its progress.
 */
using System;

namespace NorleRio.PrintMonitor.Model
{
    public class DownloadFileJob
    {
        public string Id { get; set; }

        public string RemoteFile { get; set; }
        
        public string LocalFile { get; set; }

        public int Progress { get; set; }
    }

    public class ProductItemUpdateDataModel
    {
        private ProductItemVersionDataModel _oldDetailedVersionData;
        private ProductItemVersionDataModel _detailedVersionData;

        #region Constructors
        /// <summary>
        /// A null, empty or whitespace id falls back to tokenId. The item starts at
        /// WaitingForChecking with zero bytes and no current record.
        /// </summary>
        public ProductItemUpdateDataModel(string tokenId, string id = null)
        {
            TokenId = tokenId;
            if (string.IsNullOrWhiteSpace(id))
            {
                Id = tokenId;
            }
            else
            {
                Id = id;
            }

            OldestInstalledVersion = string.Empty;
            Progress = ProductItemProgressEnum.WaitingForChecking;
            TotalBytes = 0;
            BytesReceived = 0;

            ResetCurrentVersionData();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Drops the current record and the error text; the older record, progress and byte counts
        /// are left untouched.
        /// </summary>
        public void ResetCurrentVersionData()
        {
            DetailedVersionData = null;
            ErrorDescription = string.Empty;
        }

        /// <summary>
        /// False when there is no current record or no file name; otherwise it reports whether that
        /// file is on disk.
        /// </summary>
        public bool UpdateFileExists()
        {
            string filename = LocalFilename;
            return !string.IsNullOrEmpty(filename) && System.IO.File.Exists(filename);
        }

        #endregion

        #region Properties

        public string Id { get; private set; }

        public string TokenId { get; private set; }

        public string Description { get; set; }

        /// <summary>
        /// Only these two token ids, compared case-insensitively, count as the application itself.
        /// </summary>
        public bool IsApplication()
        {
            bool b = TokenId.Equals("Print Monitor", StringComparison.OrdinalIgnoreCase) ||
                     TokenId.Equals("Print Monitor Test", StringComparison.OrdinalIgnoreCase);
            return b;
        }

        public ProductItemVersionDataModel OldDetailedVersionData
        {
            get => _oldDetailedVersionData;
            set => _oldDetailedVersionData = value;
        }

        public ProductItemVersionDataModel DetailedVersionData
        {
            get => _detailedVersionData;
            set => _detailedVersionData = value;
        }

        public ProductItemVersionDataModel GetDetailedVersionData()
        {
            return DetailedVersionData;
        }

        public string OldVersion
        {
            get
            {
                if (_oldDetailedVersionData == null)
                {
                    return string.Empty;
                }

                return _oldDetailedVersionData.Version;
            }
        }

        public DateTime OldReleaseDateTime
        {
            get
            {
                if (_oldDetailedVersionData == null)
                {
                    return DateTime.MinValue;
                }

                return _oldDetailedVersionData.ReleaseDateTime;
            }
        }

        public string Version
        {
            get
            {
                if (_detailedVersionData == null)
                {
                    return string.Empty;
                }

                return _detailedVersionData.Version;
            }
        }

        public string MD5
        {
            get
            {
                if (_detailedVersionData == null)
                {
                    return string.Empty;
                }

                return _detailedVersionData.MD5;
            }
        }

        public DateTime ReleaseDateTime
        {
            get
            {
                if (_detailedVersionData == null)
                {
                    return DateTime.MinValue;
                }

                return _detailedVersionData.ReleaseDateTime;
            }
        }

        /// <summary>
        /// Starts as an empty string and is set only by callers.
        /// </summary>
        public string OldestInstalledVersion { get; set; }

        public string BaseURL
        {
            get
            {
                if (_detailedVersionData == null)
                {
                    return string.Empty;
                }

                return _detailedVersionData.BaseURL;
            }
        }

        public string Filename
        {
            get
            {
                if (_detailedVersionData == null)
                {
                    return string.Empty;
                }

                return _detailedVersionData.Filename;
            }
        }

        public string LocalFilename
        {
            get
            {
                if (_detailedVersionData == null)
                {
                    return string.Empty;
                }

                return _detailedVersionData.LocalFilename;
            }
        }

        public ProductItemProgressEnum Progress { get; set; }

        /// <summary>
        /// Not set by the constructor, so it starts at 0.
        /// </summary>
        public int ProgressPercentage { get; set; }

        public long TotalBytes { get; set; }

        public long BytesReceived { get; set; }

        public string ErrorDescription { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns Id, so anything that shows the item as text shows its Id.
        /// </summary>
        public override string ToString()
        {
            return Id;
        }

        #endregion
    }

}
