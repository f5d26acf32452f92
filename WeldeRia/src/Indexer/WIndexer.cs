/*
 * Writes parsed text out through a UnitI: sentence index bytes go to a unit named after the source
 * file with ".sen" appended, and term entries go to one with ".index" appended. CatUnit, or the
 * constructor that takes a unit, must run before AddSen or AddInx, because it sets the name and
 * opens the .sen unit. All AddSen calls must come before AddInx, which closes both units.
 */
using WeldeRia.Dictionary;
using WeldeRia.UnitStream;
namespace WeldeRia.Indexer
{
    public class WIndexer
    {
        private UnitI _unit;
        private string _filename;
        public WIndexer()
        {
        }

        public WIndexer(UnitI tunit)
        {
            CatUnit(tunit);
        }


        public void CatUnit(UnitI tunit)
        {
            this._filename = tunit.GetFilename();
            this._unit = tunit.NewCreate(this._filename + ".sen");
        }
        public void AddIdx(byte[] word, ulong count)
        {

        }

        public void AddIdx(byte[][] word, ulong[] count)
        {

        }

        public void AddSen(byte[] sen, bool interpret)
        {

        }

        public void AddSen(byte[][] sen, bool interpret)
        {

        }

        public void AddSen(GSentence gsen)
        {
            // Starts from the first sentence and advances with NextSen, reading _mrlen sentences.
            gsen.ResetPos();
            for (ulong i = 0; i < gsen._mrlen; i++)
            {
                DSentence t_sen = gsen.GetDSen();
                byte[] t_byte = t_sen.GetIndexBytes();

                this._unit.WriteByte(t_byte);
                gsen.NextSen();
            }
        }

        public void AddInx(GTerm[] gterm)
        {
            int i = 0;
            UnitI index = this._unit.NewCreate(this._filename + ".index");
            byte[] t_byte = null;
            // gterm needs at least 27 entries; terms are written group by group, each group in its
            // own list order.
            for (int n = 0; n < 27; n++)
            {
                for (i = 0; i < gterm[n]._len; i++)
                {
                    t_byte = gterm[n]._cterm[i].GetBytes();
                    index.WriteByte(t_byte);
                }
            }
            index.Close();
            // The sentences were all written before the terms, so the .sen unit is done too.
            this._unit.Close();
        }

        public void CalcBothMem(byte[] sen)
        {
        }

        public void WriteCalc()
        {
        }
    }
}
