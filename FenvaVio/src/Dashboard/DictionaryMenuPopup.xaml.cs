/*
 * Builds a popup that stacks one control for each enabled dictionary card, in the sorted order of
 * AppHost.hhv().hhx().dictCard. LoadDictionary rebuilds the panel from scratch on each call and
 * keeps a field for each card it creates. It then starts DictInfoLoader for the given key and
 * hands the loaded entry to the header and the cards. The
 * popup hides when closed or when the mouse leaves. Each close path calls hii(), passes a result
 * code to the registered callback once, then clears it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug.Model.Other;
using System.Media;
using System.Windows.Media.Media3D;
using FenvaVio.Plug;

namespace Dashboard
{
    /// <summary>
    /// DictionaryMenuPopup.xaml 的交互逻辑
    /// </summary>
    public sealed partial class DictionaryMenuPopup : BaseWindow
    {
        /// <summary>
        /// Receives a close result. It is cleared after one call, so a caller must register again
        /// before the next close reports to it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        CallBackInt callback;
        public void SetCallback(CallBackInt value)
        {
            this.callback = value;
        }
        public CallBackInt GetCallback()
        {
            return this.callback;
        }

        /// <summary>
        /// Each card field stays null unless that card is enabled, which is why OnMouseLeave
        /// null-checks commentPanel.
        /// </summary>
        private ImageStrip imageStrip = null;
        private WordExplanationPanel explanationPanel = null;
        private ColumnChartView chartView = null;
        private SentenceListView sentenceList = null;
        private CommentPanel commentPanel = null;
        private InfoCard infoCard = null;
        private DictionaryView dictionaryView = null;
        private WordSummaryPanel dictInfoPanel = null;
        private SentenceGridView sentenceGrid = null;


        public DictionaryMenuPopup()
        {
            InitializeComponent();
        }


        public void LoadDictionary(string dictionaryKey)
        {
            // The order of dictCard after sorting decides the order of the cards in ItemsPanel.
            AppHost.hhv().hhx().dictCard.Sort();
            // Old children and every card field are cleared first, so a card disabled since the
            // last call leaves a null field instead of a stale control.
            ItemsPanel.Children.Clear();
            imageStrip = null;
            explanationPanel = null;
            chartView = null;
            sentenceList = null;
            commentPanel = null;
            infoCard = null;
            dictionaryView = null;
            dictInfoPanel = null;
            sentenceGrid = null;
            foreach (var item in AppHost.hhv().hhx().dictCard)
            {
                // Disabled cards are skipped. A key that matches no case adds nothing, and a key
                // listed twice adds two controls, with the field keeping the later one.
                if (!item.enable) continue;
                switch (item.key)
                {
                    // Each guard compares the item key with a localized key; only the first
                    // matching case runs.
                    case string key when key == Localizer.ut(-712807780):
                        imageStrip = new ImageStrip();
                        imageStrip.Margin = new Thickness(0, 10, 0, 10);
                        ItemsPanel.Children.Add(imageStrip);
                        break;
                    case string key when key == Localizer.ut(-712807796):
                        explanationPanel = new WordExplanationPanel();
                        ItemsPanel.Children.Add(explanationPanel);
                        break;
                    case string key when key == Localizer.ut(-712807805):
                        chartView = new ColumnChartView();
                        ItemsPanel.Children.Add(chartView);
                        break;
                    case string key when key == Localizer.ut(-712807757):
                        sentenceList = new SentenceListView();
                        sentenceList.Margin = new Thickness(10);
                        ItemsPanel.Children.Add(sentenceList);
                        break;
                    case string key when key == Localizer.ut(-712817713):
                        commentPanel = new CommentPanel();
                        ItemsPanel.Children.Add(commentPanel);
                        break;
                    case string key when key == Localizer.ut(-712807775):
                        infoCard = new InfoCard();
                        ItemsPanel.Children.Add(infoCard);
                        break;
                    case string key when key == Localizer.ut(-712807728):
                        dictionaryView = new DictionaryView();
                        ItemsPanel.Children.Add(dictionaryView);
                        break;
                    case string key when key == Localizer.ut(-712807739):
                        dictInfoPanel = new WordSummaryPanel();
                        ItemsPanel.Children.Add(dictInfoPanel);
                        break;
                    case string key when key == Localizer.ut(-712807692):
                        sentenceGrid = new SentenceGridView();
                        ItemsPanel.Children.Add(sentenceGrid);
                        break;

                }
            }
            DictInfoLoader.LoadDictInfo(this, dictionaryKey, (info) =>
            {
                // The loaded entry goes to the header and to every card built above; with no
                // entry the header says so and the cards stay empty.
                if (info == null)
                {
                    HeaderBar.ShowError(dictionaryKey);
                    return;
                }
                HeaderBar.ShowDict(info);
                if (imageStrip != null) imageStrip.LoadImage(info.Dict1);
                if (explanationPanel != null) explanationPanel.ShowWordExplanation(info.Dict1);
                if (chartView != null && !string.IsNullOrEmpty(info.Distribution)) chartView.UpdateChart(JsonConvert.DeserializeObject<List<DictPie>>(info.Distribution));
                if (sentenceList != null) sentenceList.ShowSentences(info);
                if (commentPanel != null) commentPanel.LoadWordComments(info.Dict1);
                if (dictionaryView != null) dictionaryView.ShowDescription(info);
                if (dictInfoPanel != null) dictInfoPanel.ShowWord(info);
                if (sentenceGrid != null) sentenceGrid.ShowSentences(info);
            });
        }
        #region 事件

        private void CloseLabel_MouseUp(object sender, MouseButtonEventArgs args)
        {
            // Close button path: reports 0, while CloseConfirmed reports 1 and CloseWithResult
            // passes any code through.
            Hide();
            AppHost.hhv().hii().ResumeRollerSpawning();
            if (this.GetCallback() != null)
            {
                this.GetCallback().Invoke(0);
                this.SetCallback(null);
            }
        }

        void CloseConfirmed()
        {


            Hide();
            AppHost.hhv().hii().ResumeRollerSpawning();
            if (this.GetCallback() != null)
            {
                this.GetCallback().Invoke(1);
                this.SetCallback(null);
            }
        }

        void CloseWithResult(int result)
        {
            Hide();
            AppHost.hhv().hii().ResumeRollerSpawning();
            if (this.GetCallback() != null)
            {
                this.GetCallback().Invoke(result);
                this.SetCallback(null);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs args)
        {
            base.OnMouseLeave(args);

            // cvb works as a one-shot skip: when set, it is cleared and this leave is ignored, and
            // the next leave is handled normally.
            if (cvb)
            {
                cvb = false;
                return;
            }

            // The popup stays open while HeaderBar is expanded or the comment card asks to retry.
            // Hiding here does not invoke the callback, so it stays registered for a later close.
            if (HeaderBar.IsExpanded || (commentPanel != null && commentPanel.ShouldRetry()))
            {
                return;
            }

            Hide();
            AppHost.hhv().hii().ResumeRollerSpawning();
        }
        #endregion

        #region 拖动
        //背景拖动
        private void Background_MouseDown(object sender, MouseButtonEventArgs args)
        {
            cvd(sender, args);

        }
        #endregion

     
    }
}
