// dialog prefab names
public static class DialogName
{
    public const string Register_Dlg = "Register_Dlg";
}
