// Stand-in for the word filter library the game calls from InputUI: it masks the words listed in
// words.txt (one word a line, copied beside this assembly) and leaves any other text unchanged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Masks banned words in typed text.
/// </summary>
public static class WordFilter
{
    static List<string> words;

    /// <summary>
    /// Writes input to output with each character of every listed word replaced by mask, and
    /// returns true when something was masked. The int and bool arguments keep the library's call
    /// form; this stand-in does not use them.
    /// </summary>
    public static bool filter(string input, out string output, int mode, bool option1, bool option2, string mask)
    {
        output = input;
        if (string.IsNullOrEmpty(input))
        {
            return false;
        }

        bool[] hit = new bool[input.Length];
        bool found = false;
        foreach (string word in GetWords())
        {
            int index = input.IndexOf(word, StringComparison.OrdinalIgnoreCase);
            while (index >= 0)
            {
                for (int i = index; i < index + word.Length; i++)
                {
                    hit[i] = true;
                }
                found = true;
                index = input.IndexOf(word, index + 1, StringComparison.OrdinalIgnoreCase);
            }
        }

        if (!found)
        {
            return false;
        }

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < input.Length; i++)
        {
            if (hit[i])
            {
                sb.Append(mask);
            }
            else
            {
                sb.Append(input[i]);
            }
        }
        output = sb.ToString();
        return true;
    }

    // 词表只读一次
    static List<string> GetWords()
    {
        if (words == null)
        {
            List<string> list = new List<string>();
            string dir = Path.GetDirectoryName(typeof(WordFilter).Assembly.Location);
            string file = Path.Combine(dir, "words.txt");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string word = line.Trim();
                    if (word.Length > 0)
                    {
                        list.Add(word);
                    }
                }
            }
            words = list;
        }
        return words;
    }
}
