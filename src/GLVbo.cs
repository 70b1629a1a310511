/*
 * Wraps one OpenGL array buffer of float vertex data: the constructor creates the handle and
 * uploads through loadVertexData, which records length, target and usage, then binds, fills and
 * unbinds the buffer.
 */
using System;
using OpenTK.Graphics.OpenGL;

namespace RALDARA
{
  class GLVbo
  {
    private int mHandle;
    private BufferTarget mTarget;
    private BufferUsageHint mUsage;
    private int mDataLength;

    public GLVbo(float[] _vertexData, BufferUsageHint _usage)
    {
      GL.GenBuffers(1, out mHandle);
      loadVertexData(_vertexData, _usage);
    }

    public int getDataLength()
    {
      return mDataLength;
    }

    public BufferUsageHint getUsage()
    {
      return mUsage;
    }

    public void delete()
    {
      GL.DeleteBuffers(1, ref mHandle);
    }

    public void bind()
    {
      GL.BindBuffer(mTarget, mHandle);
    }

    public void unbind()
    {
      GL.BindBuffer(mTarget, 0);
    }

    public void loadVertexData(float[] _vertexData, BufferUsageHint _usage)
    {
      mDataLength = _vertexData.Length;
      mTarget = BufferTarget.ArrayBuffer;
      mUsage = _usage;
      bind();
      // The size is given in bytes, so 100 floats become 400 bytes, while mDataLength keeps the
      // float count.
      GL.BufferData(mTarget, (IntPtr)(_vertexData.Length * sizeof(float)), _vertexData, mUsage);
      unbind();
    }

    public BufferTarget getTarget()
    {
      return mTarget;
    }
  }
}
