using System;

namespace WelviVio.HVAC
{
    /// <summary>
    /// A property's name with its PropertyOrder number, as PropertySorter sorts them: by number,
    /// then by name.
    /// </summary>
    public class PropertyOrderPair : IComparable
    {
        private int _order;
        private string _name;

        public PropertyOrderPair(string name, int order)
        {
            _order = order;
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        public int CompareTo(object obj)
        {
            PropertyOrderPair other = (PropertyOrderPair)obj;
            if (_order != other._order)
            {
                return _order.CompareTo(other._order);
            }
            return string.Compare(_name, other._name, StringComparison.Ordinal);
        }
    }
}
