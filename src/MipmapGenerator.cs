using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALDARA
{
  /* ##### MipmapGenerator #####
   * The idea of generating mipmaps
   * is based on:
   * ####
   * Genevaux, J.-D., E. Galin, E. Guérin, A. Peytavie, and B. Beneˇs. 2013. Terrain generation using procedural models based on hydrology. In Proceedings of
   * ACM SIGGRAPH 2013. Vol. 32. TOG ’13. July 21–25, 2013, Anaheim, California,
   * United States. ACM, July.
   * ####
   */

  class MipmapGenerator
  { 
    // our main window
    private Form1 mParent;

    // references of the parent - can be modified within ...
    private GLTextureRgba2D mSourceTex;

    // gl-program used for generation of mipmaps
    private GLProgram mProgram;
    
    // list of fbos (orig and temp) used for generation
    private List<GLFbo2D> mMipmapFbos;
    private List<GLFbo2D> mTempFbos;

    // mipmapped textures
    private GLTextureRgba2D mMipmapTexture;
    private GLTextureRgba2D mTempTexture;
    
    // last texture that got written to
    private GLTextureRgba2D lastWriteTex;

    // highest level that got generated
    private int mLastLevel;

    /// <summary>
    /// Builds textures and FBOs immediately from the source size, so a GL context must be current.
    /// </summary>
    public MipmapGenerator(Form1 _parent, GLTextureRgba2D _baseTex, GLProgram _program)
    {
      mParent = _parent;
      mSourceTex = _baseTex;
      mProgram = _program;
      mMipmapFbos = null;
      mTempFbos = null;
      mMipmapTexture = null;
      mTempTexture = null;
      setup();
    }

    /// <summary>
    /// Call after the source texture changes size. Every level is freed and rebuilt, and getMaxTex
    /// returns null until calcMipmaps runs again.
    /// </summary>
    public void resize()
    {
      setup();
    }

    // set up neccessary buffers, etc.
    private void setup()
    {
      // delete old resources
      if(mMipmapFbos != null)
      {
        // GL objects are freed before the lists are replaced; otherwise the old FBOs and textures
        // would stay allocated.
        foreach(GLFbo2D f in mMipmapFbos)
        {
          f.delete();
        }
        mMipmapFbos.Clear();
      }

      if(mTempFbos != null)
      {
        foreach(GLFbo2D f in mTempFbos)
        {
          f.delete();
        }
        mTempFbos.Clear();
      }

      // delete textures
      if(mMipmapTexture != null)
      {
        mMipmapTexture.deleteTexture();
      }

      if(mTempTexture != null)
      {
        mTempTexture.deleteTexture();
      }

      // allocate new stuff
      mMipmapFbos = new List<GLFbo2D>();
      mTempFbos = new List<GLFbo2D>();
      lastWriteTex = null;
      mLastLevel = 0;

      // initialize needed buffers and textures
      initLevels();
    }

    // creates textures and fbos needed for mipmap generation process
    private void initLevels()
    {
      // get size depending on texture dimensions
      uint size;
      // Square side taken from the larger source side, e.g. 300 × 200 gives 512.
      if(mSourceTex.getWidth() <= mSourceTex.getHeight())
        size = getNextPowerOfTwo(mSourceTex.getHeight());
      else
        size = getNextPowerOfTwo(mSourceTex.getWidth());

      // level 0: initial working texture (full size)
      int level = 0;
      // create texture and use it for a fbo
      mMipmapTexture = new GLTextureRgba2D("mipmap" + level, size, size, TextureUnit.Texture2, true, false, true, null);
      // Mipmapping is already on, so this selects NearestMipmapNearest and reads take single
      // texels of one level.
      mMipmapTexture.setNearestFiltering();
      mMipmapTexture.setWrapMode(All.ClampToEdge, All.ClampToEdge, All.ClampToEdge);
      mMipmapFbos.Add(new GLFbo2D(mMipmapTexture, 0));

      // create a fbo for level 0
      mTempTexture = new GLTextureRgba2D("temp" + level, size, size, TextureUnit.Texture3, true, false, true, null);
      mTempTexture.setNearestFiltering();
      mTempTexture.setWrapMode(All.ClampToEdge, All.ClampToEdge, All.ClampToEdge);
      mTempFbos.Add(new GLFbo2D(mTempTexture, 0));

      // create fbo and textures for other levels - reduce size each level
      for(uint i = size / 2; i != 0; i /= 2)
      {
        // For 512 the loop runs for 256 down to 1. That gives levels 0 to 9, with 10 FBOs per
        // list, each attached to one level of the shared texture.
        ++level;
        mMipmapFbos.Add(new GLFbo2D(mMipmapTexture, level));
        mTempFbos.Add(new GLFbo2D(mTempTexture, level));
      }
    }

    // init base/level 0 fbo
    private void initBase()
    {
      GLFbo2D f = mMipmapFbos.ElementAt(0);
      f.bindClear();
      // The viewport matches the source, not the square texture, so the source lands 1:1 in the
      // lower-left corner of level 0.
      GL.Viewport(0, 0, (int)mSourceTex.getWidth(), (int)mSourceTex.getHeight());
      mParent.drawScreenQuad(mSourceTex, 1, 1, 0, 0, 0); // draw the unscaled quad at 0|0
      f.unbind();
    }

    // do the four steps to generate all levels...
    // see Paper: 4.1.1 
    public void calcMipmaps()
    {
      // Blending is off so each pass overwrites. It is always re-enabled at the end, whatever it
      // was before.
      GL.Disable(EnableCap.Blend);

      // init mipmap/level 0, draw quad with mSourceTexture - unmodified ...
      initBase();

      // start
      mProgram.bind();
      
      // set mipmap scaling uniform for the reduce step
      // ensures that each reduce slightly shifts and
      // therefore averages four pixels from prev. level
      int locScaleTrans = mProgram.GetUniformLocation("scaleTrans");
      GL.Uniform4(locScaleTrans, 1.0f, 1.0f, 0, 0);

      // iterate possible levels - stopping at second to last...
      int ix = 0;
      // Count is at least 2 because size is at least 2, so the loop runs at least once.
      for(int level = 0; level < mMipmapFbos.Count-1; ++level)
      {
        // calculate new fbo index - gets written to
        ix = level + 1;

        // toggle textures and fbos on even levels... swapped read / write
        // See Ebert on ping-pong algorithm - copy from main to temp and from temp to main:
        //      alternately read from and write to the texture(-space) in parallel...
        GLTextureRgba2D read_tex;
        GLFbo2D write_fbo;
        // Ping-pong: level n lives in the mipmap texture for even n and in the temp texture for
        // odd n. Level 0 exists only in the mipmap texture.
        if(level % 2 == 0)
        {
          read_tex = mMipmapFbos.ElementAt(level).getColorAttachment();
          write_fbo = mTempFbos.ElementAt(ix);
        }
        else
        {
          read_tex = mTempFbos.ElementAt(level).getColorAttachment();
          write_fbo = mMipmapFbos.ElementAt(ix);
        }
  
        // set fbo parameters to the current level
        GLTextureRgba2D writeTex = write_fbo.getColorAttachment();
        writeTex.bind();
        // The write texture's level range is pinned to the read level during the draw, then
        // restored to the full range below.
        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBaseLevel, level);
        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMaxLevel, level);
        writeTex.unbind();

        // bind read
        read_tex.bind();

        // set uniforms
        // read texture and mipmap level
        int locReadTex = mProgram.GetUniformLocation("readTex");
        // Sampler uniforms take the unit index, e.g. Texture2 gives 2.
        GL.Uniform1(locReadTex, read_tex.getTextureUnit() - TextureUnit.Texture0);
        int locReadLevel = mProgram.GetUniformLocation("readLevel");
        GL.Uniform1(locReadLevel, (float)level);
        // half texel size
        int w = (int)(write_fbo.getColorAttachment().getWidth() / Math.Pow(2, ix));
        int h = (int)(write_fbo.getColorAttachment().getHeight() / Math.Pow(2, ix));
        // The read level has 2w texels across, so half a texel is 0.5/(2w) = 0.25/w in texture
        // coordinates.
        float halfTexelSize = 0.25f / w;
        int locHTexelSize = mProgram.GetUniformLocation("halfTexelSize");
        GL.Uniform1(locHTexelSize, halfTexelSize);

        write_fbo.bindClear();
        GL.Viewport(0, 0, w, h);
        mParent.drawScreenQuadGeometry();	// stretch, as mSourceTexture and mTempTexture have same size=>shift !!!!
        write_fbo.unbind();
        read_tex.unbind();

        // unset max/min level for the read texture - otherwise level-base detail is lost!!!
        write_fbo.getColorAttachment().bind();
        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBaseLevel, 0); 
        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMaxLevel, mMipmapFbos.Count - 1);
        write_fbo.getColorAttachment().unbind();
        
        lastWriteTex = write_fbo.getColorAttachment();
      } // end for
      // For 10 levels the loop ends with ix = 9, written into the temp texture, which getMaxTex
      // then returns.
      mLastLevel = ix;

      mProgram.unbind();
      GL.Enable(EnableCap.Blend);
    } // end calcMipmaps

    /*------*/
    /* Gets */
    /*------*/
    public GLTextureRgba2D getMipmapTex()
    {
      return mMipmapTexture;
    }

    public GLTextureRgba2D getTempTex()
    {
      return mTempTexture;
    }

    public GLTextureRgba2D getMaxTex()
    {
      return lastWriteTex;
    }

    public int getMaxLevel()
    {
      return mLastLevel;
    }

    // return the next power of two (at least 2) that is not smaller than _value
    private uint getNextPowerOfTwo(uint _value)
    {
      // Starting at 2 makes 0, 1 and 2 all give 2; exact powers are returned unchanged.
      uint result = 2;
      while(result < _value)
      {
        result *= 2;
      }
      return result;
    }
  }
}
