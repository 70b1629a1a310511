using OpenTK.Graphics.OpenGL;
using System;

namespace RALDARA
{
    /// <summary>
    /// Wraps one framebuffer object whose only attachment is an RGBA 2D texture at color attachment
    /// 0. bind() saves the current viewport and unbind() restores it, so every bind needs a
    /// matching unbind.
    /// </summary>
    class GLFbo2D
    {
        protected int mFboHandle;
        protected FramebufferTarget mTarget;
        protected DrawBufferMode mDrawBuffer;
        protected ReadBufferMode mReadBuffer;
        protected GLTextureRgba2D mColorAttachment;
        /// <summary>
        /// Holds x, y, width, height. It is filled by each bind() and read by unbind(), so unbind()
        /// requires an earlier bind(). A second bind() before unbind() overwrites the saved values.
        /// </summary>
        protected int[] mBeforeBindViewport;

        /****************
        * constructors
        ****************/

        public GLFbo2D(GLTextureRgba2D _colorAttachment, int _level = 0)
        {
            mColorAttachment = _colorAttachment;
            // Must run before build(), because bind() uses the target and buffer modes set here. A
            // handle of 0 makes generateHandle() create a new one.
            initMembers();
            build(_level);
        }

        /****************
        * methods
        ****************/

        /// <summary>
        /// deletes the handle, BUT NOT THE ATTACHMENT
        /// </summary>
        public void delete()
        {
            deleteHandle();
        }

        private void initMembers()
        {
            mFboHandle = 0;
            mTarget = FramebufferTarget.Framebuffer;
            mDrawBuffer = DrawBufferMode.ColorAttachment0;
            mReadBuffer = ReadBufferMode.ColorAttachment0;
        }

        protected void generateHandle()
        {
            // An existing handle is reused, so calling build() again reattaches the texture
            // without generating another framebuffer.
            if (mFboHandle > 0) return;
            GL.GenFramebuffers(1, out mFboHandle);
        }

        protected void deleteHandle()
        {
            if (mFboHandle > 0) GL.DeleteFramebuffers(1, ref mFboHandle);
        }

        /// <summary>
        /// attaches the specified texture and prepares OpenGL to render from the FBO.
        /// resolution of fbo will be set to the same as the attachment
        /// </summary>
        /// <param name="_level">The level of detail of the texture's mimap</param>
        public void build(int _level = 0)
        {
            //double-call for automatic genesis
            generateHandle();

            // FramebufferTexture2D acts on the currently bound framebuffer, so the bind has to
            // come first.
            bind();

            GL.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, mColorAttachment.getHandle(), _level);

            Utility.GLErrorCheck("GLFbo2D::build");

            // Throws if the framebuffer is incomplete. unbind() is then skipped, which leaves this
            // FBO bound and its viewport active.
            getFboError(); //print error here
            unbind();
        }

        protected void setViewport()
        {
            // Reads the texture size on every bind, so a resize is picked up on the next bind. For
            // example, a 512x256 texture gives the viewport 0,0,512,256.
            GL.Viewport(0, 0, (int)mColorAttachment.getWidth(), (int)mColorAttachment.getHeight());
        }
        protected void resetViewport()
        {
            GL.Viewport(mBeforeBindViewport[0], mBeforeBindViewport[1], mBeforeBindViewport[2], mBeforeBindViewport[3]);
        }
        protected void backupViewport()
        {
            mBeforeBindViewport = new int[4];
            GL.GetInteger(GetPName.Viewport, mBeforeBindViewport);
        }

        /// <summary>
        /// binds fbo, prepares a drawbuffer for rendering and sets the viewport
        /// </summary>
        public void bind()
        {
            // This has to happen before setViewport(), or the FBO's own viewport would be saved
            // instead of the caller's.
            backupViewport();
            GL.BindFramebuffer(mTarget, mFboHandle);
            GL.DrawBuffer(mDrawBuffer);
            GL.ReadBuffer(mReadBuffer);
            setViewport();
        }

        /// <summary>
        /// resets color buffer rendering and the viewport.
        /// don't forget to call this after calling bind()
        /// </summary>
        public void unbind()
        {
            GL.BindFramebuffer(mTarget, 0);
            // Rendering and reads go back to the default framebuffer's back buffer.
            GL.DrawBuffer(DrawBufferMode.Back);
            GL.ReadBuffer(ReadBufferMode.Back);
            resetViewport();
        }

        /// <summary>
        /// binds the fbo and clears buffers
        /// </summary>
        public void bindClear()
        {
            bind();
            clear();
        }

        /// <summary>
        /// clears the color buffer
        /// </summary>
        public void clear()
        {
            // Clears only color with the current clear color. The attachment has no depth or
            // stencil.
            GL.Clear(ClearBufferMask.ColorBufferBit);
        }

        /// <summary>
        /// resizes the texture attachment
        /// when released the data is invalid!
        /// </summary>
        public void resize(UInt32 _width, UInt32 _height)
        {
            // The framebuffer is not rebuilt here. Existing texel contents are not kept.
            mColorAttachment.resize(_width, _height);
        }

        /// <summary>
        /// updates the mipmaps contained in the texture attachment
        /// </summary>
        public void updateMipmaps()
        {
            mColorAttachment.updateMipmap();
        }

        /// <summary>
        /// generates the initial mipmaps for the texture attachment
        /// </summary>
        public void generateMipmaps()
        {
            mColorAttachment.generateMipmap();
        }

        protected UInt32 getWidth()
        {
            return mColorAttachment.getWidth();
        }

        protected UInt32 getHeight()
        {
            return mColorAttachment.getHeight();
        }

        /// <summary>
        /// gets the texture attachment
        /// </summary>
        public GLTextureRgba2D getColorAttachment()
        {
            return mColorAttachment;
        }

        /// <summary>
        /// this is also a check if the fbo object is still valid
        /// </summary>
        public void getFboError()
        {
            // Checks whatever is bound to the Framebuffer target, so the result concerns this FBO
            // only while it is bound.
            var error = GL.CheckFramebufferStatus(FramebufferTarget.Framebuffer);
            if (error != FramebufferErrorCode.FramebufferComplete)
            {
                var strError = "unknown error";
                switch (error)
                {
                    case FramebufferErrorCode.FramebufferUndefined: strError = "GL_FRAMEBUFFER_UNDEFINED"; break;
                    case FramebufferErrorCode.FramebufferIncompleteAttachment: strError = "GL_FRAMEBUFFER_INCOMPLETE_ATTACHMENT"; break;
                    case FramebufferErrorCode.FramebufferIncompleteMissingAttachment: strError = "GL_FRAMEBUFFER_INCOMPLETE_MISSING_ATTACHMENT"; break;
                    case FramebufferErrorCode.FramebufferIncompleteDrawBuffer: strError = "GL_FRAMEBUFFER_INCOMPLETE_DRAW_BUFFER"; break;
                    case FramebufferErrorCode.FramebufferIncompleteReadBuffer: strError = "GL_FRAMEBUFFER_INCOMPLETE_READ_BUFFER"; break;
                    case FramebufferErrorCode.FramebufferUnsupported: strError = "GL_FRAMEBUFFER_UNSUPPORTED"; break;
                    case FramebufferErrorCode.FramebufferIncompleteMultisample: strError = "GL_FRAMEBUFFER_INCOMPLETE_MULTISAMPLE"; break;
                    case FramebufferErrorCode.FramebufferIncompleteLayerTargets: strError = "GL_FRAMEBUFFER_INCOMPLETE_LAYER_TARGETS"; break;
                }
                Console.WriteLine("FBO Error: " + strError);
                throw new Exception("FBO Error");
            }
        }
    }
}
