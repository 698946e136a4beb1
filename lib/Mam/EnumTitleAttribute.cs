using System;
using System.Globalization;

namespace Mam
{
    /// <summary>
    /// The display title of an enum value, in simplified and in traditional Chinese.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumTitleAttribute : Attribute
    {
        public EnumTitleAttribute(string simplified, string traditional)
        {
            Simplified = simplified;
            Traditional = traditional;
        }

        public string Simplified { get; private set; }

        public string Traditional { get; private set; }

        /// <summary>
        /// The title for the current UI culture: traditional for Taiwan, Hong Kong, Macao and
        /// zh-Hant, simplified otherwise; a value with no title gives its name.
        /// </summary>
        public static string GetTitle(Enum value)
        {
            var title = (EnumTitleAttribute)GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(EnumTitleAttribute));
            if (title == null)
                return value.ToString();

            string culture = CultureInfo.CurrentUICulture.Name;
            bool traditional = culture == "zh-TW" || culture == "zh-HK" || culture == "zh-MO" || culture.StartsWith("zh-Hant");
            return traditional ? title.Traditional : title.Simplified;
        }
    }
}
