/*
 * Builds a sentence of Word entries in preallocated slots. Add fills slot _len through AddWord,
 * AddIndex and AddGroup, records the sentence-wide point, prepoint and sentence number, then Next
 * moves to the following slot. The single-field Add methods only fill the current slot, so a
 * caller using them directly must call Next afterwards. Reset clears the used slots for reuse, and
 * GetSenByte joins the words back into text.
 */
using System;
namespace WeldeRia.Dictionary
{
    public class WSentence
    {
        public Word[] _word;
        public byte[] _translation;
        public int _sentence;
        public int _point;
        public int _prepoint;
        public int _len;
        /// <summary>
        /// Capacity in words, which Init overwrites with the size it is given. Adding more words
        /// than this runs past the array.
        /// </summary>
        public int SIZE = 300;

        public WSentence()
        {
            this.Init(SIZE);
        }

        public WSentence(int size)
        {
            this.Init(size);
        }

        public void initTranslate(byte[] data)
        {
            // An empty array leaves any earlier translation in place.
            if (data.Length > 0)
            {
                this._translation = new byte[data.Length];
                Buffer.BlockCopy(data, 0, this._translation, 0, data.Length);
            }
        }

        public void Init(int size)
        {
            SIZE = size;
            _word = new Word[size];
            _point = 0;
            for (int i = 0; i < size; i++)
            {
                _word[i] = new Word();
                _point = 0;
            }
            _len = 0;
        }

        public void AddWord(byte[] bword)
        {
            _word[_len].InitWord(bword);
        }

        public void AddIndex(int index)
        {
            _word[_len].InitIndex(index);
        }

        public void AddGroup(byte group)
        {
            _word[_len].InitGroup(group);
        }

        /// <summary>
        /// These values are held once per sentence, so each Add overwrites the ones stored by the
        /// previous Add.
        /// </summary>
        public void AddPoint(int point, int prepoint)
        {
            this._point = point;
            this._prepoint = prepoint;
        }

        public void AddSentence(int sentence)
        {
            _sentence = sentence;
        }

        public void Add(byte[] bword, int index, byte group, int point, int prepoint, int sentence)
        {
            AddWord(bword);
            AddIndex(index);
            AddGroup(group);
            AddPoint(point, prepoint);
            AddSentence(sentence);
            Next();
        }

        public void Next()
        {
            _len++;
        }

        public void Reset()
        {
            // Only slots in use are reset; slots beyond _len are left as they are.
            for (int i = 0; i < _len; i++)
            {
                _word[i].Reset();
            }
            _len = 0;
            _point = 0;
        }
        
        public void ShowData()
        {
            Console.WriteLine("start len: " + _len);
            for (int i = 0; i < _len; i++)
            {
               
            }
            Console.WriteLine(" End");
        }

        /// <summary>
        /// Each word is followed by a space (0x20), so a two-word sentence "ab cd" returns "ab cd "
        /// with 6 bytes.
        /// </summary>
        public byte[] GetSenByte()
        {
            int tpos = 0;
            for (int i = 0; i < this._len; i++)
            {
                // The first pass sizes the buffer as each word plus one space, so "ab" and "cd"
                // give 3 + 3 = 6.
                tpos += _word[i]._word.Length + 1;
            }
            byte[] word = new byte[tpos];
            tpos = 0;
            for (int i = 0; i < this._len; i++)
            {
                Buffer.BlockCopy(_word[i]._word, 0, word, tpos, _word[i]._word.Length);
                tpos += _word[i]._word.Length;
                word[tpos] = 0x20;
                tpos++;
            }
            byte[] t_byte = new byte[tpos];
            Buffer.BlockCopy(word, 0, t_byte, 0, tpos);
            return t_byte;
        }

        public void Copy(WSentence wsen)
        {
            // Appends to the words already here rather than replacing them, and gives every copied
            // word wsen's single point, prepoint and sentence value.
            for (int i = 0; i < wsen._len; i++)
            {
                Add(wsen._word[i]._word, wsen._word[i]._windex, wsen._word[i]._group, wsen._point, wsen._prepoint, wsen._sentence);
            }
        }
    }
}
