namespace Hcl
{
    /// <summary>
    /// Windows virtual-key codes the app tests with GetKeyState.
    /// </summary>
    internal enum VKCode
    {
        VK_LBUTTON = 0x01,
    }
}
