// The client's version, sent to the login gateway, and the version of its data package.
public static class CheckDataResPack
{
    public const string VERSION_CODE = "1.0.0";
    public const int PACKAGE_VERSION = 1;
}
