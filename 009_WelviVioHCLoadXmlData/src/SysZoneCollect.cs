/*
 * Keeps the SysZoneRoom entries of one Room in a Hashtable keyed by each entry's ID, and points
 * every added entry back to this collection through its Parent.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace WelviVio.HCLoad.XmlData
{
    public class SysZoneCollect : Hashtable
    {
        Room parent;

        public SysZoneCollect(Room room)
        {
            parent = room;
        }
        public Room Parent
        {
            set { parent = value; }
            get { return parent; }
        }

        public int AddSysZoneRoom(SysZoneRoom sysZoneRoom)
        {
            try
            {
                int nTmp = sysZoneRoom.ID;
                // Parent is set before the Add, so an entry rejected for a duplicate ID still
                // points here; the error is wrapped.
                sysZoneRoom.Parent = this;
                base.Add(nTmp, sysZoneRoom);
                return nTmp;
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        public void RemoveSysZoneRoom(int ID)
        {
            try
            {
                base.Remove(ID);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        public SysZoneRoom GetSysZoneRoom(int ID)
        {
            try
            {
                // An unknown ID gives null rather than an error.
                return (SysZoneRoom)(base[ID]);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }
    }
}
