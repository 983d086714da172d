/*
 * Keeps one shared list of substrate type models, matched case-insensitively by Id, along with the
 * Id of a default type. Load builds a path from a folder and passes it to LoadData, which creates
 * the list on first use, clears it and fills it from the settings file. The lookup, add and update
 * methods all read the list, so Load must run before them.
 */
using System ;
using System.Collections.Generic ;
using System.IO ;

using NorleRio.Orion.Utility ;

namespace
NorleRio.Orion.Model {
	/// <summary>
	/// This class encapsulates all of the SubstrateTypeModel objects.
	/// </summary>
	public static class SubstrateTypeManager {
		#region Private and Internal Fields and Methods

		private static List<SubstrateTypeModel> _list = null ;
		private static string _defaultId = string.Empty ;

		#endregion


		#region Public Strings

		public const string SETTING_FILE = "SubstrateTypes.Setting" ;

		#endregion


		#region Public Accessors

		public static List<SubstrateTypeModel> SubstrateTypes {
			get { return _list ; }
		}

		#endregion


		#region Public Methods

		public static SubstrateTypeModel GetDefaultType( ) {
			return GetItem( _defaultId ) ;
		}

		public static SubstrateTypeModel GetItem( string id ) {
			int index = GetItemIndex( id ) ;

			if ( index >= 0 ) {
				return _list[index] ;
			}

			return null ;
		}

		public static int GetItemIndex( string id ) {
			for ( int i = 0 ; i < _list.Count ; i++ ) {
				if ( _list[i].Id.Equals( id, StringComparison.OrdinalIgnoreCase )) {
					return i ;
				}
			}

			// Not found.
			return -1 ;
		}

		/// <summary>
		/// Returns -1 and leaves the list unchanged when an item with the same Id already exists.
		/// </summary>
		public static int AddItem( SubstrateTypeModel item ) {
			int index = GetItemIndex( item.Id ) ;

			if ( index < 0 ) {
				_list.Add( item ) ;
				return _list.IndexOf( item ) ;
			}

			return -1 ;
		}

		public static int UpdateItem( SubstrateTypeModel item ) {
			int index = GetItemIndex( item.Id ) ;

			// This replaces the item in place. For example, a match at index 2 inserts the new
			// item at 2 and pushes the old one to 3, which RemoveAt then drops, so the method
			// returns 2.
			if ( index >= 0 ) {
				// Insert before the previous one.
				_list.Insert( index, item ) ;
				// Remove the previous one.
				_list.RemoveAt( index + 1 ) ;
			} else {
				// Just add a new one.
				_list.Add( item ) ;
			}
			
			return _list.IndexOf( item ) ;
		}

		public static bool RemoveItem( SubstrateTypeModel item ) {
			return _list.Remove( item ) ;
		}

		public static bool RemoveItem( string id ) {
			SubstrateTypeModel item = GetItem( id ) ;
			if ( item != null ) {
				return RemoveItem( item ) ;
			}

			return false ;
		}

		public static void Clear( ) {
			_list.Clear( ) ;
			_defaultId = string.Empty ;
		}

		public static void Load( string folder ) {
			string filename = FileIOUtility.NormalizeFolderName( folder ) + SETTING_FILE ;
			LoadData( filename ) ;
		}

		#endregion

		#region Private and Internal Methods


		private static void LoadData( string filename ) {
			if ( filename == null || filename.Length == 0 ) throw new ArgumentNullException( "filename" ) ;

			if ( _list == null ) _list = new List<SubstrateTypeModel>( ) ;

			// Clear everything before we start loading.
			Clear( ) ;

			if ( File.Exists( filename ) ) {
				XmlSetting setting = new XmlSetting( ) ;
				setting.Load( filename, true ) ;

				SubstrateTypeModel item ;

				foreach ( PropertyList section in setting.Sections ) {
					if ( section.Id.Equals( "General", StringComparison.OrdinalIgnoreCase )) {
						// If the General section has no DefaultId property, the default Id falls
						// back to "General_Box".
						_defaultId = section.GetProperty( "DefaultId", "General_Box" ) ;
					} else {
						item = new SubstrateTypeModel( section ) ;
						// Going through UpdateItem means a repeated Id keeps the last section's
						// data at the position of the first one.
						UpdateItem( item ) ;
					}
				}
			}

			// Just in case there is no default ID.
			if ( _defaultId == string.Empty && _list.Count > 0 ) _defaultId = _list[0].Id ;
		}

		#endregion
	}
}
