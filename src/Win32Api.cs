/*
 * Imports the user32 function that registers a window message name.
 */
using System.Runtime.InteropServices;

public class Win32Api
{
    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    public static extern uint RegisterWindowMessage(
       string lpString);
}
