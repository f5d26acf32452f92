/*
 * Packs an int into as few bytes as hold its nonzero low-order bytes, and reads such a short array
 * back into an int. IEncodingByte takes the four bytes from BitConverter, or from a given
 * four-byte array, and drops high bytes that are zero. IDecodeByte zero-pads the short array back
 * to four bytes before converting, so the two round-trip on the same machine.
 */
using System;
namespace WeldeRia.Analy
{
    class encoder
    {
        public static int IDecodeByte(byte[] t_byte, int len)
        {
            int value;
            // Zero-filled so that bytes not supplied by t_byte stay 0. len must be at most 4 and
            // at most t_byte.Length, or the copy goes out of range.
            byte[] _InitByte = new byte[4];
            _InitByte[0] = 0;
            _InitByte[1] = 0;
            _InitByte[2] = 0;
            _InitByte[3] = 0;

            for (value = 0; value < len; value++)
            {
                _InitByte[value] = t_byte[value];
            }
            // Byte order is the machine's, matching BitConverter.GetBytes in IEncodingByte; on a
            // little-endian machine {0x2C, 0x01} with len 2 gives 300.
            value = BitConverter.ToInt32(_InitByte, 0);
            return value;
        }

        public static byte[] IEncodingByte(int value)
        {
            byte[] _Encoder;
            byte[] _InitByte = BitConverter.GetBytes(value);

            // Tests from the highest byte down and keeps every byte up to the highest nonzero one.
            // On a little-endian machine 300 gives {0x2C, 0x01, 0, 0} and two bytes are returned,
            // 0 returns one zero byte, and any negative value keeps all four.
            if (_InitByte[3] > 0)
            {
                _Encoder = new byte[4];
                _Encoder[0] =_InitByte[0];
                _Encoder[1] = _InitByte[1];
                _Encoder[2] = _InitByte[2];
                _Encoder[3] = _InitByte[3];
            }
            else if (_InitByte[2] > 0)
            {
                _Encoder = new byte[3];
                _Encoder[0] = _InitByte[0];
                _Encoder[1] = _InitByte[1];
                _Encoder[2] = _InitByte[2];
            }
            else if (_InitByte[1] > 0)
            {
                _Encoder = new byte[2];
                _Encoder[0] = _InitByte[0];
                _Encoder[1] = _InitByte[1];
            }
            else
            {
                _Encoder = new byte[1];
                _Encoder[0] = _InitByte[0];
            }

            return _Encoder;
        }

        public static byte[] IEncodingByte(byte[] t_byte)
        {
            byte[] _Encoder;

            // Does the same trimming as the int overload on an existing array, which must have at
            // least four elements.
            if (t_byte[3] > 0)
            {
                _Encoder = new byte[4];
                _Encoder[0] = t_byte[0];
                _Encoder[1] = t_byte[1];
                _Encoder[2] = t_byte[2];
                _Encoder[3] = t_byte[3];
            }
            else if (t_byte[2] > 0)
            {
                _Encoder = new byte[3];
                _Encoder[0] = t_byte[0];
                _Encoder[1] = t_byte[1];
                _Encoder[2] = t_byte[2];
            }
            else if (t_byte[1] > 0)
            {
                _Encoder = new byte[2];
                _Encoder[0] = t_byte[0];
                _Encoder[1] = t_byte[1];
            }
            else
            {
                _Encoder = new byte[1];
                _Encoder[0] = t_byte[0];
            }

            return _Encoder;
        }
    }
}
