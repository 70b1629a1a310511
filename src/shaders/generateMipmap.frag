#version 330

in vec2 texCoord;

uniform sampler2D readTex;
uniform float readLevel;
uniform float halfTexelSize;

out vec4 fragColor;

// Maximum der vier Texel des Levels readLevel unter dem geschriebenen Texel
void main()
{
    vec4 a = textureLod(readTex, texCoord + vec2(-halfTexelSize, -halfTexelSize), readLevel);
    vec4 b = textureLod(readTex, texCoord + vec2( halfTexelSize, -halfTexelSize), readLevel);
    vec4 c = textureLod(readTex, texCoord + vec2(-halfTexelSize,  halfTexelSize), readLevel);
    vec4 d = textureLod(readTex, texCoord + vec2( halfTexelSize,  halfTexelSize), readLevel);
    fragColor = max(max(a, b), max(c, d));
}
