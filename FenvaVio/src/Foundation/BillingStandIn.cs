/*
 * Stand-in for the billing service that takes payment for a membership plan, which this program
 * cannot reach: it answers every purchase unpaid, so no membership is ever granted through it.
 */
using Newtonsoft.Json.Linq;

public static class BillingStandIn
{
    /// <summary>Whether the plan was paid for: always unpaid here.</summary>
    public static bool Pay(JToken plan)
    {
        return false;
    }
}
