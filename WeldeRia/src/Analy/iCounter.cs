/*
 * Counts the terms of the sentences stored by GSentence into 27 group tables and writes back, for
 * each term, the number its group table returns. Counting pulls the stored sentences back one
 * buffer at a time and numbers them from 1 across all buffers. It hands each finished buffer to
 * the word indexer, then closes the reader and passes the group tables to the indexer.
 */
using System;
using WeldeRia.Dictionary;
using WeldeRia.Indexer;
using WeldeRia.UnitStream;

namespace WeldeRia.Analy
{
    public class iCounter
    {
        GTerm[] _gterm;
        long _sent;

        public iCounter()
        {
            _gterm = new GTerm[27];
            for(int i=0;i<27;i++)
            {
                _gterm[i]= new GTerm();    
            }
            _sent = 0;
        }

        public void Counting(GSentence gsen, WIndexer windex)
        {
            CTerm nterm = new CTerm();
            DTerm cterm; 
            long ngroup;
            int dpos; 

            while(gsen.GetReadBuf())
            {
                for(ulong r =0; r < gsen._mrlen; r++)
                {
                    // The sentence number goes up before its terms are read, so the first sentence
                    // is 1.
                    _sent++;
                    while((cterm = gsen.GetTerm()) != null)
                    {
                        // GetPos has to follow GetTerm, because it gives the slot of the term just
                        // returned.
                        dpos = gsen.GetPos();
                        nterm.Init(cterm,_sent); 
                        // Terms of group 0 are not counted; group g (1 to 27) uses table g-1.
                        if(cterm._group > 0)
                        {
                            ngroup = _gterm[cterm._group-1].Add(nterm, _sent);  
                            gsen.SetIndex(dpos, ngroup);
                        }
                    }
                    gsen.NextSen();
                }
                windex.AddSen(gsen);
            }
            gsen.RClose();
            windex.AddInx(_gterm);
            for(ulong i = 0; i <27; i++)
            {
                Console.WriteLine("group: " + i);
                Console.WriteLine(" " + _gterm[i]._len);
            }
        }
    }
}
