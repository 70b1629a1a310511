#version 330

// (Wert linke Achse, Wert rechte Achse) eines Datensatzes
in vec2 inPosition;

uniform float minimum0;
uniform float maximum0;
uniform float minimum1;
uniform float maximum1;

void main()
{
    float x = -1.0 + 2.0 * (inPosition.x - minimum0) / (maximum0 - minimum0);
    float y = -1.0 + 2.0 * (inPosition.y - minimum1) / (maximum1 - minimum1);
    gl_Position = vec4(x, y, 0.0, 1.0);
}
