/*
 * Floating card for one word root, stored by Display and read through GetRoot in every handler.
 * The first pointer move passes a time one day ahead to UserWordService.afn, redraws the progress
 * bar and posts the review to the server. OnSizeChanged keeps the ReviewInterval the host returns
 * for the card's coordinates, and OnDismissed uses that interval to pick tomorrow, today or some
 * minutes ahead.
 */
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Local;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    public sealed partial class DictCardView2 : FloatWindowBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MdDictRoot _root;

        private DateTime isTime = DateTime.Now;

        /// <summary>
        /// Set on the first pointer move, so the hover actions run once per card; OnRollerClosed
        /// also reads it to decide whether to remove the card.
        /// </summary>
        bool isHover = false;
        /// <summary>
        /// This is the interval from the latest size change, and OnDismissed reads it to choose the
        /// schedule.
        /// </summary>
        private ReviewInterval AddPlanTime = null;

        public DictCardView2()
        {
            InitializeComponent();
        } 

        public void SetRoot(MdDictRoot value)
        {
            _root = value;
        }

        public MdDictRoot GetRoot()
        {
            return _root;
        }
         
        /// <summary>
        /// Must run before any other handler, since they all dereference GetRoot().
        /// </summary>
        public void Display(MdDictRoot data)
        {
            this.SetRoot(data);
            this.rootTypeText.Text = data.RootTypeStr;
            this.rootNameText.Text = data.RootName;
            this.ReLoadPlanTime();
            ToolTip = data.Describe;
        }

        private void OnCardLoaded(object sender, RoutedEventArgs e)
        {
            ApplySettings();
        }

        public override void HandleRollerPress(FloatWindowBase sender, Point point)
        {
            base.HandleRollerPress(sender, point);  
            AppHost.hhv().hii().PauseRollerSpawning();
            ClickDispatcher.cjj(this.GetRoot(), () => { }, point);
        }

        public override void OnPointerMoved(FloatWindowBase sender, Point point)
        {
            MouseToEnter();
        }
        private void MouseToEnter()
        {
            if (isHover) return;
            isHover = true;
            string _string = string.Format(Localizer.ut(-712834656), this.GetRoot().RootName);
            AppHost.hhv().hii().ShowToast(_string, null);
            UserWordService _ui = new UserWordService();
            _ui.afn(GetRoot(), DateTime.Now.AddDays(1));
            ReLoadPlanTime();
            gotoLearn_RootPage();
        }

        private void gotoLearn_RootPage()
        {
            var _params = new
            {
                clientId = AppHost.hhv().hid().userId,
                URID = GetRoot().URID,
                RootId = GetRoot().RootId,
                ReviewCount = GetRoot().ReviewCount, //选中该单词需要复习的次数（而不是当天需要复习的次数）
                ViewCount = GetRoot().ViewCount, //完整查看单词释义的次数
                CurrReviewTime = System.DateTime.Now.ToString(Localizer.ut(-712782428)), //当前复习时间
                OriginalReviewTime = GetRoot().ReviewTime, //上一次复习时间
            };
            // Both callbacks are empty, so nothing here uses the response.
            ApiClient.ze(this, Localizer.ut(-712834527), _params, x => { }, x => { });
        }

        private void ReLoadPlanTime()
        {
            // The float cast keeps the division from truncating: ReviewCount 10 on a 200-pixel
            // track gives 0.4 × 200 = 80 pixels. Before layout, ActualWidth is 0, so the bar stays
            // empty.
            float _bufferf = this.GetRoot().ReviewCount / (float)25; 
            double _bufferd = this.progressTrack.ActualWidth;
            this.progressBar.Width = _bufferd * _bufferf;
        }

        public override void OnRollerClosed(FloatWindowBase sender)
        {
            // Only a card that was hovered is removed when the roller closes.
            if (isHover)
            {
                this.FadeOut(new CallBack(RemoveFromRoller));
            }
        } 

        protected override void OnSizeChanged(double _x, double _y)
        {
            AppHost.hhv().hii().ShowPopupView();
            // This local shares the field's name, so below, the bare name is the new interval and
            // this.AddPlanTime is the previous one.
            ReviewInterval AddPlanTime = AppHost.hhv().hii().HitTestPopupView(_x, _y);

            if (AddPlanTime == null && this.AddPlanTime != null) this.AddPlanTime.dwh(false);

            if (this.AddPlanTime != null)
            {
                if (this.AddPlanTime.Equals(AddPlanTime)) return;
                // The previous interval gets dwh(false) only while its hmi() is true, and then the
                // new one gets dwh(true).
                if (this.AddPlanTime.hmi()) this.AddPlanTime.dwh(false);
            }
            this.AddPlanTime = AddPlanTime;
            if (this.AddPlanTime != null) this.AddPlanTime.dwh(true);
        } 

        protected override void OnDismissed()
        {
            AppHost.hhv().hii().HidePopupView();
            // Nothing is scheduled unless the remembered interval exists and its hmi() is true.
            if (AddPlanTime != null && AddPlanTime.hmi())
            {
                this.AddPlanTime.dwh(false);
                this.FadeOut(new CallBack(RemoveAfterPlan));

                UserWordService _ui = new UserWordService();
                // Minute doubles as a code: -1 and -2 select the fixed cases, and any other value
                // is an offset, so 30 gives DateTime.Now.AddMinutes(30).
                if (AddPlanTime.Minute == -1) //计划为明天
                {  
                    _ui.afn(GetRoot(), DateTime.Now.AddDays(1));
                    gotoLearn_RootPage();

                    string _string = string.Format(Localizer.ut(-712834656), this.GetRoot().RootName);
                    AppHost.hhv().hii().ShowToast(_string, null);
                }
                else if (AddPlanTime.Minute == -2) //计划为今天
                {
                    _ui.afp(GetRoot());
                    gotoLearn_RootPage();

                    string _string = string.Format(Localizer.ut(-712834613), this.GetRoot().RootName);
                    AppHost.hhv().hii().ShowToast(_string, null);
                }
                else
                {
                    // Unlike the two fixed cases, this branch posts nothing to the server, and its
                    // message shows the root's ReviewTime.
                    _ui.afn(GetRoot(), DateTime.Now.AddMinutes(AddPlanTime.Minute));
                    string _string = string.Format(Localizer.ut(-712834792), this.GetRoot().ReviewTime);
                    AppHost.hhv().hii().ShowToast(_string, null);
                }
            }
        } 

        /// <summary>
        /// This runs on Loaded, and both axes take the same factor, which keeps the card's
        /// proportions.
        /// </summary>
        public override void ApplySettings()
        {
            rollerScale.ScaleX = AppHost.hhv().hhx().basic.rollerScaleSize;
            rollerScale.ScaleY = AppHost.hhv().hhx().basic.rollerScaleSize;
        }

        private void RemoveFromRoller()
        {
            AppHost.hhv().hii().DelWordEle(this);
        }

        private void RemoveAfterPlan()
        {
            AppHost.hhv().hii().DelWordEle(this);
        }
    }
}
