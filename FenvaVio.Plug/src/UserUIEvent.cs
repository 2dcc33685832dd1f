/*
 * Delegate signature for UI event handlers that take a sender object and EventParams.
 */
using FenvaVio.Plug.Model.Other;

namespace FenvaVio.Plug
{
    public delegate void UserUIEvent(object obj,EventParams e); 
}
