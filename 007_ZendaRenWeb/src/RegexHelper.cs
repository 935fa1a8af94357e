using System.Text.RegularExpressions;

namespace ZendaRen.Web
{
    /// <summary>
    /// Implements functionality that is targeted on extracting data using
    /// regular expressions.
    /// </summary>
    public static class RegexHelper
    {
        /// <summary>
        /// Finds sequence that is part of <paramref name="originalString"/> and determined by
        /// regular expression <paramref name="regExpession"/>.
        /// </summary>
        /// <param name="originalString">The string to search data in</param>
        /// <param name="regExpession">Regular expression that describes data to extract</param>
        /// <returns>Part of <paramref name="originalString"/> extracted according
        /// to rules specified by <paramref name="regExpession"/></returns>
        public static string ExtractData(string originalString, string regExpession)
        {
            // A blank pattern returns the input unchanged; a null pattern throws here, outside the
            // try block.
            if(string.IsNullOrEmpty(regExpession.Trim()))
            { return originalString; }
            string extractedData = "";
            try
            {
                Match match = Regex.Match(originalString, regExpession);
                // Every successful group, including group 0 (the whole match), is concatenated, so
                // a pattern with groups returns the match followed by each group's text.
                if (match.Groups.Count > 0)
                {
                    foreach (var group in match.Groups)
                    {
                        if((group as Group).Success)
                        {
                            extractedData += group.ToString();
                        }
                    }
                }
            }
            catch
            {
                // Catch  : Regular expression error 
            }
            return extractedData;
        }
    }
}
