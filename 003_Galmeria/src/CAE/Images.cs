/*
 * Image keys as an enum with implicit values counting up from zero in declared order. Inserting or
 * reordering a member shifts every later value, which changes anything that stores these as
 * numbers. Names mix Latin and Cyrillic letters and different cases.
 */
namespace Galmeria.CAE 
{
    public enum Images
    {
        Calc,
        Flag,
        Remove,
        TextFile,
        WordFile,
        Calc2,
        Good,
        fault,
        NotChecked,
        TableHS,
        /// <summary>
        /// This is a Cyrillic identifier; C# names are case- and script-sensitive, so references
        /// must use exactly these letters.
        /// </summary>
        план,
        acad,
        таблица,
        таблица16,
        Spec,
        TreeView,
        Word,
        Excel,
        Dwg,
        Specification,
        Specification16,
        Update,
        edit,
        SelectionItem,
        SelectionRoot,
        Add,
        Test,
        TestAll,
        Up,
        Down,
        After,
        Before,
        pack2,
        package_add,
        graf,
        point,
        List,
        List16,
        compass,
        план16,
        Check,
        ugolistitem,
        ugolistitemroot,
        ErrorProp,
        AddExistDwg,
        UpdateDwgScale,
        PlaceOnDwg,
        // The cabinet panel's and distribution cabinet's menu pictures (014); blank placeholders.
        UpAll,
        DownAll,
        ConnectionGroup,
        // The OPS devices' pictures (013); blank placeholders.
        DbIdLink,
        SvgPaper_In_PlusSvg,
        CtrlPanel,
        Inlet32x32,
        Outlet32x32,
        PassThrowLink32x32,
        ApplyChanges,
        EditSupportAxis
    }
}
