/*
 * Stores graphic files for a message and caches their loaded images. GraphicFileManager copies
 * each added file into one folder, tracks it with a GraphicFileInfo, and reuses an already stored
 * entry when both the length and the MD5 hash match. GraphicFileCache holds up to 100 loaded
 * images in most-recently-used order, keyed by the upper-cased file name and a requested size.
 * Images handed out by the cache belong to it and are disposed when it is reset or disposed.
 */
using System;
using System.Collections.Generic;
using NorleRio.Orion.Utility;
using System.Drawing;

namespace NorleRio.Orion.Model
{
	public partial class MessageModel
	{
		public class GraphicFileInfo
		{
			public long Length { get { return _length; } }
			public string FullName { get { return _fullName; } }
			public string RelatedName { get; set; }
			/// <summary>
			/// The hash is computed on first read whenever none is held, so an empty string also
			/// causes the whole file to be read again.
			/// </summary>
			public string MD5 { get { if (string.IsNullOrEmpty(_md5)) { _md5 = GeneralUtility.CreateMD5ForFile(_fullName); } return _md5; } }

			private string _fullName = null;
			private long _length = -1;
			private string _md5 = null;

			/// <summary>
			/// RelatedName is always cleared. Passing calcMD5 false keeps any hash already held
			/// instead of clearing it.
			/// </summary>
			public void UpdateFileInfo(string file, bool calcMD5)
			{
				System.IO.FileInfo di = new System.IO.FileInfo(file);
				_length = di.Length;
				RelatedName = null;
				_fullName = di.FullName;
				if (calcMD5)
				{
					_md5 = GeneralUtility.CreateMD5ForFile(_fullName);
				}
			}
		}

		public class GraphicFileCache : IDisposable
		{
			#region Private Member Variables
			const int MAXIMAGE = 100;
			/// <summary>
			/// Ordered most recently used first. AddItem trims the tail once the count passes
			/// MAXIMAGE.
			/// </summary>
			private List<GraphicImageItem> _graphicImageList = new List<GraphicImageItem>();
			#endregion

			#region ctor
			public GraphicFileCache()
			{
			}
			#endregion

			#region Methdos
			/// <summary>
			/// A zero width or height means no specific size. Lookup with a fully empty size
			/// matches by name alone, and a new item then keeps the image's own size. A hit is
			/// moved to the front, so repeated requests keep it from being trimmed. The returned
			/// Image stays owned by the cache and becomes unusable after Reset.
			/// </summary>
			public Image GetImage(string fileName, Size size)
			{
				Size originalSize = size;
				if (size.Width == 0 || size.Height == 0)
				{
					originalSize = Size.Empty;
				}
				GraphicImageItem item = GetItem(fileName, size);
				if (item == null)
				{
					item = CreateItem(fileName, originalSize);
				}
				else
				{
					if (item.Size == Size.Empty)
					{
						ProcessItem(item, size);
					}
					_graphicImageList.Remove(item);
				}

				AddItem(item);
				return item.Image;
			}
			#endregion

			#region Internal Methods
			internal void AddItem(GraphicImageItem item)
			{
				// New and reused items both go to index 0. With 101 entries, RemoveRange(100, 1)
				// drops the least recently used one.
				_graphicImageList.Insert(0, item);
				if (_graphicImageList.Count > MAXIMAGE)
				{
					_graphicImageList.RemoveRange(MAXIMAGE, _graphicImageList.Count - MAXIMAGE);
				}
			}

			internal GraphicImageItem CreateItem(string fileName, Size size)
			{
				// The bitmap itself is never scaled. A requested size only becomes the item's Size
				// key through ProcessItem, while OriginalSize keeps the loaded dimensions.
				Image image = Image.FromFile(fileName, true);
				GraphicImageItem item = new GraphicImageItem();
				item.FileName = fileName.ToUpperInvariant();
				item.Image = image;
				item.Size = image.Size;
				item.OriginalSize = image.Size;
				ProcessItem(item, size);
				return item;
			}

			internal void ProcessItem(GraphicImageItem item, Size size)
			{
				if (size.Width != 0 && size.Height != 0)
				{
					item.Size = size;
				}
			}

			internal GraphicImageItem GetItem(string fileName, Size size)
			{
				string key = fileName.ToUpperInvariant();
				foreach (GraphicImageItem item in _graphicImageList)
				{
					if (key == item.FileName)
					{
						// Size.IsEmpty is true only when both dimensions are zero. In that case
						// the first entry with this name is returned, which is the most recently
						// used one.
						if (size.IsEmpty || item.Size == size)
						{
							return item;
						}
					}
				}
				return null;
			}

			public void Reset()
			{
				foreach (GraphicImageItem item in _graphicImageList)
				{
					if (item.Image != null)
					{
						item.Image.Dispose();
						item.Image = null;
					}
				}
				_graphicImageList.Clear();
			}

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
				Reset();
			}

			#endregion

			internal class GraphicImageItem : IDisposable
			{
				public string FileName;
				public Size Size;
				public Size OriginalSize;
				public Image Image;

				#region IDisposable Members

				public void Dispose()
				{
					if (Image != null)
					{
						Image.Dispose();
						Image = null;
					}
				}

				#endregion
			}
		}

		protected class GraphicFileManager
		{
			private List<GraphicFileInfo> _graphicFileList = new List<GraphicFileInfo>();
			private string _graphicFolder;

			/// <summary>
			/// Destination paths are built by joining this value directly to a file name, so it
			/// must be set before Add stores any file.
			/// </summary>
			public string Folder
			{
				get { return _graphicFolder; }
				set { _graphicFolder = FileIOUtility.NormalizeFolderName(value); }
			}

			/// <summary>
			/// The new file is hashed up front. Stored entries are compared by length first, so
			/// their lazily computed hash is read only when the lengths are equal. A match returns
			/// the stored entry and copies nothing.
			/// </summary>
			public GraphicFileInfo Add(string graphicFileName)
			{
				GraphicFileInfo item = new GraphicFileInfo();
				item.UpdateFileInfo(graphicFileName, true);
				foreach (GraphicFileInfo graphicItem in _graphicFileList)
				{
					if (graphicItem.Length == item.Length)
					{
						if (graphicItem.MD5 == item.MD5)
						{
							return graphicItem;
						}
					}
				}

				item = AddFileToFolder(item);
				_graphicFileList.Add(item);
				return item;
			}

			public void ClearUnused(IList<string> inuseGraphicFiles)
			{
				bool containThisFile;
				// The loop walks backwards so that RemoveAt does not shift entries not yet
				// checked. Names compare case-insensitively, and an empty in-use list removes
				// every entry.
				for (int i = _graphicFileList.Count - 1; i >= 0; --i)
				{
					containThisFile = false;
					foreach(string file in inuseGraphicFiles)
					{
						if (file.Equals(_graphicFileList[i].FullName, StringComparison.OrdinalIgnoreCase))
						{
							containThisFile = true;
							break;
						}
					}
					if (!containThisFile)
					{
						_graphicFileList.RemoveAt(i);
					}
				}
			}

			private GraphicFileInfo AddFileToFolder(GraphicFileInfo fileInfo)
			{
				if (!System.IO.File.Exists(fileInfo.FullName))
				{
					throw new System.IO.FileNotFoundException();
				}
				//Store the file in the folder and update the file info object.
				string sourceFolderName = FileIOUtility.GetPathNameFromFullPath(fileInfo.FullName);
				string destFileNameTest = _graphicFolder + FileIOUtility.GetFileNameFromFullPath(fileInfo.FullName);
				// The file is copied unless it already sits in the graphic folder under a name
				// that exists there. After a copy, the entry is re-read from the new path without
				// rehashing.
				if ((!sourceFolderName.Equals(_graphicFolder, StringComparison.OrdinalIgnoreCase)) || (!System.IO.File.Exists(destFileNameTest)))
				{
					string destFileName = _graphicFolder + FileIOUtility.GenerateUniqueFileNameInFolder(destFileNameTest, _graphicFolder, true);
					if (!FileIOUtility.TrySafeCopyFile(fileInfo.FullName, destFileName))
					{
						throw new Exception(ThisUtils.GetResourceString("GRAPHIC_ERROR_STOREFILEFAILURE", fileInfo.FullName, destFileName));
					}
					fileInfo.UpdateFileInfo(destFileName, false);
				}
				return fileInfo;
			}
		}

		public enum EmbedItemTypeEnum
		{
			ElementItemEmbed,
			SysIDEmbed,
		}

		public enum LabelAlignmentEnum
		{
			None,
			/// <summary>
			/// Left shares the value 0 with None, so Top is 1.
			/// </summary>
			Left = None,
			Top,
			Middle,
			Bottom,
		}
	}
}
