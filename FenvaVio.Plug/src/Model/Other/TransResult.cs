/*
 * A translation result: source and target text with the From and To languages.
 */
using Newtonsoft.Json;

namespace FenvaVio.Plug.Model.Other
{
    public class TransResult
    {
        public Language From { get; set; }
        public Language To { get; set; }

        public string Source { get; set; }

        public string Target { get; set; }
    }
    
    
}
