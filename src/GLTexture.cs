using OpenTK.Graphics.OpenGL;
using System;

namespace RALDARA
{
  /// <summary>
  /// Base for textures whose GL handle is created lazily by loadTexture. Every GL call here needs a
  /// current context.
  /// </summary>
  public abstract class GLTexture
  {
    protected bool mIsLoaded; // Is the texture loaded onto the card
    protected float[] mData; // copy of texture data
    protected uint mWidth, mHeight; // dimensions of the texture: mHeight is zero if the texture is 1D
    protected int mHandle;  // opengl texture handle
    protected TextureUnit mTextureUnit;  // texture unit for sampling
    // properties
    protected TextureTarget mTarget;
    protected PixelInternalFormat mInternalFormat;
    protected PixelFormat mFormat;
    protected PixelType mType;
    protected TextureMinFilter mMinFilter;
    protected TextureMagFilter mMagFilter;
    protected All mWrapS, mWrapT, mWrapR;
    protected string mName;
    protected bool mIsMipmapped;

    /// <summary>
    /// initMembers runs first because it resets mData to null. Copying afterwards keeps the given
    /// data.
    /// </summary>
    protected GLTexture(string _name, uint _width, uint _height, TextureUnit _textureUnit, bool _generateMipmap,
      float[] _data)
    {
      // NOTE: A textures handle will be generated when loadTexture() is called!
      initMembers(_name, _width, _height, _textureUnit, _generateMipmap);

      // Store the data in the instance
      // If no data is given the data is managed externally
      if(_data != null)
      {
        // deep copy
        mData = new float[_data.Length];
        for(uint x = 0;x < _data.Length;++x)
        {
          mData[x] = _data[x];
        }
      }
    }

    /// <summary>
    /// Called with the texture bound. mData may be null, which allocates without content.
    /// </summary>
    public abstract void uploadTexture(int _level = 0);

    /* set default properties */
    private void initMembers(string _name, uint _width, uint _height, TextureUnit _textureUnit,
      bool _generateMipmap)
    {
      mIsLoaded = false;
      mHandle = 0;
      mData = null;
      mWidth = _width;
      mHeight = _height;
      mTextureUnit = _textureUnit;
      mTarget = TextureTarget.Texture2D;
      mInternalFormat = PixelInternalFormat.Rgba32f;
      mFormat = PixelFormat.Rgba;
      mType = PixelType.Float;
      mMinFilter = TextureMinFilter.Linear;
      mMagFilter = TextureMagFilter.Linear;
      mWrapS = All.ClampToEdge;
      mWrapT = All.ClampToEdge;
      mWrapR = All.ClampToEdge;
      mName = _name;
      mIsMipmapped = _generateMipmap;
    }

    protected void generateHandle()
    {
      // An existing handle is kept, so reloading and resizing reuse the same GL name.
      if(mHandle > 0)
        return;
      GL.GenTextures(1, out mHandle);
    }

    /*---------*/
    /* Deletes */
    /*---------*/
    public void deleteTexture()
    {
      if(mHandle > 0)
      {
        GL.DeleteTextures(1, ref mHandle);
        // Resetting to 0 and clearing mIsLoaded lets a later loadTexture create a new handle and
        // upload again.
        mHandle = 0;
        mIsLoaded = false;
      }
    }

    /* Bind/Unbind the texture.
     * if no parameter is specified the textureUnit used
     * is the one set from within the instance.
     */
    public void bind()
    {
      GL.ActiveTexture(mTextureUnit);
      GL.BindTexture(mTarget, mHandle);
    }

    public void bind(TextureUnit _textureUnit)
    {
      GL.ActiveTexture(_textureUnit);
      GL.BindTexture(mTarget, mHandle);
    }
  
    public void unbind()
    {
      GL.BindTexture(mTarget, 0);
      // After any bind/unbind pair the active unit is Texture0, not the unit that was active
      // before bind.
      GL.ActiveTexture(TextureUnit.Texture0); // reset the texture unit
    }

    /*-------------------*/
    /* Load, Reload, etc */
    /*-------------------*/
    public void loadTexture()
    {
      // Is the texture is already loaded to the graphics card
      // no need to do anything further.
      if(isLoaded())
        return;

      // Skipped once loaded. Only deleteTexture clears the flag, while resize reloads
      // unconditionally.
      reloadTexture();
    }

    // only for private use...
    private void reloadTexture()
    {
      // generate a handle => sets mHandle member
      // if there isn't a handle yet (smart enough).
      generateHandle();
      
      // bind the texture
      bind();

      // initialize texture filtering and wrap-mode
      setParameter(); 

      // uploads the texture to the GPU
      uploadTexture(0);
      
      unbind();

      // Remember the texture is loaded and ready to use
      mIsLoaded = true;
    }

    public bool isLoaded()
    {
      return mIsLoaded;
    }
    /*------*/
    /* Gets */
    /*------*/
    public int getHandle()
    {
      return mHandle;
    }
    public TextureUnit getTextureUnit()
    {
      return mTextureUnit;
    }

    /*------*/
    /* Sets */
    /*------*/
    public void setTextureUnit(TextureUnit _textureUnit)
    {
      mTextureUnit = _textureUnit;
    }

    /*--------------*/
    /* Dimensioning */
    /*--------------*/
    public uint getWidth()
    {
      return mWidth;
    }

    public uint getHeight()
    {
      return mHeight;
    }

    public bool isMipmapped()
    {
      return mIsMipmapped;
    }

    /// <summary>
    /// Dropping mData makes the next upload allocate an empty texture of the new size, so existing
    /// contents are lost.
    /// </summary>
    public void resize(uint _width, uint _height)
    {
      // set new dimensions
      mWidth = _width;
      mHeight = _height;
      // the stored data does not fit the new dimensions
      mData = null;

      // force reloading
      reloadTexture();
    }

    /*-----------*/
    /* Filtering */
    /*-----------*/
    public void generateMipmap()
    {
      // remember that this texture is mipmapped
      mIsMipmapped = true;
      // mIsMipmapped is already true, so setNearest picks NearestMipmapNearest. Each call
      // therefore resets filtering to nearest.
      bind();
      setNearest();
      setParameter();
      GL.GenerateMipmap((GenerateMipmapTarget)mTarget);
      unbind();
    }

    public void updateMipmap()
    {
      if(isMipmapped())
        generateMipmap();
    }

    public void disableMipmapping()
    {
      // Only clears the flag. The min filter on the GPU stays until the next setNearestFiltering
      // or setLinearFiltering.
      mIsMipmapped = false;
    }

    public void setNearestFiltering()
    {
      bind();
      setNearest();
      setParameter();
      unbind();
    }

    public void setLinearFiltering()
    {
      bind();
      setLinear();
      setParameter();
      unbind();
    }  

    /// <summary>
    /// These only update the cached filters. setParameter must follow, with the texture bound, to
    /// apply them.
    /// </summary>
    protected void setNearest()
    {
      mMagFilter = TextureMagFilter.Nearest;
      if(mIsMipmapped)
      {
        mMinFilter = TextureMinFilter.NearestMipmapNearest;
      }
      else
      {
        mMinFilter = TextureMinFilter.Nearest;
      }
    }

    protected void setLinear()
    {
      mMagFilter = TextureMagFilter.Linear;
      if(mIsMipmapped)
      {
        if(mFormat == PixelFormat.DepthComponent)
          mMinFilter = TextureMinFilter.LinearMipmapNearest;
        else
          mMinFilter = TextureMinFilter.LinearMipmapLinear;
      }
      else
      {
        mMinFilter = TextureMinFilter.Linear;
      }
    }

    public void setWrapMode(All _s, All _t, All _r)
    {
      mWrapS = _s;
      mWrapT = _t;
      mWrapR = _r;
      bind();
      setParameter();
      unbind();
    }
  
    // maps the filter and wrap-modes onto GL.TexParameter
    protected void setParameter()
    {
      // Acts on whatever texture is bound to mTarget on the active unit, so callers bind first.
      GL.TexParameter(mTarget, TextureParameterName.TextureWrapS, (int)mWrapS);
      GL.TexParameter(mTarget, TextureParameterName.TextureWrapT, (int)mWrapT);
      GL.TexParameter(mTarget, TextureParameterName.TextureWrapR, (int)mWrapR); // NOTE: important for cube maps
      GL.TexParameter(mTarget, TextureParameterName.TextureMagFilter, (int)mMagFilter);
      GL.TexParameter(mTarget, TextureParameterName.TextureMinFilter, (int)mMinFilter);
    }   
  }

  public abstract class GLTextureRgba : GLTexture
  {
    protected bool mIsSrgb;

    public override abstract void uploadTexture(int _level = 0);

    protected GLTextureRgba(string _name, uint _width, uint _height, TextureUnit _textureUnit, bool _generateMipmap,
      bool _srgb, float[] _data)
      : base(_name, _width, _height, _textureUnit, _generateMipmap, _data)
    {
      // Runs after the base constructor. It replaces the Rgba32f default for sRGB and reapplies
      // linear filtering with the final mipmap flag.
      initMembers(_srgb);
    }

    // sets properties used for uploading
    private void initMembers(bool _srgb)
    {
      if(_srgb)
      {
        mIsSrgb = true;
        // Only the internal format changes; uploads still pass float RGBA data.
        mInternalFormat = PixelInternalFormat.Srgb8Alpha8;
      }
      else
      {
        mIsSrgb = false;
        mInternalFormat = PixelInternalFormat.Rgba32f;
      }

      // enforce linear filtering
      setLinear();
    }

    protected bool isSrgb()
    {
      return mIsSrgb;
    }
  }

  class GLTextureRgba1D : GLTextureRgba
  {
    public GLTextureRgba1D(string _name, uint _width, TextureUnit _textureUnit, bool _generateMipmap,
      bool _srgb, bool _generateTexture, float[] _data)
      : base(_name, _width, 0, _textureUnit, _generateMipmap, _srgb, _data)
    {
      // Integer division lets a length that is not a multiple of 4 pass, e.g. 10 floats for width
      // 2.
      if(_data != null && mWidth != _data.Length/4)
        throw new Exception("GLTextureRgba1D: data/dimentions mismatch");

      // instance specific init
      initMembers();

      // generate a handle and upload a texture buffer to the GFX-card, if selected...
      if(_generateTexture)
        loadTexture();
    }

    private void initMembers()
    {
      // Must be set before loadTexture below so the 1D target is used; the base constructor left
      // Texture2D.
      mTarget = TextureTarget.Texture1D;
    }

    public override void uploadTexture(int _level = 0)
    {
      // Always uploads level 0, whatever _level is.
      GL.TexImage1D(mTarget, 0, mInternalFormat, (Int32)mWidth, 0, mFormat, mType, mData);
      if(mIsMipmapped)
        generateMipmap();
    }
  }
}
