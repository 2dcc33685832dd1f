/*
 * Edits the start and end of named dictionary ranges kept in the shared settings under rollerAreas
 * and mirrors some of them as borders on RangeCanvas. Each setter writes the pair into settings
 * first. The new, review and practice setters then place their border with its top at start times
 * the canvas height and its height at the span times the canvas height. The card and root setters
 * only store the values, and on load the stored review range is passed to RollerHost.czo.
 */
using FenvaVio.Plug;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Views
{
    public sealed partial class DictRangePage : Page
    {

        public DictRangePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Start and end act as fractions of the RangeCanvas height. With ActualHeight 400, start
        /// 0.25 and end 0.75 give Top 100 and Height 200, and an end below start would make the
        /// height negative. The method always returns 0.
        /// </summary>
        private int SetNewDictRange(double start, double end)
        {
            AppHost.hhv().hhx().rollerAreas.newdict.start = start;
            AppHost.hhv().hhx().rollerAreas.newdict.end = end;
            // Before the canvas is laid out, ActualHeight is 0, so the border gets top 0 and zero
            // height while the settings still receive the values.
            NewDictBorder.SetValue(Canvas.TopProperty, RangeCanvas.ActualHeight * start);
            NewDictBorder.Height = RangeCanvas.ActualHeight * end - RangeCanvas.ActualHeight * start;
            return 0;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the stored review range is handed to RollerHost when the page loads.
            RollerHost.czo(AppHost.hhv().hhx().rollerAreas.reviewdict.start, AppHost.hhv().hhx().rollerAreas.reviewdict.end);
        }

        private int SetReviewRange(double start, double end)
        {
            AppHost.hhv().hhx().rollerAreas.reviewdict.start = start;
            AppHost.hhv().hhx().rollerAreas.reviewdict.end = end;
            ReviewBorder.SetValue(Canvas.TopProperty, RangeCanvas.ActualHeight * start);
            ReviewBorder.Height = RangeCanvas.ActualHeight * end - RangeCanvas.ActualHeight * start;
            return 0;
        }

        private int SetPracticeRange(double start, double end)
        {
            AppHost.hhv().hhx().rollerAreas.practicedict.start = start;
            AppHost.hhv().hhx().rollerAreas.practicedict.end = end;
            PracticeBorder.SetValue(Canvas.TopProperty, RangeCanvas.ActualHeight * start);
            PracticeBorder.Height = RangeCanvas.ActualHeight * end - RangeCanvas.ActualHeight * start;
            return 0;
        }

        /// <summary>
        /// Unlike the three setters above, no border moves here; only the settings change.
        /// </summary>
        private int SetCardRange(double start, double end)
        {
            AppHost.hhv().hhx().rollerAreas.carddict.start = start;
            AppHost.hhv().hhx().rollerAreas.carddict.end = end;
            return 0;
        }

        private int SetRootRange(double start, double end)
        {
            AppHost.hhv().hhx().rollerAreas.rootdict.start = start;
            AppHost.hhv().hhx().rollerAreas.rootdict.end = end;
            return 0;
        }
    }
}
