// Replacement for the Arabic text fixer library (ArabicSupport), which no package registry serves:
// written from this game's callers. Unity's text components and NGUI draw letters one by one, left to
// right and unshaped, so each Arabic letter is given its contextual form and each line is laid out in
// visual order.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        /// <summary>
        /// Letters that join only to the letter before them.
        /// </summary>
        const string JoinsPreviousOnly = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649";
        const char Hamza = '\u0621';
        const char Lam = '\u0644';
        const char Tatweel = '\u0640';

        public static string Fix(string str)
        {
            return Fix(str, false, false);
        }

        /// <summary>
        /// Shapes the Arabic letters and reverses each line, keeping left-to-right runs in their own
        /// order. Text with no Arabic letter comes back unchanged.
        /// </summary>
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            bool arabic = false;
            foreach (char c in str)
            {
                arabic |= c >= Hamza && c <= '\u064A';
            }
            if (!arabic)
            {
                return str;
            }
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = Visual(Shape(lines[i], showTashkeel, useHinduNumbers));
            }
            return string.Join("\n", lines);
        }

        /// <summary>
        /// How many presentation forms the letter has: 4 (isolated, final, initial, medial) for a letter
        /// that joins on both sides, 2 for one that joins only the letter before it, 1 for hamza, and
        /// 0 for anything that is not shaped.
        /// </summary>
        static int Forms(char c)
        {
            if (c == Hamza)
            {
                return 1;
            }
            if (JoinsPreviousOnly.IndexOf(c) >= 0)
            {
                return 2;
            }
            return (c > Hamza && c <= '\u063A') || (c >= '\u0641' && c <= '\u064A') ? 4 : 0;
        }

        static bool JoinsNext(char c)
        {
            return Forms(c) == 4 || c == Tatweel;
        }

        static bool JoinsPrevious(char c)
        {
            return Forms(c) >= 2 || c == Tatweel;
        }

        static bool IsTashkeel(char c)
        {
            return c >= '\u064B' && c <= '\u0652';
        }

        /// <summary>
        /// The isolated form: the presentation forms follow the letters' order from U+FE80 on.
        /// </summary>
        static int Isolated(char c)
        {
            int code = 0xFE80;
            for (char letter = Hamza; letter < c; letter++)
            {
                code += Forms(letter);
            }
            return code;
        }

        /// <summary>
        /// The isolated lam-alef ligature for this alef, or 0 for any other letter.
        /// </summary>
        static int LamAlef(char c)
        {
            switch (c)
            {
                case '\u0622': return 0xFEF5;
                case '\u0623': return 0xFEF7;
                case '\u0625': return 0xFEF9;
                case '\u0627': return 0xFEFB;
            }
            return 0;
        }

        /// <summary>
        /// The index of the nearest character in that direction that is not a tashkeel mark.
        /// </summary>
        static int Neighbour(string line, int i, int step)
        {
            do
            {
                i += step;
            }
            while (i >= 0 && i < line.Length && IsTashkeel(line[i]));
            return i;
        }

        static string Shape(string line, bool showTashkeel, bool useHinduNumbers)
        {
            StringBuilder shaped = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                int previous = Neighbour(line, i, -1);
                int next = Neighbour(line, i, 1);
                bool joinsPrevious = JoinsPrevious(c) && previous >= 0 && JoinsNext(line[previous]);
                char following = next < line.Length ? line[next] : ' ';
                if (IsTashkeel(c))
                {
                    if (showTashkeel)
                    {
                        shaped.Append(c);
                    }
                }
                else if (useHinduNumbers && c >= '0' && c <= '9')
                {
                    shaped.Append((char)(c - '0' + 0x0660));
                }
                else if (c == Lam && LamAlef(following) != 0)
                {
                    shaped.Append((char)(LamAlef(following) + (joinsPrevious ? 1 : 0)));
                    for (i++; i < next; i++)
                    {
                        if (showTashkeel)
                        {
                            shaped.Append(line[i]);
                        }
                    }
                }
                else if (Forms(c) > 0)
                {
                    bool joinsFollowing = JoinsNext(c) && JoinsPrevious(following);
                    shaped.Append((char)(Isolated(c) + (joinsFollowing ? (joinsPrevious ? 3 : 2) : (joinsPrevious ? 1 : 0))));
                }
                else
                {
                    shaped.Append(c);
                }
            }
            return shaped.ToString();
        }

        static bool IsRightToLeft(string cluster)
        {
            char c = cluster[0];
            return !char.IsDigit(c) && ((c >= '\u0600' && c <= '\u06FF') || c >= '\uFE70');
        }

        static bool IsLeftToRight(string cluster)
        {
            char c = cluster[0];
            return char.IsDigit(c) || (char.IsLetter(c) && !IsRightToLeft(cluster));
        }

        /// <summary>
        /// Reverses the line, each letter keeping its marks after it, then turns each left-to-right run
        /// (Latin letters and digits, with what stands between them) back to its own order.
        /// </summary>
        static string Visual(string line)
        {
            List<string> clusters = new List<string>();
            foreach (char c in line)
            {
                if (IsTashkeel(c) && clusters.Count > 0)
                {
                    clusters[clusters.Count - 1] += c;
                }
                else
                {
                    clusters.Add(c.ToString());
                }
            }
            clusters.Reverse();
            for (int start = 0; start < clusters.Count; start++)
            {
                if (!IsLeftToRight(clusters[start]))
                {
                    continue;
                }
                int end = start;
                for (int k = start + 1; k < clusters.Count && !IsRightToLeft(clusters[k]); k++)
                {
                    if (IsLeftToRight(clusters[k]))
                    {
                        end = k;
                    }
                }
                clusters.Reverse(start, end - start + 1);
                start = end;
            }
            return string.Concat(clusters);
        }
    }
}
