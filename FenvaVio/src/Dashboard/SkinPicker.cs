/*
 * Lets the user pick a colour skin by clicking one of the SkinItem children of SkinPanel. Handlers
 * are attached when the window loads. A click swaps in the resource dictionary named by the item's
 * SkinKey, so the skin applies at once. It then records that same value in the settings
 * object and passes the whole serialized settings, with the user's token, to cvd.
 */
namespace Dashboard
{
    public sealed partial class SkinPicker : BaseWindow
    {
        public SkinPicker()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs args)
        {
            AttachSkinHandlers();
        }

        private void AttachSkinHandlers()
        {
            // Each child is cast to SkinItem, so any other kind of element in SkinPanel throws
            // when the window loads.
            foreach (SkinItem item in SkinPanel.Children)
            {
                item.MouseDown += new System.Windows.Input.MouseButtonEventHandler(OnSkinMouseDown);
            }
        }

        private void OnSkinMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            SkinItem item = sender as SkinItem;
            System.Windows.ResourceDictionary skin = new System.Windows.ResourceDictionary() { Source = new System.Uri(item.SkinKey, System.UriKind.RelativeOrAbsolute) };
            // Treats slot 0 of the merged dictionaries as the current skin and replaces it; the
            // other merged dictionaries stay as they are.
            System.Windows.Application.Current.Resources.MergedDictionaries[0] = skin;
            AppHost.hhv().hhx().basic.defaultSkin = item.SkinKey;
            RequestPayload<string, string> payload = new RequestPayload<string, string>(AppHost.hhv().hid().token, Newtonsoft.Json.JsonConvert.SerializeObject(AppHost.hhv().hhx()));
            cvd(Localizer.ut(-712817885), payload, Callbacks.JsonCallback ?? (Callbacks.JsonCallback = new FenvaVio.Plug.CallBackJson(Callbacks.Instance.dim)), Callbacks.StringCallback ?? (Callbacks.StringCallback = new FenvaVio.Plug.CallBackStr(Callbacks.Instance.dim)));
        }

        [System.Serializable]
        private sealed partial class Callbacks
        {
            public static FenvaVio.Plug.CallBackJson JsonCallback;
            public static FenvaVio.Plug.CallBackStr StringCallback;
            public static readonly Callbacks Instance = new Callbacks();
            // The save's replies: the skin is already applied, so neither needs doing anything.
            public void dim(Newtonsoft.Json.Linq.JObject result) { }
            public void dim(string message) { }
        }
    }
}
