// Stand-in for the CAD program's API: text alignment and leader kinds of text notes.
namespace Autodesk.Revit.DB
{
    public enum TextAlignFlags
    {
        TEF_ALIGN_TOP = 0,
        TEF_ALIGN_LEFT = 0,
        TEF_ALIGN_RIGHT = 4,
        TEF_ALIGN_CENTER = 8,
        TEF_ALIGN_MIDDLE = 128,
        TEF_ALIGN_BOTTOM = 256
    }

    public enum TextNoteLeaderTypes { TNLT_ARC_L, TNLT_ARC_R, TNLT_STRAIGHT_L, TNLT_STRAIGHT_R }

    public enum TextNoteLeaderStyles { TNLS_NONE, TNLS_LINE, TNLS_ARC, TNL_FREEFORM, TNLS_TwoSegments }
}
