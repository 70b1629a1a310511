/*
 * Wraps an OpenGL shader program. The constructor attaches a vertex shader, an optional geometry
 * shader and a fragment shader, binds attribute names to locations by array index, then links and
 * throws if linking fails. buildProgram creates the shaders from file paths and passes them to the
 * constructor. Callers bind before setting uniforms or drawing, unbind afterwards, and call delete
 * to release the handle.
 */
using OpenTK.Graphics.OpenGL;
using System;

namespace RALDARA
{
    class GLProgram
    {
        int mHandle;
        GLShader mVertexShader;
        GLShader mGeometryShader;
        GLShader mFragmentShader;

        public GLProgram(GLShader _vertexShader, GLShader _geometryShader, GLShader _fragmentShader, string[] _attributes)
        {
            mVertexShader = _vertexShader;
            mGeometryShader = _geometryShader;
            mFragmentShader = _fragmentShader;

            // The geometry shader may be null and is then not attached, but vertex and fragment
            // shaders are required.
            if (mVertexShader == null) { throw new Exception("GLProgram - vertex shader invalid"); }
            if (mFragmentShader == null) { throw new Exception("GLProgram - fragment shader invalid"); }

            mHandle = GL.CreateProgram();
            GL.AttachShader(mHandle, mVertexShader.getHandle());
            if (mGeometryShader != null) GL.AttachShader(mHandle, mGeometryShader.getHandle());
            GL.AttachShader(mHandle, mFragmentShader.getHandle());

            // Attribute locations only take effect if bound before linking; with {"pos", "uv"},
            // pos gets location 0 and uv gets location 1.
            for (int i = 0; i < _attributes.Length; i++)
            {
                GL.BindAttribLocation(mHandle, i, _attributes[i]);
            }

            link();
        }

        public void delete()
        {
            GL.DeleteProgram(mHandle);
        }

        void link()
        {
            GL.LinkProgram(mHandle);

            int status;
            // A status of 0 means linking failed, and the info log is printed before throwing so
            // the cause is visible.
            GL.GetProgram(mHandle, ProgramParameter.LinkStatus, out status); //get the linking result from the device
            if (status == 0)
            {
                Console.Out.WriteLine("Program linking failed - Error log:");
                Console.Out.Write(GL.GetProgramInfoLog(mHandle));
                throw new Exception("GLProgram - program linking failed");
            }
        }

        /// <summary>
        /// binds the shader for use at the device and all uniforms will be associated with it
        /// </summary>
        public void bind()
        {
            GL.UseProgram(mHandle);
        }

        /// <summary>
        /// unbinds all shaders from the device
        /// </summary>
        public void unbind()
        {
            GL.UseProgram(0);
        }

        /// <summary>
        /// simply asks OpenGL for the uniform location
        /// </summary>
        /// <param name="_name">name of uniform defined in shader</param>
        public int GetUniformLocation(string _name)
        {
            var location = GL.GetUniformLocation(mHandle, _name);
            // A missing name returns -1, which is only logged; OpenGL ignores uniform updates at
            // location -1, so a misspelled name shows up only in this message.
            if (location == -1) Console.Out.WriteLine("Uniform location '" + _name + "' not found");
            return location;
        }

        public static GLProgram buildProgram(string _vertexShaderPath, string _geometryShaderPath, string _fragmentShaderPath, string[] _attributes)
        {
            GLShader gs = null;
            // A null geometry path leaves the geometry stage out.
            if (_geometryShaderPath != null) gs = new GLShader(ShaderType.GeometryShader, _geometryShaderPath);
            GLShader vs = new GLShader(ShaderType.VertexShader, _vertexShaderPath);
            GLShader fs = new GLShader(ShaderType.FragmentShader, _fragmentShaderPath);
            
            return new GLProgram(vs, gs, fs, _attributes);
        }
    }
}
