namespace Galmeria.Data
{
    /// <summary>
    /// How the database manager is opened: as the Studio's editor (with help) or by the database
    /// editor program to change databases.
    /// </summary>
    public enum FormModeEnum
    {
        EDITOR,
        Change
    }
}
