using System;
using System.Text;

namespace Commons.Helpers
{
    public static class Assistant
    {
        private static readonly Random _random = new Random();

        /// <summary>
        /// A code of the given number of random digits.
        /// </summary>
        public static string GetRandomCode(int length)
        {
            StringBuilder code = new StringBuilder();
            lock (_random)
            {
                for (int i = 0; i < length; i++)
                    code.Append(_random.Next(10));
            }
            return code.ToString();
        }
    }
}
