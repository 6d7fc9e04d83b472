// Stand-in for the CAD program's API: a text note's type as its symbol, and adding a leader
// (starting at the note's point).
namespace Autodesk.Revit.DB
{
    public partial class TextNote
    {
        public TextNoteType Symbol { get { return TextNoteType; } }

        public Leader AddLeader(TextNoteLeaderTypes leaderType)
        {
            Document?.CheckModifiable();
            Leader leader = new Leader { End = Coord, Elbow = Coord };
            Leaders.Append(leader);
            return leader;
        }
    }
}
