/*
 * Builds a three-option meaning quiz for the planned word. It looks up the word's dictionary row,
 * then draws random topic ids in batches of 100 until two rows from other topics match. It places
 * the correct meaning at a random index and records that index in RightIndex. Returns null when
 * the word is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chloe;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;

public sealed class PracticeService
{
    public TestOption BuildQuestion(DbSession db, ReviewPlan plan)
    {
        var englishLib = db.Query<EnglishLib>().Where((EnglishLib c) => c.word == plan.Word).FirstOrDefault();
        TestOption result;
        if (englishLib == null)
        {
            result = null;
        }
        else
        {
            var list = new List<int?>();
            var random = new Random(DateTime.Now.Millisecond);
            List<EnglishLib> list2;
            do
            {
                // The list grows by 100 ids on each retry and is never cleared, so later queries
                // test a larger id set; the loop ends only once two rows match.
                for (int i = 0; i < 100; i++)
                {
                    list.Add(new int?(random.Next(100, 1154046)));
                }
                // Excluding the word's own topic_id keeps distractors out of its topic, and
                // Take(2) keeps the first two matches.
                list2 = db.Query<EnglishLib>().Where((EnglishLib c) => list.Contains(c.topic_id) && c.topic_id != englishLib.topic_id).Take(2).ToList();
            }
            while (list2.Count < 2);
            var testOption = new TestOption();
            // Next(0, 3) yields 0, 1 or 2, and each branch adds options in that order, so the list
            // position equals the prefix number.
            testOption.RightIndex = random.Next(0, 3);
            if (testOption.RightIndex == 0)
            {
                testOption.ListOption.Add("0:、" + englishLib.MatchChineseMean());
                testOption.ListOption.Add("1:、" + list2[0].MatchChineseMean());
                testOption.ListOption.Add("2:、" + list2[1].MatchChineseMean());
            }
            else if (testOption.RightIndex == 1)
            {
                testOption.ListOption.Add("0:、" + list2[0].MatchChineseMean());
                testOption.ListOption.Add("1:、" + englishLib.MatchChineseMean());
                testOption.ListOption.Add("2:、" + list2[1].MatchChineseMean());
            }
            else if (testOption.RightIndex == 2)
            {
                testOption.ListOption.Add("0:、" + list2[0].MatchChineseMean());
                testOption.ListOption.Add("1:、" + list2[1].MatchChineseMean());
                testOption.ListOption.Add("2:、" + englishLib.MatchChineseMean());
            }
            result = testOption;
        }
        return result;
    }
}
