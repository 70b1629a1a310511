#version 330

// konstant: additives Blending zählt die Datensätze pro Texel
out vec4 fragColor;

void main()
{
    fragColor = vec4(1.0, 1.0, 1.0, 1.0);
}
