/*
 * Declares an empty public class with no members in the plugin's root namespace.
 */
namespace FenvaVio.Plug
{
    public class Delegates
    {
    }

}
