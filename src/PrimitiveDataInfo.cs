/*
 * Describes an interleaved float vertex layout together with the primitive mode used to draw it.
 * The layout is an ordered list of named attributes, each with a component count and a float
 * offset within one vertex. PrimitiveData turns each list index into a GL attribute location and
 * uses getTotalOffset as the per-vertex stride.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace RALDARA
{
    class PrimitiveDataInfo
    {
        private class AttributeInfo
        {
            public String Name;
            public int Length;
            public int Offset;

            public AttributeInfo (String _name, int _length, int _offset)
            {
                Name = _name;
                Length = _length;
                Offset = _offset;
            }
        }

        private List<AttributeInfo> mAttributeList;
        private BeginMode mPrimitiveMode;
        private int mTotalOffsetOverride;


        public PrimitiveDataInfo(BeginMode _primitiveMode)
        {
            mTotalOffsetOverride = 0;
            mPrimitiveMode = _primitiveMode;
            mAttributeList = new List<AttributeInfo>();
        }

        public void appendAttribute(String _name, int _length)
        {
            // Uses offset 0, so when a second attribute is added this way it overlaps the first
            // unless its offset is given explicitly.
            appendAttribute(_name, _length, 0);
        }

        public void appendAttribute(String _name, int _length, int _offset)
        {
            mAttributeList.Add(new AttributeInfo(_name, _length, _offset));
        }


        public void setTotalOffset(int _offset)
        {
            // Zero is reserved to mean "no override", so values below 1 are rejected.
            if (_offset < 1)
                throw new Exception("Offset < 1");

            mTotalOffsetOverride = _offset;
        }


        public String getNameByIndex(int _i)
        {
            return mAttributeList.ElementAt(_i).Name;
        }

        public int getLengthByIndex(int _i)
        {
            return mAttributeList.ElementAt(_i).Length;
        }

        public int getOffsetByIndex(int _i)
        {
            return mAttributeList.ElementAt(_i).Offset;
        }

        public BeginMode getPrimitiveMode()
        {
            return mPrimitiveMode;
        }


        public int getTotalOffset()
        {
            // Without an override, the stride is taken from the last appended attribute only. For
            // example, pos(3, offset 0) followed by normal(3, offset 3) gives 6. With no
            // attributes and no override, Last() throws InvalidOperationException.
            if (mTotalOffsetOverride > 0)
                return mTotalOffsetOverride;
            else
                return mAttributeList.Last().Offset + mAttributeList.Last().Length;
        }


        public int getAttributeCount()
        {
            return mAttributeList.Count;
        }


        public String[] getNames()
        {
            String[] names = new String[mAttributeList.Count];

            for (int i = 0; i < mAttributeList.Count; ++i)
                names[i] = mAttributeList.ElementAt(i).Name;

            return names;
        }
        
    }
}
