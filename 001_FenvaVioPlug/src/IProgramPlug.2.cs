using FenvaVio.Plug.Model;
using FenvaVio.Plug.Model.Other;

namespace FenvaVio.Plug
{
    /// <summary>
    /// Callback delegates for plugins to use. CallBack&lt;T&gt; covers any other single-argument
    /// case.
    /// </summary>
    public delegate void CallBack();
    public delegate void CallBackBool(bool isTure);
    public delegate void CallBackInt(int code);
    public delegate void CallBackJson(Newtonsoft.Json.Linq.JObject json);
    public delegate void CallBackObject(object obj);
    public delegate void CallBackStr(string str);
    public delegate void CallBack<T>(T elem);



    

}
