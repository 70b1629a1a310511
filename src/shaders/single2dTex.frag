#version 330

in vec2 texCoord;

uniform sampler2D tex;
uniform int level;

out vec4 fragColor;

void main()
{
    fragColor = textureLod(tex, texCoord, float(level));
}
