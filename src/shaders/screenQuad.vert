#version 330

in vec2 inPosition;
in vec2 inTexCoord2d;

// (xScale, yScale, xTrans, yTrans)
uniform vec4 scaleTrans;

out vec2 texCoord;

void main()
{
    texCoord = inTexCoord2d;
    gl_Position = vec4(inPosition * scaleTrans.xy + scaleTrans.zw, 0.0, 1.0);
}
