/*
 * Holds family names for six fitting kinds as strings, and DuctFittingSet keeps one instance per
 * duct shape. Each field starts empty rather than null, so a name that was never set reads back as
 * an empty string; setters accept any value, null included.
 */
namespace WelviVio.LIB
{
    /// <summary>
    /// 管件族名称
    /// </summary>
    public class Fitting
    {
        private string elbow = "";
        private string tee = "";
        private string cross = "";
        private string takeOff = "";
        private string transition = "";
        private string tydf = "";

        public string Elbow
        {
            get { return elbow; }
            set { elbow = value; }
        }
        public string Tee
        {
            get { return tee; }
            set { tee = value; }
        }
        public string Cross
        {
            get { return cross; }
            set { cross = value; }
        }
        public string TakeOff
        {
            get { return takeOff; }
            set { takeOff = value; }
        }
        public string Transition
        {
            get { return transition; }
            set { transition = value; }
        }
        public string TYDF
        {
            get { return tydf; }
            set { tydf = value; }
        }
    }
}
