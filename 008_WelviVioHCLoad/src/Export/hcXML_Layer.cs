/*
 * Declares an empty internal class with no members.
 */
namespace WelviVio.HCLoad.Export
{
    class hcXML_Layer
    {
    }
}
