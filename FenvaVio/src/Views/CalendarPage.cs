/*
 * Builds a review timetable when the page loads. It has a header row of eleven day columns
 * starting today and twenty-four hour rows, each holding one cell per day column. Pending review
 * plans are read once from the database session, filtered against notebook entries, and grouped
 * into cells by ReviewTime. A cell with matches gets a TimeSlotCard showing the count and a
 * tooltip list. Clicking a cell moves the highlight there through the selectedCell field, and
 * clicking a card navigates noteFrame and swaps the timeline views for detailGrid until
 * OnBackToTimelineClick swaps them back.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Chloe;
using FenvaVio.Plug.Model.Spirit4;

namespace Views
{
    public sealed partial class CalendarPage : Page
    {
        /// <summary>
        /// Cell that currently carries the highlight border; it is null until the first cell click,
        /// after which OnCellMouseDown restores the previous cell before highlighting the new one.
        /// </summary>
        private Border selectedCell = null;

        public CalendarPage()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs args)
        {
            DbSession session = AppHost.hhv().hio();

                // IDs of notebook entries whose IsReview is false; plans for these notes are left
                // out of the timetable below.
                var l = session.Query<MyNoteBook>().Where(c => c.IsReview == false).Select(c => c.NoteId).ToList();
                // Only plans with ReviewType 0 and Result 0 are kept, sorted by ReviewTime so each
                // cell's filtered list, and so its tooltip, comes out in time order.
                var l2 =

                    session.Query<ReviewPlan>()
                      .Where(c => c.ReviewType == 0 && c.Result == 0 && l.Contains(c.NoteId) == false)
                      .OrderBy(c => c.ReviewTime).ToList();
                // One grid-line brush shared by every header and cell border created below.
                var brush = new SolidColorBrush(
                    (Color)ColorConverter.ConvertFromString(StringTable.ut(-712812546))
                    );
                // Column i is today plus i days, so the loop covers today and the next ten days;
                // the date goes into Tag so the hour rows can read each column's day back.
                for (int i = 0; i < 11; i++)
                {
                    DateTime t=DateTime.Now;
                    t=t.AddDays(i);
                    var d = t.Date;

                    Border b = new Border();
                    b.Width = 76;
                    b.BorderBrush = brush;
                    b.BorderThickness = new Thickness(0, 1, 1, 1);
                    // The first column shows a fixed label from the table instead of a formatted
                    // date.
                    var tb = new TextBlock()
                    {
                        Text = i == 0 ? StringTable.ut(-712812769) : d.ToString(StringTable.ut(-712812564)),
                        VerticalAlignment = VerticalAlignment.Center,
                        TextAlignment = TextAlignment.Center
                    };
                    b.Child = tb;
                    b.Tag = d;
                    dayHeaderPanel.Children.Add(b);
                }

                // Row i of the hour rows uses date2 plus i hours, and date2 is also the cutoff for
                // the earlier plans added to today's first column below.
                var date2 = System.DateTime.Parse(DateTime.Now.ToString(StringTable.ut(-712812782)));
                for (int i = 0; i < 24; i++)
                {
                    var d = date2.AddHours(i);
                    var b = new Border();
                    b.Width = 76;
                    b.Height = 40;
                    b.BorderBrush = brush;
                    b.BorderThickness = new Thickness(0, 0, 1, 1);
                    var tb = new TextBlock()
                    {
                        Text = d.ToString(StringTable.ut(-712812748)),
                        VerticalAlignment = VerticalAlignment.Center,
                        TextAlignment = TextAlignment.Center
                    };
                    // Bolds the row label whose hour matches the current clock hour.
                    if (d.Hour == DateTime.Now.Hour)
                    {
                        tb.FontWeight = FontWeights.Bold;
                    }
                    b.Child = tb;
                    hourPanel.Children.Add(b);

                    // One horizontal strip per hour row, holding one cell per day column in header
                    // order.
                    StackPanel stpnl = new StackPanel();
                    stpnl.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    stpnl.Height = 40;

                    // Walks the header borders so cell k lines up under day column k and takes its
                    // day from that header's Tag.
                    for (int k = 0; k < dayHeaderPanel.Children.Count; k++)
                    {
                        var item = dayHeaderPanel.Children[k] as Border;

                        Border b2 = new Border();
                        b2.Width = 76;
                        b2.BorderBrush = brush;
                        b2.BorderThickness = new Thickness(0, 0, 1, 1);
                        // Every cell gets the highlight handler; a card placed inside keeps it
                        // from firing by marking its own MouseDown handled.
                        b2.MouseDown += OnCellMouseDown;
                        b2.Background = Brushes.White;

                        var stpnl2 = new StackPanel() { Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
                        b2.Child = stpnl2;

                        var current = (DateTime)item.Tag;
                        var date = current;
                        // date and date1 bound this cell's slot: both are parsed from text built
                        // from the column's day and row d's hour with different trailing pieces
                        // from the table, and plans match when ReviewTime >= date and < date1.
                        date = DateTime.Parse(current.ToString(StringTable.ut(-712812760) + d.ToString(StringTable.ut(-712812710)) + StringTable.ut(-712812717)));
                        var date1 = DateTime.Parse(date.ToString(StringTable.ut(-712812760)+ d.ToString(StringTable.ut(-712812710)) + StringTable.ut(-712812736)));

                        var ts = l2.Where(_ => _.ReviewTime >= date && _.ReviewTime < date1).ToList();

                        // In the first column, when date renders the same as now under the table's
                        // format, plans earlier than date2 are counted in this cell as well.
                        if (k == 0 && date.ToString(StringTable.ut(-712812683)) == DateTime.Now.ToString(StringTable.ut(-712812683)))
                        {
                        var ts2 = l2.Where(_ => _.ReviewTime < date2).ToList();
                            ts.AddRange(ts2);
                        }

                        if (ts.Count > 0)
                        {
                            var mi = new TimeSlotCard();
                            mi.SetTitle(date.ToString(StringTable.ut(-712781425)));
                            mi.Hour = d.Hour.ToString();
                            mi.MouseDown += OnSlotMouseDown;
                            mi.SetText(ts.Count.ToString());
                            // Flags the card when the slot falls on the current day under the
                            // table's format and its hour has already passed, e.g. a slot at hour
                            // 9 seen at 14:00.
                            if (date.ToString(StringTable.ut(-712812698)) == DateTime.Now.ToString(StringTable.ut(-712812698)) && DateTime.Now.Hour > date.Hour)
                            {
                                mi.MarkAlert();
                            }
                            StringBuilder sb = new StringBuilder(StringTable.ut(-712812907));
                            int k2 = 0;
                            // k2 is checked after each append, so the tooltip lists at most twelve
                            // plans; once the twelfth is appended, a closing note with the total
                            // ts.Count is added and the loop stops.
                            foreach (var item2 in ts)
                            {
                                sb.Append(item2.ReviewTime.Value.ToString(StringTable.ut(-712813458)) + StringTable.ut(-712780210) + item2.Word + StringTable.ut(-712782818));
                                if (k2 > 10)
                                {
                                    sb.Append(StringTable.ut(-712812866) + ts.Count + StringTable.ut(-712812879));
                                    break;
                                }
                                k2++;
                            }
                            mi.ToolTip = sb.ToString();
                            stpnl2.Children.Add(mi);
                        }

                        stpnl.Children.Add(b2);
                    }

                    slotRowsPanel.Children.Add(stpnl);
                }

                // The jump to the later rows happens only after hour 12; before then the view
                // stays at the top.
                if (DateTime.Now.Hour > 12)
                {
                    timelineScroll.ScrollToEnd();  //滚动条滚到最下端
                }
        }

        /// <summary>
        /// The URI joins table strings with the card's title, its Hour and the value of
        /// SyncClock.ady(true); the timeline parts are then hidden and detailGrid is shown.
        /// </summary>
        private void OnSlotMouseDown(object source, MouseButtonEventArgs args)
        {
            var sender = source as TimeSlotCard;
            noteFrame.Source = new Uri(StringTable.ut(-712812836) + sender.GetTitle() + StringTable.ut(-712812807) + sender.Hour + StringTable.ut(-712789290) + SyncClock.ady(true).ToString(), UriKind.RelativeOrAbsolute);

            timelineScroll.Visibility = Visibility.Hidden;
            dayHeaderPanel.Visibility = Visibility.Hidden;
            contentBorder.Visibility = Visibility.Hidden;
            detailGrid.Visibility = Visibility.Visible;
            // Marking the event handled stops it from bubbling to the enclosing cell, so
            // OnCellMouseDown does not also run for this click.
            args.Handled = true;
        }

        /// <summary>
        /// Keeps at most one highlighted cell: the previous one goes back to the grid brush and the
        /// right-and-bottom border used when cells are built, then the sender gets another brush
        /// and a border on all four sides.
        /// </summary>
        private void OnCellMouseDown(object sender, MouseButtonEventArgs args)
        {
            if (selectedCell != null)
            {
                var brush = new SolidColorBrush(
                    (Color)ColorConverter.ConvertFromString(StringTable.ut(-712812546))
                    );
                selectedCell.BorderBrush = brush;
                selectedCell.BorderThickness = new Thickness(0, 0, 1, 1);
            }

            selectedCell = sender as Border;
            var brush1 = new SolidColorBrush(
                    (Color)ColorConverter.ConvertFromString(StringTable.ut(-712813029))
                    );
            selectedCell.BorderBrush = brush1;
            selectedCell.BorderThickness = new Thickness(1, 1, 1, 1);
        }

        /// <summary>
        /// Reverses the visibility changes made by OnSlotMouseDown; noteFrame keeps its last
        /// Source.
        /// </summary>
        private void OnBackToTimelineClick(object sender, EventArgs args)
        {
            timelineScroll.Visibility = Visibility.Visible;
            dayHeaderPanel.Visibility = Visibility.Visible;
            contentBorder.Visibility = Visibility.Visible;
            detailGrid.Visibility = Visibility.Hidden;
        }
    }
}
