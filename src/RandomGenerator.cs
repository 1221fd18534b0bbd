/*
 * Gives random integers with both bounds included, so min 2 and max 5 can return 5.
 */
using System;

namespace Obsalin
{
    public class RandomGenerator
    {
        private static readonly Random random = new();

        public int RandomNumber(int min, int max)
        {
            return random.Next(min, max + 1);
        }
    }
}
