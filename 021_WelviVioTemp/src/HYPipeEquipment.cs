/*
 * A terminal subclass that only sets its Name to a fixed label.
 */
namespace WelviVio.Temp
{
    public class HYPipeEquipment:HYTerminal
    {
        public HYPipeEquipment()
        {
            Name = "设备";
        }
    }
}
