/*
 * Holds a Building's DefaultWall objects in a Hashtable keyed by each wall's own WallId; unlike
 * the ID-assigning collections, nothing is registered with a database and no ID is generated.
 */
using System;
using System.Collections.Generic;

namespace WelviVio.HCLoad.XmlData
{
    public class DefaultWallCollect : System.Collections.Hashtable
    {
        Building parent;

        public DefaultWallCollect(Building building)
        {
            parent = building;
        }

        public Building Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public void AddDefaultWall(DefaultWall defaultWall)
        {
            try
            {
                // Parent is set before Add, so a duplicate WallId makes Add throw after the wall
                // already points at this collection.
                defaultWall.Parent = this;
                int key = defaultWall.WallId;
                this.Add(key, defaultWall);
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        public void RemoveDefaultWall(int WallId)
        {
            try
            {
                this.Remove(WallId);
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        public DefaultWall GetDefaultWall(int WallId)
        {
            try
            {
                // A missing WallId yields null rather than an exception.
                return (DefaultWall)this[WallId];
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }
    }
}
