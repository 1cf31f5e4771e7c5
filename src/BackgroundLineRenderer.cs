/*
 * Tints a background LineRenderer from two live values. Each frame, Update builds a new Gradient
 * and assigns it to the line: its first four color keys take a color from queue.playerGoal, and
 * its last four take one from inputController.currentInterval. Start only sets one uniform color,
 * so the line has a gradient before the first Update. Both colors use the saturation field, which
 * scoreChange overwrites.
 */
using UnityEngine;

public class BackgroundLineRenderer : MonoBehaviour
{
    public LineRenderer lineRendererBackground;
    public QueueWave queue;
    public Tapping inputController;
    Gradient g;
    Color top;
    Color bottom;
    public float saturation = 1.0f;
    /// <summary>
    /// Never changed in the shown code, so every alpha key keeps the line fully opaque.
    /// </summary>
    float alpha = 1.0f;

    void Start()
    {
        g = new Gradient();
        // All eight color keys get the same hue-0, full-saturation color, so the line stays one
        // flat color until Update replaces the gradient.
        g.SetKeys(new GradientColorKey[] {
        new GradientColorKey(GetColor.getColorFromHSV(0.0f,1.0f), 0.0f),
        new GradientColorKey(GetColor.getColorFromHSV(0.0f,1.0f), 1f),
        new GradientColorKey(GetColor.getColorFromHSV(0.0f,1.0f), 0f),
        new GradientColorKey(GetColor.getColorFromHSV(0.0f,1.0f), 1f),
        new GradientColorKey(GetColor.getColorFromHSV(0.0f,1.0f), 0f),
        new GradientColorKey(GetColor.getColorFromHSV(0.0f,1.0f), 1f),
        new GradientColorKey(GetColor.getColorFromHSV(0.0f,1.0f), 0f),
        new GradientColorKey(GetColor.getColorFromHSV(0.0f,1.0f), 1f)},
             new GradientAlphaKey[] {new GradientAlphaKey(alpha, 0f),
                                     new GradientAlphaKey(alpha, 0f),
                                     new GradientAlphaKey(alpha, 0f),
                                     new GradientAlphaKey(alpha, 0f),

                                     new GradientAlphaKey(alpha, 1f),
                                     new GradientAlphaKey(alpha, 1f),
                                     new GradientAlphaKey(alpha, 1f),
                                     new GradientAlphaKey(alpha, 1f)});
        lineRendererBackground.colorGradient = g;
    }

    void Update()
    {
        g = new Gradient();
        // The value is inverted before scaling: a currentInterval of 0.3 gives 0.7 times
        // GetColor.multiplier, which is clamped to the minClamp to maxClamp range and used as the
        // hue input.
        bottom = GetColor.getColorFromHSV(Mathf.Clamp((1.0f - inputController.currentInterval) * GetColor.multiplier, GetColor.minClamp, GetColor.maxClamp), saturation);
        top = GetColor.getColorFromHSV(Mathf.Clamp((1.0f - queue.playerGoal) * GetColor.multiplier, GetColor.minClamp, GetColor.maxClamp), saturation);
        g.SetKeys(new GradientColorKey[] {
        new GradientColorKey(top, 0.0f),
        new GradientColorKey(top, 1f),
        new GradientColorKey(top, 0f),
        new GradientColorKey(top, 1f),
        new GradientColorKey(bottom, 0f),
        new GradientColorKey(bottom, 1f),
        new GradientColorKey(bottom, 0f),
        new GradientColorKey(bottom, 1f)},
             new GradientAlphaKey[] {
                 new GradientAlphaKey(alpha, 0f),
                 new GradientAlphaKey(alpha, 0f),
                 new GradientAlphaKey(alpha, 0f),
                 new GradientAlphaKey(alpha, 0f),

                 new GradientAlphaKey(alpha, 1f),
                 new GradientAlphaKey(alpha, 1f),
                 new GradientAlphaKey(alpha, 1f),
                 new GradientAlphaKey(alpha, 1f)});
        lineRendererBackground.colorGradient = g;
    }
    public void scoreChange(float saturation)
    {
        // Only stored; both colors pick it up on the next Update.
        this.saturation = saturation;
    }
}
