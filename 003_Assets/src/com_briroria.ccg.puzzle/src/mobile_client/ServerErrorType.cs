//------------------------------------------------------------------------------------------------new file header
//FileName:ServerErrorType
//------------------------------------------------------------------------------------------------declaration part
using UnityEngine;

public static class EServerErrorTypeLoc
{
    /// <summary>
    /// Uses the error's name as a localization key. When the lookup hands back the name itself, the
    /// default error text is formatted with the error's number instead.
    /// </summary>
    public static string GetLocalizedString(this EServerErrorType err)
    {
        string loc = err.GetString().Loc();
        if (loc == err.GetString())
            loc = string.Format("fDefaultError".Loc(), err.Get());

        return loc;
    }
}
