// Blank placeholder for the circle effect's shader art: its properties only, nothing is drawn.
Shader "Custom/EffectCircle"
{
    Properties
    {
        _Color ("Color", Color) = (1, 1, 1, 1)
        _RadiusSizeInner ("Radius Size Inner", Float) = 0.3
        _RadiusSizeOuter ("Radius Size Outer", Float) = 0.3
        _BlurRange ("Blur Range", Float) = 0.1
    }
}
