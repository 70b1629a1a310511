#version 330

layout(points) in;
layout(line_strip, max_vertices = 2) out;

uniform int sampleCount;
uniform int axisCount;
uniform int currentAxisIndex;
uniform sampler2D densityTex;
uniform sampler2D noiseTex;

out vec4 color;

void main()
{
    // Paar (i, j) von Abtastpositionen auf linker und rechter Achse:
    int i = gl_PrimitiveIDIn / sampleCount;
    int j = gl_PrimitiveIDIn % sampleCount;
    if (i >= sampleCount) return;

    // Position innerhalb der Zelle zufällig verschieben (gegen Aliasing):
    vec4 noise = texelFetch(noiseTex, ivec2(i, j) % textureSize(noiseTex, 0), 0);
    float s0 = (float(i) + noise.r) / float(sampleCount);
    float s1 = (float(j) + noise.g) / float(sampleCount);

    // Gewicht aus der gemeinsamen Dichte des Achsenpaares:
    float weight = texture(densityTex, vec2(s0, s1)).r;
    if (weight <= 0.0) return;

    float x0 = -1.0 + 2.0 * float(currentAxisIndex) / float(axisCount - 1);
    float x1 = -1.0 + 2.0 * float(currentAxisIndex + 1) / float(axisCount - 1);

    color = vec4(weight, weight, weight, 1.0);
    gl_Position = vec4(x0, -1.0 + 2.0 * s0, 0.0, 1.0);
    EmitVertex();
    color = vec4(weight, weight, weight, 1.0);
    gl_Position = vec4(x1, -1.0 + 2.0 * s1, 0.0, 1.0);
    EmitVertex();
    EndPrimitive();
}
