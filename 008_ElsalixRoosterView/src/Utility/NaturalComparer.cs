/*
 * Compares strings in natural order, so digit runs compare by number and "Item2" sorts before
 * "Item10".
 */
namespace Elsalix.Rooster.View.Utility
{
    using System.Text.RegularExpressions;

    public class NaturalComparer
    {
        public static int Compare(string x, string y)
        {
            if (x == y)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Spaces are removed, then the capture group keeps digit runs as separate parts: "Item
            // 10" becomes ["Item", "10", ""], and against "Item2" the first difference is 10 vs 2.
            string[] xx = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
            string[] yy = Regex.Split(y.Replace(" ", ""), "([0-9]+)");

            for (int i = 0; i < xx.Length && i < yy.Length; i++)
            {
                if (xx[i] != yy[i])
                {
                    return PartCompare(xx[i], yy[i]);
                }
            }

            if (yy.Length > xx.Length)
            {
                return -1;
            }

            if (xx.Length > yy.Length)
            {
                return 1;
            }

            return 0;
        } // Compare()

        /// <summary>
        /// Numeric parts compare as ints; a part that isn't a number, or a digit run too long for
        /// int, falls back to culture-sensitive string comparison.
        /// </summary>
        private static int PartCompare(string left, string right)
        {
            int x;
            if (!int.TryParse(left, out x))
            {
                return left.CompareTo(right);
            }

            int y;
            if (!int.TryParse(right, out y))
            {
                return left.CompareTo(right);
            }

            return x.CompareTo(y);

        } // PartCompare()
    }

} // namespace
