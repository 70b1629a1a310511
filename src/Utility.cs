using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.IO;

namespace RALDARA
{
    static class Utility
    {
        public static string fileToStr(string filename)
        {
            // Backslashes become the platform separator, so paths written with '\' also resolve
            // where '/' is used.
            var sr = new StreamReader(filename.Replace('\\', Path.DirectorySeparatorChar));
            String line;
            string res = "";
            try
            {
                do
                {
                    line = sr.ReadLine();
                    // After the last line, ReadLine returns null and null + "\n" still appends
                    // "\n". The result therefore has one more newline than the file has lines, and
                    // an empty file gives "\n".
                    res += line + "\n";
                } while (line != null);
            }
            finally
            {
                sr.Close();
            }
            return (res);
        }

        public static void GLErrorCheck(string _location = null)
        {
            // GetError returns and clears one recorded flag per call, so a single check can leave
            // further errors pending.
            var err = GL.GetError();
            if (err != ErrorCode.NoError)
            {
                Console.Write("GL Error: " + err);
                if (_location == null) { Console.WriteLine(); }
                else { Console.WriteLine(" @ " + _location); }
            }
        }

        /// <summary>
        /// returns an array of _size randomized floats which lie in the interval [0.0, 1.0] if not set differently
        /// </summary>
        /// <param name="_size">number of floats to return</param>
        /// <param name="_intervalMin">interval minimum</param>
        /// <param name="_intervalMax">interval maximum</param>
        public static float[] getRandomFloatArray(int _size, float _intervalMin = 0.0f, float _intervalMax = 1.0f)
        {
            var random = new Random();
            float[] randNums = new float[_size]; //the array we will return
            for (int i = 0; i < randNums.Length; i++)
            {
                // NextDouble lies in [0,1), so results lie in [min, max) before float rounding.
                // For example, min -1, max 1 and a draw of 0.25 give -0.5.
                randNums[i] = (float)((random.NextDouble() * (_intervalMax - _intervalMin)) + _intervalMin);
            }

            return randNums;
        }

        /// <summary>
        /// returns an interleaved array with position (xy) and texture coordinate (uv)
        /// </summary>
        /// <param name="_halfSideLength"> half the length of a side of the planar quad in NDC</param>
        public static float[] getNdcQuadWithUV(float _halfSideLength = 1.0f)
        {
            /* corresponds to this mesh:
            *	v2 ________ v0
            *	  |       /
            *	  |      /
            *	  |     /
            *	v3|____/v1
            */

            var data = new float[24];
            // Both triangles, (v0,v2,v3) and (v0,v3,v1), wind counter-clockwise, which is OpenGL's
            // default front face. Each vertex is 4 floats, 6 vertices in all.
            data[0] = _halfSideLength; data[1] = _halfSideLength; data[2] = 1.0f; data[3] = 1.0f; // v0, uv=(1,1)
            data[4] = -_halfSideLength; data[5] = _halfSideLength; data[6] = 0.0f; data[7] = 1.0f; // v2, uv=(0,1)
            data[8] = -_halfSideLength; data[9] = -_halfSideLength; data[10] = 0.0f; data[11] = 0.0f;  // v3, uv=(0,0)

            data[12] = _halfSideLength; data[13] = _halfSideLength; data[14] = 1.0f; data[15] = 1.0f; // v0, uv=(1,1)
            data[16] = -_halfSideLength; data[17] = -_halfSideLength; data[18] = 0.0f; data[19] = 0.0f;  // v3, uv=(0,0)
            data[20] = _halfSideLength; data[21] = -_halfSideLength; data[22] = 1.0f; data[23] = 0.0f;  // v1, uv=(1,0)

            return data;
        }
    }
}
