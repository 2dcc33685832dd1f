/*
 * Shows one multiple-choice question for a resource library item and grades the user's pick. Load
 * sets the question text, builds lettered OptionButtons from the item's own answer plus answers of
 * other items in the same resource, and records where the right answer went in correctIndex. A
 * click on an option sets answered, marks the buttons, optionally plays a sound and writes the
 * learning record. Once answered, the mouse leaving an option raises ButtonClick with
 * "completeCallback".
 */
using Chloe;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Views
{
    /// <summary>
    /// 词典练习UserControl区域
    /// </summary>
    public sealed partial class AnswerChoices : UserControl
    {
        /// <summary>
        /// Index of the right answer in both listOpt and OptionsPanel.Children; set by Load and
        /// compared with the clicked button's position in Option_MouseDown.
        /// </summary>
        private int correctIndex = 0;

        /// <summary>
        /// Reset by Load and set by any option click; it gates the completion callback in
        /// Option_MouseLeave.
        /// </summary>
        private bool answered = false;

        /// <summary>
        /// Set by Load. After a click, this start time selects the learning record that is updated,
        /// and the end time below is written into it or passed on.
        /// </summary>
        private string learningStartTime = string.Empty;

        private string learningEndTime = string.Empty;

        public event OnButtonClick ButtonClick;

        public AnswerChoices()
        {
            InitializeComponent();
        }

        public void Load(MyResLibraryItem itemSrcModel, string startTime, string endTime)
        {
            // Reset so that leaving an option of the new question does not raise completion before
            // it has been answered.
            answered = false;
            learningStartTime = startTime;
            learningEndTime = endTime;
            QuestionText.Text = itemSrcModel.ItemName;
            // Candidate wrong answers are the answers of other items that share this item's ResId,
            // excluding the item itself, capped at 1000 before the list goes to ChoiceBuilder.aih.
            List<string> listOpt = (from x in AppHost.hhv().hio().Query<MyResLibraryItem>().Where((MyResLibraryItem x) => x.ResId == itemSrcModel.ResId && x.ItemId != itemSrcModel.ItemId)
                select x.Answer).Take(1000).ToList();
            listOpt = ChoiceBuilder.aih(listOpt, 3, "旋转木马");
            correctIndex = ChoiceBuilder.hhd(0, 4);
            // For example, with distractors [d0, d1, d2] and correctIndex 2, the list becomes [d0,
            // d1, answer, d2].
            listOpt.Insert(correctIndex, itemSrcModel.Answer);
            // Cleared first so that each button's child index equals its index in listOpt, which
            // Option_MouseDown relies on when comparing with correctIndex.
            OptionsPanel.Children.Clear();
            string[] titleText = new string[4] { "A", "B", "C", "D" };
            int i = 0;
            OptionButton option;
            foreach (string text in listOpt)
            {
                option = new OptionButton();
                option.Margin = new Thickness(10.0, 5.0, 10.0, 5.0);
                // Continuing the example, the buttons read "A. d0", "B. d1", "C. answer", "D. d2".
                option.Text = string.Format("{0}. {1}", titleText[i], text);
                option.MouseDown += Option_MouseDown;
                option.MouseLeave += Option_MouseLeave;
                OptionsPanel.Children.Add(option);
                i++;
            }
            if (listOpt.Count == 0)
            {
                Visibility = Visibility.Hidden;
            }
        }

        private void Option_MouseLeave(object sender, MouseEventArgs e)
        {
            if (answered && ButtonClick != null)
            {
                ButtonClick(this, "completeCallback");
            }
        }

        private void Option_MouseDown(object sender, MouseButtonEventArgs e)
        {
            answered = true;
            OptionButton option = sender as OptionButton;
            // The clicked button's position in the panel uses the same indexing as listOpt.
            int num = OptionsPanel.Children.IndexOf(option);
            if (num == correctIndex)
            {
                option.ewp(1);
                string currentDirectory = Directory.GetCurrentDirectory();
                DbSession session;
                if (AppHost.hhv().hhx().practiceSelect.playSound)
                {
                    AppHost.hhv().hhw().Play(currentDirectory + "\\right.mp3", null);
                }
                session = AppHost.hhv().hio();
                // On a right answer, the row whose StartTime matches the start time given to Load
                // gets EnterTime set to the end time given to Load.
                string cmdText = "UPDATE my_learning_details SET EnterTime = @TodayStr WHERE StartTime = @startTime";
                session.Session.ExecuteNonQuery(cmdText, new DbParam("@TodayStr", learningEndTime), new DbParam("@startTime", learningStartTime));
            }
            else
            {
                option.ewp(2);
                string currentDirectory = Directory.GetCurrentDirectory();
                DbSession cmd;
                if (AppHost.hhv().hhx().practiceSelect.playSound)
                {
                    AppHost.hhv().hhw().Play(currentDirectory + "\\wrong.mp3", null);
                }
                (OptionsPanel.Children[correctIndex] as OptionButton).ewp(1);
                cmd = AppHost.hhv().hio();
                new UserWordService().UpdateWordReferences(cmd, learningStartTime, learningEndTime);
            }
        }

        /// <summary>
        /// Raises the same "completeCallback" as Option_MouseLeave, but without requiring an answer
        /// first.
        /// </summary>
        private void CloseButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ButtonClick != null)
            {
                ButtonClick(this, "completeCallback");
            }
        }
    }
}
