/*
 * Reports whether a string holds at least one Hangul syllable or compatibility jamo character.
 */
namespace UI.Util
{
    class CommonUtil
    {

        public static bool IsKorFromString(string sStr)
        {
            if (sStr.Length == 0) return false;

            for (int i = 0; i < sStr.Length; i++)
            {
                char ch = sStr[i];
                // Returns at the first match, so "abc가" is true at index 3.
                if( (ch >= 0xAC00 && ch <= 0xD7A3) || (ch >= 0x3131 && ch <= 0x318E) )
                {
                    return true;
                }
            }
            return false;
        }
    }
}
