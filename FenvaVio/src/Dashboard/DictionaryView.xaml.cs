/*
 * Renders a word's English definitions into DescriptPanel and offers expand and collapse controls
 * when the text is tall. ShowDescription rebuilds the panel from the word's JSON, measures it, and
 * picks which of ExpandButton and CollapseButton is visible. The two click handlers then switch
 * DescriptRow between no height limit and a 200-unit cap, swapping the buttons each time.
 */
using FenvaVio.Plug.Model.Other;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dashboard {
    public sealed partial class DictionaryView : UserControl {

        public DictionaryView()
        {
            InitializeComponent();
        }

        public void ShowDescription(FenvaVio.Plug.Model.Other.DictInfo word)
        {
            // Clearing first means each call replaces the previous word's text instead of
            // appending to it.
            DescriptPanel.Children.Clear();
            ExpandButton.Visibility = CollapseButton.Visibility = Visibility.Collapsed;
            DescriptRow.ClearValue(RowDefinition.MaxHeightProperty);
            if (!string.IsNullOrEmpty(word.EnglishDescript))
            {
                // EnglishDescript holds a JSON array in which each element gives a heading
                // (DictType) followed by the numbered entries in ListDesc.
                var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FenvaVio.Plug.Model.Other.DescriptEnglish>>(word.EnglishDescript);
                foreach(var desc in list)
                {
                    var txt = new TextBlock();
                    txt.Text = desc.DictType;
                    txt.FontWeight = FontWeights.Bold;
                    txt.Foreground = this.FindResource(Ioo111oIoIoi.l11l1l1iiII1) as SolidColorBrush;
                    // Only headings after the first get a top gap, so the panel starts flush.
                    if(DescriptPanel.Children.Count > 0)
                    {
                        txt.Margin = new Thickness(0,5,0,0);
                    }
                    DescriptPanel.Children.Add(txt);
                    int i = 0;
                    foreach(var item in desc.ListDesc)
                    {
                        var txt1 = new TextBlock();
                        // i restarts at 1 under every heading, giving 1., 2., 3. each time, and
                        // entries after the first get a 5-unit top margin.
                        txt1.Text = $"{++i}." + item.Master;
                        txt1.TextWrapping = TextWrapping.Wrap;
                        txt1.Margin = new Thickness(10,0,0,0);
                        if(i>1)
                            txt1.Margin = new Thickness(10, 5, 0, 0);
                        DescriptPanel.Children.Add(txt1);
                        if (!string.IsNullOrEmpty(item.Desc))
                        {
                            var descTxt = new TextBlock();
                            descTxt.Text = item.Desc.Replace("词源解说：",String.Empty);
                            descTxt.TextWrapping= TextWrapping.Wrap;
                            descTxt.Foreground = this.FindResource(Ioo111oIoIoi.l11l1l1iiII1) as SolidColorBrush;
                            descTxt.Margin = new Thickness(10, 0, 0, 0);
                            DescriptPanel.Children.Add(descTxt);
                        }
                    }
                }
                // UpdateLayout forces a measure pass now so ActualHeight reflects the new
                // children; otherwise the check would read the previous word's height.
                DescriptPanel.UpdateLayout();
                // Content taller than 300 units is capped at 200 and shows only the expand button;
                // at 300 or below the cap is cleared and neither button is shown.
                if (DescriptPanel.ActualHeight > 300)
                {
                    DescriptRow.MaxHeight = 200;
                    ExpandButton.Visibility = Visibility.Visible;
                    CollapseButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    DescriptRow.ClearValue(RowDefinition.MaxHeightProperty);
                    ExpandButton.Visibility = CollapseButton.Visibility = Visibility.Collapsed;
                }
            }

        }
        private void OnExpandClick(object sender, MouseButtonEventArgs e)
        {
            // Clearing the local value removes the 200 cap set by OnCollapseClick, so the row
            // grows to fit all the content.
            DescriptRow.ClearValue(RowDefinition.MaxHeightProperty);
            ExpandButton.Visibility = Visibility.Collapsed;
            CollapseButton.Visibility = Visibility.Visible;
        }

        private void OnCollapseClick(object sender, MouseButtonEventArgs e)
        {
            DescriptRow.MaxHeight = 200;
            ExpandButton.Visibility = Visibility.Visible;
            CollapseButton.Visibility = Visibility.Collapsed;
        }
    }
}
