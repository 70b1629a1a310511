/*
 * Builds a grayscale RGBA table of m_steps entries, filling it on the first getRgbaMap call and
 * returning the same array afterwards.
 */
namespace RALDARA
{
    class ColormapGray: IColormapGenerator
    {
        private int m_steps;
        private float[] m_map = null;

        public ColormapGray(int steps)
        {
            if (steps < 2) throw new System.ArgumentException("Muss mind. zwei Werte haben");
            m_steps = steps;
        }

        public float[] getRgbaMap()
        {
            if (m_map != null) return m_map;

            m_map = new float[4 * m_steps];

            for (int i = 0; i < m_steps; ++i)
            {
                int _i = 4 * i;
                // With 5 steps, i = 0..4 gives gray levels 0, 0.25, 0.5, 0.75 and 1; requiring at
                // least two steps keeps the divisor nonzero.
                float f = (float)((double)i / (m_steps - 1));
                m_map[_i] = f;
                m_map[_i + 1] = f;
                m_map[_i + 2] = f;
                m_map[_i + 3] = 1;
            }

            return m_map;
        }
    }
}
