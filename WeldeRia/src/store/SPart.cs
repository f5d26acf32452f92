/*
 * Holds copies of the sentences before and after one result sentence, up to 100 of each.
 * SetPreSent and SetNextSent rebuild each sentence word by word, keeping its words, indexes,
 * groups, position and sentence number. Reset only sets the two lengths back to 0.
 */
using WeldeRia.Dictionary;

namespace WeldeRia.store
{
    public class SPart
    {
        public int _PreLen;
        public int _NextLen;

        WSentence[] _PreSents;
        WSentence[] _NextSents;
        
        public SPart()
        {
            _PreLen = 0;
            _NextLen = 0;
            // Both arrays are fixed at 100 slots, the count SBlock passes to SeekLineSents.
            _PreSents = new WSentence[100];
            _NextSents = new WSentence[100];
        }

        public WSentence[] GetPreBlock()
        {
            return _PreSents;
        }
        
        public WSentence[] GetNextBlock()
        {
            return _NextSents;
        }
        
        public void SetPreSent(WSentence[] wsens, int len)
        {
            for(int i=0;i<len;i++)
            {
                _PreSents[i] = new WSentence();
                for(int k=0;k < wsens[i]._len; k++)
                {
                    _PreSents[i].Add(wsens[i]._word[k]._word, wsens[i]._word[k]._windex, 
                            wsens[i]._word[k]._group, wsens[i]._point, 0, wsens[i]._sentence);
                }
            }
            // Slots from len on keep whatever an earlier call put there.
            _PreLen = len;
        }
    
        public void SetNextSent(WSentence[] wsens, int len)
        {
            for(int i=0;i<len;i++)
            {
                _NextSents[i] = new WSentence();
                for(int k=0;k < wsens[i]._len; k++)
                {
                    _NextSents[i].Add(wsens[i]._word[k]._word, wsens[i]._word[k]._windex, 
                            wsens[i]._word[k]._group, wsens[i]._point, 0, wsens[i]._sentence);
                }
            }
            _NextLen = len;
        }

        public void Reset()
        {
            _NextLen = 0;
            _PreLen = 0;
        }
    }
}
