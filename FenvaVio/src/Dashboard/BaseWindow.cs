using System;
using System.Windows;
using System.Windows.Input;
using FenvaVio.Plug;

namespace Dashboard
{
    /// <summary>
    /// The base of the program's windows (the xaml roots name it as local:BaseWindow). Views.BaseWindow,
    /// DialogWindowBase and DialogBase below are this class under the names other xaml roots use.
    /// </summary>
    public class BaseWindow : Window
    {
        /// <summary>Handled in the subclasses' xaml; the base raises neither.</summary>
        public event EventHandler CloseBack;

        public event EventHandler SaveBack;

        /// <summary>One-shot: a subclass that finds it set in OnMouseLeave clears it and ignores that leave.</summary>
        public bool IgnoreMouseLeave { get; set; }

        public bool cvb { get { return IgnoreMouseLeave; } set { IgnoreMouseLeave = value; } }

        public bool skipMouseLeave { get { return IgnoreMouseLeave; } set { IgnoreMouseLeave = value; } }

        public bool isClickWindowsEvent { get { return IgnoreMouseLeave; } set { IgnoreMouseLeave = value; } }

        /// <summary>
        /// The web API call (ApiClient.ze) on a background thread: jsonCallback gets a JObject answer,
        /// textCallback a string one, on this window's thread.
        /// </summary>
        public void StartBackgroundJsonCall(string name, object payload, CallBackJson jsonCallback, CallBackStr textCallback)
        {
            ApiClient.ze(this, name, payload, jsonCallback, textCallback);
        }

        public void cvd(string name, object payload, CallBackJson jsonCallback, CallBackStr textCallback) { StartBackgroundJsonCall(name, payload, jsonCallback, textCallback); }

        public void PostRequest(string name, object payload, CallBackJson jsonCallback, CallBackStr textCallback) { StartBackgroundJsonCall(name, payload, jsonCallback, textCallback); }

        public void PostJson(string name, object payload, CallBackJson jsonCallback, CallBackStr textCallback) { StartBackgroundJsonCall(name, payload, jsonCallback, textCallback); }

        /// <summary>A horizontal length in device pixels as device-independent units of this window's screen.</summary>
        public double cvd(double x)
        {
            PresentationSource source = PresentationSource.FromVisual(this);
            return source == null ? x : x * source.CompositionTarget.TransformFromDevice.M11;
        }

        /// <summary>A vertical length in device pixels as device-independent units of this window's screen.</summary>
        public double cve(double y)
        {
            PresentationSource source = PresentationSource.FromVisual(this);
            return source == null ? y : y * source.CompositionTarget.TransformFromDevice.M22;
        }

        /// <summary>Drags the window while the left button that was pressed on sender is held.</summary>
        protected void cvd(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }
    }
}

namespace Views
{
    /// <summary>Dashboard.BaseWindow, under the name the Views xaml roots use (clr-namespace:Views).</summary>
    public class BaseWindow : Dashboard.BaseWindow
    {
    }
}

/// <summary>Dashboard.BaseWindow, under the name the global xaml roots of the Views dialogs use.</summary>
public class DialogWindowBase : Dashboard.BaseWindow
{
}

/// <summary>Dashboard.BaseWindow, under the name the global xaml roots of MainWindow and PromptDialog use.</summary>
public class DialogBase : Dashboard.BaseWindow
{
}
