namespace NorleRio.Orion.Model
{
    /// <summary>
    /// How a counter writes its value. Stored by name in the message file ("Format").
    /// </summary>
    public enum CounterElementDataFormatEnum
    {
        /// <summary>Decimal digits.</summary>
        Numeric = 0,
        /// <summary>A, B, ... Z, AA, AB ...</summary>
        Alpha = 1,
        /// <summary>0-9 then A-Z, base 36.</summary>
        AlphaNumeric = 2,
        Hex = 3,
        Octal = 4,
        /// <summary>A-Z as digits 0-25.</summary>
        Alpha0Based = 5,
    }

    /// <summary>
    /// Counting direction. Stored by name in the message file ("Direction").
    /// </summary>
    public enum CounterElementDirectionEnum
    {
        Up = 0,
        Down = 1,
    }
}
