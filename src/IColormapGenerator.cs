/*
 * Declares one method through which an implementer supplies a colormap as a flat float array.
 */
namespace RALDARA
{
    interface IColormapGenerator
    {
        float[] getRgbaMap();
    };
}
