/*
 * Carries the HYBranch an event concerns. The constructor stores it as given, null included.
 */
using System;

namespace WelviVio.Temp
{
    public class BranchEventArgs : EventArgs
    {
        public HYBranch Branch;
        public BranchEventArgs(HYBranch branch)
        {
            this.Branch = branch;
        }
    }
}
