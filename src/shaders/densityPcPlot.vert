#version 330

// nur Platzhalter: der Index des Punktes (gl_PrimitiveIDIn) bestimmt die Geometrie
in float inPosition;

void main()
{
    gl_Position = vec4(inPosition, 0.0, 0.0, 1.0);
}
