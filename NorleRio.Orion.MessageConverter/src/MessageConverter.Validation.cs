/*
 * Checks a parsed ImageMaster message before it is converted, writing each step to the log and
 * adding a localized text to validationMessages for every problem found. It first works out the
 * ImageMaster working, message and graphics folders, falling back to defaults when the registry
 * values are empty. Then, mostly gated on isValid still being true, it checks the inputs, the
 * printer type and the printheads against the print node. It then maps fonts to Orion fonts,
 * locates graphic files, checks the month strings file and cleans up database field names. It
 * reads and changes the class's textList, bitmapTextList, graphicList and globalDataSettings,
 * which must already be filled. It also updates the graphics-folder fields and the ignore-errors
 * flag, which keep their values after the call and affect later graphic lookups.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System.Collections.Generic;
using Neodynamic.WinControls.BarcodeProfessional;
using System.Windows.Forms;

namespace NorleRio.Orion.MessageConverter
{
  public partial class MessageConverter
  {
    /// <summary>
    /// Returns true only if every stage passes. The folder discovery and logging run even when
    /// filename or printNode are missing; those two are only checked afterwards. Several stages
    /// keep going after a failure inside them, so one call can add more than one message.
    /// </summary>
    private bool ValidateImageMasterMessage(string filename, PrintNodeModel printNode,
              IList<string> validationMessages)
    {
      // Acts as the gate for each later stage. Once it is false, most of the following blocks are
      // skipped, except the font tables and bitmap font list, which are always built.
      bool isValid = true;

      // Set when the message file sits in an ImageMaster printer folder. Graphics are then looked
      // up first in _mainGraphicsFolder instead of _alternateGraphicsFolder.
      bool graphicsLocationFound = false;
      // Set when at least one missing graphic was accepted in ignore mode, so the cleanup after
      // the graphics loop knows it has elements to remove.
      bool removeMissingImages = false;

      // Get the folder containing the message file
      var messageFolder = String.IsNullOrEmpty(filename) ? null : Path.GetDirectoryName(filename);

      // Determine where the Orion fonts are stored
      var FontFolder = Path.Combine(Host.FontManagerInstance.FontFolder, "Native");

      // Determine the folder where the ImageMaster font to Orion font
      // definition files should be found
      var ConversionDefinitionsFolder = Path.Combine(Host.FontManagerInstance.FontFolder,
                                                     "ConversionDefinitions");

      // The folder discovery below only logs what it finds. A missing ImageMaster installation or
      // registry value is not by itself a validation failure.
      LogData(@"   Validating message", false);

      // Determine the location of the ImageMaster software
      var ImageMasterInstallLocation = GetImageMasterInstallLocation();
      // An empty string from the lookup is treated as "not installed". It also disables the
      // install-location fallbacks used for the three paths below.
      if (ImageMasterInstallLocation == string.Empty)
      {
        LogData(@"      ImageMaster is not installed", false);
      }
      else
      {
        LogData(String.Format(@"      ImageMaster was installed in the ""{0}"" directory",
                              ImageMasterInstallLocation), false);
      }

      // Get the current working paths from the Windows Registry
      var ImageMasterWorkingPath = GetImageMasterSystemDirectoryWorkingPath();
      // Each of the three registry paths is checked on its own. An empty value is replaced by a
      // default built from the working path, or else from the install location.
      var ImageMasterMessagePath = GetImageMasterSystemDirectoryMessagePath();
      var ImageMasterGraphicsPath = GetImageMasterSystemDirectoryGraphicsPath();
      // When no working path is stored, the install folder itself serves as the working path. So
      // the later defaults still get a base folder when ImageMaster is installed.
      if (ImageMasterWorkingPath != string.Empty)
      {
        LogData(String.Format(@"      The ImageMaster ""Working Path Name"" is set to ""{0}""",
                              ImageMasterWorkingPath), false);
      }
      else
      {
        if (ImageMasterInstallLocation != string.Empty)
        {
          ImageMasterWorkingPath = ImageMasterInstallLocation;
          LogData(String.Format(@"      The ImageMaster ""Working Path Name"" is not set/found.  Using the default value of ""{0}""",
                                ImageMasterWorkingPath), false);
        }
        else
        {
          LogData(@"      The ImageMaster ""Working Path Name"" is not set/found.", false);
        }
      }
      // The message path default puts "Printer~" under the base folder. The "~" stands in the
      // folder name where the printer suffix character goes (see the comparison further down).
      if (ImageMasterMessagePath != string.Empty)
      {
        LogData(String.Format(@"      The ImageMaster ""Eagle Text File Path Name"" is set to ""{0}""",
                              ImageMasterMessagePath), false);
      }
      else
      {
        if (ImageMasterWorkingPath != string.Empty)
        {
          // For example, a working path of C:\IM gives C:\IM\Printer~.
          ImageMasterMessagePath = Path.Combine(ImageMasterWorkingPath, "Printer~");
        }
        else if (ImageMasterInstallLocation != string.Empty)
        {
          ImageMasterMessagePath = Path.Combine(ImageMasterInstallLocation, "Printer~");
        }
        // The path stays empty only when neither a working path nor an install location was found.
        if (ImageMasterMessagePath != string.Empty)
        {
          LogData(String.Format(@"      The ImageMaster ""Eagle Text File Path Name"" is not set/found.  Using the default value of ""{0}""",
                                ImageMasterMessagePath), false);
        }
        else
        {
          LogData(@"      The ImageMaster ""Eagle Text File Path Name"" is not set/found.", false);
        }
      }
      // The graphics path follows the same fallback order as the message path, with the default
      // Printer~\Graphics under the base folder.
      if (ImageMasterGraphicsPath != string.Empty)
      {
        LogData(String.Format(@"      The ImageMaster ""Print Graphics Path Name"" is set to ""{0}""",
                              ImageMasterGraphicsPath), false);
      }
      else
      {
        if (ImageMasterWorkingPath != string.Empty)
        {
          // For example, C:\IM gives C:\IM\Printer~\Graphics. The "~" is replaced later with the
          // message folder's last character.
          ImageMasterGraphicsPath = Path.Combine(ImageMasterWorkingPath, "Printer~\\Graphics");
        }
        else if (ImageMasterInstallLocation != string.Empty)
        {
          ImageMasterGraphicsPath = Path.Combine(ImageMasterInstallLocation, "Printer~\\Graphics");
        }
        if (ImageMasterGraphicsPath != string.Empty)
        {
          LogData(String.Format(@"      The ImageMaster ""Print Graphics Path Name"" is not set/found.  Using the default value of ""{0}""",
                                ImageMasterGraphicsPath), false);
        }
        else
        {
          LogData(@"      The ImageMaster ""Print Graphics Path Name"" is not set/found.", false);
        }
      }

      // Receives the last character of the message folder name when that folder matches the
      // ImageMaster message path.
      string printerFolderSuffix = String.Empty;

      // messageFolder was computed above as null for an empty name. Failing here keeps the later
      // path code from using it.
      if (String.IsNullOrEmpty(filename))
      {
        LogData(@"      Error - No file name passed in!", false);
        validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_NOFILENAME"));
        isValid = false;
      }
      if (isValid)
      {
        if (printNode == null)
        {
          LogData(@"      Error - No Print Node passed in!", false);
          validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_NOPRINTNODEINFO"));
          isValid = false;
        }
      }
      if (isValid)
      {
        // Compares both paths with their last character cut off, using a case-sensitive ordinal
        // comparison. Example: message path C:\IM\Printer~ and message folder C:\IM\Printer1 both
        // become C:\IM\Printer and match. The suffix is then "1", and C:\IM\Printer~\Graphics
        // becomes C:\IM\Printer1\Graphics. Replace changes every "~" in the graphics path.
        if (ImageMasterMessagePath != string.Empty && messageFolder != string.Empty && messageFolder.Substring(0, messageFolder.Length - 1) == ImageMasterMessagePath.Substring(0, ImageMasterMessagePath.Length - 1))
        {
          graphicsLocationFound = true;
          printerFolderSuffix = messageFolder.Substring(messageFolder.Length - 1);
          _mainGraphicsFolder = ImageMasterGraphicsPath;
          _mainGraphicsFolder = _mainGraphicsFolder.Replace(@"~", printerFolderSuffix[0].ToString());
        }
        else
        {
          // Split the message file path into its parts
          var messageFolderParts = new List<string>();
          // Walks from the full file name up to the root with Path.GetDirectoryName. It inserts
          // each trailing segment at the front, so the list ends up in root-to-file order.
          var remainingPath = filename;
          do
          {
            // Example: for C:\Msgs\a.txt the parts are "C:\", "Msgs" and "\a.txt". At the root,
            // GetDirectoryName returns null, so the root itself is inserted and the loop stops.
            var pathPart = Path.GetDirectoryName(remainingPath);
            if (!String.IsNullOrEmpty(pathPart))
            {
              pathPart = remainingPath.Substring(pathPart.Length);
              messageFolderParts.Insert(0, pathPart);
            }
            else
            {
              messageFolderParts.Insert(0, remainingPath);
            }
            remainingPath = Path.GetDirectoryName(remainingPath);
          } while (!String.IsNullOrEmpty(remainingPath));

          // GetParent of the file name is the folder holding the message file.
          var parentFolder = Directory.GetParent(filename).ToString();
          // Only the count of the parts is used: more than one part means the file name has a
          // folder above it.
          if (messageFolderParts.Count > 1)
          {
            parentFolder = Directory.GetParent(filename).ToString();
            // A "Graphics" subfolder beside the message file is preferred. Otherwise the message
            // folder itself becomes the alternate place to look for images.
            if (Directory.Exists(Path.Combine(parentFolder,"Graphics")) == true)
            {
              _alternateGraphicsFolder = Path.Combine(parentFolder, "Graphics");
            }
            else
            {
              _alternateGraphicsFolder = messageFolder;
            }
          }
          else
          {
            _alternateGraphicsFolder = messageFolder;
          }
        }
      }
      if (isValid)
      {
        // This fixed PrettyFileName value marks a message that the printer itself has modified.
        // Such messages are rejected outright.
        if (globalDataSettings.PrettyFileName == @"{Error: PrinterModifiedMessage}")
        {
          LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_PRINTER_MODIFIED_MESSAGE", filename)), false);
          validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_PRINTER_MODIFIED_MESSAGE", filename));
          isValid = false;
        }
      }
      if (isValid)
      {
        // The pretty name defaults to the file name without its extension. Every later error
        // message uses it to name the message.
        if (String.IsNullOrEmpty(globalDataSettings.PrettyFileName))
        {
          globalDataSettings.PrettyFileName = Path.GetFileNameWithoutExtension(filename);
        }

        // Verify this printer/head configuration is supported
        foreach (PropertyList allowedPrinter in _allowedPrinterList)
        {
          // Each allowed printer resets isValid to false until one whose "PrinterName" property
          // matches exactly sets it true and stops the loop. With an empty allowed list, the loop
          // body never runs and isValid stays true.
          isValid = false;
          if (globalDataSettings.PrinterType == allowedPrinter.GetProperty("PrinterName"))
          {
            isValid = true;
            break;
          }
        }
        if (isValid == false)
        {
          LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEPRINTERNOTSUPPORTED", globalDataSettings.PrettyFileName, globalDataSettings.PrinterType)), false);
          validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEPRINTERNOTSUPPORTED", globalDataSettings.PrettyFileName, globalDataSettings.PrinterType));
        }
      }
      if (isValid)
      {
        // Only the first substrate's printheads are compared. For example, 3 source printheads
        // against a single target head gives the _SINGLE text. 3 against 2 gives the _MULTI text,
        // which also reports the target count.
        if (printheadSettingsList.Count > printNode.Substrates[0].Printheads.Count)
        {
          if (printNode.Substrates[0].Printheads.Count == 1)
          {
            LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_TOOMANYSOURCEPRINTHEADS_SINGLE", globalDataSettings.PrettyFileName, printheadSettingsList.Count)), false);
            validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_TOOMANYSOURCEPRINTHEADS_SINGLE", globalDataSettings.PrettyFileName, printheadSettingsList.Count));
            isValid = false;
          }
          else
          {
            LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_TOOMANYSOURCEPRINTHEADS_MULTI", globalDataSettings.PrettyFileName, printheadSettingsList.Count, printNode.Substrates[0].Printheads.Count)), false);
            validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_TOOMANYSOURCEPRINTHEADS_MULTI", globalDataSettings.PrettyFileName, printheadSettingsList.Count, printNode.Substrates[0].Printheads.Count));
            isValid = false;
          }
        }
      }
      if (isValid)
      {
        // Source head i is paired with target head i by position. The count check above ensures
        // the target list is at least as long. Every head with too many jets is reported, numbered
        // from 1, rather than stopping at the first one.
        for (int i = 0; i < printheadSettingsList.Count; i++)
        {
          if (printheadSettingsList[i].MaximumJetCount > printNode.Substrates[0].Printheads[i].Jets)
          {
            LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEPRINTHEADTOOLARGE", (i + 1), globalDataSettings.PrettyFileName)), false);
            validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEPRINTHEADTOOLARGE", (i + 1), globalDataSettings.PrettyFileName));
            isValid = false;
          }
        }
      }

      // Create a list of the Orion bitmap fonts
      // for the source printer type
      var bitmapFontList = Host.FontManagerInstance.GetBitmapFontListForPrinterType(FontPrinterTypeEnum.PZFont, false, false, 1024);

      // Create dictionaries of ImageMaster font names and their
      // Orion equivalents.
      var xlateEagleFontList = new Dictionary<string, string>();
      // The Eagle table is used for the four printer types tested further down, and the Eagle II
      // table for every other type. Keys must be unique within a table, or Dictionary.Add throws.
      var xlateEagleIIFontList = new Dictionary<string, string>();

      // Create a dictionary for fonts without a direct equivalent
      var xlateCustomFontList = new Dictionary<string, string>();

      // Add the equivalent fonts
      xlateEagleFontList.Add("ARB40.FNT", "ARB_C40.FNT");
      // A name is translated only once. ARI185.FNT becomes ARI256.FNT, and that result is not
      // mapped again to ARI_C256.FNT, even though ARI256.FNT is itself a key.
      xlateEagleFontList.Add("ARB56.FNT", "ARB_C56.FNT");
      xlateEagleFontList.Add("ARB128.FNT", "ARB_C128.FNT");
      xlateEagleFontList.Add("ARI42.FNT", "ARI40.FNT");
      xlateEagleFontList.Add("ARI172.FNT", "ARI_C128.FNT");
      xlateEagleFontList.Add("ARI185.FNT", "ARI256.FNT");
      xlateEagleFontList.Add("ARI256.FNT", "ARI_C256.FNT");
      xlateEagleFontList.Add("COR42.FNT", "COR40.FNT");
      xlateEagleFontList.Add("COR172.FNT", "COR_C128.FNT");
      xlateEagleFontList.Add("COR185.FNT", "COR256.FNT");
      xlateEagleFontList.Add("COR256.FNT", "COR_C256.FNT");
      xlateEagleFontList.Add("LUC42.FNT", "LUC40.FNT");
      xlateEagleFontList.Add("LUC172.FNT", "LUC_C128.FNT");
      xlateEagleFontList.Add("LUC185.FNT", "LUC256.FNT");
      xlateEagleFontList.Add("LUC256.FNT", "LUC_C256.FNT");

      // Compared with the Eagle table, this one has more sizes (54, 112, 291, 380) and the ARIAL,
      // ARM and TAB families. It maps ARI128/COR128/LUC128 instead of the 172 sizes.
      xlateEagleIIFontList.Add("ARB40.FNT", "ARB_C40.FNT");
      xlateEagleIIFontList.Add("ARB56.FNT", "ARB_C56.FNT");
      xlateEagleIIFontList.Add("ARB128.FNT", "ARB_C128.FNT");
      xlateEagleIIFontList.Add("ARI42.FNT", "ARI40.FNT");
      xlateEagleIIFontList.Add("ARI54.FNT", "ARI56.FNT");
      xlateEagleIIFontList.Add("ARI112.FNT", "ARI128.FNT");
      xlateEagleIIFontList.Add("ARI128.FNT", "ARI_C128.FNT");
      xlateEagleIIFontList.Add("ARI185.FNT", "ARI256.FNT");
      xlateEagleIIFontList.Add("ARI256.FNT", "ARI_C256.FNT");
      xlateEagleIIFontList.Add("ARI291.FNT", "ARI384.FNT");
      xlateEagleIIFontList.Add("ARI380.FNT", "ARI_C384.FNT");
      xlateEagleIIFontList.Add("ARIAL112.FNT", "ARIAL128.FNT");
      xlateEagleIIFontList.Add("ARIAL128.FNT", "ARIAL_C128.FNT");
      xlateEagleIIFontList.Add("ARIAL185.FNT", "ARIAL256.FNT");
      xlateEagleIIFontList.Add("ARIAL256.FNT", "ARIAL_C256.FNT");
      xlateEagleIIFontList.Add("ARM54.FNT", "ARM56.FNT");
      xlateEagleIIFontList.Add("COR42.FNT", "COR40.FNT");
      xlateEagleIIFontList.Add("COR112.FNT", "COR128.FNT");
      xlateEagleIIFontList.Add("COR128.FNT", "COR_C128.FNT");
      xlateEagleIIFontList.Add("COR185.FNT", "COR256.FNT");
      xlateEagleIIFontList.Add("COR256.FNT", "COR_C256.FNT");
      xlateEagleIIFontList.Add("COR291.FNT", "COR384.FNT");
      xlateEagleIIFontList.Add("COR380.FNT", "COR_C384.FNT");
      xlateEagleIIFontList.Add("LUC42.FNT", "LUC40.FNT");
      xlateEagleIIFontList.Add("LUC112.FNT", "LUC128.FNT");
      xlateEagleIIFontList.Add("LUC128.FNT", "LUC_C128.FNT");
      xlateEagleIIFontList.Add("LUC185.FNT", "LUC256.FNT");
      xlateEagleIIFontList.Add("LUC256.FNT", "LUC_C256.FNT");
      xlateEagleIIFontList.Add("LUC291.FNT", "LUC384.FNT");
      xlateEagleIIFontList.Add("LUC380.FNT", "LUC_C384.FNT");
      xlateEagleIIFontList.Add("TAB40.FNT", "TAB_C40.FNT");
      xlateEagleIIFontList.Add("TAB56.FNT", "TAB_C56.FNT");
      xlateEagleIIFontList.Add("TAB128.FNT", "TAB_C128.FNT");

      if (isValid)
      {
        // Get a list of the font definition files in the files
        // Conversion Definitions folder
        if (Directory.Exists(ConversionDefinitionsFolder))
        {
          // Each .fcd file is a property list naming a "source" font and a "target" font. A pair
          // is added only when the target file exists in the Native font folder. An empty target
          // points at the folder itself and is therefore skipped.
          String[] files = Directory.GetFiles(ConversionDefinitionsFolder, "*.fcd");
          foreach (var fileItem in files)
          {
            try
            {
              // A load failure, or a second definition for the same source key (Add throws), is
              // reported with the file name and exception text. The remaining files are still
              // processed.
              PropertyList conversionDefinition = new PropertyList();
              conversionDefinition.Load(fileItem);
              var sourceFont = conversionDefinition.GetProperty("source", String.Empty);
              var targetFont = conversionDefinition.GetProperty("target", String.Empty);
              if (File.Exists(Path.Combine(FontFolder, targetFont)))
              {
                xlateCustomFontList.Add(sourceFont, targetFont);
              }
            }
            catch (System.Exception e)
            {
              LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_ERROR_PROCESSING_DEFINITION_FILE", fileItem, e.Message)), false);
              validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_ERROR_PROCESSING_DEFINITION_FILE", fileItem, e.Message));
              isValid = false;
            }
          }
        }
      }
      if (isValid)
      {
        // A database file name without a table name is rejected. A table name without a database
        // file is not checked here.
        if (!String.IsNullOrEmpty(globalDataSettings.DatabaseFilename))
        {
          if (String.IsNullOrEmpty(globalDataSettings.DatabaseTable))
          {
            LogData(String.Format(@"      Error - A database is defined but no table has been defined."), false);
            validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_DATABASETABLENOTDEFINED"));
            isValid = false;
          }
        }
      }

      if (isValid)
      {
        // From here, each text element's font is resolved in order: printer-specific table, custom
        // definitions, then the bitmap font list. item.FontFileName is overwritten with the mapped
        // name, so later code sees the Orion font.
        LogData(String.Format(@"      Pretty name = {0}", globalDataSettings.PrettyFileName), false);
        LogData(String.Format(@"      Printer type = {0}", globalDataSettings.PrinterType), false);

        // Verify if the authoring fonts are present
        if (textList.Count > 0)
        {
          LogData(String.Format(@"      Text Elements:"), false);
        }
        foreach (var item in textList)
        {
          bool foundFont = false;

          // Check if there is a mapping between an ImageMaster built-in font
          // and it's Orion font analog
          if (globalDataSettings.PrinterType == @"Eagle" ||
          globalDataSettings.PrinterType == @"Eagle Series III" ||
          globalDataSettings.PrinterType == @"PZ4 Series" ||
          globalDataSettings.PrinterType == @"PZ4 Series III")
          {
            // Matching ignores case, and the first matching key wins.
            foreach (KeyValuePair<string, string> sourceFont in xlateEagleFontList)
            {
              if (item.FontFileName.Equals(sourceFont.Key, System.StringComparison.OrdinalIgnoreCase) == true)
              {
                LogData(String.Format(@"         #{0}: Replacing ImageMaster V600 font ""{1}"" with Orion font ""{2}""", item.Index, item.FontFileName, sourceFont.Value), false);
                item.FontFileName = sourceFont.Value;
                foundFont = true;
                break;
              }
            }
          }
          else
          {
            foreach (KeyValuePair<string, string> sourceFont in xlateEagleIIFontList)
            {
              if (item.FontFileName.Equals(sourceFont.Key, System.StringComparison.OrdinalIgnoreCase) == true)
              {
                LogData(String.Format(@"         #{0}: Replacing ImageMaster Ranger font ""{1}"" with Orion font ""{2}""", item.Index, item.FontFileName.ToString(), sourceFont.Value.ToString()), false);
                item.FontFileName = sourceFont.Value;
                foundFont = true;
                break;
              }
            }
          }
          // Custom definitions are consulted only when the built-in table had no entry for the
          // font.
          if (foundFont == false)
          {
            foreach (KeyValuePair<string, string> sourceFont in xlateCustomFontList)
            {
              if (item.FontFileName.Equals(sourceFont.Key, System.StringComparison.OrdinalIgnoreCase) == true)
              {
                LogData(String.Format(@"         #{0}: Replacing ImageMaster custom font ""{1}"" with Orion custom font ""{2}""", item.Index, item.FontFileName, sourceFont.Value), false);
                item.FontFileName = sourceFont.Value;
                foundFont = true;
                break;
              }
            }
          }
          // This log line uses a case-sensitive match, while the check below does not. A name
          // differing only in case is accepted without this "=" line being written.
          if (foundFont == false && bitmapFontList.Find(f => f.FontFileName == item.FontFileName) != null)
          {
            LogData(String.Format(@"         #{0}: ImageMaster font ""{1}"" = Orion font ""{2}""", item.Index, item.FontFileName, item.FontFileName), false);
          }
          // Applied to every item, mapped or not, so a mapped target missing from the bitmap font
          // list also fails. Each failing element adds its own message, and the loop goes on.
          if (bitmapFontList.Find(f => String.Equals(f.FontFileName, item.FontFileName, System.StringComparison.OrdinalIgnoreCase)) == null)
          {
            LogData(String.Format(@"         #{0}: Error - Unable to find a match for the ""{1}"" ImageMaster font", item.Index, item.FontFileName), false);
            validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_UNABLETOFINDMATCHINGFONT", globalDataSettings.PrettyFileName, item.FontFileName));
            isValid = false;
          }
        }
      }

      if (isValid)
      {
        // Verify if the authoring font is present
        if (bitmapTextList.Count > 0)
        {
          LogData(String.Format(@"      Artistic Text Elements:"), false);
        }
        foreach (var bitmapText in bitmapTextList)
        {
          IFont font = null;
          string fontFolderName = String.Empty;
          string fontName = String.Empty;
          // The size index, not a point size, is passed to the font lookups below.
          var fontSize = bitmapText.FontSizeIndex;
          var currentFontName = bitmapText.FontFileName;

          // The extension test is case-insensitive through ToUpperInvariant. Exactly four
          // characters are cut, for example "Family~Style.FNT" becomes "Family~Style".
          if (currentFontName.ToUpperInvariant().EndsWith(".FNT") == true || currentFontName.ToUpperInvariant().EndsWith(".TTF") == true)
          {
            currentFontName = currentFontName.Substring(0, currentFontName.Length - 4);
          }

          // The name is split at its first "~": "Family~Style" gives folder "Family". Without a
          // "~" the folder name stays empty and is passed as such.
          if (currentFontName.Contains(@"~"))
          {
            int index = currentFontName.IndexOf(@"~");
            fontFolderName = currentFontName.Substring(0, index);
            fontName = currentFontName.Substring(index + 1);
          }

          // The font is looked up as Native first, then Custom, then TrueType. The first non-null
          // result is used.
          font = Host.FontManagerInstance.GetFont(fontFolderName, fontSize, FontTypeEnum.Native);
          if (font == null)
          {
            font = Host.FontManagerInstance.GetFont(fontFolderName, fontSize, FontTypeEnum.Custom);
          }
          if (font == null)
          {
            font = Host.FontManagerInstance.GetFont(fontFolderName, fontSize, FontTypeEnum.TrueType);
          }
          if (font != null)
          {
            LogData(String.Format(@"         #{0}: The ""{1}"" font was found", bitmapText.Index, fontFolderName), false);
          }
          else
          {
            // Each missing font adds its own message, and the loop continues over the remaining
            // artistic text elements.
            LogData(String.Format(@"         #{0}: Error - Unable to find the ""{1}"" font", bitmapText.Index, bitmapText.FontFileName), false);
            validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEFONTNOTFOUND", globalDataSettings.PrettyFileName, bitmapText.FontFileName));
            isValid = false;
          }
        }
      }

      if (isValid)
      {
        if (graphicList.Count > 0)
        {
          LogData(String.Format(@"      Graphics Elements:"), false);
        }

        // graphicLocationFound is reset for each element. Once it is non-empty, the fallback to
        // the ImageMaster-generated file below is skipped.
        foreach (var graphicElement in graphicList)
        {
          var graphicLocationFound = String.Empty;
          var graphicLocationUsed = String.Empty;

          // The original image is tried first. If it is not found, the block below falls back to
          // the graphic file generated by the older tool.
          if (graphicElement.OriginalGraphicFileName != string.Empty)
          {
            // Cleared when the user cancels or declines a prompt, or when the chosen folder lacks
            // the file. The original-image search below is then skipped.
            var searchState = true;

            // In an ImageMaster printer folder, the main graphics folder is used unless it does
            // not exist and the alternate one does. Otherwise only an existing alternate folder is
            // used.
            if (graphicsLocationFound == true)
            {
              if (_mainGraphicsFolder != string.Empty)
              {
                if (Directory.Exists(_mainGraphicsFolder) == false && Directory.Exists(_alternateGraphicsFolder) == true)
                {
                  graphicLocationUsed = _alternateGraphicsFolder;
                }
                else
                {
                  graphicLocationUsed = _mainGraphicsFolder;
                }
              }
            }
            else
            {
              if (_alternateGraphicsFolder != string.Empty && Directory.Exists(_alternateGraphicsFolder) == true)
              {
                graphicLocationUsed = _alternateGraphicsFolder;
              }
            }
            // The user is asked for help only when no usable folder holds the original file.
            // _IgnoreGraphicImportErrors equal to 1 suppresses all prompts.
            if ((graphicLocationUsed == string.Empty || File.Exists(Path.Combine(graphicLocationUsed, graphicElement.OriginalGraphicFileName)) == false) &&
                _IgnoreGraphicImportErrors != 1)
            {
              var pmDialogPrompt = string.Empty;
              var pmDialogTitle = ThisUtils.GetResourceString("MESSAGECONVERTER_HELPLOCATEMISSINGIMAGE");

              // _userSelectedFolder is a field. Once the user has picked a folder, later elements
              // skip the dialog and look straight in that folder.
              if (_userSelectedFolder == string.Empty)
              {
                if (graphicLocationUsed != string.Empty)
                {
                  pmDialogPrompt = ThisUtils.GetResourceString("MESSAGECONVERTER_CANNOTLOCATEIMAGEINFOLDER", graphicElement.OriginalGraphicFileName, graphicLocationUsed);
                }
                else
                {
                  pmDialogPrompt = ThisUtils.GetResourceString("MESSAGECONVERTER_IMAGECOULDNOTBELOCATED", graphicElement.OriginalGraphicFileName);
                }
                if (MessageBox.Show(pmDialogPrompt, pmDialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                  var dlgFolderPicker = new System.Windows.Forms.FolderBrowserDialog();
                  dlgFolderPicker.Description = ThisUtils.GetResourceString("MESSAGECONVERTER_SELECTIMAGELOCATION", graphicElement.OriginalGraphicFileName);
                  // The folder browser starts in the message file's folder and offers no
                  // new-folder button.
                  dlgFolderPicker.SelectedPath = messageFolder;
                  dlgFolderPicker.ShowNewFolderButton = false;
                  if (dlgFolderPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                  {
                    _userSelectedFolder = dlgFolderPicker.SelectedPath;
                  }
                  else
                  {
                    // Cancelling the browser skips the original-image search. The element then
                    // falls through to the ImageMaster-generated file below.
                    searchState = false;
                  }
                }
                else
                {
                  searchState = false;
                  // The ignore question appears only while the flag is -1, so it is asked at most
                  // once. Yes sets 1, which suppresses all further prompts and errors. No sets 0
                  // and fails validation.
                  if (_IgnoreGraphicImportErrors == -1)
                  {
                    pmDialogPrompt = ThisUtils.GetResourceString("MESSAGECONVERTER_STOPSEARCHINGFORMISSINGGRAPHICFILESPROMPT");
                    pmDialogTitle = ThisUtils.GetResourceString("MESSAGECONVERTER_STOPSEARCHINGFORMISSINGGRAPHICFILESTITLE");
                    if (MessageBox.Show(pmDialogPrompt, pmDialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                      _IgnoreGraphicImportErrors = 1;
                    }
                    else
                    {
                      _IgnoreGraphicImportErrors = 0;
                      isValid = false;
                    }
                  }
                }
              }
              if (searchState == true)
              {
                // A chosen folder that holds the file also becomes _alternateGraphicsFolder. Later
                // elements outside an ImageMaster printer folder then look there first.
                if (File.Exists(Path.Combine(_userSelectedFolder, graphicElement.OriginalGraphicFileName)))
                {
                  _alternateGraphicsFolder = _userSelectedFolder;
                  graphicLocationUsed = _userSelectedFolder;
                  graphicLocationFound = _userSelectedFolder;
                }
                else
                {
                  searchState = false;
                }
              }
            }
            if (searchState == true)
            {
              // Search the graphics folder for the original image file
              if (Directory.Exists(graphicLocationUsed))
              {
                // Records the full path and marks the element as "Original", so later conversion
                // code can tell which kind of file was found.
                if (File.Exists(Path.Combine(graphicLocationUsed, graphicElement.OriginalGraphicFileName)))
                {
                  graphicLocationFound = graphicLocationUsed;

                  graphicElement.FoundGraphicType = @"Original";
                  graphicElement.FoundGraphic = Path.Combine(graphicLocationUsed, graphicElement.OriginalGraphicFileName);

                  LogData(String.Format(@"         #{0}: The original ""{1}"" image was found in the ""{2}"" directory", graphicElement.Index, graphicElement.OriginalGraphicFileName, graphicLocationFound), false);
                }
              }
            }
          }

          // Reached when the original image was not named or not found. The ImageMaster-generated
          // file name is then tried with the same folder choice.
          if (graphicLocationFound == string.Empty)
          {
            if (graphicElement.GraphicFileName != string.Empty)
            {
              if (graphicsLocationFound == true)
              {
                if (_mainGraphicsFolder != string.Empty)
                {
                  if (Directory.Exists(_mainGraphicsFolder) == false && Directory.Exists(_alternateGraphicsFolder) == true)
                  {
                    graphicLocationUsed = _alternateGraphicsFolder;
                  }
                  else
                  {
                    graphicLocationUsed = _mainGraphicsFolder;
                  }
                }
              }
              else
              {
                if (_alternateGraphicsFolder != string.Empty && Directory.Exists(_alternateGraphicsFolder) == true)
                {
                  graphicLocationUsed = _alternateGraphicsFolder;
                }
              }
              // The prompt flow matches the original-image search, but here a cancelled browser or
              // a "No" answer records a not-found message for the generated file.
              if ((graphicLocationUsed == string.Empty || File.Exists(Path.Combine(graphicLocationUsed, graphicElement.GraphicFileName)) == false) &&
                  _IgnoreGraphicImportErrors != 1)
              {
                if (_userSelectedFolder == string.Empty)
                {
                  var pmDialogPrompt = string.Empty;
                  var pmDialogTitle = ThisUtils.GetResourceString("MESSAGECONVERTER_HELPLOCATEMISSINGIMAGE");

                  if (graphicLocationUsed != String.Empty)
                  {
                    pmDialogPrompt = ThisUtils.GetResourceString("MESSAGECONVERTER_CANNOTLOCATEIMAGEINFOLDER", graphicElement.GraphicFileName, graphicLocationUsed);
                  }
                  else
                  {
                    pmDialogPrompt = ThisUtils.GetResourceString("MESSAGECONVERTER_IMAGECOULDNOTBELOCATED", graphicElement.GraphicFileName);
                  }
                  if (MessageBox.Show(pmDialogPrompt, pmDialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                  {
                    var dlgFolderPicker = new System.Windows.Forms.FolderBrowserDialog();
                    dlgFolderPicker.Description = ThisUtils.GetResourceString("MESSAGECONVERTER_SELECTIMAGELOCATION", graphicElement.GraphicFileName);
                    dlgFolderPicker.SelectedPath = messageFolder;
                    dlgFolderPicker.ShowNewFolderButton = false;
                    if (dlgFolderPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                      _userSelectedFolder = dlgFolderPicker.SelectedPath;
                    }
                    else
                    {
                      LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.GraphicFileName)), false);
                      validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.GraphicFileName));
                      isValid = false;
                    }
                  }
                  else
                  {
                    // The not-found message is added before the ignore question. It therefore
                    // stays in validationMessages even if the user then chooses to ignore missing
                    // files.
                    LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.GraphicFileName)), false);
                    validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.GraphicFileName));

                    if (_IgnoreGraphicImportErrors == -1)
                    {
                      pmDialogPrompt = ThisUtils.GetResourceString("MESSAGECONVERTER_STOPSEARCHINGFORMISSINGGRAPHICFILESPROMPT");
                      pmDialogTitle = ThisUtils.GetResourceString("MESSAGECONVERTER_STOPSEARCHINGFORMISSINGGRAPHICFILESTITLE");
                      if (MessageBox.Show(pmDialogPrompt, pmDialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                      {
                        _IgnoreGraphicImportErrors = 1;
                      }
                      else
                      {
                        _IgnoreGraphicImportErrors = 0;
                        isValid = false;
                      }
                    }
                  }
                }

                // The selected folder is searched only when one has been chosen and isValid is
                // still true.
                if (isValid == true && _userSelectedFolder != string.Empty)
                {
                  // The chosen folder must hold the generated file too. Otherwise validation fails
                  // for this element.
                  if (File.Exists(Path.Combine(_userSelectedFolder, graphicElement.GraphicFileName)))
                  {
                    _alternateGraphicsFolder = _userSelectedFolder;
                    graphicLocationUsed = _userSelectedFolder;
                    graphicLocationFound = _userSelectedFolder;
                  }
                  else
                  {
                    LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.OriginalGraphicFileName)), false);
                    validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.OriginalGraphicFileName));
                    isValid = false;
                  }
                }
              }
              // Without a valid state or ignore mode, the loop stops with break, and the remaining
              // graphic elements are not examined.
              if (isValid == true || _IgnoreGraphicImportErrors == 1)
              {
                // Search the graphics folder for the ImageMaster created image file
                if (Directory.Exists(graphicLocationUsed))
                {
                  if (File.Exists(Path.Combine(graphicLocationUsed, graphicElement.GraphicFileName)))
                  {
                    graphicLocationFound = graphicLocationUsed;

                    graphicElement.FoundGraphicType = @"ImageMaster";
                    graphicElement.FoundGraphic = Path.Combine(graphicLocationUsed, graphicElement.GraphicFileName);

                    LogData(String.Format(@"         #{0}: The ImageMaster created ""{1}"" image was found in the ""{2}"" folder", graphicElement.Index, graphicElement.GraphicFileName, graphicLocationFound), false);
                  }
                  else
                  {
                    // In ignore mode the found fields are cleared as a marker; the cleanup step after
                    // the loop removes elements marked this way. isValid is forced back to true.
                    if (_IgnoreGraphicImportErrors == 1)
                    {
                      graphicLocationFound = string.Empty;

                      graphicElement.FoundGraphicType = string.Empty;
                      graphicElement.FoundGraphic = string.Empty;

                      LogData(String.Format(@"         #{0}: The ""{1}"" image was not found in the ""{2}"" folder so it will be removed from the converted message",
                                            graphicElement.Index, Path.Combine(graphicLocationUsed, graphicElement.GraphicFileName), graphicLocationUsed), false);

                      // Resets isValid because an earlier prompt in this element may have cleared
                      // it. removeMissingImages triggers the cleanup after the loop.
                      isValid = true;
                      removeMissingImages = true;
                    }
                    else
                    {
                      // Outside ignore mode, a missing generated file fails validation. The loop
                      // then continues to the next element, where the check at the end stops it.
                      LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.GraphicFileName)), false);
                      validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.GraphicFileName));
                      isValid = false;
                    }
                  }
                }
              }
              else
              {
                break;
              }
            }
            else
            {
              // An element with no generated file name, whose original was not found, is reported
              // by its original file name.
              LogData(String.Format(@"      Error - {0}", ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.OriginalGraphicFileName)), false);
              validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_SOURCEGRAPHICNOTFOUND", globalDataSettings.PrettyFileName, graphicElement.OriginalGraphicFileName));
              isValid = false;
            }
          }
        }
      }
      // Removal happens only when the whole graphics pass ended valid in ignore mode and at least
      // one element was marked.
      if (isValid == true && _IgnoreGraphicImportErrors == 1 && removeMissingImages == true)
      {
        // Since the user chose to ignore the missing state of certain
        // image files, after processing all of them the graphics list
        // must be updated by removing these empty file state entries.
        for (var j = graphicList.Count; j > 0; j--)
        {
          // Counts down so that RemoveAt never shifts an index still to be visited. With 3
          // elements, j runs 3, 2, 1 and checks indices 2, 1, 0.
          if (graphicList[j - 1].FoundGraphic == string.Empty && graphicList[j - 1].FoundGraphicType == string.Empty)
          {
            graphicList.RemoveAt(j - 1);
          }
        }
      }
      if (isValid)
      {
        // Verify if the dates can be constructed properly
        var monthStringsUsed = false;
        // Looks at the first four date formats only, so DateFormat must hold at least four
        // entries. A "[" in any of them means bracketed month strings are used.
        for (int i = 0; i < 4; i++)
        {
          if (globalDataSettings.DateFormat[i].Contains("["))
          {
            monthStringsUsed = true;
            break;
          }
        }

        if (monthStringsUsed == true)
        {
          // MONTHS.INI is expected in the same folder as the message file, not in the ImageMaster
          // folders.
          var messageFolderFullPath = Path.GetDirectoryName(filename);

          // Check if the message is using a custom month strings file to back
          // up a string bracketed date with this feature if the
          // normal date customizing functionality has been used.
          if (File.Exists(Path.Combine(messageFolderFullPath, "MONTHS.INI")) == true)
          {
            // Load the custom month strings file file to be able to back up a
            // a string bracketed date with this feature if the
            // normal date customizing functionality has been used.
            LoadCustomMonthStrings(messageFolderFullPath);

            LogData(String.Format(@"      The ""MONTHS.INI"" file was found and the settings were successfully loaded."), false);
          }
          else
          {
            LogData(String.Format(@"      Error - The ""MONTHS.INI"" file is needed but could not be found in the ""{0}"" folder.", messageFolderFullPath), false);
            validationMessages.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_MONTHSININOTFOUND", globalDataSettings.PrettyFileName));
            isValid = false;
          }
        }
      }
      if (isValid)
      {
        // Verify/process the database field names
        foreach (var textLine in textList)
        {
          // Field names are cleaned only when a database file is set. Each step logs the name as
          // it was before that step removed anything.
          if (!String.IsNullOrEmpty(globalDataSettings.DatabaseFilename))
          {
            if (!String.IsNullOrEmpty(textLine.FieldName))
            {
              // Steps run in this order: '.', '!', '`', '[', ']', then leading spaces. For
              // example, " [Lot.No]" becomes " [LotNo]", then " LotNo]", then " LotNo", and
              // finally "LotNo". Trailing spaces are kept.
              if (textLine.FieldName.Contains(@"."))
              {
                LogData(String.Format(@"      Text Element #{0}: Removing '.' character(s) from the database field name ""{1}""", textLine.Index, textLine.FieldName), false);
                textLine.FieldName = textLine.FieldName.Replace(@".", "");
              }
              if (textLine.FieldName.Contains("!"))
              {
                LogData(String.Format(@"      Text Element #{0}: Removing '!' character(s) from the database field name ""{1}""", textLine.Index, textLine.FieldName), false);
                textLine.FieldName = textLine.FieldName.Replace(@"!", "");
              }
              if (textLine.FieldName.Contains("`"))
              {
                LogData(String.Format(@"      Text Element #{0}: Removing '`' character(s) from the database field name ""{1}""", textLine.Index, textLine.FieldName), false);
                textLine.FieldName = textLine.FieldName.Replace(@"`", "");
              }
              if (textLine.FieldName.Contains("["))
              {
                LogData(String.Format(@"      Text Element #{0}: Removing '[' character(s) from the database field name ""{1}""", textLine.Index, textLine.FieldName), false);
                textLine.FieldName = textLine.FieldName.Replace(@"[", "");
              }
              if (textLine.FieldName.Contains("]"))
              {
                LogData(String.Format(@"      Text Element #{0}: Removing ']' character(s) from the database field name ""{1}""", textLine.Index, textLine.FieldName), false);
                textLine.FieldName = textLine.FieldName.Replace(@"]", "");
              }
              if (textLine.FieldName.StartsWith(" "))
              {
                LogData(String.Format(@"      Text Element #{0}: Removing leading space character(s) from the database field name ""{1}""", textLine.Index, textLine.FieldName), false);
                textLine.FieldName = textLine.FieldName.TrimStart(' ');
              }
            }
          }
          else
          {
            // Clear the field name since there is no database defined
            if (!String.IsNullOrEmpty(textLine.FieldName))
            {
              // Without a database, any field name is cleared, so no text element keeps a
              // reference to a field.
              textLine.FieldName = string.Empty;
            }
          }
        }
      }

      // The log says "incomplete" whenever any stage failed. The same flag is the method's result.
      LogData(String.Format(@"   Validation {0}", ((isValid == true)? @"complete" : @"incomplete")), false);
      return isValid;
    }
  }
}
