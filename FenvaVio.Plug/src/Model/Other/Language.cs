/*
 * Plain two-member enum; with default numbering English is 0 and Chinese is 1.
 */
namespace FenvaVio.Plug.Model.Other
{
    public enum Language
    {
        English,
        Chinese
    }
}
