using OpenTK.Graphics.OpenGL;
using System;

namespace RALDARA
{
  /* Using the extension GPU_MEMORY_INFO defined at:
   *   - http://developer.download.nvidia.com/opengl/specs/GL_NVX_gpu_memory_info.txt
   * for video memory.
   * The extension gpu_memory_info is supported on all NVidia graphics cards at least:
   * Tesla, Quadro FX/NVS, GeForce 6800 (all flavors) or newer.
   */

  static class GLVideoMemoryQuery
  {
    // definitions for controlling OpenTK.Graphics.OpenGL.GL.GetInteger()
    private const int
      GL_GPU_MEM_INFO_TOTAL_AVAILABLE_MEM_NVX = 0x9048,    // [KBytes] returns total video memory size in KBytes
      GL_GPU_MEM_INFO_CURRENT_AVAILABLE_MEM_NVX = 0x9049;  // [KBytes] returns current available video memory size in KBytes
    private const string NV = "NVIDIA Corporation";

    private static string getVendor()
    {
      return GL.GetString(StringName.Vendor);
    }

    private static bool isNvidia()
    {
      // Exact, case-sensitive comparison with the vendor string. Any other vendor gets -1 from the
      // queries.
      return getVendor().Equals(NV);
    }

    private static int getTotalVideoMemorySize()
    {
      int result = 0;
      if(isNvidia())
      {
        // The extension tokens are not GetPName members, so the raw values are cast.
        GL.GetInteger((GetPName)GL_GPU_MEM_INFO_TOTAL_AVAILABLE_MEM_NVX, out result);
      }
      else
      {
        // -1 marks an unsupported vendor and is not a size.
        result = -1;
        Console.WriteLine("VideoMemoryQuery::getTotalVideoMemorySize ... Vendor not supported");
      }
      return result;
    }

    private static int getCurrentAvailableVideoMemorySize()
    {
      int result = 0;
      if(isNvidia())
      {
        GL.GetInteger((GetPName)GL_GPU_MEM_INFO_CURRENT_AVAILABLE_MEM_NVX, out result); // [KByte => kB]
      }
      else
      {
        result = -1;
        Console.WriteLine("VideoMemoryQuery::getCurrentAvailableVideoMemorySize ... Vendor not supported");
      }
      return result;
    }

    private static int getCurrentVideoMemoryUsage()
    {
      if(isNvidia())
      {
        // Two separate queries, so the difference mixes readings from slightly different moments.
        return getTotalVideoMemorySize() - getCurrentAvailableVideoMemorySize();
      }
      else
      {
        Console.WriteLine("VideoMemoryQuery::getCurrentVideoMemoryUsage ... Vendor not supported");
        return -1;
      }
    }

    public static void displayVideoMemoryInfo()
    {
      if(isNvidia())
      {
        Console.WriteLine("- - - - - - - - - - - - -");
        Console.WriteLine("Video memory info (in KB)");
        // Each line queries again, so Used and Free need not add up exactly to Total.
        Console.WriteLine("Total : " + getTotalVideoMemorySize());
        Console.WriteLine("Used  : " + getCurrentVideoMemoryUsage());
        Console.WriteLine("Free  : " + getCurrentAvailableVideoMemorySize());
        Console.WriteLine("- - - - - - - - - - - - -");
      }
      else
      {
        Console.WriteLine("VideoMemoryQuery::displayVideoMemoryInfo ... Vendor not supported");
      }
    }
  }
}
