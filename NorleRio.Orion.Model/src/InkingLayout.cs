/*
 * Keeps named print-node layouts, each a name plus a semicolon-separated list of print node names,
 * and persists them to an XML settings file. PrintNodeLayoutManager owns the list and keeps names
 * unique regardless of case. Load reads a "General" section holding Count and LastSelected, then
 * one "LayoutN" section per layout numbered from 1, and Save writes the same shape back. Each
 * PrintNodeLayoutModel reads and writes its own section through LoadData and SaveData, using the
 * index the manager passes in. Save() with no argument reuses the path remembered by the last
 * Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public class PrintNodeLayoutModel
    {
        public PrintNodeLayoutModel() { }
        /// <summary>
        /// Starts PrintNodes as empty rather than null so PrintNodeList can split it straight away.
        /// </summary>
        public PrintNodeLayoutModel(String name)
        {
            this.Name = name;
            this.PrintNodes = string.Empty;
        }

        public String Name { get; set; }
        public String PrintNodes { get; set; }

        /// <summary>
        /// Reading splits PrintNodes on ';' and drops empty entries, so "A;;B;" yields ["A","B"].
        /// Writing joins with ';', so ["A","B"] stores "A;B".
        /// </summary>
        public String[] PrintNodeList
        {
            get { return PrintNodes.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries); }
            set
            {
                StringBuilder sb = new StringBuilder();
                foreach (String pname in value)
                {
                    if (sb.Length > 0) sb.Append(';');
                    sb.Append(pname);    
                }
                
                PrintNodes = sb.ToString();
            }
        }

        public override string ToString()
        {
            return Name;
        }
        
        /// <summary>
        /// Reads section "Layout"+index, the same key SaveData writes; missing values fall back to
        /// empty strings.
        /// </summary>
        public void LoadData(XmlSetting setting, Int32 index)
        {
            PropertyList properties = setting.GetItem("Layout" + index);

            this.Name = properties.GetProperty("Name", String.Empty);
            this.PrintNodes = properties.GetProperty("PrintNodes", String.Empty);
        }


        public void SaveData(XmlSetting setting, Int32 index)
        {
            PropertyList properties = new PropertyList();
            properties.Id = "Layout" + index;
            properties.SetProperty("Name", this.Name);
            properties.SetProperty("PrintNodes", this.PrintNodes);

            // Removing any section with the same Id first makes a repeated save replace the
            // earlier entry instead of adding a second one.
            setting.RemoveItem(properties.Id);
            setting.AddItem(properties);
        }
    }

    public class PrintNodeLayoutManager
    {
        private List<PrintNodeLayoutModel> _list = new List<PrintNodeLayoutModel>();

        private String _file = String.Empty;

        public void Reset()
        {
            _list.Clear();
        }

        public IList<PrintNodeLayoutModel> LayoutList
        {
            get
            {
                return _list;
            }
        }

        /// <summary>
        /// Linear search in which names match ignoring case, so "Front" and "FRONT" are the same
        /// layout; returns null when nothing matches.
        /// </summary>
        public PrintNodeLayoutModel GetItem(String name)
        {
            foreach (PrintNodeLayoutModel item in _list)
            {
                if (item.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        public PrintNodeLayoutModel LastSelected { get; set; }

        /// <summary>
        /// Any layout with the same name, ignoring case, is dropped first, so the list never holds
        /// two entries under one name; the new one goes to the end.
        /// </summary>
        public void AddItem(PrintNodeLayoutModel layout)
        {
            RemoveItem(layout.Name);
            _list.Add(layout);
        }

        public Boolean RemoveItem(String name)
        {
            PrintNodeLayoutModel item = GetItem(name);
            if (item == null) return false;
            else
            {
                _list.Remove(item);
                return true;
            }
        }

        public Boolean Contains(string name)
        {
            return (GetItem(name) != null);
        }


        /// <summary>
        /// The list is cleared and the path remembered even when the file doesn't exist, leaving an
        /// empty manager that Save() can later write to that path.
        /// </summary>
        public void Load(String file)
        {
            _list.Clear();
            _file = file;

            XmlSetting setting = new XmlSetting();

            if (System.IO.File.Exists(file))
            {
                setting.Load(file, false);

                PropertyList gps = setting.GetItem("General");
                Int32 count = gps.GetIntProperty("Count", 0);
                String lastLayout = gps.GetProperty("LastSelected", string.Empty);

                // Sections are numbered from 1, matching Save: with Count 3 it reads Layout1,
                // Layout2 and Layout3.
                for (Int32 i = 0; i < count; i++)
                {
                    PrintNodeLayoutModel layout = new PrintNodeLayoutModel();
                    layout.LoadData(setting, i + 1);

                    _list.Add(layout);

                    // LastSelected is assigned only when a loaded name matches the stored one;
                    // otherwise it keeps its previous value.
                    if (layout.Name.Equals(lastLayout, StringComparison.OrdinalIgnoreCase))
                    {
                        LastSelected = layout;
                    }
                }
            }
        }

        public void Save()
        {
            if (string.IsNullOrEmpty(_file))
            {
                throw new Exception("Setting file name not set.");
            }
            Save(_file);
        }

        /// <summary>
        /// Builds a fresh setting, so the file ends up holding only the General section and the
        /// current layouts, numbered from 1 in list order.
        /// </summary>
        public void Save(string file)
        {
            XmlSetting setting = new XmlSetting();

            PropertyList args = new PropertyList();
            args.Id = "General";
            args.SetProperty("Count", _list.Count);
            if (LastSelected != null)
            {
                args.SetProperty("LastSelected", LastSelected.Name);
            }
            setting.AddItem(args);

            for (Int32 i = 0; i < _list.Count; i++)
            {
                _list[i].SaveData(setting, i + 1);
            }

            setting.Save(file);
        }
    }
}
