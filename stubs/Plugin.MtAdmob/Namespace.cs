// The app's pages import namespace Plugin.MtAdmob without using anything from it; this type only
// makes that namespace exist in the stand-in assembly.
namespace Plugin.MtAdmob
{
    internal static class Namespace
    {
    }
}
