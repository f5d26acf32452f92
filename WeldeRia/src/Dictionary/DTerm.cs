/*
 * Holds a copy of one word as bytes, together with a group number taken from its first byte.
 */
using System;
namespace WeldeRia.Dictionary
{
    public class DTerm
    {
        public byte[] _word;
        public byte _group;

        public DTerm()
        {
            _word = null;
            _group = 0;
        }

        public DTerm(byte[] word)
        {
            if (word.Length > 0)
            {
                _word = new byte[word.Length];
                Buffer.BlockCopy(word, 0, _word, 0, word.Length);
                // Letters map case-insensitively to 1 to 26, so 'c' (99) and 'C' (67) both give 3,
                // and any other first byte gives 27. An empty word leaves _word null and _group 0,
                // and Len then returns 0.
                if (96 < _word[0] && 123 > _word[0])
                {  
                    _group = (byte)(_word[0] - 96);
                }
                else if (64 < _word[0] && 91 > _word[0])
                {
                    _group = (byte)(_word[0] - 64);
                }
                else
                {
                    _group = 27; //other
                }
            }
        }

        public int Len()
        {
            if (_word == null)
                return 0;
            return _word.Length;
        }
    }
}
