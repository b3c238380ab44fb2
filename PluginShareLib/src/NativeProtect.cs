/*
 * Declares a private cdecl entry point in a native library that writes ANSI text into a
 * caller-supplied StringBuilder.
 */
using System.Text;
using System.Runtime.InteropServices;

internal class NativeProtect
{
    [DllImport("DraraLinProtect.dll", EntryPoint = "GetPwd", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void GetPwd(int nver, StringBuilder tv);
}
