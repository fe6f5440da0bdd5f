namespace Commons
{
    public static class TypeConverter
    {
        /// <summary>
        /// The number in the text, or 0 when the text is not one.
        /// </summary>
        public static int StrToInt(string value)
        {
            int result;
            return int.TryParse((value ?? "").Trim(), out result) ? result : 0;
        }
    }
}
