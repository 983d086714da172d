/*
 * Event arguments carrying a LicenseData object and an activated flag, both fixed by the
 * constructor and exposed read-only.
 */
using System;

namespace NorleRio.Orion.OrionHelper
{
	public class NLSLicenseStatusChangeArgs : EventArgs
	{
		/// <summary>
		/// The reference is stored as passed, so LicenseData returns the caller's object.
		/// </summary>
		public NLSLicenseStatusChangeArgs(LicenseData licenseData, bool activated)
		{
			_licenseData = licenseData;
			_activated = activated;
		}

		private bool _activated;
		private LicenseData _licenseData;

		public LicenseData LicenseData
		{
			get{ return _licenseData;}
		}

		public bool Activated
		{
            get { return _activated; }
        }

    }
}
