
/*
 * Lists image identifiers. Each member carries an Image attribute naming a .bmp or .png file,
 * except the last four, which carry none. Members take implicit values counting from 0 in
 * declaration order, so dbs is 0 and DbAddIn is 1. Inserting or removing a member renumbers every
 * later one.
 */
namespace Galmeria.Data
{
    public enum Images
    {
        [Image("dbs.bmp")]
        dbs,

        [Image("DbAddIn.bmp")]
        DbAddIn,

        [Image("DbAdd.bmp")]
        DbAdd,

        [Image("NewDocumentHS.bmp")]
        NewDocumentHS,

        [Image("openHS.bmp")]
        openHS,

        [Image("Delete.bmp")]
        Delete,

        [Image("EditTableHS.bmp")]
        EditTableHS,

        [Image("DbBarrel.bmp")]
        DbBarrel,

        [Image("Gear.bmp")]
        Gear,

        /// <summary>
        /// This is the second member bound to DbAdd.bmp, yet as an enum member it keeps its own
        /// value, 9, distinct from DbAdd's 2.
        /// </summary>
        [Image("DbAdd.bmp")]
        DbAdd_1,

        /// <summary>
        /// Likewise shares Delete.bmp with Delete (value 5) but has value 10.
        /// </summary>
        [Image("Delete.bmp")]
        Delete_1,

        [Image("DbEdit.bmp")]
        DbEdit,

        [Image("DdList.bmp")]
        DdList,

        [Image("HelpContents.bmp")]
        HelpContents,


        /// <summary>
        /// From here on the members name PNG files instead of bitmaps, and numbering continues, so
        /// addDBaseN is 14.
        /// </summary>
        [Image("addDBaseN.png")]
        addDBaseN,

        [Image("dbN.png")]
        dbN,

        [Image("dbsN.png")]
        dbsN,

        [Image("DeleteN.png")]
        DeleteN,

        [Image("EditTableHSN.png")]
        EditTableHSN,

        [Image("GearN.png")]
        GearN,

        [Image("NewDocumentHSN.png")]
        NewDocumentHSN,

        [Image("folderOpenN.png")]
        folderOpenN,

        [Image("SortN.png")]
        SortN,

        [Image("database_refresh.png")]
        database_refresh,

        [Image("table_multiple.png")]
        table_multiple,

        [Image("DbManager.png")]
        dbManager,
        [Image("Copy.png")]
        Copy,

        [Image("OfficeExcel.png")]
        OfficeExcel,

        [Image("DeleteGroup.png")]
        DeleteGroup,

        [Image("DataObject.png")]
        DataObject,

        [Image("DataType.png")]
        DataType,

        [Image("Solution.png")]
        Solution,

        [Image("DataRelField.png")]
        DataRelField,

        [Image("DataFieldParent.png")]
        DataFieldParent,

        [Image("Open.png")]
        Open,

        [Image("Add.png")]
        Add,

        [Image("ArrowUp.png")]
        ArrowUp,

        [Image("ArrowDown.png")]
        ArrowDown,

        [Image("MoveUp.png")]
        MoveUp,

        [Image("MoveDown.png")]
        MoveDown,

        [Image("I2724.png")]
        I2724,

        [Image("I11824.png")]
        I11824,

        [Image("DataFieldPrimitive.png")]
        DataFieldPrimitive,

        [Image("DataBaseView24.png")]
        DataBaseView24,

        // The OPS devices' "link to the catalogue" buttons (013); blank placeholders.
        ChangeDbId,
        /// <summary>
        /// These members have no Image attribute yet still take values 45 onward, following
        /// ChangeDbId at 44.
        /// </summary>
        AbonentToDbId,
        link_edit,
        OpsControlDeviceGroup,
    }
}
