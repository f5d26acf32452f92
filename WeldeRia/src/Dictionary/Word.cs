/*
 * Holds one word as its own copy of the bytes, plus an integer index and a one-byte group; init
 * sets all three, and Reset clears only the index and group.
 */
using System;

namespace WeldeRia.Dictionary {

    public class Word {
        public  byte[] _word;
        public  int _windex;
        public  byte _group;

        public Word() {
        }

        public void Reset() {
            _windex = 0;
            _group = 0;
        }

        public void InitWord(byte[] word) {
            // The bytes are copied, so later changes to the caller's array do not reach _word.
            _word = new byte[ word.Length ];
            System.Buffer.BlockCopy(word, 0, _word, 0, word.Length);
        } 

        public void InitIndex(int index) {
            _windex = index;
        } 

        public void InitGroup(byte group) {
            _group = group;
        } 

        public void init(byte[] word, int index, byte group) {
            InitWord(word);
            InitIndex(index);
            InitGroup(group);
        }

        public void ShowWord() {
            Console.WriteLine("show word : ");
            for(int i=0; i< _word.Length;i++) {
                Console.Write(" "+_word[i]+" ");
            }
            Console.WriteLine("\n show word end ");
        }
    }    
}
