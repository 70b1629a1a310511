using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;

namespace RALDARA
{
    /// <summary>
    /// Reads a table whose first line holds the column titles. Column 0 of every line is a label
    /// column and is dropped, so m_ncols counts only the value columns.
    /// </summary>
    public class PcCsvDataset : IPcDataset
    {
        #region / * - ~ P U B L I C ~ - * /
        #region / * ~ constructor/destructor ~ * /

        /// <summary>
        /// Each column's range is widened by this fraction at both ends. For example, min 0 and max
        /// 16 (range 16) pad by 1, giving -1 to 17.
        /// </summary>
        private const double RHO_OVERSHOOT = 0.0625;
        /// <summary>
        /// liest ein Tupel Dataset aus einer Datei
        /// </summary>
        /// <param name="filename">Dateiname</param>
        /// <exception cref="ArgumentException">Fehler im Dateiformat</exception>
        /// <exception cref="FileNotFoundException">Dateiname nicht gefunden</exception>
        /// <exception cref="IOException">Fehler beim Dateilesen</exception>
        public PcCsvDataset(String filename)
        {
            double v;
            StreamReader isr = null;
            String line;
            int sep_ind, tentative_ind;
            char sep_char;
            String[] splits, nums;

            isr = new StreamReader(filename);

            try
            {

                //Spaltentitel
                if (isr.EndOfStream)
                    throw new IOException("Keine erste Zeile");

                line = isr.ReadLine(); // du kannst dich drauf verlassen, dass der Dateistream mit isr.EndOfStream abgefragt werden kann

                // Trennsymbol finden
                sep_ind = int.MaxValue;
                // durchprobiere Alles bis, es fertig ist oder gefunden wurde
                for (int i = 0; i < P_SEP_CHARS.Length; ++i)
                {
                    // Whichever candidate occurs first in the header line becomes the separator
                    // for the whole file. A comma inside the first title therefore wins over later
                    // tabs.
                    tentative_ind = line.IndexOf(P_SEP_CHARS[i]);

                    if (tentative_ind != -1)
                    {
                        // tentatives Fundstellensymbol kleiner als aktuelles?
                        // dann aktualisiere das aktuelle Fundstellensymbol
                        sep_ind = System.Math.Min(sep_ind, tentative_ind);
                    }

                }
                // Trennsymbol wurde nicht gefunden
                if (sep_ind == int.MaxValue)
                    throw new IOException("Trennsymbol nicht gefunden");

                // einmal vorweg das aktuell vorhandene Trennsymbol raussuchen
                sep_char = line[sep_ind];

                // nochmal versichern, dass auch wirklich der Standardwert ersetzt wurde.
                // also Split immer je Spalte gemacht wird
                splits = line.Split(sep_char);
                // The minus one removes the label column. Since a separator was found, there are
                // at least two fields, so this is at least 1.
                m_ncols = splits.Length - 1;

                // Titel einspeichern
                m_dimtitles = new String[m_ncols];
                System.Array.Copy(splits, 1, m_dimtitles, 0, m_ncols);
                for (int k = 0; k < m_dimtitles.Length; ++k)
                {
                    // Only surrounding double quotes are stripped. A separator inside quotes still
                    // splits the field.
                    m_dimtitles[k] = m_dimtitles[k].Trim('\"');
                }


                //Dateneinlesen
                while (!isr.EndOfStream)
                {
                    // lies eine Zeile und die aufteilen, erst aufteilen, dann füge Zeile an die Datenliste an, (schlußendlich) pack erst alle Daten in den Puffer
                    line = isr.ReadLine();
                    // The first empty line ends the data, and any lines after it are never read.
                    if (string.IsNullOrEmpty(line))
                        break;
                    nums = line.Split(sep_char); // das ist der Grund warum der Trenner wiedergetfunden werden mußte :]
                    // Every data row must have exactly as many fields as the header, label field
                    // included.
                    if (nums.Length != m_ncols + 1)
                        throw new IOException("Zeilenlaenge nicht konstant");
                    m_rmdat.Add(new double[m_ncols]);
                    //i = 0 ist die Titelspalte: erst ab i = 1 einspeichern
                    for (int i = 1; i < nums.Length; ++i)
                    {
                        try
                        {
                            // Invariant culture makes '.' the decimal mark whatever the machine's
                            // locale.
                            v = Double.Parse(nums[i].Trim('\"'), System.Globalization.CultureInfo.InvariantCulture);
                            m_rmdat.Last()[i - 1] = v;
                        }
                        catch (FormatException e)
                        {
                            // Bad numbers surface as IOException like the other format errors. The
                            // reader is still closed by the finally block.
                            throw new IOException("Das ist doch keine Zahl", e);
                        }
                    } // for
                } // while

            } // try
            finally
            {
                // This also runs when a format error is thrown, so the file is released on every
                // path.
                isr.Close();
            }


            // Einmal zentral skalieren.


            calcExtrema();

            // instanziiere den Cache für die diskreten Koordinaten 2d-Datensätze 
            m_pcache = new float[m_ncols][][];

            // There is one row per first dimension. Its entries start null and are filled on first
            // request by create2dProjDataDomain.
            for (int k = 0; k < m_ncols; ++k)
            {
                m_pcache[k] = new float[m_ncols][];
            }

        } // PcCsvDataset(String filename)


        #endregion
        #region / * ~ Methods ~ * /
        /// <summary>
        /// Computes padded per-column extrema and their global envelope. With no data rows, a
        /// column's maximum stays -infinity and its minimum +infinity, because the padding adds an
        /// infinity of the same sign.
        /// </summary>
        private void calcExtrema()
        {
            m_ymaxima = new double[m_ncols];
            m_yminima = new double[m_ncols];


            m_yglobalmaximum = double.NegativeInfinity;
            m_yglobalminimum = double.PositiveInfinity;
            // Berechne die Extrema
            // ich nehm mal so an, dass x-Werte immer streng monoton steigend und ... 
            // ... ohne Unterbrechung in ganzen Zahlen wachsend von der Datei kommen.
            for (int th_col = 0; th_col < m_ncols; ++th_col)
            {
                double curr_yc_min = double.PositiveInfinity, curr_yc_max = double.NegativeInfinity, curr_yc;
                for (int th_row = 0; th_row < m_rmdat.Count; ++th_row)
                {
                    curr_yc = m_rmdat[th_row][th_col];
                    curr_yc_min = Math.Min(curr_yc_min, curr_yc);
                    curr_yc_max = Math.Max(curr_yc_max, curr_yc);
                }

                // Example: values 2..10 give range 8 and pad 0.5, so the bounds become 1.5 and
                // 10.5. The globals take the widest padded bounds over all columns.
                m_ymaxima[th_col] = curr_yc_max + (curr_yc_max - curr_yc_min) * RHO_OVERSHOOT;
                m_yminima[th_col] = curr_yc_min - (curr_yc_max - curr_yc_min) * RHO_OVERSHOOT;
                m_yglobalmaximum = System.Math.Max(m_yglobalmaximum, m_ymaxima[th_col]);
                m_yglobalminimum = System.Math.Min(m_yglobalminimum, m_yminima[th_col]);

            }
        } // calcExtrema


        /// <summary>
        /// Emits six floats per value: x, y, then four constant 1s. y is the raw value, not scaled
        /// by the extrema.
        /// </summary>
        [Obsolete("sollte keinen Grund geben nicht create2dProjDataDomain einzusetzen")]
        public float[] createDiscreteVbo()
        {
            float[] res = new float[m_rmdat.Count * m_ncols * 6];

            for (int th_ds = 0; th_ds < m_rmdat.Count; ++th_ds)
            {
                // idx von 6er Block, finde den mit dem die Punkte vom Zuständigem Datensasz erreicht werden können
                for (int th_d = 0; th_d < m_ncols; ++th_d)
                {
                    // Blocks run row-major. For example, row 1, column 2 with 5 columns starts at
                    // (1*5+2)*6 = 42.
                    int co_curr6 = (th_ds * (m_ncols) + th_d) * 6;

                    // Spreads the column index over [0,1]. With 5 columns, column 2 lands at 2/4 =
                    // 0.5.
                    float xc = (float)(th_d / (double)(m_ncols - 1));
                    float yc = (float)(m_rmdat[th_ds][th_d]);
                    res[co_curr6] = xc;
                    res[co_curr6 + 1] = yc;
                    res[co_curr6 + 2] = 1;
                    res[co_curr6 + 3] = 1;
                    res[co_curr6 + 4] = 1;
                    res[co_curr6 + 5] = 1;
                }
            }
            return res;
        } // createDiscreteVbo


        /// <summary>
        /// erstellt die Vbo Daten für einen 2d Projektion des hochdimensionalen Domains (f) :> R^d -> R . Example: (x0,x1,x2,..,x33) ~> (x33,x3) ist potentiell hier realisierbar wenn man den Code an m_ncols nicht vergurkt hat
        /// </summary>
        /// <param name="dim1">erste Dimension</param>
        /// <param name="dim2">zweite Dimension</param>
        /// <returns>das Dingen mit den Punkten die Vorhanden sind</returns>
        /// <exception cref="ArgumentException">mind. eine der Angeforderten Dimensionen (f) :> R^dim-<</exception>
        public float[] create2dProjDataDomain(int dim1, int dim2)
        {
            float[] dd;
            int vi;
            //checke für korrektheit der begehrten dimensionen
            if (dim1 < 0 || dim2 < 0)
                throw (new ArgumentException("Mind. eine der beiden Dimensionen war kleiner als 0"));

            // Both indices must lie in 0..m_ncols-1. Equal indices are allowed.
            if ((dim1 >= m_ncols || dim2 >= m_ncols))
                throw (new ArgumentException("Mind. eine der beiden Dimensionen hat (d-1) uebertroffen"));

            // falls schon im Cache, einfach ausliefern
            if (m_pcache[dim1][dim2] != null)
                return m_pcache[dim1][dim2];


            // alloziiere Platz für die dim-fach Informationen f(x) = [[x0,x1],[x2,x3],..[xddim-1,xddim]]
            dd = new float[m_rmdat.Count * 2];
            // Builds interleaved pairs, x from dim1 and y from dim2, so 3 rows give 6 floats. The
            // pairs (a,b) and (b,a) are cached separately.
            for (int curr_dataset = 0; curr_dataset < m_rmdat.Count; ++curr_dataset)
            {
                vi = curr_dataset * 2;
                dd[vi] = (float)(m_rmdat[curr_dataset])[dim1];
                dd[vi + 1] = (float)(m_rmdat[curr_dataset])[dim2];



            }
            // Cache anlegen
            m_pcache[dim1][dim2] = dd;
            // The cached array itself is returned, so all callers for this pair share it. Writing
            // into it changes what later calls get.
            return dd;
        } // create2dProjDataDomain

        #region Getter (get)

        public int getDimensions()
        {
            return m_ncols;
        }


        public String[] getDimensionTitles()
        {
            return m_dimtitles;
        }


        public float getGlobalMaximum()
        {
            return (float)m_yglobalmaximum;
        }


        /// <summary>
        /// Every entry must be a valid column index. An empty dims yields -infinity.
        /// </summary>
        public float getGlobalMaximum(int[] dims)
        {
            double g_max = double.NegativeInfinity;
            for (int curr_dim = 0; curr_dim < dims.Length; ++curr_dim)
                g_max = Math.Max(g_max, m_ymaxima[dims[curr_dim]]);
            return (float)g_max;
        } // globalMaximum


        public float getMaximum(int dim)
        {
            return (float)m_ymaxima[dim];
        } // maximum


        public float getGlobalMinimum()
        {
            return (float)m_yglobalminimum;
        }


        /// <summary>
        /// Every entry must be a valid column index. An empty dims yields +infinity.
        /// </summary>
        public float getGlobalMinimum(int[] dims)
        {
            double g_min = double.PositiveInfinity;
            for (int curr_dim = 0; curr_dim < dims.Length; ++curr_dim)
                g_min = Math.Min(g_min, m_yminima[dims[curr_dim]]);
            return (float)g_min;
        } // globalMinimum


        public float getMinimum(int dim)
        {
            return (float)m_yminima[dim];
        }
        #endregion
        #endregion
        #endregion
        #region / * - ~ P R I V A T E ~ - * /
        private static char[] P_SEP_CHARS = { '\t', ',' };

        private List<double[]> m_rmdat = new List<double[]>();

        /// <summary>
        /// Source-Dimension-Titles
        /// </summary>
        private String[] m_dimtitles;

        /// <summary>
        /// allg. Dimension der Daten
        /// </summary>
        private int m_ncols;

        /// <summary>
        /// array of maxima y
        /// </summary>
        private double[] m_ymaxima;
        /// <summary>
        /// array of minima y
        /// </summary>
        private double[] m_yminima;

        /// <summary>
        /// gobal maximum in y
        /// </summary>
        private double m_yglobalmaximum;
        /// <summary>
        /// global minimum in y
        /// </summary>
        private double m_yglobalminimum;

        /// <summary>
        /// cache for projection of two-dimensional data
        /// </summary>
        private float[][][] m_pcache;

        #endregion

    } // PcCsvDataset


    interface IPcDataset
    {
        int getDimensions();
    } // IPcDataset
}
