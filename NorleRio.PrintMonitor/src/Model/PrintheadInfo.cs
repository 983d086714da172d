/*
 * Holds the settings of one printer head: its Y offset in pixels, whether it is a complementary
 * printhead, and a single list mixing print zones and cut zones, told apart by IsPrintZone.
 * LoadData and SaveData convert these settings to and from a semicolon-separated key=value string
 * such as Y=120;PZs=1;PZ1=R(0,100,200,64), with zones in the PrintCutZone text form. Y uses
 * int.MinValue to mean "not yet set", which YPosInitialized checks and SaveData omits. Setting Y
 * raises PrintheadOffsetChanged, zone edits made through the Add, Remove, Update and Reset methods
 * raise PrintCutZoneChanged, and GetNextPrintArea suggests where a new zone fits beside the
 * existing ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// This class contains printhead information, including the printer model, printhead Y position, complementary printhead, print zone etc.
    /// </summary>
    public class PrintheadInfo
    {
        private const string PA_COMPLEMENTARY_PRINT = "CP";
        private const string PA_PREFIX_PRINTZONE = "PZ";
        private const string PA_PREFIX_CUTZONE = "CZ";

        #region PrintheadOffsetChanged event

        /// <summary>
        /// NonSerialized on the backing field keeps subscribed handlers out of any serialized form
        /// of this object.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler PrintheadOffsetChanged;

        private void NotifyPrintheadOffsetChange()
        {
            if (PrintheadOffsetChanged != null)
            {
                PrintheadOffsetChanged(this, null);
            }
        }

        #endregion

        #region PrintCutZoneChanged event

        [field: NonSerialized]
        public event EventHandler<DataChangeEventArgs<PrintCutZone>> PrintCutZoneChanged;

        private void NotifyPrintCutZoneDataChange(DataChangeFlagEnum flag, PrintCutZone itemAffected)
        {
            // A null item, as Reset passes, gives listeners an empty list rather than a null one.
            List<PrintCutZone> itemsAffected = new List<PrintCutZone>();
            if (itemAffected != null)
            {
                itemsAffected.Add(itemAffected);
            }

            NotifyBatchPrintZoneDataChange(flag, itemsAffected);
        }

        private void NotifyBatchPrintZoneDataChange(DataChangeFlagEnum flag, List<PrintCutZone> itemsAffected)
        {
            if (PrintCutZoneChanged != null)
            {
                // The args carry the change flag, the affected items and this printhead as the
                // owner.
                DataChangeEventArgs<PrintCutZone> args = new DataChangeEventArgs<PrintCutZone>(flag, itemsAffected, this);
                PrintCutZoneChanged(this, args);
            }
        }

        #endregion
        
        /// <summary>
        /// Constructor
        /// </summary>
        public PrintheadInfo(PrinterModel printer, int headIndex)
        {
            this.Printer = printer;
            this.HeadIndex = headIndex;

            // Starts at the int.MinValue marker, so YPosInitialized reports false until a real Y
            // is set; assigning through the property also raises PrintheadOffsetChanged.
            this.Y = int.MinValue;
        }

        private List<PrintCutZone> _printCutZoneList = new List<PrintCutZone>();

        public PrinterModel Printer { get; private set; }

        /// <summary>
        /// Zero based
        /// </summary>
        public int HeadIndex { get; private set; }

        private int _y = 0;

        /// <summary>
        /// Y position in pixel.
        /// </summary>
        public int Y
        {
            get { return _y; }
            set { 
                _y = value;
                NotifyPrintheadOffsetChange();
            }
        }

        public bool YPosInitialized
        {
            get { return _y != int.MinValue; }
        }

        /// <summary>
        /// String representation
        /// </summary>
        public override string ToString()
        {
            return ThisUtils.GetResourceString("PRINTAREA_ITEM_PRINTHEAD", Printer.SerialNo, HeadIndex);
        }

        public string GetSignature()
        {
            // Joins the printer serial number and the head index with a dot, e.g. serial S1 and
            // head 2 give S1.2.
            return this.Printer.SerialNo + "." + this.HeadIndex;
        }

        public void Reset()
        { 
            this._printCutZoneList.Clear();

            // Writes the field directly, so unlike setting Y this raises no
            // PrintheadOffsetChanged; only a DataRefreshed zone change is reported.
            this._y = int.MinValue;

            NotifyPrintCutZoneDataChange(DataChangeFlagEnum.DataRefreshed, null);
        }

        public int GetEffectiveJets()
        {
            return this.Printer.GetEffectiveJets(this.HeadIndex);
        }

        public void LoadData(string data)
        {
            // State is cleared first, so keys missing from data leave the defaults: Y unset, not
            // complementary, no zones. Setting Y here raises PrintheadOffsetChanged now and again
            // below.
            this.Y = int.MinValue;
            this._complementaryPrinthead = false;
            this._printCutZoneList.Clear();

            string[] tokens = data.Split(new char[] { ';' });

            PropertyList props = new PropertyList();

            string key;
            string value;
            int i;
            foreach (string str in tokens)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    // Entries without '=' or starting with it are ignored, as are entries whose
                    // trimmed key or value is empty.
                    i = str.IndexOf('=');
                    if (i > 0)
                    {
                        key = str.Substring(0, i).Trim();
                        value = str.Substring(i + 1).Trim();

                        if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                        {
                            props.SetProperty(key, value);
                        }
                    }
                }
            }
            // Falls back to the current value, int.MinValue, when Y is absent.
            this.Y = props.GetIntProperty("Y", this.Y);
            _complementaryPrinthead = props.GetBoolProperty(PA_COMPLEMENTARY_PRINT, false);
            // A complementary printhead keeps no zones of its own, so zone keys in data are
            // ignored for it.
            if (!_complementaryPrinthead)
            {
                LoadPrintCutZoneDefinitions(props, PA_PREFIX_PRINTZONE, true, true);
                // clearFirst is false here so the print zones just loaded stay in the list.
                LoadPrintCutZoneDefinitions(props, PA_PREFIX_CUTZONE, false, false);
            }
        }

        public string SaveData()
        {
            StringBuilder buf = new StringBuilder();
            // An unset Y is left out, and LoadData then restores it as int.MinValue.
            if (this.Y != int.MinValue)
            {
                buf.Append(string.Format("Y={0};", this.Y));
            }
            if (_complementaryPrinthead)
            {
                buf.Append(string.Format("{0}={1};", PA_COMPLEMENTARY_PRINT, _complementaryPrinthead.ToString()));
            }
            else
            {
                buf.Append(SavePrintCutZoneDefinitions(PA_PREFIX_PRINTZONE, true));
                buf.Append(SavePrintCutZoneDefinitions(PA_PREFIX_CUTZONE, false));
            }
            // Every part ends with ';', so only the final one is trimmed; an empty result stays
            // empty.
            if (buf.Length > 0 && buf[buf.Length - 1] == ';')
            {
                buf.Remove(buf.Length - 1, 1);
            }
            return buf.ToString();
        }

        private void LoadPrintCutZoneDefinitions(PropertyList props, string itemPropPrefix, bool isPrintZone, bool clearFirst)
        {
            if (clearFirst)
            {
                this._printCutZoneList.Clear();
            }
            // Reads the count under the prefix plus "s" (PZs or CZs), then entries PZ1 to PZn; a
            // missing count means none, and entries that are missing or fail Parse are skipped.
            int num = props.GetIntProperty(itemPropPrefix + "s", 0);
            string str;
            for (int i = 1; i <= num; i++)
            {
                str = props.GetProperty(itemPropPrefix + i.ToString(), string.Empty);
                PrintCutZone item = PrintCutZone.Parse(str);
                if (item != null)
                {
                    // Parse always creates print zones, so the kind is taken from which prefix is
                    // being read.
                    item.IsPrintZone = isPrintZone;
                    this._printCutZoneList.Add(item);
                }
            }
        }

        private string SavePrintCutZoneDefinitions(string itemPropPrefix, bool isPrintZone)
        {
            int num = 0;
            foreach (PrintCutZone zone in this._printCutZoneList)
            {
                if (zone.IsPrintZone == isPrintZone)
                {
                    num++;
                }
            }
            StringBuilder builder = new StringBuilder();
            if (num > 0)
            {
                builder.Append(string.Format("{0}s={1};", itemPropPrefix, this._printCutZoneList.Count));
                num = 0;
                foreach (PrintCutZone zone in this._printCutZoneList)
                {
                    if (zone.IsPrintZone == isPrintZone)
                    {
                        num++;
                        // Entries are numbered from 1 in list order, counting only zones of the
                        // requested kind, matching the loop in LoadPrintCutZoneDefinitions.
                        builder.Append(string.Format("{0}{1}={2};", itemPropPrefix, num, zone.ToString()));
                    }
                }
            }
            return builder.ToString();
        }

        private Rectangle StringToRectangle(string s)
        {
            Rectangle r = Rectangle.Empty;
            if (s.StartsWith("R(") && s.EndsWith(")"))
            {
                string[] tokens = s.Substring(2, s.Length - 3).Split(new char[] { ',' });
                int x, y, width, height;
                if (tokens.Length == 4 &&
                    int.TryParse(tokens[0], out x) &&
                    int.TryParse(tokens[1], out y) &&
                    int.TryParse(tokens[2], out width) &&
                    int.TryParse(tokens[3], out height))
                {
                    r = new Rectangle(x, y, width, height);
                }
            }
            return r;
        }

        private string RectangleToString(Rectangle rect)
        {
            return string.Format("R({0},{1},{2},{3})", rect.Left, rect.Top, rect.Width, rect.Height);
        }

        private bool _complementaryPrinthead = false;

        public bool ComplementaryPrinthead
        {
            get { return _complementaryPrinthead; }
            set { _complementaryPrinthead = value; }
        }

        /// <summary>
        /// Returns the live list, so edits made through it raise no PrintCutZoneChanged.
        /// </summary>
        public IList<PrintCutZone> PrintCutZoneList
        {
            get { return _printCutZoneList; }
        }

        public int GetPrintZoneCount()
        {
            int cnt = 0;
            foreach (PrintCutZone item in _printCutZoneList)
            {
                if (item.IsPrintZone)
                {
                    ++cnt;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Returns a new list, so changing it does not change this printhead's zones.
        /// </summary>
        public IList<PrintCutZone> GetPrintZoneList()
        {
            List<PrintCutZone> list = new List<PrintCutZone>();
            foreach (PrintCutZone item in _printCutZoneList)
            {
                if (item.IsPrintZone)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns a new list, so changing it does not change this printhead's zones.
        /// </summary>
        public IList<PrintCutZone> GetCutZoneList()
        {
            List<PrintCutZone> list = new List<PrintCutZone>();
            foreach (PrintCutZone item in _printCutZoneList)
            {
                if (!item.IsPrintZone)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        public int GetCutZoneCount()
        {
            int cnt = 0;
            foreach (PrintCutZone item in _printCutZoneList)
            {
                if (!item.IsPrintZone)
                {
                    ++cnt;
                }
            }
            return cnt;
        }

        public PrintCutZone AddPrintCutZone(bool isPrintZone, ZoneTypeEnum type, Rectangle rect)
        {
            PrintCutZone pz = new PrintCutZone(isPrintZone, type, rect);
            _printCutZoneList.Add(pz);

            NotifyPrintCutZoneDataChange(DataChangeFlagEnum.ItemAdded, pz);

            return pz;
        }

        public void RemovePrintCutZone(PrintCutZone item)
        {
            // The event is raised even when the item was not in the list.
            _printCutZoneList.Remove(item);

            NotifyPrintCutZoneDataChange(DataChangeFlagEnum.ItemRemoved, item);
        }

        public void UpdatePrintCutZone(PrintCutZone item, Rectangle rect)
        {
            // Changes the zone in place; the item is not checked against this printhead's list.
            item.Bounds = rect;

            NotifyPrintCutZoneDataChange(DataChangeFlagEnum.ItemUpdated, item);
        }

        /// <summary>
        /// Proposes a rectangle at this head's Y, at most 200 pixels wide, placed in the first gap
        /// of at least 80 pixels before or between existing zones.
        /// </summary>
        public Rectangle GetNextPrintArea(bool isPrintZone, int substrateWidth)
        {
            int jets = this.Printer.GetEffectiveJets(this.HeadIndex);

            // Cut zones get half the effective jets as height, with integer division, so 63 jets
            // give 31; print zones get the full 63.
            Rectangle r = new Rectangle(0, this.Y, 200, jets / 2);
            if (isPrintZone)
            {
                r.Height = jets;
            }
            List<PrintCutZone> onheadList = new List<PrintCutZone>();
            onheadList.AddRange(this._printCutZoneList);
            // Zones are ordered by their right edge, regardless of kind or vertical position.
            onheadList.Sort(delegate(PrintCutZone x, PrintCutZone y)
            {
                return x.Bounds.Right.CompareTo(y.Bounds.Right);
            });
            Rectangle br;
            // Example: with zones spanning x 10-150 and 300-400, the first gap is 10, under 80, so
            // the candidate jumps to x 150; the next gap is 150, so the result is x 150, width
            // 150. If no gap is wide enough, the candidate sits right after the last zone with
            // width 200.
            for(int i = 0; i < onheadList.Count; i++)
            {
                br = onheadList[i].Bounds;
                r.Width = br.Left - r.Left;
                if (r.Width < 80)
                {
                    r.X = br.Right;
                    r.Width = 200;
                }
                else
                {
                    if (r.Width > 200)
                    {
                        r.Width = 200;
                    }
                    break;
                }
            }

            // make sure the zone does not exceed the substrate width
            if (r.Right > substrateWidth)
            {
                // Shifts left rather than shrinking, e.g. a right edge of 300 on a 250-wide
                // substrate moves X back by 50; X goes negative if the substrate is narrower than
                // the rectangle.
                r.Offset(substrateWidth - r.Right, 0);
            }
            return r;
        }
    }
}
