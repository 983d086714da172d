/*
 * Tracks one product through an update run: its ids, the catalogue entry now offered, the entry
 * previously installed, download byte counts, progress state and error text. Version, MD5, date
 * and file values are read through to the wrapped ProductItemVersionDataModel objects. While none
 * is attached they fall back to empty strings or DateTime.MinValue, so callers can query before
 * data arrives. Each new item starts at WaitingForChecking with zero bytes.
 */
using System;
using System.IO;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public class ProductItemUpdateDataModel
    {
        /// <summary>
        /// When id is null, empty or whitespace, the token id is used as Id too, so new
        /// ProductItemUpdateDataModel("Orion") has Id and TokenId both "Orion".
        /// </summary>
        public ProductItemUpdateDataModel(string tokenId, string id = null)
        {
            TokenId = tokenId;
            if (string.IsNullOrWhiteSpace(id))
                Id = tokenId;
            else
                Id = id;
            OldestInstalledVersion = string.Empty;
            Progress = ProductItemProgressEnum.WaitingForChecking;
            TotalBytes = 0;
            BytesReceived = 0;
            ResetCurrentVersionData();
        }

        /// <summary>
        /// Clears only the offered entry and the error text; the old entry, progress and byte
        /// counts are left as they are.
        /// </summary>
        public void ResetCurrentVersionData()
        {

            DetailedVersionData = null;
            ErrorDescription = string.Empty;
        }

        /// <summary>
        /// False when no entry is attached or it names no file, since LocalFilename is then empty.
        /// </summary>
        public bool UpdateFileExists()
        {
            string localFile = LocalFilename;
            if ( !string.IsNullOrEmpty(localFile))
                return File.Exists(localFile);
            else
                return false;
        }
        #region ====== Public properties ======

        public string Id { get; private set; }
        public string TokenId { get; private set; }

        public string Description { get; set; }

        /// <summary>
        /// Matches the token case-insensitively against both the release and the test software ids.
        /// </summary>
        public bool IsOrion()
        {
        	if(TokenId.Equals(ProductVersionDataModel.SOFTWAREID_ORION,StringComparison.OrdinalIgnoreCase) || 
        		TokenId.Equals(ProductVersionDataModel.SOFTWAREID_ORIONTEST,StringComparison.OrdinalIgnoreCase))
        		return true;
        	else
        		return false;
        }
        
        private ProductItemVersionDataModel _oldDetailedVersionData;
        public ProductItemVersionDataModel OldDetailedVersionData
        {
            get
            {
                return _oldDetailedVersionData;
            }
            set
            {
                _oldDetailedVersionData = value;
            }
        }

        private ProductItemVersionDataModel _detailedVersionData;

        public ProductItemVersionDataModel DetailedVersionData
        {
            get
            {
                return _detailedVersionData;
            }
            set
            {
                _detailedVersionData = value;
            }
        }

        /// <summary>
        /// Returns the same object as the DetailedVersionData property.
        /// </summary>
        public ProductItemVersionDataModel GetDetailedVersionData()
        {
            return _detailedVersionData;
        }
        

        public string OldVersion
        {
            get { return (_oldDetailedVersionData != null) ? _oldDetailedVersionData.Version : string.Empty; }
        }

        public DateTime OldReleaseDateTime
        {
            get { return (_oldDetailedVersionData != null) ? _oldDetailedVersionData.ReleaseDateTime : DateTime.MinValue; }
        }

        public string Version
        {
            get { return (_detailedVersionData != null) ? _detailedVersionData.Version : string.Empty; }
        }

        public string MD5
        {
            get { return (_detailedVersionData != null) ? _detailedVersionData.MD5 : string.Empty; }
        }

        public DateTime ReleaseDateTime
        {
            get { return (_detailedVersionData != null) ? _detailedVersionData.ReleaseDateTime : DateTime.MinValue; }
        }

        // This returns a description of the oldest version installed of a given software; e.g. latest PCL; FW for iQ189; used for updater tabs
        public string OldestInstalledVersion { get; set; }
        
        // Remote data
        public string BaseURL
        {
            get { return (_detailedVersionData != null) ? _detailedVersionData.BaseURL : string.Empty; }
        }

        public string Filename
        {
            get { return (_detailedVersionData != null) ? _detailedVersionData.Filename : string.Empty; }
        }

        public string LocalFilename
        {
            get { return (_detailedVersionData != null) ? _detailedVersionData.LocalFilename : string.Empty; }
        }

        public string ExportFilename
        {
            get {
                string expName = string.Empty;
                if (_detailedVersionData != null)
                {
                    expName = _detailedVersionData.ExportFilename;
                    // Starts from the wrapped item's ExportFilename, which already has its
                    // placeholders filled, and formats that result once more with Major, Minor,
                    // Build and Revision of the entry's version.
                    Version pkgVersion = GeneralUtility.ConvertVersionStringToNumbers(DetailedVersionData.Version);
                    return string.Format(expName, pkgVersion.Major, pkgVersion.Minor, pkgVersion.Build, pkgVersion.Revision);
                }
                else
                    return string.Empty;
            }
        }

        #endregion
        #region ====== Public Methods ======
        public override string ToString()
        {
            return Id;
        }
        #endregion

		/// <summary>
		/// Set from outside; the constructor only initializes Progress and the byte counts, so
		/// ProgressPercentage starts at 0.
		/// </summary>
		public ProductItemProgressEnum Progress { get; set; }
		public int ProgressPercentage { get; set; }
		public long TotalBytes { get; set; }
		public long BytesReceived { get; set; }
		public string ErrorDescription { get; set; }
    }
}
