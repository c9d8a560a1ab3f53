namespace Studio.Wpf
{
    /// <summary>
    /// Images of the WPF tree (Category folders, items without an image of their own); ImageSourceCache
    /// loads Resources/&lt;Name&gt;.png of this assembly.
    /// </summary>
    public enum Images
    {
        Unknown,
        folder,
        folderopen
    }
}
