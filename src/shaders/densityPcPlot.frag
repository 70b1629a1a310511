#version 330

// Gewicht bzw. Farbe aus dem Geometry-Shader
in vec4 color;

out vec4 fragColor;

void main()
{
    fragColor = color;
}
