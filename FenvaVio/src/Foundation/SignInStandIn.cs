/*
 * Stand-in for the sign-in service, which this program cannot reach: it gives a local user whose
 * membership is unpaid. AppHost.SetUserToken replaces the user when a server answer brings another.
 */
using System;
using FenvaVio.Plug.Model.Net;

public static class SignInStandIn
{
    public static UserToken LocalUser()
    {
        return new UserToken
        {
            userId = Environment.UserName,
            account = Environment.UserName,
            nickName = Environment.UserName,
            token = string.Empty,
            isVip = false,
            vipExpireDate = DateTime.MinValue,
        };
    }
}
