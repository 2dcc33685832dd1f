/*
 * A plain pair of string Key and Value with no behavior.
 */
namespace FenvaVio.Plug.Model.Other
{
    public class KeyValueEntity
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
