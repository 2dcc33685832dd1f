/*
 * Edits a layout made of two stacked layers: a RichTextBox (DrawingCanvas) for free text and a
 * Canvas (currColoring) holding positioned blocks, which are plain TextBoxes, SoundLabel image
 * blocks and ClickableLabel code blocks. SwitchMode raises one layer above the other. Blocks come
 * from dragging toolbar tools, pasting images or choosing from the gallery. A click on a block
 * goes through currColoring_MouseDown, which moves the single ResizableFrame onto it and calls
 * SelectElement to show the matching toolbar; toolbar handlers then act on lib_RichTextBoxItem.
 * BuildContentJson and LoadContent turn the rich text plus the block list into JSON and back, and
 * MyResLibraryItem carries that JSON for saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Chloe;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;

/***
 * 绘图版块
 * *****/
namespace Dashboard
{
    public sealed partial class TextEditorPanel : UserControl, BoundsTarget
    {
        /// <summary>
        /// Holds whatever SelectElement last received: a TextBox, SoundLabel, ClickableLabel, the
        /// RichTextBox, or null. Toolbar handlers cast it to their own block type, relying on
        /// SelectElement having made only that toolbar visible.
        /// </summary>
        private Object lib_RichTextBoxItem = null; //当前选中的元素
        /// <summary>
        /// Set only while OnToolMouseDown is inside DoDragDrop; OnToolQueryContinueDrag refreshes
        /// it on every drag step, and it is reset to null once the drag returns.
        /// </summary>
        private AdornerLayer myAdornerLayer = null; //拖放时使用的图形变换引用
        /// <summary>
        /// The one selection frame on currColoring. OnLoaded creates it, or ClearEditor does if it
        /// runs first. Clears keep it, and it is moved onto whichever block is selected rather than
        /// being rebuilt.
        /// </summary>
        private ResizableFrame selectionFrame = null; //选中框
        /// <summary>
        /// The item last passed to LoadItem; saving, sharing, downloading and the library panel all
        /// read or write through it and return early or warn while it is null.
        /// </summary>
        private MyResLibraryItem currentItem = null; //当前称心内容件
        /// <summary>
        /// The highlighted tile of the BkColors strip; OnLoaded sets it to bkColor1 and
        /// OnColorTileMouseDown swaps it.
        /// </summary>
        private HoverTile selectedColorTile = null; //当前选中的图块样式

        public TextEditorPanel()
        {
            InitializeComponent();
        }
        //画布空白处点击 切换到文本编辑
        private void OnCanvasMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Raising DrawingCanvas first makes the rich text layer the one that takes the
            // following input.
            SwitchMode(0);//切换到DrawingCanvas
            Point position = e.GetPosition(this.currColoring);
            // The click point is measured against currColoring, truncated to int and passed to
            // NativeWindowApi.yl together with the handle of the window that hosts DrawingCanvas;
            // the cast expects an HwndSource-backed window.
            HwndSource source = (HwndSource)HwndSource.FromDependencyObject(this.DrawingCanvas);
            IntPtr handle = source.Handle;
            NativeWindowApi.yl(handle, (int)position.X, (int)position.Y);
            e.Handled = true;
        }
        //文本框 可点击获焦
        private void OnTextBlockPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            // Selects the box through the shared click path; because e is not null here, that path
            // also marks the event handled and focuses the box.
            this.currColoring_MouseDown(sender, e);
            e.Handled = true;
            // OnFrameDoubleClick sets Focusable back to true, so a double click on the frame is
            // the way back into typing.
            textBox.Focusable = false; //防止因为字体变化影响位置，所以这里会采用点击时将内容框锁定为不可编辑状态
        }
        //可粘贴新的图片块的文本框
        private void OnTextBlockPreviewKeyDown(object sender, KeyEventArgs e)
        {
            //判断 Ctrl+V
            if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control) && e.Key == Key.V)
            {
                // Modifiers must equal Control exactly, so Ctrl+Shift+V is not caught. Text wins
                // over images: the image is read only when GetText gives null or empty, so a
                // clipboard holding both pastes as ordinary text.
                string text = Clipboard.GetText();//文本
                BitmapSource image = null;//图片
                if (string.IsNullOrEmpty(text))
                {
                    image = Clipboard.GetImage();
                }
                if (image != null)
                {
                    //图片粘帖
                    string path = FileHelper.EnsureDirectory("tempImg") + "\\" + Guid.NewGuid().ToString() + ".png";
                    // The bitmap gets a fresh GUID-named .png path under the tempImg directory
                    // returned by FileHelper.EnsureDirectory; ListChunker.awf is called with the
                    // bitmap and that path before the same path is given to SetSource.
                    ListChunker.awf(image, path);

                    // Image blocks created this way always start at Canvas.Left 50 and Canvas.Top
                    // 50.
                    double position = 50;

                    SoundLabel imageBlock = new SoundLabel();
                    imageBlock.ToolTip = ResourceStrings.ut(-712771472);
                    imageBlock.SetValue(Canvas.LeftProperty, position);
                    imageBlock.SetValue(Canvas.TopProperty, position);
                    imageBlock.MouseDown += new MouseButtonEventHandler(currColoring_MouseDown);
                    imageBlock.Tag = "img";
                    imageBlock.SetSource(path);
                    this.currColoring.Children.Add(imageBlock);
                    // UpdateLayout gives the new block its ActualWidth and ActualHeight, which
                    // currColoring_MouseDown copies onto the frame.
                    this.currColoring.UpdateLayout();
                    currColoring_MouseDown(imageBlock, null);//让新生成的图片块获取焦点
                    // The text box that received Ctrl+V is taken off the canvas, so the pasted
                    // image takes its place; the key is marked handled only on this image path.
                    this.currColoring.Children.Remove(sender as UIElement);
                    e.Handled = true;
                }
            }
        }
        //文本块获焦
        private void OnTextBlockGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Attached to text boxes created by a drop, so focusing one shows the text toolbar and
            // syncs its bold and size buttons with the box.
            SelectElement(textBox);
        }

        //文本块失去焦点
        private void OnTextBlockLostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            //删除空内容的文本块
            if (textBox.Text.Trim() == string.Empty)
            {
                // A box whose text is empty or only whitespace is removed from the canvas as soon
                // as it loses focus.
                this.currColoring.Children.Remove(textBox);
            }
            else
            {
                //调整宽度到最佳大小
                FormattedText formattedText = EditorTextHelper.MeasureText(textBox);
                // Shrinks the box to its measured text width plus 5 only when that width is under
                // 300: a measured 120 gives Width 125, while a measured 320 leaves the width as it
                // was.
                if (formattedText.Width < 300)
                {
                    textBox.Width = formattedText.Width + 5;
                }
            }
        }
        //加粗
        private void OnTextBoldClick(object sender, EventArgs e)
        {
            // Every toolbar handler returns at once while nothing is selected.
            if (lib_RichTextBoxItem == null)
            {
                return;
            }
            // The button is toggled first and the weight is then taken from its new state, so the
            // button and the box stay in step.
            this.textBoldButton.IsHighlighted = !this.textBoldButton.IsHighlighted;
            TextBox textBox = lib_RichTextBoxItem as TextBox;
            if (this.textBoldButton.IsHighlighted)
            {
                textBox.FontWeight = FontWeights.Bold;
            }
            else
            {
                textBox.FontWeight = FontWeights.Normal;
            }
        }
        //字体放大
        private void OnTextSizeClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }
            this.textSizeButton.IsHighlighted = !this.textSizeButton.IsHighlighted;//初始未放大
            TextBox textBox = lib_RichTextBoxItem as TextBox;
            if (this.textSizeButton.IsHighlighted)
            {
                // The size button switches between exactly 18 and 14; SelectElement only
                // highlights it again for a size of exactly 18.
                textBox.FontSize = 18;
            }
            else
            {
                textBox.FontSize = 14;

            }

        }
        //文字的颜色
        private void OnTextColorClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }
            Window window = Window.GetWindow(this);
            // The button's top-left corner, turned into window coordinates, is the anchor for
            // placing the colour picker.
            Point position = this.textColorButton.TranslatePoint(new Point(), window);

            TextBox textBox = lib_RichTextBoxItem as TextBox;

            // The colour is copied into a new brush that the box takes before the picker gets it,
            // so the picker works on an unfrozen brush owned by this box alone rather than a
            // shared one.
            SolidColorBrush brush = new SolidColorBrush((textBox.Foreground as SolidColorBrush).Color);
            textBox.Foreground = brush;

            ColorPickerDialog picker = new ColorPickerDialog(brush);
            // The picker's right and bottom edges land at the button's top-left corner: with
            // window.Left 100, a button X of 400 and a picker width of 300, picker.Left is 200 and
            // its right edge sits at 500.
            picker.Left = window.Left + position.X - picker.Width;
            picker.Top = window.Top + position.Y - picker.Height;
            picker.WindowStartupLocation = WindowStartupLocation.Manual;
            // Show is non-modal, so this handler returns while the picker stays open.
            picker.Show();
        }
        //背景颜色
        private void OnTextBackgroundClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }

            Window window = Window.GetWindow(this);
            Point position = this.textBackgroundButton.TranslatePoint(new Point(), window);
            TextBox textBox = lib_RichTextBoxItem as TextBox;
            // Same copy step as for the text colour; a box made by a drop starts with
            // Brushes.Transparent and gets its own brush here.
            SolidColorBrush brush = new SolidColorBrush((textBox.Background as SolidColorBrush).Color);
            textBox.Background = brush;

            ColorPickerDialog picker = new ColorPickerDialog(brush);
            picker.Left = window.Left + position.X - picker.Width;
            picker.Top = window.Top + position.Y - picker.Height;
            picker.WindowStartupLocation = WindowStartupLocation.Manual;
            picker.Show();
        }

        //设置当前选择的元素
        private void SelectElement(Object element)
        {
            // Stored before the null check, so SelectElement(null) clears the selection as well as
            // hiding the toolbars.
            lib_RichTextBoxItem = element;
            //隐藏当前所有样式块 （后面再显示对应的）
            foreach (StackPanel toolbar in this.tools.Children)
            {
                // Every child of tools is cast to StackPanel and collapsed; at most one toolbar is
                // made visible again below.
                toolbar.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (element == null)
            {
                return;
            }

            // Matching is by exact runtime type, so a subclass of any of these types shows no
            // toolbar.
            if (element.GetType().Equals(typeof(TextBox)))
            {
                this.textToolbar.Visibility = System.Windows.Visibility.Visible;
                TextBox textBox = element as TextBox;
                // The toolbar buttons are synced from the selected box: bold only for
                // FontWeights.Bold, size only for a size of exactly 18.
                this.textBoldButton.IsHighlighted = textBox.FontWeight == FontWeights.Bold;

                this.textSizeButton.IsHighlighted = textBox.FontSize == 18;

            }
            else if (element.GetType().Equals(typeof(SoundLabel)))
            {
                this.imageToolbar.Visibility = System.Windows.Visibility.Visible;
            }
            else if (element.GetType().Equals(typeof(ClickableLabel)))
            {
                this.codeToolbar.Visibility = System.Windows.Visibility.Visible;
            }
            else if (element.GetType().Equals(typeof(RichTextBox)))
            {
                this.richTextToolbar.Visibility = System.Windows.Visibility.Visible;
            }

        }

        // Handles the Loaded event of the UserControl control.
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Any exception during setup is swallowed, which can leave the panel only partly
            // wired.
            try
            {
                Window window = Window.GetWindow(this);
                // The key hook sits on the whole window, so arrow keys and Delete reach
                // OnWindowPreviewKeyDown wherever focus is inside that window.
                window.PreviewKeyDown += new KeyEventHandler(OnWindowPreviewKeyDown);

                // Starts with no selection and every toolbar collapsed.
                SelectElement(null);

                // Add the adorner to the design canvas where the element will be dragged over.  
                this.selectionFrame = new ResizableFrame();
                // The panel is given to the frame as its BoundsTarget; the SetLeft, SetTop,
                // SetWidth and SetHeight members further down are empty.
                this.selectionFrame.SetBoundsTarget(this);
                this.selectionFrame.Visibility = Visibility.Collapsed;
                this.selectionFrame.MouseDown += new MouseButtonEventHandler(this.OnFrameMouseDown);
                // Z-index 999 keeps the frame above the blocks on currColoring so it receives
                // clicks before them.
                this.selectionFrame.SetValue(Panel.ZIndexProperty, 999);
                this.selectionFrame.MouseDoubleClick += new MouseButtonEventHandler(this.OnFrameDoubleClick);
                // ClearEditor keeps this frame when it empties the canvas.
                this.currColoring.Children.Add(selectionFrame);

                foreach (NoticeBanner tool in this.toolItems.Children)
                {
                    //装饰条 跳过
                    if (ListChunker.awf(tool.Tag.ToString(), new string[] { "hxt1", "hxt2" }))
                    {
                        // Tools for which ListChunker.awf returns true when given the tag and the
                        // two decoration tags "hxt1" and "hxt2" are decoration bars and get no
                        // drag handlers.
                        continue;
                    }
                    tool.AllowDrop = true;
                    tool.QueryContinueDrag += new QueryContinueDragEventHandler(this.OnToolQueryContinueDrag);
                    // Each remaining tool starts a drag on mouse down; its Tag string becomes the
                    // drag data that OnCanvasDrop switches on.
                    tool.MouseDown += new MouseButtonEventHandler(this.OnToolMouseDown);
                }

                this.currColoring.Drop += new DragEventHandler(this.OnCanvasDrop);

                // bkColor1 becomes the current tile without its highlight being set here.
                this.selectedColorTile = this.bkColor1;
                //图块样式栏 设置应用代理
                foreach (HoverTile tile in this.BkColors.Children)
                {
                    // Every tile in BkColors shares the same click handler.
                    tile.MouseDown += new MouseButtonEventHandler(this.OnColorTileMouseDown);
                }
            }
            catch
            {

            }



        }
        //切换当前颜色板
        private void OnColorTileMouseDown(Object sender, MouseButtonEventArgs e)
        {
            // The previous tile loses its highlight before the clicked one gains it, so at most
            // one tile shows as selected; the colour hint is hidden on every tile click.
            if (this.selectedColorTile != null)
            {
                //选择状态恢复
                this.selectedColorTile.IsHighlighted = false;
            }
            this.selectedColorTile = sender as HoverTile;
            this.selectedColorTile.IsHighlighted = true;
            //隐藏
            this.colorHint.Visibility = Visibility.Hidden;
        }
        //选中框点击
        private void OnFrameMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the frame reselects its host element, which refreshes the toolbar without
            // moving the frame.
            this.SelectElement(selectionFrame.GetHostElement());
            e.Handled = true;
        }




        // 开始拖动
        private void OnToolMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //按下是鼠标左键时执行操作  
            if (e.ChangedButton == MouseButton.Left)
            {
                // Raising currColoring above the rich text layer lets it receive the Drop.
                this.SwitchMode(1);
                NoticeBanner tool = sender as NoticeBanner;
                DragAdorner adorner = new DragAdorner(tool);
                // The adorner goes on the layer found for the tool itself, and the layer is kept
                // so that the drag callbacks can refresh it.
                this.myAdornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(tool);
                //给图形变换引用设置图形变换
                this.myAdornerLayer.Add(adorner);

                // The tool's Tag text ("txt", "img" or "q") is the only data carried by the drag.
                DataObject dataObject = new DataObject();
                //设置拖动时的显示信息
                dataObject.SetText(tool.Tag.ToString());

                //进入拖动操作  
                DragDrop.DoDragDrop(tool, dataObject, DragDropEffects.Copy);
                //从图形变换引用移除图形变换
                this.myAdornerLayer.Remove(adorner);
                // DoDragDrop blocks until the drop or cancel is done, so the adorner is removed
                // only after OnCanvasDrop has run.
                this.myAdornerLayer = null;
            }
        }
        //拖动时执行
        private void OnToolQueryContinueDrag(object sender, System.Windows.QueryContinueDragEventArgs e)
        {
            // Called again and again during the drag and relies on myAdornerLayer having been set
            // in OnToolMouseDown.
            this.myAdornerLayer.Update();
        }
        //拖动完执行（放下时）
        private void OnCanvasDrop(object sender, DragEventArgs e)
        {
            // The drop point, relative to currColoring, becomes the new block's Canvas.Left and
            // Canvas.Top.
            Point position = e.GetPosition(this.currColoring);
            DataObject dataObject = e.Data as DataObject;
            // Any tag other than the three cases below is ignored, and nothing is created.
            string tag = dataObject.GetText();
            switch (tag)
            {
                case "txt":

                    TextBox _textbox = new System.Windows.Controls.TextBox();
                    _textbox.SetValue(Canvas.LeftProperty, position.X);
                    _textbox.SetValue(Canvas.TopProperty, position.Y);
                    // The width fills the rest of the canvas minus 10: on a 600-wide canvas, a
                    // drop at X 150 gives 440. OnTextBlockLostFocus may shrink it later.
                    _textbox.Width = this.currColoring.ActualWidth - position.X - 10;

                    _textbox.AcceptsReturn = true;
                    _textbox.BorderThickness = new Thickness(0);
                    _textbox.Background = Brushes.Transparent;
                    _textbox.FontSize = 14;


                    _textbox.TextWrapping = TextWrapping.Wrap;
                    // Blocks made here get both focus handlers, so focusing them selects them and
                    // leaving them empty removes them.
                    _textbox.LostFocus += new RoutedEventHandler(OnTextBlockLostFocus);
                    _textbox.GotFocus += new RoutedEventHandler(OnTextBlockGotFocus);
                    _textbox.PreviewMouseDown += new MouseButtonEventHandler(OnTextBlockPreviewMouseDown);
                    _textbox.PreviewKeyDown += new KeyEventHandler(OnTextBlockPreviewKeyDown);
                    // The tag decides how BuildContentJson writes the block out.
                    _textbox.Tag = "txt";
                    this.currColoring.Children.Add(_textbox);
                    // Focusing the new box starts typing at once and, through GotFocus, shows the
                    // text toolbar.
                    _textbox.Focus();

                    // The frame is hidden while the fresh box is being typed into.
                    this.selectionFrame.Visibility = Visibility.Collapsed;
                    break;
                case "img":
                    SoundLabel imageBlock = new SoundLabel();
                    imageBlock.ToolTip = ResourceStrings.ut(-712771472);
                    imageBlock.SetValue(Canvas.LeftProperty, position.X);
                    imageBlock.SetValue(Canvas.TopProperty, position.Y);
                    imageBlock.MouseDown += new MouseButtonEventHandler(currColoring_MouseDown);
                    imageBlock.Tag = tag;
                    imageBlock.Cursor = Cursors.AppStarting;
                    this.currColoring.Children.Add(imageBlock);

                    this.currColoring.UpdateLayout(); //防止无法选中
                    // With a null event argument currColoring_MouseDown only places the frame and
                    // selects; it neither marks anything handled nor moves focus.
                    currColoring_MouseDown(imageBlock, null);//让新生成的图片块获取焦点

                    break;
                case "q":
                    ClickableLabel codeBlock = new ClickableLabel();
                    codeBlock.ToolTip = ResourceStrings.ut(-712770639);
                    codeBlock.SetValue(Canvas.LeftProperty, position.X);
                    codeBlock.SetValue(Canvas.TopProperty, position.Y);
                    codeBlock.MouseDown += new MouseButtonEventHandler(currColoring_MouseDown);
                    codeBlock.Tag = tag;
                    codeBlock.Cursor = Cursors.AppStarting;
                    this.currColoring.Children.Add(codeBlock);

                    this.currColoring.UpdateLayout(); //防止无法选中
                    // Same steps as for image blocks; the frame gets the code-block handle state
                    // because the block is a ClickableLabel.
                    currColoring_MouseDown(codeBlock, null);//让新生成的编码块获取焦点

                    break;
                default: break;
            }
        }
        //对象获取焦点
        private void currColoring_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The sender must be a FrameworkElement on currColoring; its attached Canvas.Left and
            // Canvas.Top place the frame.
            FrameworkElement element = sender as FrameworkElement;

            //设置选中框
            Double left = (Double)element.GetValue(Canvas.LeftProperty);//X  
            Double top = (Double)element.GetValue(Canvas.TopProperty);//Y
            this.selectionFrame.SetValue(Canvas.LeftProperty, left);
            this.selectionFrame.SetValue(Canvas.TopProperty, top);
            // Actual sizes are read, so the block must already be laid out; the code that adds
            // blocks runs UpdateLayout before calling here.
            this.selectionFrame.Width = element.ActualWidth;
            this.selectionFrame.Height = element.ActualHeight;

            this.selectionFrame.Visibility = Visibility.Visible;
            // The host is remembered; OnFrameMouseDown, OnFrameDoubleClick and DeleteSelected read
            // it back.
            this.selectionFrame.SetHostElement(element);
            this.selectionFrame.Focus();//焦点
            //选择框模式设置
            if (element.GetType().Equals(typeof(ClickableLabel)))
            {
                // Code blocks get handle state 1 and every other block gets 0.
                this.selectionFrame.SetHandleState(1);
            }
            else
            {
                this.selectionFrame.SetHandleState(0);
            }

            SelectElement(element);

            // Only real mouse events are marked handled and move focus to the element; calls made
            // from code pass null.
            if (e != null)
            {
                e.Handled = true;
                element.Focus();
            }

        }

        //选中框双击
        private void OnFrameDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Marked handled first, so a double click on the frame goes no further whatever button
            // was used.
            e.Handled = true;
            //按下是鼠标左键时执行操作  
            if (e.ChangedButton == MouseButton.Left)
            {
                //双击进入编辑文本模式
                TextBox textBox = this.selectionFrame.GetHostElement() as TextBox;
                // Only text boxes enter typing mode; for other hosts the double click ends here.
                if (textBox != null)
                {
                    // Hiding the frame and restoring Focusable undoes the lock set in
                    // OnTextBlockPreviewMouseDown, so the caret can be placed in the box.
                    this.selectionFrame.Visibility = Visibility.Collapsed;
                    textBox.Focusable = true;
                    textBox.Focus();
                    e.Handled = true;
                }
            }

        }
        /// <summary>
        /// The BoundsTarget members are empty, so any bounds the frame reports back to this panel
        /// change nothing here.
        /// </summary>
        public void SetLeft(double value) { }
        public void SetTop(double value) { }
        public void SetWidth(double value) { }
        public void SetHeight(double value) { }

        //键盘按下时操作
        private void OnWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys act only while a block is selected; none is ever marked handled, so each key
            // also reaches the focused control.
            if (this.selectionFrame.Visibility != Visibility.Visible)
                return;

            double left = 0.0;
            double top = 0.0;
            switch (e.Key)
            {
                //方向操作
                case Key.Left:
                    // Plain arrows move the frame by 1 unit and, with exactly Shift held, resize
                    // it instead: Left at Canvas.Left 40 moves it to 39, while Shift+Left on a
                    // width of 120 makes it 119.
                    left = (double)this.selectionFrame.GetValue(Canvas.LeftProperty);
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        selectionFrame.SetWidthValue(selectionFrame.Width - 1.0);
                    }
                    else
                    {
                        selectionFrame.SetLeftValue(left - 1);
                    }

                    break;

                // Up and Down do the same on the vertical axis, changing Canvas.Top or, with
                // Shift, Height.
                case Key.Up:
                    top = (double)this.selectionFrame.GetValue(Canvas.TopProperty);
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        selectionFrame.SetHeightValue(selectionFrame.Height - 1.0);
                    }
                    else
                    {
                        selectionFrame.SetTopValue(top - 1);
                    }
                    break;
                case Key.Right:
                    left = (double)this.selectionFrame.GetValue(Canvas.LeftProperty);
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        selectionFrame.SetWidthValue(selectionFrame.Width + 1.0);
                    }
                    else
                    {
                        selectionFrame.SetLeftValue(left + 1);
                    }
                    break;
                case Key.Down:
                    top = (double)this.selectionFrame.GetValue(Canvas.TopProperty);
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        selectionFrame.SetHeightValue(selectionFrame.Height + 1.0);
                    }
                    else
                    {
                        selectionFrame.SetTopValue(top + 1);
                    }
                    break;
                //Delete操作
                case Key.Delete:
                    // Delete removes the selected block through the frame's host.
                    DeleteSelected();
                    break;


            }
        }

        private void DeleteSelected()
        {
            if (this.selectionFrame.Visibility != Visibility.Visible)
                return;
            // Only the host is removed; the frame stays on the canvas, collapsed, ready for the
            // next selection.
            this.currColoring.Children.Remove(selectionFrame.GetHostElement());
            this.selectionFrame.Visibility = Visibility.Collapsed;
        }


        //替换当前选中图片
        private void OnReplaceImageClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }

            //在文件选择框确定时执行事件  
            var target = lib_RichTextBoxItem as SoundLabel;
            //显示文件选择框
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string directory = FileHelper.EnsureDirectory("tempImg") + "\\";
                string fileName = Guid.NewGuid().ToString() + ".png";
                string path = directory + fileName;
                // The chosen file is copied into tempImg under a fresh GUID name, so the block
                // points at the copy rather than at the original. The name ends in .png whatever
                // the source format is.
                File.Copy(openFileDialog.FileName, path);

                try
                {
                    // If the copy cannot be set as the block's source, the user gets a message and
                    // the copied file stays in tempImg.
                    target.SetSource(path);
                }
                catch
                {
                    MessageBoxHelper.ShowMessage(ResourceStrings.ut(-712829592));
                }

            }

        }

        //粘贴板的图片生成新对象（贴到当前对象中）
        private void OnPasteImageClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }
            //生成新图片
            SoundLabel target = lib_RichTextBoxItem as SoundLabel;
            BitmapSource image = null;
            image = Clipboard.GetImage();
            // Nothing changes when the clipboard holds no image.
            if (image == null)
            {
                return;
            }

            string path = FileHelper.EnsureDirectory("tempImg") + "\\" + Guid.NewGuid().ToString() + ".png";
            ListChunker.awf(image, path);

            // Unlike the Ctrl+V paths, this replaces the picture of the selected block rather than
            // adding a new block.
            target.SetSource(path);
        }
        //图库图片选择
        private void OnGalleryImageClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }
            //获取图库
            Window window = Window.GetWindow(this);
            // Hiding a modal window ends its ShowDialog, so the window is shown again the way it was.
            bool modeless = !ComponentDispatcher.IsThreadModal;
            // The panel's window is hidden while the gallery is open and brought back after it
            // closes.
            window.Hide();
            SoundLabel target = lib_RichTextBoxItem as SoundLabel;
            ImageResourceDialog gallery = new ImageResourceDialog();
            // dbb is set to false on the gallery before it is shown.
            gallery.dbb = false;
            // The nullable dialog result is read with .Value, and only a true result changes the
            // block.
            if (gallery.ShowDialog().Value)
            {
                target.SetSource(gallery.ImagePath);
            }
            // On the ShowDialog branch this call blocks until the window is closed again.
            if (modeless) window.Show(); else window.ShowDialog();
        }
        //还原选中的称心图
        public void LoadItem(MyResLibraryItem item)
        {
            // currentItem is replaced even when the new item has no content, so later saves go to
            // this item.
            this.currentItem = item;
            //无内容就清空
            if (this.currentItem == null || string.IsNullOrEmpty(currentItem.Content))
            {
                // A null item or one with empty Content gives a blank editor.
                ClearEditor(); //清空
                return;
            }

            //还原
            try
            {

                // Parse and load errors are swallowed; because LoadContent clears the editor
                // first, a failure partway through leaves only the blocks built before it.
                JObject content = JObject.Parse(currentItem.Content);
                LoadContent(content);
            }
            catch (Exception)
            {

            }
        }


        //获取要保存的json内容
        public string BuildContentJson()
        {
            JArray elements = new JArray();
            foreach (FrameworkElement element in this.currColoring.Children)
            {

                // Children whose Tag is null are left out of the output.
                if (element.Tag == null)
                {
                    continue;
                }
                string tag = element.Tag.ToString();

                //每个元件都有这些属性
                JObject json = new JObject();
                json.Add("tag", tag);
                json.Add("width", element.Width);

                // A text box with no explicit Height is measured, and the measured height is
                // written back to the box itself, so building the JSON also sets that box's height
                // on screen.
                if (Double.IsNaN(element.Height) && element.GetType().Equals(typeof(System.Windows.Controls.TextBox)))
                {
                    FormattedText formattedText = EditorTextHelper.MeasureText((TextBox)element);
                    element.Height = formattedText.Height;
                }


                json.Add("height", element.Height);


                switch (tag)
                {
                    case "txt":
                        TextBox textBox = element as TextBox;
                        json.Add("left", (double)element.GetValue(Canvas.LeftProperty));
                        json.Add("top", (double)element.GetValue(Canvas.TopProperty));
                        json.Add("fontSize", textBox.FontSize);
                        json.Add("text", textBox.Text);
                        // The alignment enum is stored as its int value and cast back by
                        // LoadContent.
                        json.Add("TextAlignment", (Int32)textBox.TextAlignment);//文本对齐方式
                        // Brushes are stored through JsonConvert.SerializeObject; ParseBrush trims
                        // the surrounding quotes before converting them back.
                        json.Add("eColor", JsonConvert.SerializeObject((textBox.Foreground as SolidColorBrush)));
                        json.Add("bkColor", JsonConvert.SerializeObject((textBox.Background as SolidColorBrush)));
                        // The key "Il11lIIlii1l" holds true when the weight is Bold, and
                        // LoadContent reads the same key back.
                        json.Add("Il11lIIlii1l", textBox.FontWeight == FontWeights.Bold);
                        break;
                    case "img":
                        SoundLabel imageBlock = element as SoundLabel;
                        json.Add("left", (double)element.GetValue(Canvas.LeftProperty));
                        json.Add("top", (double)element.GetValue(Canvas.TopProperty));
                        json.Add("imgPath", imageBlock.GetSource());
                        break;
                    case "q":
                        ClickableLabel codeBlock = element as ClickableLabel;
                        json.Add("left", (double)element.GetValue(Canvas.LeftProperty));
                        json.Add("top", (double)element.GetValue(Canvas.TopProperty));
                        // Code blocks store their link string under "icon".
                        json.Add("icon", codeBlock.GetLink());
                        break;
                    default: break;

                }

                //最后放入
                elements.Add(json);
            }

            JObject result = new JObject();
            // "instruction" carries what ContentRenderer.SerializeRichText makes of DrawingCanvas,
            // and LoadContent hands it back to ContentRenderer.Render.
            result.Add("instruction", ContentRenderer.SerializeRichText(this.DrawingCanvas));//文本说明
            result.Add("coloring", elements);//元件json数据

            // The result is compact JSON whose two members, "instruction" and "coloring", are what
            // LoadContent expects.
            return result.ToString(Newtonsoft.Json.Formatting.None);
        }
        //根据称心内容件还原配置信息
        public void LoadContent(JObject content)
        {

            //每次还原配置先清空
            ClearEditor();
            String tag;//元组件类型
            // "coloring" must be present as an array; without it the loop below throws.
            JArray elements = content["coloring"] as JArray;

            //文本说明
            if (content["instruction"] != null)
            {
                // An empty instruction leaves the rich text area as ClearEditor left it.
                string instruction = content["instruction"].ToString();
                if (!string.IsNullOrEmpty(instruction))
                {
                    ContentRenderer.Render(this.DrawingCanvas, instruction);
                }
            }
            //元素数组
            foreach (JToken item in elements)
            {
                // Each entry needs a "tag"; tags other than "txt", "img" and "q" are skipped.
                tag = item["tag"].ToString();
                switch (tag)
                {
                    case "txt":
                        System.Windows.Controls.TextBox textBox = new System.Windows.Controls.TextBox();

                        // Text entries must have text, left, top, width, height, fontSize, eColor
                        // and TextAlignment, while bkColor and the bold key are optional.
                        textBox.Text = item["text"].ToString();
                        textBox.ToolTip = ResourceStrings.ut(-712771492);
                        textBox.SetValue(Canvas.LeftProperty, Double.Parse(item["left"].ToString()));
                        textBox.SetValue(Canvas.TopProperty, Double.Parse(item["top"].ToString()));
                        textBox.Width = Double.Parse(item["width"].ToString());
                        textBox.Height = Double.Parse(item["height"].ToString());

                        textBox.TextWrapping = TextWrapping.Wrap;
                        textBox.FontSize = Double.Parse(item["fontSize"].ToString());

                        textBox.AcceptsReturn = true;
                        textBox.BorderThickness = new Thickness(0);
                        textBox.PreviewMouseDown += new MouseButtonEventHandler(OnTextBlockPreviewMouseDown);
                        textBox.PreviewKeyDown += new KeyEventHandler(OnTextBlockPreviewKeyDown);

                        textBox.Tag = tag;
                        // ParseBrush gives null when the stored colour cannot be converted, and
                        // that null is assigned as the brush.
                        textBox.Foreground = this.ParseBrush(item["eColor"].ToString());
                        textBox.TextAlignment = (TextAlignment)Int32.Parse(item["TextAlignment"].ToString());

                        //不存在值的话 跳过背景的配置
                        if (item["bkColor"] != null)
                        {
                            textBox.Background = this.ParseBrush(item["bkColor"].ToString());
                        }
                        //处理加粗状态
                        if (item["Il11lIIlii1l"] != null && Boolean.Parse(item["Il11lIIlii1l"].ToString()))
                        {
                            textBox.FontWeight = FontWeights.Bold;
                        }

                        this.currColoring.Children.Add(textBox);
                        break;
                    case "img":
                        SoundLabel imageBlock = new SoundLabel();

                        imageBlock.ToolTip = ResourceStrings.ut(-712771472);
                        imageBlock.SetValue(Canvas.LeftProperty, Double.Parse(item["left"].ToString()));
                        imageBlock.SetValue(Canvas.TopProperty, Double.Parse(item["top"].ToString()));
                        imageBlock.Width = Double.Parse(item["width"].ToString());
                        imageBlock.Height = Double.Parse(item["height"].ToString());
                        imageBlock.MouseDown += new MouseButtonEventHandler(currColoring_MouseDown);
                        imageBlock.Tag = tag;//标识类型为图片
                        // A missing or empty "imgPath" leaves the image block without a source.
                        if (item["imgPath"] != null && item["imgPath"].ToString() != string.Empty)
                        {
                            imageBlock.SetSource(item["imgPath"].ToString());
                        }
                        this.currColoring.Children.Add(imageBlock);
                        break;
                    case "q":
                        ClickableLabel codeBlock = new ClickableLabel();
                        codeBlock.ToolTip = ResourceStrings.ut(-712770639);
                        codeBlock.SetValue(Canvas.LeftProperty, Double.Parse(item["left"].ToString()));
                        codeBlock.SetValue(Canvas.TopProperty, Double.Parse(item["top"].ToString()));
                        codeBlock.Width = Double.Parse(item["width"].ToString());
                        codeBlock.Height = Double.Parse(item["height"].ToString());
                        codeBlock.MouseDown += new MouseButtonEventHandler(currColoring_MouseDown);
                        codeBlock.Tag = tag;//标识类型为编码
                        // Code entries must have an "icon" value, which becomes the block's link.
                        codeBlock.SetLink(item["icon"].ToString());

                        this.currColoring.Children.Add(codeBlock);
                        break;
                    default: break;
                }



            }
            // Laying out once at the end gives every restored block its actual size before
            // anything selects or hit-tests it.
            this.currColoring.UpdateLayout();
        }

        //清空操作编辑区
        private void ClearEditor()
        {
            // The rich text layer is emptied along with the blocks.
            this.DrawingCanvas.Document.Blocks.Clear();

            // This lets ClearEditor work even when it runs before OnLoaded has created the frame.
            if (this.selectionFrame == null)
            {
                selectionFrame = new ResizableFrame();
                selectionFrame.SetBoundsTarget(this);
                selectionFrame.Visibility = Visibility.Collapsed;
                selectionFrame.MouseDown += new MouseButtonEventHandler(this.OnFrameMouseDown);
                selectionFrame.SetValue(Panel.ZIndexProperty, 999);
                selectionFrame.MouseDoubleClick += new MouseButtonEventHandler(this.OnFrameDoubleClick);
                this.currColoring.Children.Add(selectionFrame);
            }
            selectionFrame.Visibility = Visibility.Collapsed;
            //清除所有对象
            for (int index = this.currColoring.Children.Count - 1; index > -1; index--)
            {
                // The loop walks backwards, so removing a child does not shift the children still
                // to be visited.
                UIElement child = this.currColoring.Children[index];

                // The frame and any RichTextBox child are kept, and every other child is removed.
                if (child.GetType().Equals(selectionFrame.GetType()) || child.GetType().Equals(typeof(RichTextBox)))
                {
                    continue;
                }
                this.currColoring.Children.Remove(child);
            }


        }
        //根据text生成颜色
        private SolidColorBrush ParseBrush(string text)
        {
            try
            {
                // For example, "\"#FF336699\"" loses its quotes to give "#FF336699", and the
                // replace turns that into "#336699", an opaque colour; a value with another alpha,
                // such as "#80336699", is converted unchanged.
                SolidColorBrush _SolidColorBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(text.Trim('"').Replace("#FF", "#")));
                return _SolidColorBrush;
            }
            catch
            {
                // Any conversion failure gives null instead of an exception.
                return null;
            }

        }



        //应用(保存到数据库)
        public void SaveToServer()
        {
            //没有根据就不做操作
            if (this.currentItem == null)
            {
                // Without a loaded item there is nothing to save into.
                return;
            }
            //将元素数据写入到数据模型
            string content = this.BuildContentJson();
            //保存数据
            DbSession session = AppHost.hhv().hio();
            // The entity is tracked before its fields change, so every change below is made on an
            // entity the session already follows.
            session.TrackEntity(currentItem);
            currentItem.Content = content;
            // SyncVersion.ady(true) gives the version stored with the content; CreateLocalItem
            // uses the same call.
            currentItem.SynchVersion = SyncVersion.ady(true);
            currentItem.UserId = AppHost.hhv().hid().userId;
            session.Update(currentItem);
        }
        //本地保存 生成新的数据模型
        public MyResLibraryItem CreateLocalItem()
        {
            //将元素数据写入到本地数据模型
            string content = this.BuildContentJson();
            // The new item is not saved here; the caller receives it with only Content,
            // SynchVersion and UserId set.
            MyResLibraryItem item = new MyResLibraryItem();
            item.Content = content;
            item.SynchVersion = SyncVersion.ady(true);
            item.UserId = AppHost.hhv().hid().userId;
            return item;
        }
        ///保存
        private void OnSaveClick(object sender, MouseButtonEventArgs e)
        {
            this.SaveToServer();
        }



        //替换当前选中编码块的图标
        private void OnReplaceCodeIconClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }
            //在文件选择框确定时执行事件  
            var target = lib_RichTextBoxItem as ClickableLabel;
            //显示文件选择框
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string directory = FileHelper.EnsureDirectory("qrImg") + "\\";
                string fileName = Guid.NewGuid().ToString() + ".png";
                string path = directory + fileName;
                File.Copy(openFileDialog.FileName, path);
                // Only the file name, not the full path, is stored as the code block's link.
                target.SetLink(Path.GetFileName(path));
                try
                {
                    // Errors from ExternalLauncher.LoadImage are ignored, and by that point the
                    // link has already been set.
                    ExternalLauncher.LoadImage(path);
                }
                catch
                {

                }

            }
        }
        //编辑编码内容
        private void OnEditCodeTextClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }
            ClickableLabel target = lib_RichTextBoxItem as ClickableLabel;
            EditItemDialog dialog = new EditItemDialog();
            // The dialog is preset with a resource string before it is shown.
            dialog.SetValueText(ResourceStrings.ut(-712829818));
            if (dialog.ShowDialog() == true)
            {
                // The link changes only when the dialog returns true.
                target.SetLink(dialog.GetDraftText());
            }
        }

        //链接二维码生成
        private void OnGenerateQrClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }
            ClickableLabel target = lib_RichTextBoxItem as ClickableLabel;
            QrCodeGeneratorDialog qrDialog = new QrCodeGeneratorDialog();
            if (qrDialog.ShowDialog() == true)
            {
                string directory = FileHelper.EnsureDirectory("qrImg") + "\\";
                string fileName = Guid.NewGuid().ToString() + ".png";
                string path = directory + fileName;
                // The image the QR dialog returns is copied into qrImg under a fresh GUID name, as
                // with a chosen icon file.
                File.Copy(qrDialog.ImagePath, path);
                target.SetLink(Path.GetFileName(path));
                try
                {
                    ExternalLauncher.LoadImage(path);
                }
                catch
                {

                }
            }

        }

        //预览
        private void OnPreviewCodeClick(object sender, EventArgs e)
        {
            if (lib_RichTextBoxItem == null)
            {
                return;
            }
            ClickableLabel target = lib_RichTextBoxItem as ClickableLabel;
            if (string.IsNullOrEmpty(target.GetLink()))
            {
                // An empty link shows a message and nothing is previewed.
                MessageBoxHelper.ShowMessage(ResourceStrings.ut(-712829791));
                return;
            }

            // The current link is passed to ExternalLauncher.aim together with this panel.
            ExternalLauncher.aim(this, target.GetLink());
        }
        //下载到本地
        private void OnDownloadClick(object sender, MouseButtonEventArgs e)
        {
            if (this.currentItem == null)
            {
                MessageBoxHelper.ShowMessage(ResourceStrings.ut(-712829746));
                return;
            }
            // This lookup uses the session from AppHost.hhv().hiu(), not the one that SaveToServer
            // uses.
            DbSession session = AppHost.hhv().hiu();
            // The local entry is found by matching Word against the item's ItemName.
            WordDescribe wordDescribe = session.Query<WordDescribe>().Where(item => item.Word == currentItem.ItemName).FirstOrDefault();
            // A word with no local entry that TextClassifier calls English is fetched online: the
            // toast comes first, the fetch is queued through UiDispatcher.Async, and this handler
            // returns without loading anything yet.
            if (wordDescribe == null && TextClassifier.IsEnglishWord(currentItem.ItemName))
            {
                AppHost.hhv().hii().ShowToast("“" + currentItem.ItemName + "”", null);
                UiDispatcher.Async(() =>
                {
                    FetchDictInfo();
                });
                return;
            }
            if (wordDescribe == null)
            {
                // Any other word with no local entry only shows a message.
                MessageBoxHelper.ShowMessage("“" + currentItem.ItemName + "”无效，没有下载到相关内容");
                return;
            }

            LoadDictInfo(wordDescribe.DictInfo);

        }
        //根据词条信息还原
        private void LoadDictInfo(DictInfo dictInfo)
        {
            // The JObject that RowBuilder.arn returns is loaded like saved content, replacing
            // whatever the editor held.
            JObject content = RowBuilder.arn(dictInfo);
            LoadContent(content);
        }
        //后台获取词条内容
        private void FetchDictInfo()
        {
            // DictInfoLoader.FetchOnline returning null is the signal that nothing was found.
            DictInfo dictInfo = DictInfoLoader.FetchOnline(currentItem.ItemName);
            if (dictInfo == null)
            {
                // Both outcomes go back through the control's Dispatcher, so the UI is changed on
                // its own thread whichever thread Async used for this method.
                this.Dispatcher.Invoke(new Action(ShowMissingContentNotice));
            }
            else
            {
                this.Dispatcher.Invoke(new Action(() => this.LoadDictInfo(dictInfo)));
            }
        }
        //没有获取到内容时的提示
        private void ShowMissingContentNotice()
        {
            AppHost.hhv().hii().ShowToast("“" + currentItem.ItemName + "”默认文字内容", null);
        }
        //检查是否已经存在内容
        public bool HasContent()
        {
            //内容为空(选中框不算内容)
            if (this.currColoring.Children.Cast<UIElement>().All(child => child == this.selectionFrame))
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        //插入图库图片
        private void OnInsertImageMouseUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            //获取图库
            Window window = Window.GetWindow(this);
            bool modeless = !ComponentDispatcher.IsThreadModal;
            window.Hide();

            ImageResourceDialog gallery = new ImageResourceDialog();
            gallery.dbb = false;
            // On cancel the window is brought back before returning, so it never stays hidden.
            if (!gallery.ShowDialog().Value)
            {
                if (modeless) window.Show(); else window.ShowDialog();
                return;
            }
            double position = 50;
            SoundLabel imageBlock = new SoundLabel();

            imageBlock.ToolTip = ResourceStrings.ut(-712771472);
            imageBlock.SetValue(Canvas.LeftProperty, position);
            imageBlock.SetValue(Canvas.TopProperty, position);

            imageBlock.MouseDown += new MouseButtonEventHandler(currColoring_MouseDown);
            imageBlock.Tag = "img";//标识类型为图片
            // The gallery's ImagePath is used as it is, without a copy into tempImg.
            imageBlock.SetSource(gallery.ImagePath);
            this.currColoring.Children.Add(imageBlock);
            this.currColoring.UpdateLayout();
            currColoring_MouseDown(imageBlock, null);//让新生成的图片块获取焦点
            // The window comes back only after the new block is added and selected.
            if (modeless)
            {
                window.Show();
            }
            else
            {
                window.ShowDialog();
            }

        }

        //传入包含图片相对地址的字符串(属于该组件的项目录下)
        public void AddImage(string imagePath)
        {
            // Unlike the other ways of adding images, this neither selects the new block nor
            // switches mode; the caller supplies the path as it is.
            double position = 50.0; //固定生成到以此位置为起点
            SoundLabel imageBlock = new SoundLabel();

            imageBlock.ToolTip = ResourceStrings.ut(-712771472);
            imageBlock.SetValue(Canvas.LeftProperty, position);
            imageBlock.SetValue(Canvas.TopProperty, position);
            imageBlock.MouseDown += new MouseButtonEventHandler(this.currColoring_MouseDown);
            imageBlock.Tag = "img";//标识类型为图片
            imageBlock.SetSource(imagePath);
            this.currColoring.Children.Add(imageBlock);
            this.currColoring.UpdateLayout();
        }


        //从库选择绘图
        public void ShowLibraryPanel()
        {
            // The panel opens only for an item that has an ItemId.
            if (this.currentItem == null || string.IsNullOrEmpty(currentItem.ItemId))
            {
                return;
            }
            DbSession session = AppHost.hhv().hio();
            // The library is looked up by the current item's ResId, and its ResName becomes the
            // panel title.
            MyResLibrary library = session.Query<MyResLibrary>().Where(item => item.ResId == currentItem.ResId).FirstOrDefault();

            this.libraryTitle.Text = library.ResName;
            //获取关联条件
            ResLibraryRepository repository = new ResLibraryRepository();
            // Items of type "txt" related to the current ItemName are listed from the repository.
            List<MyResLibraryItem> items = repository.ListItemsByIdAndType(session, currentItem.ItemName, "txt");
            // The list is kept in the title's Tag so that OnLibraryActionMouseUp can read it back.
            this.libraryTitle.Tag = items;
            this.libraryPanel.Visibility = Visibility.Visible; //显示绘图编辑层
            // The close and apply handlers are attached each time the panel is shown.
            this.libraryClose.MouseUp += new MouseButtonEventHandler(this.OnLibraryCloseMouseUp);
            this.libraryAction.MouseUp += new MouseButtonEventHandler(this.OnLibraryActionMouseUp);
        }

        //关闭绘图库选择层
        private void OnLibraryCloseMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.libraryPanel.Visibility = Visibility.Collapsed;
        }

        //采用库中的第一个绘图
        private void OnLibraryActionMouseUp(object sender, MouseButtonEventArgs e)
        {
            List<MyResLibraryItem> items = this.libraryTitle.Tag as List<MyResLibraryItem>;
            // The first item with non-empty Content is loaded; if there is none the panel just
            // closes and the editor is left unchanged.
            MyResLibraryItem drawing = items.FirstOrDefault(item => !string.IsNullOrEmpty(item.Content));
            if (drawing != null)
            {
                LoadContent(JObject.Parse(drawing.Content));
            }
            this.libraryPanel.Visibility = Visibility.Collapsed;
        }

        //分享成功
        private void OnShareResponse(JObject json)
        {
            // The reply's JSON is not read; only a tip with the item name is shown.
            AppHost.hhv().hii().ShowTip("“" + currentItem.ItemName + "”");
        }

        //分享失败：显示服务器的答复
        private void OnShareMessage(string message)
        {
            AppHost.hhv().hii().ShowToast(message, null);
        }

        //分享当前内容
        private void OnShareMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Sharing needs a loaded item with an ItemId.
            if (this.currentItem == null || string.IsNullOrEmpty(currentItem.ItemId))
            {
                MessageBoxHelper.ShowMessage(ResourceStrings.ut(-712829701));
                return;
            }
            EditItemDialog dialog = new EditItemDialog();
            dialog.SetNameText(ResourceStrings.ut(-712829728));
            // The draft text is a resource format string filled in with the item name.
            dialog.SetDraftText(string.Format(ResourceStrings.ut(-712829939), currentItem.ItemName));
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            // Saving first makes currentItem.Content hold the latest JSON before it goes into the
            // request.
            this.SaveToServer();
            // The request holds eight strings, including the user id, the text from the dialog,
            // the saved content and the item name.
            GroupSaveRequest<string, string, string, string, string, string, string, string> request = new GroupSaveRequest<string, string, string, string, string, string, string, string>(
                ResourceStrings.ut(-712829898),
                AppHost.hhv().hid().userId,
                dialog.GetDraftText(),
                currentItem.Content,
                string.Empty,
                ResourceStrings.ut(-712818362),
                ResourceStrings.ut(-712777134) + currentItem.ItemName,
                currentItem.ItemName);
            // ApiClient.ze sends the request and reports back through OnShareResponse or
            // OnShareMessage.
            ApiClient.ze(this, ResourceStrings.ut(-712786380), request, new CallBackJson(OnShareResponse), new CallBackStr(OnShareMessage));
        }

        //富文本区域禁止拖入
        private void OnRichTextPreviewDrop(object sender, DragEventArgs e)
        {
            // Nothing can be dropped onto the rich text area; tool drags go to currColoring.
            e.Effects = DragDropEffects.None;
        }

        //切换编辑模式 0:文本绘制 1:图块绘制
        private void SwitchMode(int mode)
        {
            // SwitchMode(0) puts DrawingCanvas at 99 and currColoring at 0, and SwitchMode(1) does
            // the reverse; any other value leaves both at 0 and takes the else branch.
            this.DrawingCanvas.SetValue(Panel.ZIndexProperty, mode == 0 ? 99 : 0);
            this.currColoring.SetValue(Panel.ZIndexProperty, mode == 1 ? 99 : 0);
            //文本绘制
            if (mode == 0)
            {
                this.DrawingCanvas.Focus();
                // In text mode the frame is hidden and the rich text toolbar is made visible.
                this.selectionFrame.Visibility = Visibility.Collapsed;
                if (this.richTextToolbar.Visibility != System.Windows.Visibility.Visible)
                {
                    this.richTextToolbar.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else //图块绘制
            {
                // In block mode focusSink takes keyboard focus away from the rich text area.
                this.focusSink.Focus();
            }

        }

        //对象快捷切换
        private void OnRichTextPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The click is tested against every block in currColoring coordinates, so a block
            // under the rich text layer can still be picked.
            Point position = e.GetPosition(this.currColoring);
            foreach (FrameworkElement element in this.currColoring.Children)
            {
                if (element.Equals(this.selectionFrame))
                {
                    continue;
                }
                Double left = (Double)element.GetValue(Canvas.LeftProperty);//X  
                Double top = (Double)element.GetValue(Canvas.TopProperty);//Y
                Double width = element.ActualWidth;
                Double height = element.ActualHeight;
                // The test is half-open: a block at Left 10 with ActualWidth 100 catches X from 10
                // up to, but not including, 110. The first match in Children order wins.
                if (position.X >= left && position.Y >= top && position.X < (left + width) && position.Y < (top + height))
                {
                    //切换到图块绘制后选中
                    this.SwitchMode(1);
                    // A real event is passed on, so the block is focused and the click is marked
                    // handled.
                    this.currColoring_MouseDown(element, e);
                    e.Handled = true;
                    break;
                }
            }
        }
        //富文本可编辑区获焦
        private void OnRichTextGotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the rich text area selects it, which shows only the rich text toolbar.
            this.SelectElement(this.DrawingCanvas);
        }

        //字体加粗
        private void OnRichBoldClick(object sender, EventArgs e)
        {
            if (this.DrawingCanvas.Selection == null)
            {
                return;
            }
            // As with the text box buttons, the toggle comes first and the weight applied follows
            // the button's new state.
            this.richBoldButton.IsHighlighted = !this.richBoldButton.IsHighlighted;
            if (this.richBoldButton.IsHighlighted)
            {
                this.DrawingCanvas.Selection.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            }
            else
            {
                this.DrawingCanvas.Selection.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Normal);
            }
        }
        //字体大小
        private void OnRichSizeClick(object sender, EventArgs e)
        {
            if (this.DrawingCanvas.Selection == null)
            {
                return;
            }

            this.richSizeButton.IsHighlighted = !this.richSizeButton.IsHighlighted;
            if (this.richSizeButton.IsHighlighted)
            {
                // Sizes switch between 25 and 14; OnRichSelectionChanged highlights the button for
                // any size above 20.
                this.DrawingCanvas.Selection.ApplyPropertyValue(TextBlock.FontSizeProperty, 25.0);
            }
            else
            {
                this.DrawingCanvas.Selection.ApplyPropertyValue(TextBlock.FontSizeProperty, 14.0);
            }
        }

        //选中文字颜色
        private void OnRichColorClick(object sender, EventArgs e)
        {
            if (this.DrawingCanvas.Selection == null)
            {
                return;
            }
            Window window = Window.GetWindow(this);
            Point position = this.richColorButton.TranslatePoint(new Point(), window);
            SolidColorBrush currentBrush = null; //用来截取的字体颜色
            SolidColorBrush newBrush;
            try
            {
                //首次时fontcolor没有值 改变成黑色 后期用值赋值
                currentBrush = (SolidColorBrush)this.DrawingCanvas.Selection.GetPropertyValue(TextBlock.ForegroundProperty);
            }
            catch
            {
                //首次设置为黑色
                currentBrush = System.Windows.Media.Brushes.Black;
            }

            // A new, unfrozen brush is applied to the selection first and then given to the
            // picker.
            newBrush = new SolidColorBrush(currentBrush.Color);

            this.DrawingCanvas.Selection.ApplyPropertyValue(TextBlock.ForegroundProperty, newBrush);
            ColorPickerDialog picker = new ColorPickerDialog(newBrush);
            picker.Left = window.Left + position.X - picker.Width;
            picker.Top = window.Top + position.Y - picker.Height;
            picker.WindowStartupLocation = WindowStartupLocation.Manual;

            // The callback applies the picker's brush to the selection as it is when the callback
            // runs.
            picker.SetCallback(new CallBackObject(ApplySelectionForeground));
            picker.Show();
        }
        //局部背景颜色
        private void OnRichBackgroundClick(object sender, EventArgs e)
        {
            if (this.DrawingCanvas.Selection == null)
            {
                return;
            }

            Window window = Window.GetWindow(this);
            Point position = this.richBackgroundButton.TranslatePoint(new Point(), window);
            SolidColorBrush currentBrush = null; //用来截取的背景颜色
            SolidColorBrush newBrush;
            try
            {
                //首次时没有值 改变成白色 后期用值赋值
                currentBrush = (SolidColorBrush)this.DrawingCanvas.Selection.GetPropertyValue(TextBlock.BackgroundProperty);
                // A null background, as on plain text, falls back to white.
                if (currentBrush == null)
                {
                    currentBrush = System.Windows.Media.Brushes.White;
                }
            }
            catch
            {
                //首次设置为白色
                currentBrush = System.Windows.Media.Brushes.White;
            }

            newBrush = new SolidColorBrush(currentBrush.Color);

            this.DrawingCanvas.Selection.ApplyPropertyValue(TextBlock.BackgroundProperty, newBrush);
            ColorPickerDialog picker = new ColorPickerDialog(newBrush);
            picker.Left = window.Left + position.X - picker.Width;
            picker.Top = window.Top + position.Y - picker.Height;
            picker.WindowStartupLocation = WindowStartupLocation.Manual;

            picker.SetCallback(new CallBackObject(ApplySelectionBackground));
            picker.Show();
        }
        //富文本选择变化时同步样式状态
        private void OnRichSelectionChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mixed weights or sizes make these casts throw, and the catch leaves both buttons
                // as they were.
                FontWeight fontWeight = (FontWeight)this.DrawingCanvas.Selection.GetPropertyValue(TextBlock.FontWeightProperty);
                double fontSize = (double)this.DrawingCanvas.Selection.GetPropertyValue(TextBlock.FontSizeProperty);

                this.richBoldButton.IsHighlighted = fontWeight == FontWeights.Bold;

                // A size of 25 set by the size button highlights it, and 14 does not.
                this.richSizeButton.IsHighlighted = fontSize > 20;


            }
            catch
            {

            }
        }

        ///富文本快捷粘贴图片
        private void OnRichTextPreviewKeyDown(object sender, KeyEventArgs e)
        {
            //判断 Ctrl+V
            if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control) && e.Key == Key.V)
            {
                string text = Clipboard.GetText();//文本
                BitmapSource image = null;//图片
                // Same text-first rule as for text boxes: the image is read only when the
                // clipboard text is empty, and errors while reading it are ignored.
                if (string.IsNullOrEmpty(text))
                {
                    try
                    {
                        image = Clipboard.GetImage();
                    }
                    catch
                    {

                    }
                }
                if (image != null)
                {
                    //不在大画布区域失去焦点，需要强制显示为绘图界面
                    this.SwitchMode(1);
                    //图片粘帖
                    string path = FileHelper.EnsureDirectory("tempImg") + "\\" + Guid.NewGuid().ToString() + ".png";
                    ListChunker.awf(image, path);

                    double position = 50;

                    SoundLabel imageBlock = new SoundLabel();
                    imageBlock.ToolTip = ResourceStrings.ut(-712771472);
                    imageBlock.SetValue(Canvas.LeftProperty, position);
                    imageBlock.SetValue(Canvas.TopProperty, position);
                    imageBlock.MouseDown += new MouseButtonEventHandler(currColoring_MouseDown);
                    imageBlock.Tag = "img";
                    imageBlock.SetSource(path);
                    this.currColoring.Children.Add(imageBlock);
                    this.currColoring.UpdateLayout();
                    // Unlike the text box version, nothing is removed here.
                    currColoring_MouseDown(imageBlock, null);//让新生成的图片块获取焦点

                    // Only the image path is marked handled, so a text paste continues to the
                    // normal Paste command.
                    e.Handled = true;
                }
            }
        }
        //粘贴命令
        private void OnPasteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // With an image on the clipboard this command does nothing; a Ctrl+V image paste is
            // already handled by OnRichTextPreviewKeyDown.
            if (System.Windows.Clipboard.ContainsImage())
            {
                e.Handled = true;
                return;
            }
            //粘贴前先保存原文字
            String text = System.Windows.Clipboard.GetText();
            // Clearing the clipboard and writing the text back leaves only plain text there, so
            // Paste inserts none of the other formats that were stored next to it.
            System.Windows.Clipboard.Clear();
            //写入原文字
            System.Windows.Clipboard.SetText(text);
            //粘帖（解决编辑器粘贴图片不能显示的问题）
            this.DrawingCanvas.Paste();
            e.Handled = true;
        }

        private void ApplySelectionForeground(object brush)
        {
            // The picker's object is used as a SolidColorBrush; anything else arrives as null.
            this.DrawingCanvas.Selection.ApplyPropertyValue(TextBlock.ForegroundProperty, brush as SolidColorBrush);
        }

        private void ApplySelectionBackground(object brush)
        {
            this.DrawingCanvas.Selection.ApplyPropertyValue(TextBlock.BackgroundProperty, brush as SolidColorBrush);
        }
    }
}
