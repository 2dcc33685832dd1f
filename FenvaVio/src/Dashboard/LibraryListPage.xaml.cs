/*
 * Shows the word libraries of the resource database as cards, one page at a time, and marks each
 * card by whether the user database already holds a library with the same id. OnLoaded loads both
 * sets once. A filter segment narrows shownLibraries, and ResetPages then sizes the pager and
 * draws page 1; the pager calls ShowPage for the pages after it. ShowPage refills the panel's
 * first cards by index.
 */
namespace Dashboard
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;

    public sealed partial class LibraryListPage : PageBase
    {
        private int pageIndex = 1;

        /// <summary>
        /// 每页显示的数量
        /// </summary>
        private int pageSize = 15;

        /// <summary>
        /// 数据库数据
        /// </summary>
        private List<FenvaVio.Plug.Model.Res.WordLibraryInfo> allLibraries = new List<FenvaVio.Plug.Model.Res.WordLibraryInfo>();

        /// <summary>
        /// 显示数据库数据
        /// </summary>
        private List<FenvaVio.Plug.Model.Res.WordLibraryInfo> shownLibraries = new List<FenvaVio.Plug.Model.Res.WordLibraryInfo>();

        /// <summary>
        /// 记录已经安装的
        /// </summary>
        private Dictionary<string, FenvaVio.Plug.Model.Spirit4.WordLibrary> installed = new Dictionary<string, FenvaVio.Plug.Model.Spirit4.WordLibrary>();

        public LibraryListPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 创建下载列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            //创建数据文件管理上下文
            using (DbSession o = AppHost.GetCurrent().OpenResourceDb())
            {
                // Both sessions are disposed when loading ends; the queries are turned into lists
                // inside them, so the data stays usable afterwards.
                using (DbSession o2 = AppHost.GetCurrent().OpenUserDb())
                {
                    //整个列表
                    this.allLibraries = o.Query<FenvaVio.Plug.Model.Res.WordLibraryInfo>().OrderBy(x => x.CreateTime).ToList();

                    // Keyed by LibraryId so ShowPage can check quickly whether a library is
                    // installed; ToDictionary throws if two installed rows share an id.
                    this.installed = o2.Query<FenvaVio.Plug.Model.Spirit4.WordLibrary>().ToList().ToDictionary(x => x.LibraryId);


                    //共选择赋值
                    this.shownLibraries = allLibraries;

                    //分页回调
                    this.pager.SetPageChanged(ShowPage);

                    //渲染第一页
                    ResetPages();
                }
            }
        }
        /// <summary>
        /// 渲染一页
        /// </summary>
        /// <param name="page"></param>
        private void ShowPage(int page)
        {
            // Pages count from 1. At 15 a page, page 2 skips 15 items and takes items 16 to 30;
            // the last page may hold fewer, and a page past the end gives an empty list.
            List<FenvaVio.Plug.Model.Res.WordLibraryInfo> list = this.shownLibraries.Skip((page - 1) * this.pageSize).Take(this.pageSize).ToList();

            // The cards are filled after the panel holds them; the callback runs only for new cards.
            PanelLoader.EnsureChildren<WordLibraryCard2>(this.cardPanel, list.Count, (_) => { });
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // Card i shows list[i]. Mode 1 marks a library whose id is installed and 0 one
                    // that is not; the installed map is built only in OnLoaded, so it is not
                    // refreshed here.
                    WordLibraryCard2 card = (this.cardPanel.Children[i] as WordLibraryCard2);

                    //生成数据
                    card.SetLibrary(list[i]);

                    //是否已经安装了
                    card.SetMode(this.installed.ContainsKey(list[i].LibraryId) ? 1 : 0);
                }
            }
        }

        private void ResetPages()
        {
            // Reset works out the page count, for example 3 for 40 libraries at 15 a page, and
            // moves the pager to page 1 without calling back, so page 1 is drawn here.
            this.pager.Reset(this.pageSize, this.shownLibraries.Count);

            this.ShowPage(1);
        }

        /// <summary>
        /// Each case except 全部 builds a new filtered list ordered by CreateTime. A text that
        /// matches no case keeps the current list but still goes back to page 1.
        /// </summary>
        private void OnFilterSegmentClick(object sender, string text)
        {
            switch (text)
            {
                case "全部":
                    // Shares the full list itself, which was already ordered by CreateTime when
                    // loaded.
                    this.shownLibraries = this.allLibraries;
                    break;
                case "新添加":
                    this.shownLibraries = this.allLibraries.Where(x => x.IsNew == 1).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "词库":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.词库)).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "引用":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.引用)).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "组合":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.组合)).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "在线":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.在线)).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "本地":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.本地)).OrderBy(x => x.CreateTime).ToList();
                    break;
            }

            ResetPages();
        }
    }
}
