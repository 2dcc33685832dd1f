using FenvaVio.Plug.Model;
using FenvaVio.Plug.Model.Other;
using System.Collections.Generic;

namespace FenvaVio.Plug
{
    /// <summary>
    /// Plugin contract. ApplicationStart receives the context, the request methods supply custom
    /// rollers and extra items, and OnExtendItemClick receives the key of the clicked item.
    /// </summary>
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
}
