#version 330

// feste Farbe mit alpha 1: bei additivem Blending zählt der Rotkanal die Linien
out vec4 fragColor;

void main()
{
    fragColor = vec4(1.0, 0.6, 0.2, 1.0);
}
