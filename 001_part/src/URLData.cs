/// <summary>
/// The studio's pages the options menu opens. No address is known here, so they are left empty.
/// </summary>
public static class URLData
{
	public static readonly string PrivacyPolicyURL = string.Empty;
	public static readonly string TermsOfServiceURL = string.Empty;
}
