// Stand-in for the CAD program's API: a city of the program's list (angles in radians).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class City
    {
        /// <summary>Stand-in only: a city by name, latitude and longitude.</summary>
        public City(string name, double latitude, double longitude)
        {
            Name = name;
            Latitude = latitude;
            Longitude = longitude;
        }

        public string Name { get; }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class CitySet : IEnumerable
    {
        private readonly List<City> m_items = new List<City>();
        public int Size { get { return m_items.Count; } }
        public bool Insert(City city) { m_items.Add(city); return true; }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    /// <summary>Where the project is on the earth (angles in radians).</summary>
    public class SiteLocation : Element
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public partial class Document
    {
        public SiteLocation SiteLocation { get; } = new SiteLocation();
    }
}
