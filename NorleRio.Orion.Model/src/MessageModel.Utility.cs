using System;
using System.Collections.Generic;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
	/// <summary>
	/// Dispose disposes the image, so the item owns it. ToString returns Name, which is null after
	/// Dispose.
	/// </summary>
	public class LanguageItem :IDisposable
	{
		private string _id;
		private string _name;
		
		private System.Drawing.Image _image;




		public LanguageItem(string id, System.Drawing.Image image, string text)
		{
			Id = id;
			Name = text;
			Image = image;
		}
		public string Id
		{
			get { return _id; }
			private set { _id = value; }
		}
		public string Name
		{
			get { return _name; }
			private set { _name = value; }
		}
		public System.Drawing.Image Image
		{
			get { return _image; }
			private set { _image = value; }
		}
		#region IDisposable Members

		public void Dispose()
		{
			Id = null;
			Name = null;
			if (Image != null)
			{
				Image.Dispose();
				Image = null;
			}
		}

		#endregion
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Currently Orion and Printer is using different Language ID for same language. Following function will convert Orion language ID to printer ID.
		/// </summary>
		/// <param name="orionValue"></param>
		/// <returns></returns>
		public static string OrionValueToPrinterValue(string orionValue)
		{
			// Only zh-Hans is mapped, and the lookup is case-sensitive. Other codes pass through
			// uppercased, so "de" gives "DE" and "zh-hans" gives "ZH-HANS". A null argument
			// throws.
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("zh-Hans", "CN");	// Orion='zh-Hans', Printer='CN'
			string ret = null;
			if (!dic.TryGetValue(orionValue, out ret))
				ret = orionValue;

			return ret.ToUpperInvariant();
		}
	}
}
