#version 330

layout(points) in;
layout(line_strip, max_vertices = 2) out;

uniform int axisCount;
uniform vec4 axisColor;

out vec4 color;

// Punkt k wird zur senkrechten Linie der Achse k
void main()
{
    float x = -1.0 + 2.0 * float(gl_PrimitiveIDIn) / float(axisCount - 1);

    color = axisColor;
    gl_Position = vec4(x, -1.0, 0.0, 1.0);
    EmitVertex();
    color = axisColor;
    gl_Position = vec4(x, 1.0, 0.0, 1.0);
    EmitVertex();
    EndPrimitive();
}
