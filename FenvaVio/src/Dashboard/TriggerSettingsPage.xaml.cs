/*
 * Edits the automatic trigger markers kept in the app config as positions along a strip. OnLoaded
 * builds one CollapsibleMenu per saved trigger and OnAddTrigger adds a new one; both wire the same
 * click and drag handlers. SaveTriggers turns every marker back into a width fraction plus its
 * operators and saves them with the enabled flag.
 */
#pragma warning disable 1591

namespace Dashboard {
    
    
    public sealed partial class TriggerSettingsPage : PageBase {
        
        public TriggerSettingsPage() {
            InitializeComponent();
        }

        private void OnEnabledClick(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveTriggers();
        }

        /// <summary>
        /// The list is rebuilt from scratch, so any marker no longer on the canvas drops out of the
        /// config.
        /// </summary>
        public void SaveTriggers()
        {
            double screenX;
            FenvaVio.Plug.Model.Other.TriggerItem item;
            var _liTrigger = new System.Collections.Generic.List<FenvaVio.Plug.Model.Other.TriggerItem>();

            foreach (var ctrl in this.TriggerCanvas.Children) {
                var isTrigger = ctrl is CollapsibleMenu;

                if (isTrigger) {                    
                    var trigger = ctrl as CollapsibleMenu;
                    screenX = (double)trigger.GetValue(System.Windows.Controls.Canvas.LeftProperty);
                    // Positions are saved as fractions of the width. Left 150 on a 600-wide canvas
                    // saves 0.25, and OnLoaded maps 0.25 back to 150 at that width.
                    screenX /= TriggerCanvas.ActualWidth;
                    item = new FenvaVio.Plug.Model.Other.TriggerItem();
                    item.screenX = screenX;
                    item.operators = trigger.GetValue();
                    _liTrigger.Add(item);
                }
            }

            AppHost.GetInstance().GetConfig().autoTrigger.enable = EnabledCheck.IsChecked.Value;

            AppHost.GetInstance().GetConfig().autoTrigger.triggers = _liTrigger;
            
            AppHost.GetInstance().hii().SaveConfig();
        }
    
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            EnabledCheck.IsChecked = AppHost.GetInstance().GetConfig().autoTrigger.enable;
            
            var _liTrigger = AppHost.GetInstance().GetConfig().autoTrigger.triggers;

            foreach (var _item in _liTrigger) {
                var trigger = new CollapsibleMenu();
                trigger.Height = TriggerCanvas.ActualHeight;
                double x = TriggerCanvas.ActualWidth * _item.screenX;
                trigger.SetValue(System.Windows.Controls.Canvas.LeftProperty, x);
                trigger.SubscribeClicked(new System.EventHandler(OnTriggerClicked));
                trigger.SubscribeDragged(new System.EventHandler(OnTriggerDragged));
                // Shows the saved operators, which SaveTriggers reads back through GetValue.
                trigger.UpdateLabel(_item.operators);
                TriggerCanvas.Children.Add(trigger);
            }
        }

        private void OnAddTrigger(object sender, System.EventArgs e)
        {
            CollapsibleMenu ctrl = new CollapsibleMenu();
            ctrl.Height = TriggerCanvas.ActualHeight;
    
            // A new marker starts 100 pixels from the left and has no operators label.
            ctrl.SetValue(System.Windows.Controls.Canvas.LeftProperty, 100.0);
            ctrl.SubscribeClicked(new System.EventHandler(OnTriggerClicked));
            ctrl.SubscribeDragged(new System.EventHandler(OnTriggerDragged));
            
            TriggerCanvas.Children.Add(ctrl);            
        }


        private void OnTriggerDragged(object sender, System.EventArgs e)
        {
            var ctrl = sender as CollapsibleMenu;
            var _mouse = e as System.Windows.Input.MouseEventArgs;
            // The marker moves by the pointer's offset from dragStart, in the marker's own
            // coordinates. With Left 200, the pointer at 35 and dragStart at 10, the new Left is
            // 225.
            var pos = _mouse.GetPosition(ctrl);
            var x = (double)ctrl.GetValue(System.Windows.Controls.Canvas.LeftProperty);
            x += pos.X - ctrl.dragStart.X;                        
    
            // A move below 0, or past the width minus 70, is dropped rather than clamped, so the
            // marker stays where it was.
            if (x < 0) {
                return ;
            }
    
            if (x > (TriggerCanvas.ActualWidth - 70)) {
                return ;
            }
            ctrl.SetValue(System.Windows.Controls.Canvas.LeftProperty, x);
        }
    
        private void OnTriggerClicked(object sender, System.EventArgs e)
        {
            var ctrl = sender as CollapsibleMenu;
    
            // A click removes only the marker; the config changes on the next SaveTriggers.
            TriggerCanvas.Children.Remove(ctrl);
        }
    }
}
#pragma warning restore 1591
