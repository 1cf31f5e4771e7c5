/*
 * Converts a hue to a fully bright RGB color, at full saturation unless one is given.
 */
using UnityEngine;

public class GetColor {
  public const float multiplier = 1f, minClamp = 0f, maxClamp = 1f;

  public static Color getColorFromHSV (float hue){
    return Color.HSVToRGB(hue, 1f, 1f);
  }

  public static Color getColorFromHSV (float hue, float saturation){
    return Color.HSVToRGB(hue, saturation, 1f);
  }
}
