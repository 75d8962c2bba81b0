/// <summary>
/// A count of 1 gives "one " + subject. Other counts give the number + plural, or subject + "s"
/// when plural is empty.
/// </summary>
public static class ValuesExtensions
{
	public static string Describe(this int intValue, string subject, string plural = "")
	{
		if (intValue == 1)
		{
			return "one " + subject;
		}

		if (string.IsNullOrEmpty(plural))
			plural = subject + "s";

		return intValue.ToString () + " " + plural;
	}
}
