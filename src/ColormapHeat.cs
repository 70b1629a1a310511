using System;

namespace RALDARA
{
  /// <summary>
  /// Builds an RGBA lookup table from black-body radiance at three fixed wavelengths. It is
  /// computed on first request and then cached.
  /// </summary>
  class ColormapHeat
  {
    /* ##### Colormap Heat #####
     * generates a colormap based
     * on the color-temperatures
     * which objects - radiating
     * pure heat - emit.
     * ######
     */

    // universal constants
    private const double H = 6.62606957E-34; // Planck’s constant [J.s]
    private const double C = 2.99792458E08;  // Speed of light [m/s]
    private const double K = 1.3806488E-23;  // Boltzmann’s constant [J/K]

    // wavelengths of primary colors
    private const double LAMBDA_R = 680E-9; // red [m]
    private const double LAMBDA_G = 550E-9; // green [m]
    private const double LAMBDA_B = 450E-9; // blue [m]

    // temperature range
    private const double T_MIN = 0; // [°K]
    private const double T_MAX = 8000; // [°K]
    private const double T_SINUS = 2000; // [°K]

    // number of steps in colormap
    private int m_steps;

    // stores the data of the colormap
    private float[] m_map = null;

    // ctor
    public ColormapHeat(int steps)
    {
      // Fewer than two steps would make deltaT below divide by zero.
      if(steps < 2)
        throw new ArgumentException("Muss mind. zwei Werte haben");
      m_steps = steps;
    }

    // get the stored float map
    public float[] getRgbaMap()
    {
      // the map is only created once
      if(m_map != null)
        return m_map;

      // One RGBA quadruple per step. For example, 5 steps give 20 floats for 0, 2000, 4000, 6000
      // and 8000 K.
      m_map = new float[4 * m_steps];

      // calculate temperature per step
      double deltaT = T_MAX / (m_steps - 1);

      // iterate through temperatures 
      for(int i = 0;i < m_steps;++i)
      {
        // index (RGBA)
        int ix = 4 * i;

        // current temperature
        double T = T_MIN + i * deltaT;

        // from Wien's value of maximum radiation
        double beta_r = wienvg(T, LAMBDA_R);
        double beta_g = wienvg(T, LAMBDA_G);
        double beta_b = wienvg(T, LAMBDA_B);

        // determine the maximal value for normalization
        double max = Math.Max(Math.Max(beta_r, beta_g), beta_b);

        // normalize
        if(max > 0)
        {
          // At T = 0 the exponent is infinite, so every channel is 0 and this division is skipped.
          // Otherwise the brightest channel becomes 1.0, and the constant factor of wienvg cancels
          // out.
          beta_r /= max;
          beta_g /= max;
          beta_b /= max;
        }

        // Modify the color at the end
        // make a sinusoidal curve for small values => black
        if(T < T_SINUS)
        {
          // Scales below 2000 K by sin(T/2000 · π/2). For example, 1000 K gives about 0.707, and
          // the factor reaches 1 at 2000 K, so there is no jump.
          double sin = Math.Sin(T / T_SINUS * 2 * Math.PI / 4);
          beta_r *= sin;
          beta_g *= sin;
          beta_b *= sin;
        }

        // store values
        m_map[ix] = (float)beta_r;
        m_map[ix + 1] = (float)beta_g;
        m_map[ix + 2] = (float)beta_b;
        // Alpha is always opaque.
        m_map[ix + 3] = 1.0f;
      }

      // return
      return m_map;
    }

    // calculate the Wien's value of maximum radiation
    private double wienvg(double T, double lambda)
    {
      // return Wien's value of maximum radiation
      return 2 * Math.PI * H * Math.Pow(C, 2) / Math.Pow(lambda, 5) /
        (Math.Exp(H * C / (lambda * K * T)) - 1);
    }
  }
}
