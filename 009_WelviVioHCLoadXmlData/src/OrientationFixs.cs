/*
 * Maps direction names to OrientationFix entries in a Hashtable keyed by the Direction string, and
 * fills itself on construction with eight directions and their FwjXz values. Callers then read,
 * replace or remove entries by the exact direction text. Because the table starts full, adding one
 * of the eight seeded directions needs a prior RemoveOrientationFix, or Hashtable.Add throws on
 * the duplicate key.
 */
using System;
using System.Collections.Generic;

namespace WelviVio.HCLoad.XmlData
{
    public class OrientationFixs : System.Collections.Hashtable
    {
        Building parent;

        public OrientationFixs(Building building)
        {
            parent = building;
            // Seeding runs inside the constructor, so every instance starts with all eight
            // directions already present.
            LoadOrientationFixs();
        }

        public Building Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public void AddOrientationFix(OrientationFix orientationFix)
        {
            try
            {
                orientationFix.Parent = this;

                // Direction must be non-null, since Hashtable rejects a null key.
                this.Add(orientationFix.Direction, orientationFix);
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        public void RemoveOrientationFix(string Direction)
        {
            try
            {
                this.Remove(Direction);
                
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        public OrientationFix GetOrientationFix(string Direction)
        {
            try
            {
                // Keys are compared as exact strings, so a name outside the eight seeded ones, or
                // any variant spelling, returns null.
                return (OrientationFix)this[Direction];
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary>
        /// Builds each entry with new OrientationFix(this) and adds it directly under its
        /// Direction, bypassing AddOrientationFix. The FwjXz values mirror east and west: 北 0.1, 东北
        /// 0.1, 东 -0.05, 东南 -0.1, 南 -0.25, 西南 -0.1, 西 -0.05, 西北 0.1.
        /// </summary>
        private void LoadOrientationFixs()
        {
            try
            {
                OrientationFix orientationFix = new OrientationFix(this);
                orientationFix.Direction = "北";
                orientationFix.FwjXz = 0.1;
                this.Add(orientationFix.Direction, orientationFix);
                orientationFix = new OrientationFix(this);
                orientationFix.Direction = "东北";
                orientationFix.FwjXz = 0.1;
                this.Add(orientationFix.Direction, orientationFix);
                orientationFix = new OrientationFix(this);
                orientationFix.Direction = "东";
                orientationFix.FwjXz = -0.05;
                this.Add(orientationFix.Direction, orientationFix);
                orientationFix = new OrientationFix(this);
                orientationFix.Direction = "东南";
                orientationFix.FwjXz = -0.1;
                this.Add(orientationFix.Direction, orientationFix);
                orientationFix = new OrientationFix(this);
                orientationFix.Direction = "南";
                orientationFix.FwjXz = -0.25;
                this.Add(orientationFix.Direction, orientationFix);
                orientationFix = new OrientationFix(this);
                orientationFix.Direction = "西南";
                orientationFix.FwjXz = -0.1;
                this.Add(orientationFix.Direction, orientationFix);
                orientationFix = new OrientationFix(this);
                orientationFix.Direction = "西";
                orientationFix.FwjXz = -0.05;
                this.Add(orientationFix.Direction, orientationFix);
                orientationFix = new OrientationFix(this);
                orientationFix.Direction = "西北";
                orientationFix.FwjXz = 0.1;
                this.Add(orientationFix.Direction, orientationFix);
                
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }
    }
}
