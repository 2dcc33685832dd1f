/*
 * Delegate signature for click handlers that take a sender object and a string key.
 */
namespace FenvaVio.Plug
{
    public delegate void OnButtonClick(object obj, string key);
}
