/*
 * Items that give out their text through GetDropText.
 */
namespace FenvaVio.Plug
{
    public interface IDropItem
    {
        string GetDropText();
    }
}
