// Stand-in for the string-protection runtime: the program's hidden strings are not decoded here.
// Decode returns the id's own decimal digits as the string.
internal static class StringResolver
{
    internal static string Decode(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
