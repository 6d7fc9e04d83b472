/*
 * Declares an empty Utils class with only a parameterless constructor.
 */
using System.Windows.Forms;

using System.Data.OleDb;
using System.Drawing.Imaging;


namespace DBService
{
    public class Utils
    {
        public Utils()
        { }
    }
}
