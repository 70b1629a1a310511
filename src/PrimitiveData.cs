/*
 * Uploads interleaved float vertex data into a GLVbo and can record a vertex array object whose
 * attribute pointers follow a PrimitiveDataInfo layout. Drawing is done with glDrawArrays in the
 * layout's primitive mode. The VAO is not bound by draw, so callers bracket draws with activate
 * and disable. The default vertex count is the buffer's data length divided by the layout's
 * per-vertex float count.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace RALDARA
{
    class PrimitiveData
    {
        private float[] mPrimitiveData;
        private GLVbo mVertexVbo;
        private GLVao mVao;
        private BufferUsageHint mVertexVboUsage;

        private PrimitiveDataInfo mPrimitiveDataInfo;



        public PrimitiveData (float[] _primitiveData, PrimitiveDataInfo _primitiveDataInfo, BufferUsageHint _vertexVboUsage, bool _loadVao)
        {
            // Copies the input array so that later changes made by the caller do not reach the
            // stored data.
            mPrimitiveData = new float[_primitiveData.Length];
            for (uint i = 0; i < _primitiveData.Length; ++i)
                mPrimitiveData[i] = _primitiveData[i];

            mPrimitiveDataInfo = _primitiveDataInfo;
            mVertexVboUsage = _vertexVboUsage;

            mVao = null;
            mVertexVbo = null;

            loadVertexVbo(mVertexVboUsage);
            if (_loadVao)
                loadVao();
        }

        public PrimitiveData(float[] _primitiveData, PrimitiveDataInfo _primitiveDataInfo)
            : this(_primitiveData, _primitiveDataInfo, BufferUsageHint.StaticDraw, true)
        {
        }

        /// <summary>
        /// Wraps an existing buffer without copying data, and takes the usage hint from that
        /// buffer. Calling delete() with its default argument also deletes this buffer, so pass
        /// false when the buffer is shared.
        /// </summary>
        public PrimitiveData(GLVbo _vbo, PrimitiveDataInfo _primitiveDataInfo, bool _loadVao)
        {
            mPrimitiveDataInfo = _primitiveDataInfo;
            mVertexVboUsage = _vbo.getUsage();
            mVao = null;
            mVertexVbo = _vbo;

            if (_loadVao)
                loadVao();
        }

        private void loadVertexVbo(BufferUsageHint _vertexVboUsage)
        {
            if (mVertexVbo != null)
                mVertexVbo.loadVertexData(mPrimitiveData, _vertexVboUsage);
            else
                mVertexVbo = new GLVbo(mPrimitiveData, _vertexVboUsage);
        }

        public GLVbo getVertexVbo()
        {
            return mVertexVbo;
        }


        /// <summary>
        /// When _vbo is false, the buffer stays alive and only the VAO is released, if one exists.
        /// </summary>
        public void delete(bool _vbo = true)
        {
            if (_vbo)
            {
                mVertexVbo.delete();
                mVertexVbo = null;
            }
            
            if (mVao != null)
                mVao.delete();

            mVao = null;
        }

        /// <summary>
        /// Requires a VAO, which exists only if _loadVao was true at construction.
        /// </summary>
        public void activate()
        {
            mVao.bind();
        }

        public void disable()
        {
            mVao.unbind();
        }

        public void draw(int _first = 0)
        {
            // The count is integer division; for example, a length of 600 with a total offset of 6
            // draws 100 vertices.
            draw(mPrimitiveDataInfo.getPrimitiveMode(), _first, mVertexVbo.getDataLength() / mPrimitiveDataInfo.getTotalOffset());
        }

        public void draw(int _first, int _count)
        {
            draw(mPrimitiveDataInfo.getPrimitiveMode(), _first, _count);
        }

        public void draw(BeginMode _beginMode)
        {
            draw(_beginMode,0,mVertexVbo.getDataLength() / mPrimitiveDataInfo.getTotalOffset());
        }


        public void draw(BeginMode _beginMode, int _first, int _count)
        {
            GL.DrawArrays(_beginMode, _first, _count);
        }


        private void loadVao()
        {
            // The attribute pointers are set while the VAO is bound, so the VAO records them. The
            // VAO is unbound before the arrays are disabled, so the disable calls do not touch the
            // recorded VAO, which keeps them enabled.
            activateVao();
            activateVertexVbo();
            disableVao();
            disableVertexVbo();
        }

        private void activateVao()
        {
            if (mVao == null)
                mVao = new GLVao();

            mVao.bind();
        }

        private void disableVao()
        {
            mVao.unbind();
        }

        private void activateVertexVbo()
        {
            mVertexVbo.bind();

            for (int i=0; i < mPrimitiveDataInfo.getAttributeCount(); ++i)
            {
                GL.EnableVertexAttribArray(i);
                // Attribute location i follows append order in the layout, so shader locations
                // must match it. Stride and offset are converted from floats to bytes: with pos(2,
                // offset 0) and col(4, offset 2), the stride is 24 bytes and col starts at byte 8.
                GL.VertexAttribPointer(i, mPrimitiveDataInfo.getLengthByIndex(i), VertexAttribPointerType.Float, false, mPrimitiveDataInfo.getTotalOffset() * sizeof(float), mPrimitiveDataInfo.getOffsetByIndex(i) * sizeof(float));
            }
        }

        private void activateVertexVbo(PrimitiveDataInfo _primitiveDataInfo)
        {
            mVertexVbo.bind();

            for (int i = 0; i < _primitiveDataInfo.getAttributeCount(); ++i)
            {
                GL.EnableVertexAttribArray(i);
                GL.VertexAttribPointer(i, _primitiveDataInfo.getLengthByIndex(i), VertexAttribPointerType.Float, false, _primitiveDataInfo.getTotalOffset() * sizeof(float), _primitiveDataInfo.getOffsetByIndex(i) * sizeof(float));
            }
        }

        private void disableVertexVbo()
        {
            for (int i = 0; i < mPrimitiveDataInfo.getAttributeCount(); ++i)
                GL.DisableVertexAttribArray(i);

            mVertexVbo.unbind();
        }
    }
}
