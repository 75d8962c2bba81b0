/// <summary>
/// Colon-separated string helpers. Split cuts a string at each ':', and ConcatAll joins an array
/// back with ':' between entries, so {"a","b","c"} becomes "a:b:c". ConcatAll needs at least one
/// entry.
/// </summary>
public static class StringSplittedExtensions
{
    //=====================================
	// [Split]
	//=====================================
    public static string[] Split( this string stringValue )
    {
        return stringValue.Split(':');
    }

	//=====================================
	// [Concat All]
	//=====================================
    public static string ConcatAll( this string[] stringValues )
    {
        string finalString = stringValues[0];
        for( int i = 1; i < stringValues.Length; i++ )
        {
            finalString += ":" + stringValues[i];
        }

        return finalString;
    }
}
