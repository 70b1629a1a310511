/*
 * Builds an RGBA lookup table whose hue runs from blue through green to red at full saturation and
 * value. The table is computed on the first getRgbaMap call, and later calls return the same
 * array.
 */
namespace RALDARA
{
    class ColormapHsv: IColormapGenerator
    {
        private int m_steps;
        private float[] m_map = null;

        public ColormapHsv(int steps)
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
                // Farbton von 240° (blau) bis 0° (rot), Sättigung und Wert voll
                double h = 4.0 * (1.0 - (double)i / (m_steps - 1));
                m_map[_i] = hueChannel(h, 5.0);
                m_map[_i + 1] = hueChannel(h, 3.0);
                m_map[_i + 2] = hueChannel(h, 1.0);
                m_map[_i + 3] = 1;
            }

            return m_map;
        }

        // Kanal eines HSV-Farbtons h in [0, 6) bei S = V = 1
        private float hueChannel(double h, double n)
        {
            double k = (n + h) % 6.0;
            return (float)(1.0 - System.Math.Max(0.0, System.Math.Min(System.Math.Min(k, 4.0 - k), 1.0)));
        }
    }
}
