#version 330

in vec2 texCoord;

uniform sampler2D tex;
uniform sampler1D colormap;
uniform sampler2D maxTex;
uniform float maxLevel;

out vec4 fragColor;

void main()
{
    float value = texture(tex, texCoord).r;
    float maximum = textureLod(maxTex, vec2(0.5, 0.5), maxLevel).r;

    // schwarz, wo nichts gezeichnet wurde:
    if (value <= 0.0 || maximum <= 0.0)
    {
        fragColor = vec4(0.0, 0.0, 0.0, 1.0);
        return;
    }
    fragColor = texture(colormap, value / maximum);
}
