/*
 * Loads gauge layouts from a settings file and uses them to build, clear and update ink-level
 * gauges and their optional temperature labels on a parent control. Initialize must run first,
 * because it loads the settings and stores the folder from which every gauge layout file is
 * loaded. CreateInkLevelGauge fills caller-owned gauge and label lists, and the Set methods then
 * repaint those same lists. Settings items are looked up by the printer type's ink-level id, with
 * a fallback item when the id is empty.
 */
using C1.Win.C1Gauge;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class InkLevelGaugeManager
    {
        /// <summary>
        /// Settings item used when the printer type has no ink-level id.
        /// </summary>
        private const string GAUGEID_DEFAULT = "default";

        /// <summary>
        /// Holds the loaded settings items, keyed by ink-level id. It stays empty until Initialize
        /// loads it.
        /// </summary>
        private XmlSetting _setting = new XmlSetting();
        /// <summary>
        /// Normalized settings folder. The settings file name and each gauge file name are appended
        /// to it directly.
        /// </summary>
        private string _folder = null;

        /// <summary>
        /// Returns false after showing the error if normalizing or loading fails. The folder may
        /// already be stored at that point.
        /// </summary>
        public bool Initialize(string folder)
        {
            try
            {
                _folder = FileIOUtility.NormalizeFolderName(folder);
                string file = _folder + @"inklevel.setting";
                _setting.Load(file, true);
            }
            catch (Exception e)
            {
                GeneralUtility.ShowError(null, e.Message, null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each gauge and label is removed from the parent before it is disposed. Both lists are
        /// then emptied, so the caller can pass the same lists to CreateInkLevelGauge again.
        /// </summary>
        public void ClearInkLevelGauges(Control parentControl, IList<C1Gauge> gauges, IList<Label> labels)
        {
            foreach (C1Gauge gauge in gauges)
            {
                parentControl.Controls.Remove(gauge);
                gauge.Reset();
                gauge.Dispose();
            }
            gauges.Clear();

            foreach (Label lbl  in labels)
            {
                parentControl.Controls.Remove(lbl);
                lbl.Dispose();
            }
            labels.Clear();
        }
       

        /// <summary>
        /// Always returns three colours, indexed as GetInkLevelIndex returns. Each slot starts from
        /// the matching default, and a non-empty semicolon entry at the same position overrides it.
        /// For example, "Green;;Blue" gives Green, the second default and Blue. Entries after the
        /// third are ignored.
        /// </summary>
        private Color[] GetColors(string colorList, Color[] defaultColors)
        {
            //colorlist is semicolon-separated.
            string[] colorArr = colorList.Split(';');
            Color[] colors = new Color[] { Color.Black, Color.Black, Color.Red };
            for (int i = 0; i < colors.Length; i++)
            {
                if (i < defaultColors.Length)
                {
                    colors[i] = defaultColors[i];
                }

                if ((i < colorArr.Length) && !string.IsNullOrEmpty(colorArr[i]))
                {
                    colors[i] = PaintTheme.StringToColor(colorArr[i], defaultColors[i]);
                }
            }
            return colors;
        }

        /// <summary>
        /// Reads "align" from the base settings item, ignoring case. A missing item or an
        /// unparsable value gives Center.
        /// </summary>
        public HorizontalAlignment GetGaugeAlignment(PrinterTypeModel printerType)
        {
            HorizontalAlignment align = HorizontalAlignment.Center;

            PropertyList gaugeProps = this.GetInkLevelProps(printerType);
            if (gaugeProps != null)
            {
                string sAlign = gaugeProps.GetProperty("align", HorizontalAlignment.Center.ToString());
                if( !HorizontalAlignment.TryParse(sAlign, true, out align ) )
                    align = HorizontalAlignment.Center;
            }

            return align;
        }

        /// <summary>
        /// Reads "space" from the base settings item. If no item is configured, defaultValue is
        /// returned.
        /// </summary>
        public int GetGaugeSpace(PrinterTypeModel printerType, int defaultValue)
        {
            int value = defaultValue;

            PropertyList gaugeProps = this.GetInkLevelProps(printerType);
            if (gaugeProps != null)
            {
                value = gaugeProps.GetIntProperty("space", defaultValue);
            }

            return value;
        }

        /// <summary>
        /// Does nothing if the printer reports no limits. Indexes 0, 1 and 2 are read as the low,
        /// high and too-high thresholds, and a threshold of 0 or less turns its check off. The
        /// order of checks matters: with limits 20, 60 and 70, a value of 75 is tagged TooHigh
        /// rather than High, while 65 is High. Each label index also indexes gauges.
        /// </summary>
        public void SetLabelData_HeadTemperature(PrinterModel printer, IList<C1Gauge> gauges, IList<Label> labels, string headTemperatureData)
        {
            float[] limits = printer.GetHeadTemperatureLimit();
            if (limits != null)
            {
                // A missing entry, or an entry of 0 or less, hides the label in the else branch
                // below.
                float[] values = GeneralUtility.DelimitedStringToFloatArray(headTemperatureData, ",", -1);
                for (int i = 0; i < labels.Count; i++)
                {
                    if (i < values.Length && values[i] > 0)
                    {
                        if (values[i] < limits[0] && limits[0] > 0)
                        {
                            labels[i].BackColor = Color.Blue;
                            labels[i].ForeColor = Color.Yellow;
                            labels[i].Tag = "Low";
                        }
                        else if (values[i] > limits[2] && limits[2] > 0)
                        {
                            labels[i].BackColor = Color.Red;
                            labels[i].ForeColor = Color.White;
                            labels[i].Tag = "TooHigh";
                        }
                        else if (values[i] > limits[1] && limits[1] > 0)
                        {
                            labels[i].BackColor = Color.Orange;
                            labels[i].ForeColor = Color.DarkRed;
                            labels[i].Tag = "High";
                        }
                        else
                        {
                            labels[i].BackColor = Color.ForestGreen;
                            labels[i].ForeColor = Color.White;
                            labels[i].Tag = null;
                        }
                        labels[i].Text = GeneralUtility.GetTemperatureWithUnit(values[i], 0);
                        labels[i].Visible = true;
                        labels[i].BorderStyle = BorderStyle.FixedSingle;
                    }
                    else
                    {
                        labels[i].Text = string.Empty;
                        labels[i].Visible = false;
                        labels[i].Tag = null;
                        labels[i].BorderStyle = BorderStyle.None;
                    }

                    //set the gauige background color depends on the temperature

                    Color gaugeColorNormalBG = Color.WhiteSmoke;
                    Color gaugeColorLowBG = Color.Gray;

                    // A non-null Tag means an out-of-range temperature. Both border fill colours
                    // then take the label's background, while normal and hidden heads keep the
                    // WhiteSmoke/Gray fill.
                    if (labels[i].Tag != null)
                        gaugeColorNormalBG = gaugeColorLowBG = labels[i].BackColor;

                    //find the "border" sector and set the color.
                    foreach (C1GaugeBaseShape shape in gauges[i].Gauges[0].FaceShapes)
                    {
                        // Border shapes are matched by name. Sector and rectangle shapes are
                        // recoloured the same way, and other shape types are skipped.
                        if (shape.Name.Equals("Border", StringComparison.OrdinalIgnoreCase))
                        {
                            if (shape is C1GaugeSector)
                            {
                                C1GaugeSector sector = shape as C1GaugeSector;
                                sector.Filling.Color = gaugeColorNormalBG;
                                sector.Filling.Color2 = gaugeColorLowBG;

                            }
                            else if (shape is C1GaugeRectangle)
                            {
                                C1GaugeRectangle sector = shape as C1GaugeRectangle;
                                sector.Filling.Color = gaugeColorNormalBG;
                                sector.Filling.Color2 = gaugeColorLowBG;
                            }
                        }
                    }

                } // for i
            } // if limit
        }

        /// <summary>
        /// The settings item is resolved first. An empty id uses the default item, and mode is
        /// applied only when the id is set and an item named id plus mode exists. If no item is
        /// found, false is returned before the existing controls are cleared. On an exception, the
        /// error is shown and false is returned, and any gauges created before the failure stay in
        /// the list.
        /// </summary>
        public bool CreateInkLevelGauge(PrinterTypeModel printerType, int count, string mode, bool createLabel, Control parentControl, IList<C1Gauge> gauges, IList<Label> labels)
        {
            string id = printerType.InkLevelId;
            if (string.IsNullOrEmpty(id))
            {
                id = InkLevelGaugeManager.GAUGEID_DEFAULT;
            }
            else if (!string.IsNullOrEmpty(mode) && _setting.GetItem(id + mode) != null)
            {
                id += mode;
            }

            PropertyList gaugeProps = _setting.GetItem(id);
            if (gaugeProps == null)
                return false;

            ClearInkLevelGauges(parentControl, gauges, labels);

            try
            {
                string file;
                Size size = new Size(0, 0);

                for (int i = 0; i < count; i++)
                {
                    // Per-gauge layout files are named file1, file2 and so on. When an indexed
                    // name is absent, the shared "file" property is used.
                    string pname = @"file" + (i + 1).ToString();
                    if (!gaugeProps.Exists(pname))
                        pname = "file";

                    file = _folder + gaugeProps.GetProperty(pname);
                    // Size comes from width and height, defaulting to 180 by 120. It is applied
                    // before the layout file is loaded.
                    size.Width = gaugeProps.GetIntProperty("width", 180);
                    size.Height = gaugeProps.GetIntProperty("height", 120);

                    C1Gauge gauge = new C1Gauge();
                    gauge.Size = size;
                    gauge.Load(file);
                    // Each new gauge starts at 0 until SetInkLevelValue supplies a reading.
                    gauge.Gauges[0].Value = 0;
                    gauges.Add(gauge);
                }

                parentControl.Controls.AddRange(gauges.ToArray());

                if (createLabel)
                {
                    //create use the from template
                    for (int i = 0; i < gauges.Count; i++)
                    {
                        // One label is created per gauge. Each starts hidden, and
                        // SetLabelData_HeadTemperature shows it when a reading arrives.
                        Label label = new Label();
                        label.BorderStyle = BorderStyle.None;
                        label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        label.MinimumSize = new Size(35, 0);
                        label.AutoSize = true;
                        label.Visible = false;
                        labels.Add(label);
                    }
                    parentControl.Controls.AddRange(labels.ToArray());
                    foreach (Label label in labels)
                    {
                        // Labels are added after the gauges and brought to front, so they draw on
                        // top of the gauges.
                        label.BringToFront();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(parentControl.FindForm(), ex.Message);

                return false;
            }

            return true;
        }

        /// <summary>
        /// return null if not configured.
        /// </summary>
        /// <param name="printerType"></param>
        /// <returns></returns>
        private PropertyList GetInkLevelProps(PrinterTypeModel printerType)
        {
            // Unlike CreateInkLevelGauge, this lookup never applies a mode suffix, so alignment,
            // spacing and colours always come from the base item.
            string id = null;
            if( printerType != null)
                id = printerType.InkLevelId;

            if (string.IsNullOrEmpty(id))
                id = InkLevelGaugeManager.GAUGEID_DEFAULT;

            return _setting.GetItem(id);
        }

        /// <summary>
        /// Maps a level to a colour slot: below 0 gives 1, 0 to 10 gives 2, 11 to 15 gives 1, and
        /// above 15 gives 0. For example, a level of 12 selects slot 1, which is Yellow by default
        /// for the face colour.
        /// </summary>
        private int GetInkLevelIndex(int inkLevel)
        {
            //threshold

            int index = 0;
            if (inkLevel < 0)
                index = 1; //low(empty)
            else if (inkLevel <= 10)
                index = 2; //low, but not empty
            else if (inkLevel <= 15)
                index = 1; //mid
            else
                index = 0; //normal

            return index;
        }

        /// <summary>
        /// Does nothing if no settings item exists. Otherwise it sets the caption text and colour,
        /// the needle value and the face fill colour from a single colour slot.
        /// </summary>
        public void SetInkLevelValue(C1Gauge gauge, PrinterTypeModel printerType, int headIndex, int inkLevel)
        {
            PropertyList gaugeProps = this.GetInkLevelProps(printerType);
            if (gaugeProps == null)
                return;

            string sTitle = string.Empty;
            if (printerType.IsCIJPrinter())
            {
                if (headIndex == 0)
                {
                    sTitle = ThisUtils.GetResourceString("CIJ_INKLEVEL_TITLE_INK");
                }
                else if (headIndex == 1)
                {
                    sTitle = ThisUtils.GetResourceString("CIJ_INKLEVEL_TITLE_SOLVENT");
                }
            }
            else
            {
                // For non-CIJ printers, heads are numbered from 1 in the title, so headIndex 0
                // shows as head 1.
                sTitle = ThisUtils.GetResourceString("OPERATOR_HEAD_NO", headIndex+1);
            }


            string sStatus = string.Empty;
            // The values -200 and 200 show resource status strings, and any other level is shown
            // as a percentage.
            if (inkLevel == -200)
                sStatus = ThisUtils.GetResourceString("CIJ_STATUS_EMPTY");
            else if (inkLevel == 200)
                sStatus = ThisUtils.GetResourceString("CIJ_STATUS_OK");
            else
                sStatus = inkLevel.ToString() + "%";

            string sTitleFormat = gaugeProps.GetProperty("title", "{0}\n{1}");
            // A "title" format read from settings holds a literal backslash-n, which is turned
            // into a real line break before formatting.
            sTitleFormat = sTitleFormat.Replace(@"\n", "\n"); //CR LR
            string sTitleFinal = string.Format(sTitleFormat, sTitle, sStatus);


            string colorPropName = @"textcolor";
            string colorBGPropName = @"facecolor";

            // control-specific props
            if (gaugeProps.Exists(colorPropName + (headIndex+1)))
                colorPropName = colorPropName + (headIndex + 1);

            // control-specific props
            if (gaugeProps.Exists(colorBGPropName + (headIndex + 1) ))
                colorBGPropName = colorBGPropName + (headIndex + 1);


            //get color setting
            //set the index=0 normal, 1 = low etc..
            string sTextColor = gaugeProps.GetProperty(colorPropName, string.Empty);
            Color[] fontColors = GetColors(sTextColor, new Color[] { Color.Black, Color.Black, Color.Red });

            string sFaceColor = gaugeProps.GetProperty(colorBGPropName, string.Empty);
            Color[] bgColors = GetColors(sFaceColor, new Color[] { Color.Black, Color.Yellow, Color.Red });

            int index = GetInkLevelIndex(inkLevel);

            //set the title
            foreach (C1GaugeBaseShape shape in gauge.Gauges[0].FaceShapes)
            {
                // Only the first caption shape on the face receives the title.
                if (shape is C1GaugeCaption)
                {
                    C1GaugeCaption caption = shape as C1GaugeCaption;

                    caption.Text = sTitleFinal;
                    caption.Color = fontColors[index];
                    break;
                }
            }


            //adjust the value in scale(0-100)
            int valueInGauge = inkLevel;
            // The needle is clamped to the 0 to 100 scale, so -200 shows as 0 and 200 as 100. The
            // colour slot was taken from the unclamped level.
            if (valueInGauge < 0)
                valueInGauge = 0;
            else if (valueInGauge > 100)
                valueInGauge = 100;

            gauge.Gauges[0].Value = valueInGauge;

            foreach (C1GaugeBaseShape shape in gauge.Gauges[0].FaceShapes)
            {
                // Only the primary fill colour of shapes named FaceColor is set. Color2 is left as
                // loaded.
                if (shape.Name.Equals("FaceColor", StringComparison.OrdinalIgnoreCase))
                {
                    if (shape is C1GaugeSector)
                    {
                        C1GaugeSector sector = shape as C1GaugeSector;
                        
                        sector.Filling.Color = bgColors[index];
                    }
                    else if (shape is C1GaugeRectangle)
                    {
                        C1GaugeRectangle sector = shape as C1GaugeRectangle;
                        sector.Filling.Color = bgColors[index];
                    }
                }

            }

        }
    }
}
