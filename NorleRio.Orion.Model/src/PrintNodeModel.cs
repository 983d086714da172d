/*
 * Models a box-shaped print node with width, height and depth. Its faces are substrates that carry
 * printheads bound to printers, and it keeps a table mapping source printers to shadow printer
 * ids. LoadData reads the <printnode> element's configuration properties, registers every
 * referenced printer with the PrinterManager, then loads the substrates and derives the Surfaces
 * flags from them. SaveData reverses this, and prunes the shadow table before writing it. The two
 * shadow lists are parallel and every edit adds or removes the same index in both. Clone keeps all
 * ids, while Duplicate gives the node and its substrates fresh ones.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using NorleRio.Orion.Utility;
using System.Linq;

namespace NorleRio.Orion.Model {
    public class PrintNodeModel : ICloneable {
        /// <summary>
        /// Flag set of faces. LoadData and SaveData recompute it as the union of the substrates'
        /// surfaces. SyncSubstrateSurfaces instead reads it as the wanted set and adds or removes
        /// substrates to match it.
        /// </summary>
        private SubstrateSurfaceEnum _surface;
        /// <summary>
        /// Created once in the constructor and only cleared by Reset. The Substrates property
        /// therefore hands out this same list instance, and callers add to it directly.
        /// </summary>
        private List<SubstrateModel> _substrates;
        #region Fields

        /// <summary>
        /// Entry i is a source printer id whose shadow ids sit in _shadowPrinterIdsList[i], so both
        /// lists must always have the same length.
        /// </summary>
        private List<string> _sourcePrinterIdList = new List<string>();
        private List<string[]> _shadowPrinterIdsList = new List<string[]>();

        #endregion

        #region Constructors

        /// <summary>
        /// The list must exist before Reset runs, because Reset calls Clear on it.
        /// </summary>
        public PrintNodeModel() {
            _substrates = new List<SubstrateModel>();
            Reset();
        }

        #endregion

        #region Basic Functions

        /// <summary>
        /// The new object's constructor generates a GUID, which CopyProperties then overwrites with
        /// this node's Id. Each substrate is cloned rather than shared, so edits to the copy's
        /// substrates do not reach this node.
        /// </summary>
        public object Clone() {
            PrintNodeModel item = new PrintNodeModel();
            item.CopyProperties(this);
            foreach (SubstrateModel substrate in _substrates) {
                SubstrateModel substrateClone = substrate.Clone() as SubstrateModel;
                item.Substrates.Add(substrateClone);
            }
            return item;
        }

        /// <summary>
        /// Create a duplicated PrintNode with the same id. This function is used
        /// in the same PrinterNode context. For copying to other context, use other function.
        /// </summary>
        /// <returns></returns>
        public PrintNodeModel Duplicate() {
            PrintNodeModel item = Clone() as PrintNodeModel;
            // Substrate ids are renewed as well as the node id, so nothing in the duplicate shares
            // an id with the source.
            item.UpdateToNewId();
            foreach (SubstrateModel substrate in item.Substrates) {
                substrate.UpdateToNewId();
            }
            return item;
        }

        #endregion

        #region Properties

        private string _id;
        public string Id {
            get { return _id; }
            set { _id = value; }
        }

        private SubstrateTypeModel _substrateType;
        public SubstrateTypeModel SubstrateType {
            get { return _substrateType; }
            set { _substrateType = value; }
        }

        private string _name;
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        private double _width;
        public double Width {
            get { return _width; }
            set { _width = value; }
        }

        private double _height;
        public double Height {
            get { return _height; }
            set { _height = value; }
        }

        private double _depth;
        public double Depth {
            get { return _depth; }
            set { _depth = value; }
        }

        /// <summary>
        /// Reset sets Name to an empty string, so an unnamed node displays as empty text.
        /// </summary>
        public override string ToString() {
            return Name;
        }

        #endregion

        #region Substrate

        public SubstrateSurfaceEnum Surfaces {
            get {
                return _surface;
            }
            set {
                _surface = value;
            }
        }

        public List<SubstrateModel> Substrates {
            get {
                return _substrates;
            }
        }

        #endregion

        #region Shadow/Slave printer

        /// <summary>
        /// Reads the form "source:shadow1,shadow2|source2:shadow3". For example, "P1:S1,S2|P2:S3"
        /// yields sources [P1, P2] and shadows [[S1, S2], [S3]]. Only the text on each side of the
        /// colon is trimmed, so a space after a comma stays part of a shadow id. Entries with no
        /// shadow ids are dropped.
        /// </summary>
        private void ParseShadowPrinterSetting(string shadowPrinterSetting, List<string> sourcePrinterIdList, List<string[]> shadowPrinterIdsList) {
            // Clearing first makes a reload replace the table instead of appending to it.
            sourcePrinterIdList.Clear();
            shadowPrinterIdsList.Clear();

            int index;
            string sourceId = string.Empty;
            string shadowIdStr = string.Empty;
            string[] shadowIds = null;

            string[] arr = shadowPrinterSetting.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in arr) {
                index = item.IndexOf(":");
                // Requiring index > 0 drops both items with no colon (index -1) and items with an
                // empty source before the colon (index 0).
                if (index > 0) {
                    sourceId = item.Substring(0, index).Trim();
                    shadowIdStr = item.Substring(index + 1).Trim();
                    shadowIds = shadowIdStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (!string.IsNullOrEmpty(sourceId) && shadowIds.Length > 0) {
                        sourcePrinterIdList.Add(sourceId);
                        shadowPrinterIdsList.Add(shadowIds);
                    }
                }
            }
        }

        /// <summary>
        /// Inverse of ParseShadowPrinterSetting. It skips any entry whose source is empty, whose
        /// array is null or empty, or whose source printer drives no printhead on this node, and it
        /// omits empty shadow ids. For example, [P1, P2] with [[S1, "", S2], [S3]], both printers
        /// in use, gives "P1:S1,S2|P2:S3". The result is an empty string when nothing qualifies.
        /// </summary>
        private string GenerateShadowPrinterSetting(List<string> sourcePrinterIdList, List<string[]> shadowPrinterIdsList) {
            StringBuilder sb = new StringBuilder();
            StringBuilder innerSb = new StringBuilder();
            string sourcePrinterId;

            for (int i = 0; i < sourcePrinterIdList.Count; i++) {
                sourcePrinterId = sourcePrinterIdList[i];
                // One builder is reused for every entry, so it must be emptied each pass; an empty
                // builder later means "write nothing".
                innerSb.Clear();

                if (!string.IsNullOrEmpty(sourcePrinterId) && shadowPrinterIdsList[i] != null && shadowPrinterIdsList[i].Length > 0 && IsPrinterInUse(sourcePrinterId)) {
                    foreach (string ss in shadowPrinterIdsList[i]) {
                        if (!string.IsNullOrEmpty(ss)) {
                            if (innerSb.Length > 0) innerSb.Append(",");
                            innerSb.Append(ss);
                        }
                    }
                    // The "source:" prefix is added only after at least one shadow id was written,
                    // so an entry made only of empty ids leaves innerSb empty and is skipped.
                    if (innerSb.Length > 0) innerSb.Insert(0, sourcePrinterId + ":");
                }

                if (innerSb.Length > 0) {
                    if (sb.Length > 0) sb.Append("|");
                    sb.Append(innerSb);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Matches source ids ignoring case and returns the stored array itself, so a caller that
        /// edits it edits the table. It returns a new empty array when the printer has no entry.
        /// </summary>
        public string[] GetShadowPrintersForPrinter(string printerId) {
            for (int i = 0; i < _sourcePrinterIdList.Count; i++) {
                if (printerId.Equals(_sourcePrinterIdList[i], StringComparison.OrdinalIgnoreCase)) {
                    return _shadowPrinterIdsList[i];
                }
            }
            return new string[0];
        }

        /// <summary>
        /// Reverse lookup: returns the first source whose array contains the id, ignoring case, or
        /// an empty string when no source lists it.
        /// </summary>
        public string FindSourcePrinterIdForShadowPrinter(string shadowPrinterId) {
            for (int i = 0; i < _sourcePrinterIdList.Count; i++) {
                string[] shadows = _shadowPrinterIdsList[i];
                foreach (string s in shadows) {
                    if (shadowPrinterId.Equals(s, StringComparison.OrdinalIgnoreCase)) {
                        return _sourcePrinterIdList[i];
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Walks backwards so RemoveAt only shifts entries already visited. It removes entries with
        /// an empty source, a null or empty array, or a source printer no printhead uses. It also
        /// strips empty shadow ids, which RemoveShadowPrinterId or a caller's array can leave
        /// behind.
        /// </summary>
        public void ValidateShadowPrinters() {
            string printerId = string.Empty;
            List<string> newShadowIds;

            for (int i = _sourcePrinterIdList.Count - 1; i >= 0; i--) {
                printerId = _sourcePrinterIdList[i];
                if (string.IsNullOrEmpty(printerId) || _shadowPrinterIdsList[i] == null || _shadowPrinterIdsList[i].Length == 0 || !IsPrinterInUse(printerId)) {
                    _sourcePrinterIdList.RemoveAt(i);
                    _shadowPrinterIdsList.RemoveAt(i);
                    continue;
                }

                newShadowIds = new List<string>();
                foreach (string s in _shadowPrinterIdsList[i]) {
                    if (!string.IsNullOrEmpty(s)) newShadowIds.Add(s);
                }

                // The array is rebuilt only when something was stripped, so untouched entries keep
                // their array instance. If nothing is left, the whole entry goes.
                if (newShadowIds.Count < _shadowPrinterIdsList[i].Length) {
                    if (newShadowIds.Count > 0) {
                        _shadowPrinterIdsList[i] = newShadowIds.ToArray();
                    }
                    else {
                        _sourcePrinterIdList.RemoveAt(i);
                        _shadowPrinterIdsList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the full shadow list for one source. It first takes each new shadow id away from
        /// every other source, so an id ends up under one source at most. It then replaces or
        /// appends this source's entry with a copy of the array, or removes the entry when the
        /// array is null or empty.
        /// </summary>
        public void SetShadowPrintersForPrinter(string printerId, string[] shadowPrinterIds) {
            if (string.IsNullOrEmpty(printerId)) return;

            int sourceIndex;

            #region Remove duplicate ids

            // Example: with P1:[S1, S2], calling this for P2 with [S2] first shrinks P1 to [S1],
            // then appends P2:[S2]. The printerId's own entry is skipped here because it is
            // overwritten below anyway.
            if (shadowPrinterIds != null && shadowPrinterIds.Length > 0) {
                foreach (string s in shadowPrinterIds) {
                    if (!string.IsNullOrEmpty(s)) RemoveShadowPrinterId(s, printerId);
                }
            }

            #endregion

            #region Check source id setting

            sourceIndex = -1;
            for (int i = 0; i < _sourcePrinterIdList.Count; i++) {
                if (printerId.Equals(_sourcePrinterIdList[i], StringComparison.OrdinalIgnoreCase)) {
                    sourceIndex = i;
                    break;
                }
            }

            #endregion

            #region Update config

            if (shadowPrinterIds == null || shadowPrinterIds.Length == 0) {
                if (sourceIndex >= 0) {
                    _sourcePrinterIdList.RemoveAt(sourceIndex);
                    _shadowPrinterIdsList.RemoveAt(sourceIndex);
                }
            }
            else {
                if (sourceIndex >= 0) {
                    // A clone is stored so later changes to the caller's array do not alter the
                    // table, and in-place blanking here does not reach the caller.
                    _shadowPrinterIdsList[sourceIndex] = shadowPrinterIds.Clone() as string[];
                }
                else {
                    _sourcePrinterIdList.Add(printerId);
                    _shadowPrinterIdsList.Add(shadowPrinterIds.Clone() as string[]);
                }
            }

            #endregion
        }

        /// <summary>
        /// Runs backwards over the sources so removing an entry does not skip one. In each source
        /// it blanks only the first matching id, ignoring case, then rebuilds the array without
        /// blanks. For example, removing S2 from P1:[S2] leaves no shadows, so P1's entry is
        /// deleted.
        /// </summary>
        private void RemoveShadowPrinterId(string idToRemove, string printerIdToSkip) {
            bool found = false;
            List<string> newShadowIds;

            for (int si = _sourcePrinterIdList.Count - 1; si >= 0; si--) {
                if (printerIdToSkip != null && printerIdToSkip.Equals(_sourcePrinterIdList[si])) continue;

                found = false;
                for (int ssi = _shadowPrinterIdsList[si].Length - 1; ssi >= 0; ssi--) {
                    if (idToRemove.Equals(_shadowPrinterIdsList[si][ssi], StringComparison.OrdinalIgnoreCase)) {
                        _shadowPrinterIdsList[si][ssi] = string.Empty;
                        found = true;
                        break;
                    }
                }

                if (found) {
                    newShadowIds = new List<string>();
                    foreach (string s in _shadowPrinterIdsList[si]) {
                        if (!string.IsNullOrEmpty(s)) newShadowIds.Add(s);
                    }

                    if (newShadowIds.Count > 0) {
                        _shadowPrinterIdsList[si] = newShadowIds.ToArray();
                    }
                    else {
                        _sourcePrinterIdList.RemoveAt(si);
                        _shadowPrinterIdsList.RemoveAt(si);
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns this same instance, not a copy, when the node already uses exactly the requested
        /// printer. Otherwise it works on a Duplicate with new ids, dropping printheads of other
        /// printers and any substrate left with none. It then recomputes the vertical layout of the
        /// remaining heads. A head's height in inches is jets divided by the head type's DpiY,
        /// rounded to 3 places.
        /// </summary>
        public PrintNodeModel ConvertToSinglePrinterPrintNode(string printerId, MessageModel message) {
            List<PrinterModel> printers = GetPrinters();
            if (printers.Count == 1 && printerId.Equals(printers[0].Id, StringComparison.InvariantCultureIgnoreCase)) return this;

            PrintNodeModel node = Duplicate();

            // The backward loop matters: removing index si only shifts later indexes, so si still
            // points at the matching substrate in this node's unchanged list below.
            for (int si = node.Substrates.Count - 1; si >= 0; si--) {  // Substrate
                SubstrateModel substrate = node.Substrates[si];

                for (int hi = substrate.Printheads.Count - 1; hi >= 0; hi--) {  // Printhead
                    PrintheadModel printhead = substrate.Printheads[hi];
                    if (!printerId.Equals(printhead.Printer.Id, StringComparison.InvariantCultureIgnoreCase)) {
                        substrate.RemovePrinthead(printhead);
                    }
                }
                if (substrate.Printheads.Count == 0) {
                    node.Substrates.RemoveAt(si);
                }

                // Start positions are read from this node's original substrate, whose printhead
                // list has not been trimmed.
                SubstrateModel oriSubstrate = Substrates[si];
                double prev = 0.0;
                double s = 0.0;

                for (int hi = 0; hi < substrate.Printheads.Count; hi++) {
                    PrintheadModel printhead = substrate.Printheads[hi];
                    MessageModel.PrintheadData printheadData = message.GetPrintheadData(printhead);
                    double height = (float)Math.Round(printheadData.Jets * 1.0 / printhead.GetPrintheadType().DpiY, 3);

                    s = oriSubstrate.GetPrintheadStartPositionInInches(printhead, message);

                    // Example: 256 jets at DpiY 200 gives a height of 1.28. A first head starting
                    // at 0.5 sets ElementYOffset to 0.5 and offset 0, with its bottom edge at
                    // 1.78. A second head starting at 2.0 gets offset 2.0 - 1.78 = 0.22, the gap
                    // below the previous head.
                    if (hi == 0) {
                        substrate.ElementYOffset = (float)Math.Round(s, 3);
                        substrate.PrintheadOffsets[hi] = 0.0;
                        prev = substrate.ElementYOffset + height;
                    }
                    else {
                        substrate.PrintheadOffsets[hi] = (float)Math.Round(s - prev, 3);
                        prev = s + height;
                    }
                }
            }

            return node;
        }

        /// <summary>
        /// Gives a new GUID, an empty name, 15 x 6 x 10 dimensions, the default substrate type, no
        /// surfaces and no substrates. The shadow printer lists are left as they are.
        /// </summary>
        public void Reset() {
            Id = GeneralUtility.GenerateGUID();
            Name = string.Empty;
            Width = 15.0;
            Height = 6.0;
            Depth = 10.0;
            SubstrateType = SubstrateTypeManager.GetDefaultType();
            _surface = SubstrateSurfaceEnum.None;
            _substrates.Clear();
        }

        #endregion

        #region Load/Save

        /// <summary>
        /// The element name is checked ignoring case. A missing id attribute gives an empty Id,
        /// because GetAttribute returns an empty string. Substrates are not read here; LoadData
        /// does that.
        /// </summary>
        public void LoadBasicData(XmlElement element) {
            if (element == null) throw new ArgumentNullException("element");
            if (!element.Name.Equals("printnode", StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("Invalid xml element specified - <printnode> required.");

            Reset();
            Id = element.GetAttribute("id");

            // A missing <configuration> child yields null, which LoadConfigurationData ignores, so
            // the Reset defaults remain.
            XmlNode configurationNode = element.SelectSingleNode("./configuration");
            LoadConfigurationData(configurationNode as XmlElement);
        }

        /// <summary>
        /// Order matters. Basic data comes first so Name is set before it is handed to each
        /// substrate. Printers named in the XML are registered in the PrinterManager before any
        /// substrate is read. Surfaces is recomputed last, replacing the Surface value from the
        /// configuration, which was used only to validate the substrate type.
        /// </summary>
        public void LoadData(XmlElement element, string printerConfigFolder, IList<string> warningMessages) {
            LoadBasicData(element);

            // Check & create referenced printers
            CheckAndCreateReferencedPrinters(PrinterManager.GetInstance(), printerConfigFolder, element);

            XmlNodeList nodes;
            nodes = element.SelectNodes("./substrate");
            for (int i = 0; i < nodes.Count; i++) {
                SubstrateModel substrate = new SubstrateModel();
                substrate.LoadData(Name, nodes[i] as XmlElement, warningMessages);
                _substrates.Add(substrate);
            }

            UpdateSurfaceFromSubstrates();
        }

        /// <summary>
        /// Surfaces is refreshed first so the saved Surface matches the substrates. The id
        /// attribute is omitted when Id is empty. The configuration child comes first, then one
        /// element per substrate in list order.
        /// </summary>
        public XmlElement SaveData(XmlDocument doc) {
            UpdateSurfaceFromSubstrates();

            XmlElement element = doc.CreateElement("printnode");
            if (Id != null && Id != string.Empty) element.SetAttribute("id", Id);
            XmlElement subElement = SaveConfigurationData(doc);
            element.AppendChild(subElement);

            XmlElement substrateElement;
            foreach (SubstrateModel substrate in Substrates) {
                substrateElement = substrate.SaveData(doc);
                element.AppendChild(substrateElement);
            }

            return element;
        }

        #endregion

        #region Public routine

        /// <summary>
        /// Union of every substrate's surface flag; None when there are no substrates.
        /// </summary>
        public SubstrateSurfaceEnum GetReferencedSurface() {
            SubstrateSurfaceEnum surface = SubstrateSurfaceEnum.None;
            foreach (SubstrateModel substrate in _substrates) {
                surface |= substrate.Surface;
            }
            return surface;
        }

        /// <summary>
        /// Starts from the faces the substrate type allows and removes every face already taken. It
        /// then adds back the excluded substrate's face, so a substrate being edited can keep its
        /// own face. For example, a type allowing Front|Back|Top, with Front and Top taken and
        /// Front excluded, gives Front|Back.
        /// </summary>
        public SubstrateSurfaceEnum GetAvailableSurfaces(SubstrateModel excludeSubstrate) {
            SubstrateSurfaceEnum surface = SubstrateType.Surfaces;
            foreach (SubstrateModel item in _substrates) {
                surface &= ~item.Surface;
            }
            if (excludeSubstrate != null) surface |= excludeSubstrate.Surface;
            return surface;
        }

        public void UpdateSurfaceFromSubstrates() {
            Surfaces = GetReferencedSurface();
        }

        /// <summary>
        /// Can use the surface to find its opposite substrate
        /// </summary>
        /// <param name="substrate"></param>
        /// <returns></returns>
        public SubstrateModel GetOppositeSubstrate(SubstrateModel substrate) {
            // Only Front/Back, Left/Right and Top/Bottom are paired. Any other surface maps to
            // Unknown, so the method returns the first substrate whose surface is Unknown, if
            // there is one, or null.
            SubstrateSurfaceEnum surface = substrate.Surface, oppositeSurface = SubstrateSurfaceEnum.Unknown;
            if (surface == SubstrateSurfaceEnum.Front) oppositeSurface = SubstrateSurfaceEnum.Back;
            else if (surface == SubstrateSurfaceEnum.Back) oppositeSurface = SubstrateSurfaceEnum.Front;
            else if (surface == SubstrateSurfaceEnum.Left) oppositeSurface = SubstrateSurfaceEnum.Right;
            else if (surface == SubstrateSurfaceEnum.Right) oppositeSurface = SubstrateSurfaceEnum.Left;
            else if (surface == SubstrateSurfaceEnum.Top) oppositeSurface = SubstrateSurfaceEnum.Bottom;
            else if (surface == SubstrateSurfaceEnum.Bottom) oppositeSurface = SubstrateSurfaceEnum.Top;

            foreach (SubstrateModel item in Substrates) {
                if (item.Surface == oppositeSurface) return item;
            }

            return null;
        }

        /// <summary>
        /// Sync width/height of printnode from the input substrate
        /// </summary>
        /// <param name="substrate"></param>
        public void SyncDimensionsFromSubstrate(SubstrateModel substrate) {
            // Does nothing without an opposite face. Each dimension takes the larger of the two
            // faces so the box fits both, and only positive values on the given substrate trigger
            // an update. For Front/Back, Width2 is depth folded into the face width. For example,
            // Width 25 with Width2 10 against Width 20 with Width2 5 gives Width max(15, 15) = 15
            // and Depth max(10, 5) = 10. Left/Right width and Top/Bottom height map to Depth.
            SubstrateModel opposite = GetOppositeSubstrate(substrate);
            if (opposite == null) return;

            SubstrateSurfaceEnum surface = substrate.Surface;
            switch (surface) {
                case SubstrateSurfaceEnum.Front:
                case SubstrateSurfaceEnum.Back:
                    if (substrate.Width > 0) {
                        Width = Math.Max(substrate.Width - substrate.Width2, opposite.Width - opposite.Width2);
                    }
                    if (substrate.Height > 0) {
                        Height = Math.Max(substrate.Height, opposite.Height);
                    }
                    if (substrate.Width2 > 0) {
                        Depth = Math.Max(substrate.Width2, opposite.Width2);
                    }
                    break;

                case SubstrateSurfaceEnum.Left:
                case SubstrateSurfaceEnum.Right:
                    if (substrate.Height > 0) {
                        Height = Math.Max(substrate.Height, opposite.Height);
                    }
                    if (substrate.Width > 0) {
                        Depth = Math.Max(substrate.Width, opposite.Width);
                    }
                    break;

                case SubstrateSurfaceEnum.Top:
                case SubstrateSurfaceEnum.Bottom:
                    if (substrate.Width > 0) {
                        Width = Math.Max(substrate.Width, opposite.Width);
                    }
                    if (substrate.Height > 0) {
                        Depth = Math.Max(substrate.Height, opposite.Height);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sync width/height of printnode from the input substrate
        /// </summary>
        /// <param name="substrate"></param>
        public void SyncDimensionsFromSingleSubstrate(SubstrateModel substrate) {
            // Uses the same face-to-box mapping as SyncDimensionsFromSubstrate, but copies one
            // face's values directly instead of taking a maximum. Surfaces outside the six named
            // cases change nothing, and zero or negative values are ignored.
            SubstrateSurfaceEnum surface = substrate.Surface;
            switch (surface) {
                case SubstrateSurfaceEnum.Front:
                case SubstrateSurfaceEnum.Back:
                    if (substrate.Width > 0 && Width != (substrate.Width - substrate.Width2)) Width = substrate.Width - substrate.Width2;
                    if (substrate.Height > 0 && Height != substrate.Height) Height = substrate.Height;
                    if (substrate.Width2 > 0 && Depth != substrate.Width2) Depth = substrate.Width2;
                    break;

                case SubstrateSurfaceEnum.Left:
                case SubstrateSurfaceEnum.Right:
                    if (substrate.Height > 0 && Height != substrate.Height) Height = substrate.Height;
                    if (substrate.Width > 0 && Depth != substrate.Width) Depth = substrate.Width;
                    break;

                case SubstrateSurfaceEnum.Top:
                case SubstrateSurfaceEnum.Bottom:
                    if (substrate.Width > 0 && Width != substrate.Width) Width = substrate.Width;
                    if (substrate.Height > 0 && Depth != substrate.Height) Depth = substrate.Height;
                    break;
            }
        }

        /// <summary>
        /// Get the different level of the input printnode and current printnode.
        /// </summary>
        /// <param name="printNode"></param>
        /// <returns></returns>
        public DifferentLevelEnum GetDifferentLevel(PrintNodeModel printNode) {
            // Compares only the substrates, by position, and not the node's name or dimensions. A
            // different substrate count is TotalDifferent at once. Otherwise the per-pair levels
            // are OR-combined, and the loop stops early once the combined value equals
            // TotalDifferent.
            DifferentLevelEnum level = DifferentLevelEnum.Same;
            if (printNode == this) return level;

            if (Substrates.Count != printNode.Substrates.Count) level = DifferentLevelEnum.TotalDifferent;
            else {
                for (int i = 0; i < printNode.Substrates.Count; i++) {
                    SubstrateModel substrate = printNode.Substrates[i];
                    DifferentLevelEnum l = substrate.GetDifferentLevel(Substrates[i]);
                    level |= l;
                    if (level == DifferentLevelEnum.TotalDifferent) {
                        break;
                    }
                }
            }

            return level;
        }

        /// <summary>
        /// Pushes the node's dimensions onto the faces, only when the substrate type asks for it.
        /// With AddDepthToWidth, a 15 x 6 x 10 node gives Front/Back faces Width 25, Width2 10 and
        /// Height 6. This is the form SyncDimensionsFromSubstrate undoes by subtracting Width2.
        /// Substrates with other surfaces are left as they are.
        /// </summary>
        public void SyncSubstrateDimensions() {
            if (!SubstrateType.SyncSizeRequired) return;

            foreach (SubstrateModel substrate in _substrates) {
                switch (substrate.Surface) {
                    case SubstrateSurfaceEnum.Front:
                    case SubstrateSurfaceEnum.Back:
                        if (SubstrateType.AddDepthToWidth) {
                            substrate.Width = Width + Depth;
                            substrate.Width2 = Depth;
                        } else {
                            substrate.Width = Width;
                            substrate.Width2 = 0.0;
                        }
                        substrate.Height = Height;
                        break;

                    case SubstrateSurfaceEnum.Top:
                    case SubstrateSurfaceEnum.Bottom:
                        substrate.Width = Width;
                        substrate.Height = Depth;
                        break;

                    case SubstrateSurfaceEnum.Left:
                    case SubstrateSurfaceEnum.Right:
                        substrate.Height = Height;
                        substrate.Width = Depth;
                        break;
                }
            }
        }

        /// <summary>
        /// Matches substrates to template surfaces by exact, case-sensitive name. Every match is
        /// applied, so if the template repeats a name, the last one wins. The image path is the
        /// template's normalized image folder followed by the surface file name, stored as both
        /// file name and hint.
        /// </summary>
        public void SyncTemplateSurfaceSettings(TemplateModel template) {
            foreach (SubstrateModel substrate in _substrates) {
                for (int i = 0; i < template.Surfaces.Count; i++) {
                    if (template.Surfaces[i].Name == substrate.Name) {
                        substrate.ElementYOffset = template.Surfaces[i].ElementYOffset;
                        substrate.Height = template.Surfaces[i].Height;
                        substrate.PrintheadSide = template.Surfaces[i].PrintheadSide;

                        string substrateImageName = FileIOUtility.NormalizeFolderName(template.Substrate.ImageFolderName) + template.Surfaces[i].SurfaceBmpFileName;
                        substrate.SubstrateBmpFileName = substrateImageName;
                        substrate.SubstrateBmpFileHint = substrateImageName;

                        substrate.SubstrateBmpPhotocellMargin = template.Surfaces[i].SurfaceBmpPhotocellMargin;
                        substrate.SubstrateBmpTransparency = template.Surfaces[i].SurfaceBmpTransparency;
                        substrate.SubstrateBmpTransparencyColor = template.Surfaces[i].SurfaceBmpTransparencyColor;
                        substrate.SubstrateBmpTransparencyTollerance = template.Surfaces[i].SurfaceBmpTransparencyTolerance;
                        substrate.Width = template.Surfaces[i].Width;
                    }
                }
            }
        }

        /// <summary>
        /// True only when there is at least one substrate and every substrate has at least one
        /// printhead.
        /// </summary>
        public bool IsConfiguredOK() {
            bool b = true;
            if (Substrates.Count == 0) {
                b = false;
            }
            else {
                foreach (SubstrateModel substrate in Substrates) {
                    if (substrate.Printheads.Count == 0) {
                        b = false;
                        break;
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// Compares ids ignoring case. The shadow printer code uses this to drop entries for
        /// printers no longer on the node.
        /// </summary>
        public bool IsPrinterInUse(string printerId) {
            foreach (SubstrateModel substrate in _substrates) {
                foreach (PrintheadModel head in substrate.Printheads) {
                    if (printerId.Equals(head.Printer.Id, StringComparison.OrdinalIgnoreCase)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns printers in order of first appearance. Duplicates are detected with IndexOf,
        /// which uses PrinterModel's Equals rather than comparing ids.
        /// </summary>
        public List<PrinterModel> GetPrinters() {
            List<PrinterModel> printers = new List<PrinterModel>();
            foreach (SubstrateModel substrate in _substrates) {
                foreach (PrintheadModel head in substrate.Printheads) {
                    if (printers.IndexOf(head.Printer) < 0) {
                        printers.Add(head.Printer);
                    }
                }
            }

            return printers;
        }

        /// <summary>
        /// Same walk as GetPrinters, but printers flagged IsVirtual are left out.
        /// </summary>
        public List<PrinterModel> GetNonVirtualPrinters() {
            List<PrinterModel> printers = new List<PrinterModel>();
            foreach (SubstrateModel substrate in _substrates) {
                foreach (PrintheadModel head in substrate.Printheads) {
                    if (!head.Printer.IsVirtual) {
                        if (printers.IndexOf(head.Printer) < 0) {
                            printers.Add(head.Printer);
                        }
                    }
                }
            }

            return printers;
        }

        /// <summary>
        /// Returns 0 when the printer drives no head, and also when all its heads have an Index of
        /// 0 or less.
        /// </summary>
        public int GetMaxPrintheadIndexInUse(string printerId) {
            int index = 0;
            foreach (SubstrateModel substrate in _substrates) {
                foreach (PrintheadModel head in substrate.Printheads) {
                    if (printerId.Equals(head.Printer.Id, StringComparison.OrdinalIgnoreCase)) {
                        if (index < head.Index) {
                            index = head.Index;
                        }
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Check if the printers referenced by this printnode exist by checking the printer id. If not, create it
        /// and copy the configuration files from the source printer config folder.
        /// </summary>
        /// <param name="printerMgr"></param>
        /// <param name="printNodeElement"></param>
        public static void CheckAndCreateReferencedPrinters(PrinterManager printerMgr, string printerConfigFolder, XmlElement printNodeElement) {
            // For each printer element with an id, it collects that printer's heads, checks the
            // printer type and head type exist, and checks the id is either the generic id for
            // those jets and heads or a valid serial number. Any failed check throws. A missing
            // printer is added as a temporary item. For a temporary printer, configuration files
            // are copied from a folder named after its id, when that folder exists.
            string xpath = "./substrate/printers/printer";
            int jets;
            int heads;
            int index;
            string printerId;
            string printerTypeId;
            string type;
            XmlNodeList nodes = printNodeElement.SelectNodes(xpath);
            XmlElement printerElement;
            XmlNodeList headElements;
            for (int i = 0; i < nodes.Count; i++) //each printer
            {
                printerElement = nodes[i] as XmlElement;
                printerId = printerElement.GetAttribute("id");

                if (!string.IsNullOrEmpty(printerId)) {
                    jets = 0;
                    heads = 0;
                    index = 0;
                    printerTypeId = printerElement.GetAttribute("type");
                    type = string.Empty;

                    // The XPath searches every printers list under the node, so heads ends up as
                    // the highest head index across all substrates using this printer. A printer
                    // listed under several substrates is processed once per listing.
                    headElements = printNodeElement.SelectNodes(".//printers/printer[@id='" + printerId + "']/head");
                    for (int j = 0; j < headElements.Count; j++) {
                        // printerElement is reused for the head element here; the outer loop
                        // reloads it from nodes[i] on each pass.
                        printerElement = headElements[j] as XmlElement;
                        index = GeneralUtility.StringToInt32(printerElement.GetAttribute("index"), 0);
                        if (index > 0) {
                            if (heads < index) heads = index;
                        }

                        // The index variable is reused to hold jets. The last head with a positive
                        // jets value wins, and likewise the last head with a non-empty type sets
                        // type.
                        index = GeneralUtility.StringToInt32(printerElement.GetAttribute("jets"), 0);
                        if (index > 0) {
                            jets = index;
                        }

                        if (printerElement.GetAttribute("type") != null && printerElement.GetAttribute("type") != string.Empty) {
                            type = printerElement.GetAttribute("type");
                        }
                    }

                    PrinterTypeModel printerType = PrinterTypeManager.GetInstance().GetItem(printerTypeId);
                    bool validPrinterId = false;
                    String genericId;

                    if (printerType != null) {
                        genericId = printerType.GetGenericPrinterId(jets, heads);
                        validPrinterId = printerId.Equals(genericId, StringComparison.InvariantCultureIgnoreCase);
                    }

                    // Example: the type exists, but the id differs from the generic id for these
                    // jets and heads and is not a valid serial number. An exception is thrown and
                    // nothing further is loaded.
                    if (printerType == null || (!validPrinterId && !PrinterTypeManager.IsValidSerialNo(printerId)) || PrintheadTypeManager.GetInstance().GetItem(type) == null) {
                        throw new Exception(ThisUtils.GetResourceString("MODEL_MESSAGEMODEL_INVALIDPRINTERTYPE", printerTypeId, type, printerId));
                    }

                    PrinterModel dstPrinter = printerMgr.GetItem(printerId);
                    if (dstPrinter == null) {
                        printerMgr.AddTemporaryItem(printerId, printerTypeId, type, heads, jets);
                        dstPrinter = printerMgr.GetItem(printerId);
                    }
                    else {
                        if (dstPrinter.IsTemporary) {
                            // Make sure the printheads are valid
                            dstPrinter.EnsurePrintheadsValid(heads);
                        }
                    }

                    // Only temporary printers get files copied. A null or empty config folder, or
                    // a missing per-printer subfolder, skips the copy without error.
                    if (dstPrinter != null && dstPrinter.IsTemporary && printerConfigFolder != null && printerConfigFolder != string.Empty) {
                        // This printer is a temproary printer. We'll need to find the correspondent printer configuartion files
                        string srcPrinterConfigFolder = FileIOUtility.NormalizeFolderName(printerConfigFolder) + printerId + "\\";
                        if (System.IO.Directory.Exists(srcPrinterConfigFolder)) {
                            printerMgr.CopyConfigurationFile(dstPrinter, srcPrinterConfigFolder, true);
                        }
                    }
                }
            }
        }


        public SubstrateModel AddSubstrate(SubstrateSurfaceEnum surface, double width, double height) {
            // The substrate is named after the surface's enum name. There is no check that another
            // substrate already uses the same surface.
            SubstrateModel substrate = new SubstrateModel(surface, surface.ToString(), width, height);
            Substrates.Add(substrate);
            return substrate;
        }

        /// <summary>
        /// All heads bound to the old printer are checked before anything changes. If any head's
        /// Index exceeds the new printer's printhead count, it returns false and leaves the node
        /// untouched. For example, a head with Index 3 against a new printer with 2 printheads
        /// fails. Otherwise it returns true when any substrate reports at least one replacement.
        /// </summary>
        public bool ReplacePrinter(PrinterModel oldPrinter, PrinterModel newPrinter) {
            foreach (SubstrateModel substrate in Substrates) {
                foreach (PrintheadModel printHead in substrate.Printheads) {
                    if (printHead.Printer.Id.Equals(oldPrinter.Id, StringComparison.OrdinalIgnoreCase)) {
                        if (printHead.Index > newPrinter.Printheads.Count) return false; // not printable
                    }
                }
            }

            int counter = 0;
            foreach (SubstrateModel substrate in Substrates) {
                counter += substrate.ReplacePrinter(oldPrinter, newPrinter);
            }
            return counter > 0;
        }

        /// <summary>
        /// Reconciles the substrates with the wanted Surfaces. s2 is taken before removal, so it is
        /// the set present beforehand, and (s | s2) ^ s2 equals s without s2: the faces wanted but
        /// missing. For example, s = Front|Back with Front and Top present removes Top and adds
        /// Back.
        /// </summary>
        public void SyncSubstrateSurfaces() {
            SubstrateSurfaceEnum s = Surfaces;
            SubstrateSurfaceEnum s2 = GetReferencedSurface();
            for (int i = Substrates.Count - 1; i >= 0; i--) {
                // HasFlag of a zero value is always true, so a substrate whose surface is None is
                // never removed here.
                if (!s.HasFlag(Substrates[i].Surface)) {
                    Substrates.RemoveAt(i);
                }
            }

            SubstrateSurfaceEnum sLeft = (s | s2) ^ s2;
            SubstrateModel substrate = null;

            if (sLeft.HasFlag(SubstrateSurfaceEnum.Front)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Front, Width, Height);
            }
            // In each pair of faces, the second one gets its printheads on the right side. Face
            // sizes follow orientation: Width x Height, Depth x Height, or Width x Depth.
            if (sLeft.HasFlag(SubstrateSurfaceEnum.Back)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Back, Width, Height);
                substrate.PrintheadSide = PrintheadSideEnum.Right;
            }

            if (sLeft.HasFlag(SubstrateSurfaceEnum.Left)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Left, Depth, Height);
            }
            if (sLeft.HasFlag(SubstrateSurfaceEnum.Right)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Right, Depth, Height);
                substrate.PrintheadSide = PrintheadSideEnum.Right;
            }

            if (sLeft.HasFlag(SubstrateSurfaceEnum.Top)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Top, Width, Depth);
            }
            if (sLeft.HasFlag(SubstrateSurfaceEnum.Bottom)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Bottom, Width, Depth);
                substrate.PrintheadSide = PrintheadSideEnum.Right;
            }

            if (sLeft.HasFlag(SubstrateSurfaceEnum.Surface7)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Surface7, Width, Depth);
            }
            if (sLeft.HasFlag(SubstrateSurfaceEnum.Surface8)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Surface8, Width, Depth);
                substrate.PrintheadSide = PrintheadSideEnum.Right;
            }

            if (sLeft.HasFlag(SubstrateSurfaceEnum.Surface9)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Surface9, Depth, Height);
            }
            if (sLeft.HasFlag(SubstrateSurfaceEnum.Surface10)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Surface10, Depth, Height);
                substrate.PrintheadSide = PrintheadSideEnum.Right;
            }

            if (sLeft.HasFlag(SubstrateSurfaceEnum.Surface11)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Surface11, Width, Depth);
            }
            if (sLeft.HasFlag(SubstrateSurfaceEnum.Surface12)) {
                substrate = AddSubstrate(SubstrateSurfaceEnum.Surface12, Width, Depth);
                substrate.PrintheadSide = PrintheadSideEnum.Right;
            }

            // New faces start from the node's size, but if the substrate type requires syncing,
            // this rewrites the sizes of all faces, including faces that already existed.
            SyncSubstrateDimensions();
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Substrates are not copied here; Clone handles them. Shadow arrays are cloned so in-place
        /// edits, such as RemoveShadowPrinterId's blanking, stay in this object. Copying from
        /// itself returns early.
        /// </summary>
        public void CopyProperties(PrintNodeModel item) {
            if (item == this) return;

            Id = item.Id;

            SubstrateType = item.SubstrateType;
            Name = item.Name;
            Width = item.Width;
            Height = item.Height;
            Depth = item.Depth;
            _surface = item.Surfaces;
            _sourcePrinterIdList = new List<string>(item._sourcePrinterIdList);
            _shadowPrinterIdsList = item._shadowPrinterIdsList.Select(a => a == null ? null : a.Clone() as string[]).ToList();
        }

        /// <summary>
        /// Changes only the node id; Duplicate renews the substrate ids separately.
        /// </summary>
        public void UpdateToNewId() {
            Id = GeneralUtility.GenerateGUID();
        }

        /// <summary>
        /// A null element leaves the Reset defaults, but a present element with a missing Width,
        /// Height or Depth gives 0.0 rather than those defaults. Surface is parsed ignoring case
        /// with Enum.Parse, which accepts comma-separated flag names and throws on an unknown name.
        /// </summary>
        private void LoadConfigurationData(XmlElement configurationNode) {
            if (configurationNode != null) {
                PropertyList props = new PropertyList();
                props.LoadXmlNode(configurationNode, true);

                Name = props.GetProperty("Name");
                Width = props.GetDoubleProperty("Width", 0.0);
                Height = props.GetDoubleProperty("Height", 0.0);
                Depth = props.GetDoubleProperty("Depth", 0.0);

                string s = props.GetProperty("Surface");
                if (s != null && s.Length > 0) {
                    _surface = (SubstrateSurfaceEnum)Enum.Parse(typeof(SubstrateSurfaceEnum), s, true);
                }

                // Load and check substrate type
                string subStrateTypeId = props.GetProperty("SubstrateType", string.Empty);
                SubstrateTypeModel substrateType = SubstrateTypeManager.GetItem(subStrateTypeId);
                if (substrateType == null) substrateType = SubstrateTypeManager.GetDefaultType();
                // This is a subset test: the stored type is kept only if it allows every stored
                // surface. For example, Front|Top against a type allowing Front|Back falls back to
                // the default type.
                if ((_surface & substrateType.Surfaces) != _surface) {
                    substrateType = SubstrateTypeManager.GetDefaultType();
                }
                SubstrateType = substrateType;


                //Load shadowPrinters
                string shadowPrinterSetting = props.GetProperty("ShadowPrinters", string.Empty);
                ParseShadowPrinterSetting(shadowPrinterSetting, _sourcePrinterIdList, _shadowPrinterIdsList);
            }
        }

        /// <summary>
        /// Values are written with 3 decimals. ValidateShadowPrinters prunes the live shadow lists,
        /// so saving changes this object's state. ShadowPrinters is left out when nothing remains,
        /// and Tag sets the element to the "configuration" name that LoadBasicData looks for.
        /// </summary>
        public XmlElement SaveConfigurationData(XmlDocument doc) {
            PropertyList props = new PropertyList();
            props.SetProperty("Name", Name);

            props.SetProperty("SubstrateType", SubstrateType.Id);
            props.SetProperty("Width", GeneralUtility.DoubleToString(Width, 3));
            props.SetProperty("Height", GeneralUtility.DoubleToString(Height, 3));
            props.SetProperty("Depth", GeneralUtility.DoubleToString(Depth, 3));
            props.SetProperty("Surface", _surface.ToString());

            ValidateShadowPrinters();
            string shadowPrinterSetting = GenerateShadowPrinterSetting(_sourcePrinterIdList, _shadowPrinterIdsList);
            if (string.IsNullOrEmpty(shadowPrinterSetting)) props.RemoveProperty("ShadowPrinters");
            else props.SetProperty("ShadowPrinters", shadowPrinterSetting);

            props.Tag = "configuration";
            return props.SaveXmlElement(doc);
        }

        #endregion
    }
}
