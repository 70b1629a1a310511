using OpenTK.Graphics.OpenGL;
using System;

namespace RALDARA
{
  /* 2D texture
   * rgba format
   * GL_TEXTURE_2D
   * 
   * used for image related data
   */

  public class GLTextureRgba2D : GLTextureRgba
  {
    public GLTextureRgba2D(string _name, uint _width, uint _height, TextureUnit _textureUnit, bool _generateMipmap,
      bool _srgb, bool _generateTexture, float[] _data)
      : base(_name, _width, _height, _textureUnit, _generateMipmap, _srgb, _data)
    {
      // If no data is passed we just "reserve the memory" on the GPU
      // - e.g. generate an empty texture with no content!
      if(_data != null)
      {
        // Four floats per texel, e.g. 4 × 2 texels need 32 floats. The length is divided with
        // truncation.
        if(mWidth*mHeight != _data.Length/4)
          throw new Exception("GLTextureRgba2D: data/dimentions mismatch");
      }
      initMembers(); 

      // generate a texture buffer on the GFX-card, if selected...
      if(_generateTexture)
        loadTexture();
    }

    // empty texture on the GFX-card, e.g. as fbo attachment
    public GLTextureRgba2D(string _name, uint _width, uint _height, TextureUnit _textureUnit)
      : this(_name, _width, _height, _textureUnit, false, false, true, null)
    {
    }

    private void initMembers()
    {
      mTarget = TextureTarget.Texture2D;
    }

    // copy the mDataBuffer into the texture context...
    public override void uploadTexture(int _level = 0)
    {
      // compute mip-level
      int sizeDivisor = (int)Math.Pow(2, _level);
      // Level size halves per level with a floor of 1, e.g. width 300 at level 2 gives 75. These
      // sizes apply only when mData is null.
      int w = Math.Max(1, (int)mWidth / sizeDivisor);
      int h = Math.Max(1, (int)mHeight / sizeDivisor);
      // selection between level 0 and _level (level 0 always with full size)

      // upload buffer
      if(mData != null)
        GL.TexImage2D(mTarget, 0, mInternalFormat, (Int32)mWidth, (Int32)mHeight, 0, mFormat, mType, mData);
      else
        GL.TexImage2D(mTarget, _level, mInternalFormat, w, h, 0, mFormat, mType, mData);         

      // generate mipmap
      if(mIsMipmapped)
        generateMipmap();
    }
  }
}
