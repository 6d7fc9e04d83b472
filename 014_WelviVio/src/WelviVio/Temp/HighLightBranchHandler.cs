/*
 * Declares the event signature for highlighting a branch, with the branch carried in
 * BranchEventArgs.
 */
namespace WelviVio.Temp
{
    public delegate void HighLightBranchHandler(object sender, BranchEventArgs e);
}
