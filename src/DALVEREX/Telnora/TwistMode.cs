namespace DALVEREX.Telnora;
  /// <summary>Twist Mode.</summary>
  public enum TwistMode {
    /// <summary>X Axis.</summary>
    XAxis,
    /// <summary>Y Axis.</summary>
    YAxis,
    /// <summary>Z Axis.</summary>
    ZAxis }
