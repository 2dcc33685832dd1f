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
    public sealed class DictRangePage : Page, IComponentConnector
    {
        internal Canvas RangeCanvas;
        internal Border NewDictBorder;
        internal Border ReviewBorder;
        internal Border PracticeBorder;
        internal DictRoller RollerHost;
        private bool contentLoaded;

        public DictRangePage()
        {
            InitializeComponent();
        }

        private int SetNewDictRange(double start, double end)
        {
            AppHost.hhv().hhx().rollerAreas.newdict.start = start;
            AppHost.hhv().hhx().rollerAreas.newdict.end = end;
            NewDictBorder.SetValue(Canvas.TopProperty, RangeCanvas.ActualHeight * start);
            NewDictBorder.Height = RangeCanvas.ActualHeight * end - RangeCanvas.ActualHeight * start;
            return 0;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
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

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!contentLoaded)
            {
                contentLoaded = true;
                Uri resourceLocator = new Uri("/FenvaVio;component/mxzhk/l1li1iilliIi.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        internal Delegate CreateHandler(Type delegateType, string handler)
        {
            Delegate result = Delegate.CreateDelegate(delegateType, this, handler);
            return result;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((DictRangePage)target).Loaded += Page_Loaded;
                    break;
                case 2:
                    RangeCanvas = (Canvas)target;
                    break;
                case 3:
                    NewDictBorder = (Border)target;
                    break;
                case 4:
                    ReviewBorder = (Border)target;
                    break;
                case 5:
                    PracticeBorder = (Border)target;
                    break;
                case 6:
                    RollerHost = (DictRoller)target;
                    break;
                default:
                    contentLoaded = true;
                    break;
            }
        }
    }
}
