namespace appglobal
{
    /// <summary>
    /// One emulator the server exempts from the device check.
    /// </summary>
    public class device_emu_exclusion
    {
    }
}
