/*
 * Holds the message name, substrate index and name, and preview file path for one message preview,
 * plus an optional loaded preview image. Dispose releases that image, and ToString builds a
 * display label from the message and substrate fields, leaving out the index when it is zero.
 */
using System;
using System.Drawing;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public class MessagePreviewData : IDisposable
    {
        private string _messageName;
        private int _substrateIndex;
        private string _substrateName;
        private string _previewFileName;
        /// <summary>
        /// Neither constructor loads this image; callers assign it, and Dispose disposes whatever
        /// is assigned here.
        /// </summary>
        private Image _previewBitmap;
        /// <summary>
        /// With only a file path, the index is 0 and the substrate name is the file name without
        /// its extension, so ToString gives "message\name".
        /// </summary>
        public MessagePreviewData(string messageName, string previewFile)
        {
            MessageName = messageName;
            SubstrateIndex = 0;
            SubstrateName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(previewFile);
            PreviewBitmapFileName = previewFile;
        }

        public MessagePreviewData(string messageName, int substrateIndex, string substrateName, string previewFile)
        {
            MessageName = messageName;
            SubstrateIndex = substrateIndex;
            SubstrateName = substrateName;
            PreviewBitmapFileName = previewFile;
        }

        public string MessageName
        {
            get { return _messageName; }
            // The protected setter means only constructors or subclasses can change the message
            // name.
            protected set { _messageName = value; }
        }

        public int SubstrateIndex
        {
            get { return _substrateIndex; }
            set { _substrateIndex = value; }
        }

        public string SubstrateName
        {
            get { return _substrateName; }
            set { _substrateName = value; }
        }

        public string PreviewBitmapFileName
        {
            get { return _previewFileName; }
            set { _previewFileName = value; }
        }

        public Image PreviewBitmap
        {
            get { return _previewBitmap; }
            set { _previewBitmap = value; }
        }

        public void Dispose()
        {
            if (PreviewBitmap != null)
            {
                PreviewBitmap.Dispose();
                // Clearing the property after disposing makes a second Dispose call do nothing.
                PreviewBitmap = null;
            }
        }

        public override string ToString()
        {
            // Example: message "A", index 2, substrate "Top" gives A\2 - Top, while index 0 gives
            // A\Top.
            if (SubstrateIndex == 0) return String.Format(@"{0}\{1}", MessageName, SubstrateName);
            else return String.Format(@"{0}\{1} - {2}", MessageName, SubstrateIndex, SubstrateName);
        }
    }
}
