/*
 * Adds a chainable setter that stores a title on a GBRound and returns that same round.
 */
using Rentavel;

namespace DorriNix
{
    static class GBRoundExtensions
    {
        public static GBRound SetTitle(this GBRound value, string title)
        {
            value.Title = title;
            return value;
        }
    }
}
