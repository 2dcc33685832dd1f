/*
 * Random choices for quizzes and word picks: aih draws count different entries of a pool in
 * random order and pads with filler when the pool holds fewer; hhd is a random number from min
 * up to, not including, max.
 */
using System;
using System.Collections.Generic;

public static class ChoiceBuilder
{
    private static readonly Random random = new Random();

    public static List<string> aih(List<string> pool, int count, string filler)
    {
        List<string> rest = new List<string>(pool);
        List<string> picked = new List<string>();
        while (picked.Count < count && rest.Count > 0)
        {
            int index = random.Next(rest.Count);
            picked.Add(rest[index]);
            rest.RemoveAt(index);
        }
        while (picked.Count < count)
        {
            picked.Add(filler);
        }
        return picked;
    }

    public static int hhd(int min, int max)
    {
        return random.Next(min, max);
    }
}
