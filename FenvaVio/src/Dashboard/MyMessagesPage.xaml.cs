/*
 * Lists the current user's community messages and opens a post when one is chosen. On load it
 * sends two background requests with the user id. One reply fills MessageStack; the other is
 * handled entirely by delegates held in the static CallbackHolder. Each message becomes a
 * MessageItem that is given its entity and a callback which navigates to the post by its
 * SubjectId.
 */
using ColorTools;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Community;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace Dashboard
{
    /// <summary>
    /// MyMessagesPage.xaml 的交互逻辑
    /// </summary>
    public sealed partial class MyMessagesPage : PageBase
    {
        public MyMessagesPage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs args)
        {
            LoadMessages();

            RequestCommunity();
        }

        // 请求我的社区
        void RequestCommunity() {
            RequestPayload<string> payload = new RequestPayload<string>(AppHost.hhv().hid().userId);
            // Both delegates point at fso on the shared Instance, so this page never reads that
            // reply itself.
            StartBackgroundJsonCall(Localizer.ut(-712786881), payload,
                CallbackHolder.ContentCallback ?? (CallbackHolder.ContentCallback = new CallBackJson(CallbackHolder.Instance.fso)),
                CallbackHolder.RefreshCallback ?? (CallbackHolder.RefreshCallback = new CallBackStr(CallbackHolder.Instance.fso)));
        }


        void LoadMessages()
        {
            // Clearing first keeps repeated loads from duplicating rows; an empty list in the
            // reply leaves the stack empty.
            this.MessageStack.Children.Clear();
            RequestPayload<string> payload = new RequestPayload<string>(AppHost.hhv().hid().userId);
            StartBackgroundJsonCall(Localizer.ut(-712786850), payload, new CallBackJson(resposeJson),
                CallbackHolder.LoadCallback ?? (CallbackHolder.LoadCallback = new CallBackStr(CallbackHolder.Instance.fsp)));
        }

        void resposeJson(JObject jobj) {
            List<MyMessageEntity> myMessageEntity = jobj[Localizer.ut(-712785992)].ToObject <List<MyMessageEntity>>();

            foreach (MyMessageEntity messageEntity in myMessageEntity)
            {
                MessageItem messageItem = new MessageItem();
                messageItem.Bind(messageEntity);
                // Every item shares resposeZm, which tells items apart by the sender it receives.
                messageItem.SetClickCallback(new CallBackObject(resposeZm));
                this.MessageStack.Children.Add(messageItem);
            }
        }

        // 跳转到帖子详情
        void resposeZm(object sender) {

            // The sender is cast with as, so only a MessageItem carries a SubjectId here; the post
            // address is a fixed prefix followed by that id.
            MessageItem messageItem = sender as MessageItem;
            NavigateTo(Localizer.ut(-712787227) + messageItem.GetMessage().SubjectId);


        }
        void Back_Clicked(object sender, EventArgs args)
        {
            GoBackIfPossible();
        }

        [Serializable]
        private sealed partial class CallbackHolder
        {
            /// <summary>
            /// Delegate slots filled on first use and shared by all instances of this page; they
            /// point at Instance, not at a page.
            /// </summary>
            public static CallBackJson ContentCallback;
            public static CallBackStr RefreshCallback;
            public static CallBackStr LoadCallback;
            public static readonly CallbackHolder Instance = new CallbackHolder();

            /// <summary>The community reply: the page reads nothing from it.</summary>
            public void fso(JObject reply) { }

            /// <summary>Failure callbacks of the two requests: each shows the message.</summary>
            public void fso(string message) { MessageBoxHelper.ShowMessage(message); }

            public void fsp(string message) { MessageBoxHelper.ShowMessage(message); }
        }
    }
}
