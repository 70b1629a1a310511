/*
 * Wraps an OpenGL vertex array object: the constructor creates its handle, bind makes it current,
 * unbind binds zero, delete frees it.
 */
using OpenTK.Graphics.OpenGL;

namespace RALDARA
{
  class GLVao
  {
    // OpenGL handle
    private int mHandle;

    public GLVao()
    {
      GL.GenVertexArrays(1, out mHandle);
    }

    public void delete()
    {
      GL.DeleteVertexArrays(1, ref mHandle);
    }

    public void bind()
    {
      GL.BindVertexArray(mHandle);
    }

    public void unbind()
    {
      GL.BindVertexArray(0);
    }
  }
}
