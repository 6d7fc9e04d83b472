/*
 * Carries the integer element ID an event concerns, stored unchanged.
 */
using System;

namespace WelviVio.Temp
{
    public class ElementEventArgs : EventArgs
    {
        public int ElementId;
        public ElementEventArgs(int elemId)
        {
            this.ElementId = elemId;
        }
    }
}
