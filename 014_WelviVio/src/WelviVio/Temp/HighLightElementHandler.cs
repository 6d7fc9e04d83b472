/*
 * Declares the event signature for highlighting an element, with its ID carried in
 * ElementEventArgs.
 */
namespace WelviVio.Temp
{
    public delegate void HighLightElementHandler(object sender, ElementEventArgs e);
}
