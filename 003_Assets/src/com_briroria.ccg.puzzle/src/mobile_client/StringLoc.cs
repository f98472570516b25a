//------------------------------------------------------------------------------------------------new file header
//FileName:StringLoc
//Description:用于本地化字符串
//------------------------------------------------------------------------------------------------declaration part

public static class StringLoc
{
    /// <summary>
    /// An extension that lets any string act as a key, as in "fDefaultError".Loc(), and returns
    /// what the shared localization instance gives for it.
    /// </summary>
    public static string Loc(this string str)
    {
        return Localization.instance.Get(str);
    }
}
