/*
 * Licensing modes, numbered 1 to 3 to match the integers saved in settings.
 */
namespace WelviVio.Public
{
    /// <summary>
    /// 加密种类
    /// </summary>
    public enum EncryptType
    {
        Trial = 1,
        Standalone,
        Network
    }
    
}
