namespace MamClient2.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Command names shared by all parts; each part adds its own.
    /// </summary>
    public class CommandNames
    {
    }

    /// <summary>
    /// State names shared by all parts; each part adds its own.
    /// </summary>
    public class StateNames
    {
    }
}
