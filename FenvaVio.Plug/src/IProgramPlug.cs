/*
 * Contract for plug-ins: ApplicationStart receives the IDictContext with its roller controller,
 * word session and database connections, and the request methods return custom rollers and extra
 * info items, with OnExtendItemClick taking the key of a clicked item.
 */
using FenvaVio.Plug.Model;
using FenvaVio.Plug.Model.Other;
using System.Collections.Generic;

namespace FenvaVio.Plug
{
    public interface IProgramPlug
    {

        /// <summary>
        /// 软件启动需要加载的
        /// </summary>
        /// <param name="context">上下文Dict对象</param>
        void ApplicationStart(IDictContext context);


        /// <summary>
        /// 自定义滚动条信息
        /// </summary>
        /// <returns></returns>
        IRoller[] RequestCustomRollerList();


        /// <summary>
        /// 额外信息项
        /// </summary>
        /// <returns></returns>
        List<ExtendInfo> RequestExtendInfo();

        /// <summary>
        /// 额外信息被点击
        /// </summary>
        /// <param name="key"></param>
        void OnExtendItemClick(string key);


    }

    /// <summary>
    /// Callback shapes for asynchronous results: no argument, bool, int code, JSON object, object
    /// and string, with CallBack&lt;T&gt; for any other single value.
    /// </summary>
    public delegate void CallBack();
    public delegate void CallBackBool(bool isTure);
    public delegate void CallBackInt(int code);
    public delegate void CallBackJson(Newtonsoft.Json.Linq.JObject json);
    public delegate void CallBackObject(object obj);
    public delegate void CallBackStr(string str);
    public delegate void CallBack<T>(T elem);
}
