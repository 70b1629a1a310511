#version 330

// Wert eines Datensatzes auf der linken (gerader Vertex) oder rechten (ungerader Vertex) Achse
in float yValue;

uniform float y0Min;
uniform float y0Max;
uniform float y1Min;
uniform float y1Max;
uniform int axisCount;
uniform int currentAxisIndex;

void main()
{
    int side = gl_VertexID % 2;
    float yMin = (side == 0) ? y0Min : y1Min;
    float yMax = (side == 0) ? y0Max : y1Max;

    float x = -1.0 + 2.0 * float(currentAxisIndex + side) / float(axisCount - 1);
    float y = -1.0 + 2.0 * (yValue - yMin) / (yMax - yMin);
    gl_Position = vec4(x, y, 0.0, 1.0);
}
