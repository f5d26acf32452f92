/*
 * Holds one term with a count and the sentence number it was last set from, and turns it into
 * bytes for storage. Init and the DTerm constructor start the count at 1, Count raises it and Zero
 * clears it.
 */
using System;
using System.Collections.Generic;
using WeldeRia.Analy;

namespace WeldeRia.Dictionary
{
    public class CTerm
    {
        //單語詞
        public DTerm _term;
        
        //int
        //該單語詞被統計次數
        public int   _cnt;
        
        /// <summary>
        /// This is the sentence number given to Init or copied by Copy; it is 0 for a term built by
        /// either constructor.
        /// </summary>
        public long _sent;
        
        public CTerm()
        {
            _cnt = 0;
            _term = null;
            _sent = 0;
        }

        public CTerm(DTerm term)
        {
            _cnt = 1;
            _term = new DTerm(term._word);

            _sent = 0;
        }
        
        public void Count()
        {
            _cnt++;
        }

        public void Init(DTerm term, long sent)
        {
            _cnt = 1;
            _term = new DTerm(term._word);

            _sent = sent;
        }

        public void Zero()
        {
            _cnt  = 0;
        }

        /// <summary>
        /// Words are compared ignoring ASCII case: bytes 65 to 90 ('A' to 'Z') get 32 added before
        /// the compare, so 'A' (65) and 'a' (97) match, and all other bytes must be equal.
        /// </summary>
        public bool Equal(CTerm cterm)
        {
            if(cterm._term._word.Length != _term._word.Length)
            {
                return false;
            }
            for(int i=0;i< _term._word.Length; i++)
            {
                byte a = cterm._term._word[i];
                byte b = _term._word[i];

                if ( cterm._term._word[i]>64 && cterm._term._word[i] < 91)
                {
                   a = (byte)(cterm._term._word[i] +32);
                }
                
                if ( _term._word[i]>64 && _term._word[i] < 91)
                {
                    b = (byte)(_term._word[i]+32);
                }

                if(a != b)
                {
                    return false;
                }
            }
            return true;
        }

        public void Copy(CTerm cterm)
        {
            _cnt = cterm._cnt;
            _term = new DTerm(cterm._term._word);
            _sent = cterm._sent;
        }
        
        /// <summary>
        /// The layout is a word-length byte, a byte with the length of the encoded count, the
        /// encoded count, then the word. For example, a 3-byte word whose count encodes in 1 byte
        /// gives 3+1+2 = 6 bytes.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] cnt  = encoder.IEncodingByte(_cnt);
            byte[] data = new byte[ _term._word.Length + cnt.Length +2];

            data[0] = (byte)_term._word.Length;
            data[1] = (byte)cnt.Length;
            Buffer.BlockCopy(cnt,0,data,2,cnt.Length);
            Buffer.BlockCopy(_term._word,0,data, 2+cnt.Length,_term._word.Length);

            return data;
        }
    }
}
