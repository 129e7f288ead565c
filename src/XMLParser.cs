/*
 * Static helpers wrap text in an XML-style tag and read back the text inside the first such pair.
 * Neither throws; each returns an error string instead.
 */
using System;

namespace GRID_XNA_INDIE
{
    public static class XMLParser
    {
        #region Parse <Point>

        public static string parseString(String tag, String toParse)
        {
            String ret = "";
            try
            {
                // For tag "a" and input "<a>hi</a>", the start is 0 + 1 + 2 = 3 and the length is
                // 5 - 0 - 1 - 2 = 2, giving "hi".
                ret = toParse.Substring(toParse.IndexOf("<"+tag+">") + tag.Length + 2,
                       toParse.IndexOf("</"+tag+">") - toParse.IndexOf("<"+tag+">") - tag.Length - 2);

            }
            catch(Exception e)
            {
                ret = "ERROR PARSING "+e.Message;
            }

            return ret;

        }

        public static String tagString(String tag, String inputString)
        {

            String ret = "";
            try
            {
                 ret = "<" + tag + ">" + inputString + "</" + tag + ">";
 
            }
            catch (Exception e)
            {
                ret = "ERROR TAGGING " + e.Message;
            }

            return ret;
        
        }

        #endregion

    }
}
