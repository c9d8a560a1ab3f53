namespace Galmeria.Acad
{
    public enum WiseObjectType
    {
        /// <summary>
        /// Unknown is -1 and the defined kinds start at 1, so a zeroed value is not a named member.
        /// </summary>
        WO_UNKNOWN = -1,
        WO_ELEMENT = 1,
        WO_CONNECTOR = 2,
        WO_NODE = 3,
        WO_MODIFIER = 4,
        WO_ATTRIBUTE = 5,
        WO_COMPLEX = 6,
        WO_TEXTTABLE = 7,
        WO_CONTOUR = 8,
        WO_DOTFIELD = 9,
        /// <summary>
        /// A device with control points only (its context menu offers properties and rotation).
        /// </summary>
        ControlDevice = 10
    }
}
