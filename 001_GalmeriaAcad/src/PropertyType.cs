namespace Galmeria.Acad
{
    public enum PropertyType
    {
        /// <summary>
        /// Numbering starts at 1, so a zero value is not a valid member.
        /// </summary>
        Primetive = 1,
        Collection = 2,
        CollectionData = 3,
        CollectionRefs = 4,
        Data = 5,
        Reference = 6,
        /// <summary>
        /// An AcadObjectRef, saved as a ReferenceId (a far link when it points to another paper).
        /// </summary>
        Conditional = 7,
        Pnt3dList = 8,
        LineSegment = 9,
        Angle = 10,
        LineType = 11
    }
}
