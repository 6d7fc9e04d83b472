/*
 * Adds an untyped family object to the inherited Name and Value so a list entry can carry it.
 */
namespace WelviVio.LIB
{
    public class DBFamilyListItem: ListItem
    {
        private object family;

        public DBFamilyListItem()
        {
            Name = "";
            Value = "";
            this.family = null;
        }
        public DBFamilyListItem(string name, string value, object family)
        {
            Name = name;
            Value = value;
            this.family = family;
        }
        /// <summary>
        /// 族
        /// </summary>
        public object Family
        {
            get { return family; }
            set { family = value; }
        }
        /// <summary>
        /// List and combo boxes display an item by its ToString, so this makes the entry show its
        /// Name rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
