/*
 * Reads shader source from a file and compiles it into an OpenGL shader object while the instance
 * is being constructed. It exposes the resulting handle for use elsewhere and releases it through
 * delete. If compilation fails, it prints the file name and the driver's info log to the console
 * and throws, so a constructed instance holds a compiled shader.
 */
using System;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace RALDARA
{
    class GLShader
    {
        private String mFilename;
        private int mHandle;
        private ShaderType mType;
        private String mShaderData;



        public GLShader (ShaderType _type, String _filename)
        {
            mType = _type;
            mFilename = _filename;
            mHandle = -1;
            // The source has to be loaded before compile runs, because compile uploads
            // mShaderData.
            mShaderData = Utility.fileToStr(mFilename);
            compile();
        }


        public void delete()
        {
            GL.DeleteShader(mHandle);
        }


        public int getHandle()
        {
            return mHandle;
        }


        private void compile()
        {
            mHandle = GL.CreateShader(mType);

            GL.ShaderSource(mHandle, mShaderData);
            GL.CompileShader(mHandle);


            int status;
            GL.GetShader(mHandle, ShaderParameter.CompileStatus, out status);
            // A CompileStatus of 0 means compilation failed; any other value means success.
            if (status == 0)
            {
                System.Console.Out.WriteLine("Shader compilation failed: " + mFilename);
                System.Console.Out.WriteLine("Error log:");
                System.Console.Out.Write(GL.GetShaderInfoLog(mHandle));
                throw new Exception("GLShader - compilation failed");

                
            }
        }

        private void printData()
        {
            System.Console.Out.Write(mShaderData);   
        }
    }
}
