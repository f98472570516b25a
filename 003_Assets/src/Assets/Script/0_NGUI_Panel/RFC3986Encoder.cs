// Percent-encodes text for a URL: everything but RFC 3986's unreserved characters.
public static class RFC3986Encoder
{
	public static string Encode(string text)
	{
		return System.Uri.EscapeDataString(text);
	}
}
