/*
 * Lists discussion subjects for a tag, fetched page by page in the background and appended as the
 * user scrolls. The tag comes from the constructor or, if that is empty, from a navigation
 * parameter on load. The loading animation doubles as a busy flag: LoadPage shows it, both
 * callbacks hide it, and scrolling requests a page only while it is hidden. Picking a subject asks
 * the owning HomePage to navigate to it.
 */
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using FenvaVio.Plug.Model.Community;

namespace Dashboard
{
    /// <summary>
    /// GroupDetailView.xaml 的交互逻辑
    /// </summary>
    public sealed partial class GroupDetailView : PageBase
    {
        string tagName = string.Empty;
        /// <summary>
        /// One-based page number sent with each request; a failed request gives its page back.
        /// </summary>
        int pageIndex = 1;
        public HomePage Owner = null;
        public GroupDetailView()
        {
            this.InitializeComponent();
        }

        public GroupDetailView(HomePage hMainWnd, string tagName)
        {
            Owner = hMainWnd;
            this.tagName = tagName;
            this.InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            bool flag = string.IsNullOrEmpty(this.tagName);
            if (flag)
            {
                // Reached when the parameterless constructor left the tag empty.
                this.tagName = ReadNavigationParam(Localizer.ut(-712787243));
            }
            this.LoadPage();
        }
        private void LoadPage()
        {
            PageQuery<string, int> input = new PageQuery<string, int>(this.tagName, this.pageIndex);
            this.loadingGif.Visibility = Visibility.Visible;
            StartBackgroundJsonCall(Localizer.ut(-712787253), input, OnSubjectsLoaded, OnLoadFailed);
        }
        private void OnSubjectSelected(object josnObj)
        {
            SubjectDetailControl topicControl = josnObj as SubjectDetailControl;
            if (Owner != null)
            {
                Owner.NavigateTo(Localizer.ut(-712787227) + topicControl.GetSubject().SubjectId);
            }
        }
        

        public void AddSubject(SubjectEntity topic)
        {
            SubjectDetailControl topicControl = new SubjectDetailControl();
            topicControl.ShowSubject(topic);
            this.itemPanel.Children.Insert(0, topicControl);
        }

   

    

        private void OnScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            // Changes while the content sits at the very top are ignored, so the initial layout
            // does not fetch a page.
            if (scroller.ContentVerticalOffset <= 0)
            {
                return;
            }
            // Fetches when the offset is within 100 pixels of the bottom: with ScrollableHeight
            // 900 it triggers at offset 800 or more. The hidden-gif check blocks a second request
            // while one is pending.
            if (e.VerticalOffset >= scroller.ScrollableHeight - 100 && loadingGif.Visibility == Visibility.Collapsed)
            {
                pageIndex++;
                LoadPage();
            }
        }

        private void OnSubjectsLoaded(JObject obj)
        {
            List<SubjectEntity> lst = obj[Localizer.ut(-712787359)].ToObject<List<SubjectEntity>>();
            // Removes the oldest children while more than 40 remain: 45 children lose 5, leaving
            // 40 before the new page is appended.
            while(itemPanel.Children.Count - 20 > 20)
            {
                itemPanel.Children.RemoveAt(0);
            }
            foreach (SubjectEntity item in lst)
            {
                SubjectDetailControl topicControl = new SubjectDetailControl();
                topicControl.AddItemSelectedListener(OnSubjectSelected);
                topicControl.ShowSubject(item);
                this.itemPanel.Children.Add(topicControl);
            }
            this.loadingGif.Visibility = Visibility.Collapsed;
        }

        private void OnLoadFailed(string err)
        {
            this.loadingGif.Visibility = Visibility.Collapsed;
            // The failed page is asked for again on the next scroll.
            pageIndex--;
            AppHost.hhv().hii().ShowToast(err, null);
        }
    }
}
