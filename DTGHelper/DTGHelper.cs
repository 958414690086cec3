using System.Globalization;

namespace DTGHelper
{
    /// <summary>
    /// Direction of a culture conversion of number text.
    /// </summary>
    public enum CultureInfoConvertType
    {
        CURR_CI_TO_INVARIANT_CI
    }

    public static class DTGHelper
    {
        /// <summary>
        /// Converts number text of the given culture to invariant text, for example "1,5" under
        /// de-DE gives "1.5". Text that is no number in that culture is returned unchanged.
        /// </summary>
        public static string ConvertToCultureSpecificNumericValue(CultureInfo culture, string value, int convertType)
        {
            double number;
            if (convertType == (int)CultureInfoConvertType.CURR_CI_TO_INVARIANT_CI
                && double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, culture, out number))
                return number.ToString("R", CultureInfo.InvariantCulture);
            return value;
        }
    }
}
