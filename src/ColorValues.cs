/// <summary>
/// Static min/max bounds for six color bands; only red is initialized, the rest are 0.
/// </summary>
public class ColorValues {
  public static float
      minRed = 0,
      maxRed = 0.025f,
      minOrange,
      maxOrange,
      minYellow,
      maxYellow,
      minGreen,
      maxGreen,
      minBlue,
      maxBlue,
      minViolet,
      maxViolet;
}
