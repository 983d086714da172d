namespace NorleRio.Orion.Model
{
	using NorleRio.Orion.Utility;

	/// <summary>
	/// Representation of a printhead on a printer.
	/// </summary>
	public class PrintheadModel
	{
		/// <summary>
		/// Printer associated with this printhead.
		/// </summary>
		private PrinterModel printer;
		
		/// <summary>
		/// Id of the printhead type of this printhead.
		/// </summary>
		private string printheadTypeId;
		
		/// <summary>
		/// Index of this printhead on the printer.
		/// </summary>
		private int index;
		
		/// <summary>
		/// Number of jets in this type of printhead.
		/// </summary>
		private int jets;
		
		/// <summary>
		/// Gets or sets printer associated with this printhead.
		/// </summary>
		public PrinterModel Printer
		{
			get => printer;
			set => printer = value;
		}
		
		/// <summary>
		/// Gets or sets printhead type id of this printhead.
		/// </summary>
		public string PrintheadTypeId
		{
			get => printheadTypeId;
			set => printheadTypeId = value;
		}
		
		/// <summary>
		/// Gets or sets index of this printhead on the printer.
		/// </summary>
		public int Index
		{
			get => index;
			set => index = value;
		}
		
		/// <summary>
		/// Gets or sets the number of jets in this type of printhead.
		/// </summary>
		public int Jets
		{
			get => jets;
			set => jets = value;
		}
		
		/// <summary>
		/// Gets this printheads name in a pretty format.
		/// </summary>
		public string DisplayName
		{
			get
			{
				string format = ThisUtils.GetResourceString("MODEL_PRINTHEAD_PRETTYNAME", new object[0]);
				// The resource format receives Index as argument 0.
				return string.Format(format, Index);
			}
		}
		
		/// <summary>
		/// Gets this printheads long name in a pretty format.
		/// </summary>
		public string LongPrettyName
		{
			get
			{
				string format = ThisUtils.GetResourceString("MODEL_PRINTHEAD_PRETTYNAME_LONG", new object[0]);
				// The long format receives Index as argument 0 and Jets as argument 1.
				return string.Format(format, Index, Jets);
			}
		}
		
		/// <summary>
		/// Gets the printhead type associated with this printhead.
		/// </summary>
		/// <returns>The printhead type associated with this printhead.</returns>
		public PrintheadTypeModel GetPrintheadType()
		{
			// Looked up by id on every call rather than stored, so the result follows the
			// manager's current contents.
			return Host.PrintheadTypeManagerInstance.GetItem(PrintheadTypeId);
		}
		
		/// <summary>
		/// Copies the values from a source printheads to this printhead.
		/// </summary>
		/// <param name="source">Source printhead that properties will be copied from.</param>
		public void Copy(PrintheadModel source)
		{
			// Overwrites all four fields, so this printhead then counts as the same as the source
			// in IsSameAs. The source must not be null.
			PrintheadTypeId = source.PrintheadTypeId;
			Printer = source.Printer;
			Index = source.Index;
			Jets = source.Jets;
		}
		
		/// <summary>
		/// Determines whether or not two printheads are the same.
		/// </summary>
		/// <param name="printhead">Printheads to compare against.</param>
		/// <returns>True if both printheads are the same, else false.</returns>
		public bool IsSameAs(PrintheadModel printhead)
		{
			// Identity is the index plus the printer id, compared ignoring case; type and jet
			// count play no part. Both printheads need a printer with an id, or this throws.
			if ((Index == printhead.Index) && (Printer.Id.Equals(printhead.Printer.Id, System.StringComparison.OrdinalIgnoreCase) == true))
			{
				return true;
			}
			
			return false;
		}
	}
}
